using System;
using UnityEngine;

public class TimeTool
{
    /// <summary>
    /// 获取时间戳
    /// </summary>
    /// <returns></returns>
    public static long GetTimeStamp(bool notMill)
    {
        // Elapsed time since the Unix epoch in UTC; Convert rounds rather than truncates.
        TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
        if (notMill)
        {
            return Convert.ToInt64(ts.TotalSeconds);
        }
        else
        {
            return Convert.ToInt64(ts.TotalMilliseconds);
        }
    }

    /// <summary>
    /// 获取格式化时间
    /// </summary>
    /// <param name="timeStamp"></param>
    /// <param name="notMill"></param>
    /// <returns></returns>
    public static string GetFormatTime(long timeStamp,bool notMill)
    {
        var dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970,1,1));
        // A second is 10,000,000 ticks and a millisecond 10,000.
        var ticks = dateTime.AddTicks(timeStamp * (notMill ? 10000000 : 10000));
        if (notMill)
        {
            return ticks.ToString("yyyy-MM-dd HH:mm:ss");
        }
        else
        {
            return ticks.ToString("yyyy-MM-dd HH:mm:ss fff");
        }
    }
    
    /// <summary>
    /// 一年中的第几天
    /// </summary>
    /// <returns></returns>
    public static int GetCurrDayOfYear()
    {
        return DateTime.Today.DayOfYear;
    }
    
    /// <summary>
    /// 一年中的第几周
    /// <para>
    ///    计算方式就是[今天是今年的多少天-今天是星期几]/7 （得出的结果向上取整）
    /// </para> 
    /// 即得到年所在的周数
    /// </summary>
    public static int GetCurrWeekOfYear()
    {
        var iDay = DateTime.Today;
        //iDay是今年的第一天
        iDay = DateTime.Parse(iDay.Year + "-1-1");
        //计算出周一是以哪一天开始
        var iup = 7 - Convert.ToInt32(iDay.DayOfWeek);
        iDay = DateTime.Today;
        // Example: with iup 7 on day 10, Ceiling(3/7) + 1 = 2.
        return Convert.ToInt32(Math.Ceiling(((iDay.DayOfYear - iup) / 7.0))) + 1;
    }
}
