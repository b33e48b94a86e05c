/*
 * Captures the whole screen, or a rectangle of it, to a PNG in a fixed pictures folder. Each
 * coroutine waits for end of frame so that rendering has finished before ReadPixels copies the
 * pixels. It then encodes the texture, destroys it and writes the bytes through FileTool.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class ImageTool
{
    /// <summary>
    /// 截屏
    /// </summary>
    /// <returns></returns>
    public static IEnumerator GetCaptureScreen(string saveName)
    {
        yield return new WaitForEndOfFrame();

        int width = Screen.width;
        int height = Screen.height;

        var tex = new Texture2D(width, height, TextureFormat.RGB24, false);
        tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
        var bytes = tex.EncodeToPNG();
        Object.Destroy(tex);

        var path = "/storage/emulated/0/Pictures/Lanvovio";
        var newPath = path + "/" + saveName + ".png";

        // Clears everything already in the folder first, so after a full-screen capture only the
        // new image remains.
        FileTool.DeleteAllFile(path);
        FileTool.CreatePath(newPath);
        File.WriteAllBytes(newPath, bytes);
    }

    /// <summary>
    /// 对指定的直接矩阵区域截屏
    /// </summary>
    /// <param name="saveName"></param>
    /// <param name="rectTransform"></param>
    /// <returns></returns>
    public static IEnumerator GetCaptureScreen(string saveName, RectTransform rectTransform)
    {
        // ReadPixels works in screen pixels, so this corner and the rect size are used directly as
        // pixel values.
        var x = rectTransform.transform.position.x+rectTransform.rect.xMin;
        var y = rectTransform.transform.position.y+rectTransform.rect.yMin;
        var targetRect = new Rect(x, y, rectTransform.rect.width, rectTransform.rect.height);
        yield return new WaitForEndOfFrame();

        var tex = new Texture2D((int)rectTransform.rect.width, (int)rectTransform.rect.height, TextureFormat.RGB24, false);
        tex.ReadPixels(targetRect, 0, 0, false);
        tex.Apply();
        var bytes = tex.EncodeToPNG();
        Object.Destroy(tex);

       
        
        var newPath = "/storage/emulated/0/Pictures/Lanvovio" + "/" + saveName + ".png";

        FileTool.CreatePath(newPath);
        File.WriteAllBytes(newPath, bytes);
    }
}
