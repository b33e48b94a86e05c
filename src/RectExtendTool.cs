using System.Threading.Tasks;
using UnityEngine;

public static class RectExtendTool
{
    /// <summary>
    /// 缩放一个节点
    /// </summary>
    /// <param name="rect"></param>
    /// <param name="startScale">开始缩放值</param>
    /// <param name="endScale">结束缩放值</param>
    /// <param name="animTime">动画时间</param>
    public static async Task DoScaleAsync(this RectTransform rect, Vector3 startScale, Vector3 endScale, float animTime)
    {
        // t runs from 0 toward 1 as Time.time nears endTime. Example: with animTime 0.2 and 0.05 s
        // left, t is 0.75. An animTime of 0 skips the loop; the end scale is set after it.
        var endTime = Time.time + animTime;
        while (Time.time < endTime)
        {
             rect.localScale = Vector3.Lerp(startScale, endScale, 1 - (endTime-Time.time) / animTime);
             await Task.Yield();
        }
        rect.localScale = endScale;
    }
}
