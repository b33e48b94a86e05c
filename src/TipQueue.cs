/*
 * Pools tip objects and gives each new tip a rising number, passing that number to every tip
 * already on screen so they can move up. Callers use the static ShowTipAction, which drops tips
 * until Awake points it here. A tip goes back to the pool by invoking the BackPool callback set on
 * it.
 */
using System;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;

/// <summary>
/// Shows tips that rise and fade; older tips move up as new ones come.
/// </summary>
public class TipQueue : MonoBehaviour
{
    [SerializeField, BoxGroup("提示预制体")] private TipSlider _tipPrefab;
    [SerializeField, BoxGroup("提示位置")] private RectTransform _tipAnchor;

    public static Action<string> ShowTipAction = e => { };

    private readonly Stack<TipSlider> _pool = new Stack<TipSlider>();
    private readonly List<TipSlider> _showing = new List<TipSlider>();
    private int _index;

    private void Awake()
    {
        ShowTipAction = ShowTip;
    }

    private void ShowTip(string content)
    {
        TipSlider tip = _pool.Count > 0 ? _pool.Pop() : Instantiate(_tipPrefab, _tipAnchor);
        tip.BackPool = _ => BackPool(tip);
        tip.transform.SetParent(_tipAnchor);
        tip.gameObject.SetActive(true);
        _index += 1;
        tip.Show(_index, content);
        // Runs before the new tip is added, so only older tips receive WhenAddTip.
        _showing.ForEach(e => e.WhenAddTip(_index));
        _showing.Add(tip);
    }

    private void BackPool(TipSlider tip)
    {
        tip.gameObject.SetActive(false);
        _showing.Remove(tip);
        _pool.Push(tip);
    }
}
