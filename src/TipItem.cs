/*
 * Base for pooled on-screen tips. Awake caches the RectTransform and CanvasGroup, and Show resets
 * the timer, position, text and alpha. Update counts seconds in _showTime, which subclasses read
 * to animate. Subclasses call BackPool to return themselves to the pool.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public abstract class TipItem:MonoBehaviour
{
    [SerializeField]
    private Vector3 _showAnchor3d = new Vector3(0, 500, 0);

    [SerializeField] 
    private Text _text;

    [SerializeField] 
    private TipType _tipType;
    
    protected int _index;
    public TipType Type => _tipType;
    public int Index => _index;
    
    protected CanvasGroup _canvasGroup;

    public System.Action<TipItem> BackPool;

    protected RectTransform _rect;
    public RectTransform Rect => _rect;

    protected float _showTime;

    protected virtual void Update()
    {
        // Counts seconds since the last Show, and subclasses call base.Update before reading it.
        _showTime += Time.deltaTime;
    }

    protected virtual void Awake()
    {
        _rect = GetComponent<RectTransform>();
        // Expects a CanvasGroup on the same object, because Show and the subclasses set its alpha.
        _canvasGroup = GetComponent<CanvasGroup>();
    }

    public virtual void Show(int index, string content)
    {
        _showTime = 0;
        _rect.anchoredPosition3D = _showAnchor3d;
        _text.text = content;
        _canvasGroup.alpha = 1;
    }

    public virtual void Stop()
    {
        
    }
}
