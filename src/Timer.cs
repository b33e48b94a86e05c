/*
 * Holds a run flag for a pooled timer: each Start overload sets it and Stop clears it, and
 * RegisterPool records the TimerPool that created the timer.
 */
using System;
using UnityEngine;

/// <summary>
/// 计时器
/// </summary>
public class Timer : PoolChild
{
    private long _secondsCount;
    private Action<string> _updateCallBack;
    
    private bool _isContinue;
    /// <summary>
    /// Set by TimerPool.Product right after construction.
    /// </summary>
    private TimerPool _pool;

    /// <summary>
    /// 注册对象池
    /// </summary>
    /// <returns></returns>
    public void RegisterPool(TimerPool timerPool)
    {
        _pool = timerPool;
    }

    public void Start()
    {
        _isContinue = true;
    }

    public void Start(int startSecond)
    {
        _isContinue = true;
        
    }

    public void Start(int startSecond, int endSecond)
    {
        _isContinue = true;
       
    }

    public void Stop()
    {
        _isContinue = false;
    }

    public override void BackPool()
    {
    }
}
