using UnityEngine;

public static class TransformExpandTool  
{
    /// <summary>
    /// 启用物体
    /// </summary>
    /// <param name="transform"></param>
    public static void Enable(this Transform transform)
    {
        // Shares its name with the CanvasGroup extensions; the receiver type decides which one
        // runs.
        transform.gameObject.SetActive(true);
    }

    ///<summary>
    /// 失能物体
    /// </summary>
    /// <param name="transform"></param>
    public static void Disable(this Transform transform)
    {
        transform.gameObject.SetActive(false);
    }
}
