/*
 * Tip that pulses by looping its alpha curve over time. Stop only marks the tip to hide. The tip
 * returns to the pool on the first frame its alpha is exactly zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipBreathe:TipItem
{
    [SerializeField]
    private AnimationCurve _curve;

    private bool _willHide;
    
    private float _animTime;
    
    protected override void Update()
    {
        base.Update();
        // Repeat wraps the elapsed time into the curve length. For example, a 2 second curve at
        // 3.5 seconds samples 1.5.
        _canvasGroup.alpha = _curve.Evaluate(Mathf.Repeat(_showTime, _animTime));

        if (_willHide)
        {
            if (_canvasGroup.alpha == 0)
            {
                BackPool(this);
            }
        }
    }

    public override void Show(int index, string content)
    {
        base.Show(index,content);
        
        _willHide = false;
        // Read on every Show, so a curve edited in the inspector takes effect on the next show.
        _animTime = _curve.keys[_curve.length - 1].time;
    }

    public override void Stop()
    {
        _willHide = true;
    }
}
