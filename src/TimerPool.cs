/*
 * Builds new Timers for the pool, and links each one back to this pool before handing it out.
 */
using UnityEngine;

public class TimerPool : Pool<Timer>
{
    protected override Timer Product()
    {
        var t = new Timer();
        t.RegisterPool(this);
        return t;
    }
}
