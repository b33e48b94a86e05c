using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Security;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;

public class DownLoadTool
{
    /// <summary>
    /// 异步文件下载器
    /// </summary>
    /// <param name="unityWebRequest"></param>
    /// <param name="fileName"></param>
    /// <param name="savePath"></param>
    /// <param name="downSuccessCallback"></param>
    /// <param name="downFailCallback"></param>
    /// <returns></returns>
    public static async Task LoadAssetsForServerAsync(UnityWebRequest unityWebRequest, string fileName, string savePath, Action downSuccessCallback, Action downFailCallback)
    {
        // Sends without a yield; Task.Yield polling keeps the calling context alive until done.
        unityWebRequest.SendWebRequest();

        while (!unityWebRequest.isDone)
        {
            await Task.Yield();
        }

        // Network and HTTP errors such as 404 fail; nothing is saved.
        if (unityWebRequest.isNetworkError || unityWebRequest.isHttpError)
        {
            Debug.Log("Download Error:" + unityWebRequest.error);
            // The fail callback must not be null.
            downFailCallback.Invoke();
        }
        else if (unityWebRequest.isDone)
        {
            Debug.Log(fileName + " is down success");
            SaveFile(unityWebRequest.downloadHandler.data, savePath, fileName, downSuccessCallback);
        }
    }
    
    /// <summary>
    /// 文件下载器
    /// </summary>
    /// <param name="unityWebRequest"></param>
    /// <param name="fileName"></param>
    /// <param name="savePath"></param>
    /// <param name="downSuccessCallback"></param>
    /// <param name="downFailCallback"></param>
    /// <returns></returns>
    public static IEnumerator LoadAssetsForServer(UnityWebRequest unityWebRequest, string fileName, string savePath, Action downSuccessCallback, Action downFailCallback)
    {
        // Yielding the operation resumes once the request is finished.
        yield return unityWebRequest.SendWebRequest();

        if (unityWebRequest.isNetworkError || unityWebRequest.isHttpError)
        {
            Debug.Log("Download Error:" + unityWebRequest.error);
            downFailCallback.Invoke();
        }
        else if (unityWebRequest.isDone)
        {
            Debug.Log(fileName + " is down success");
            SaveFile(unityWebRequest.downloadHandler.data, savePath, fileName, downSuccessCallback);
        }
    }
    
    /// <summary>
    /// An instance method on a class otherwise used statically; the progress callback is given 0 on
    /// a network or HTTP failure and 1 on success.
    /// </summary>
    IEnumerator DownloadFileForServer(string url, string resSaveName, string fileSavePath, Action<float> callBack)
    {
        UnityWebRequest request = UnityWebRequest.Get(url);
        request.SendWebRequest();
        while (true)
        {
            // A finished request that failed goes to the error test below and saves nothing.
            if (request.isDone && !request.isNetworkError && !request.isHttpError)
            {
                callBack(1);
                var saveFile = Application.persistentDataPath + "/" + fileSavePath;
                // The target folder sits under persistentDataPath, and no completion callback is
                // passed.
                SaveFile(request.downloadHandler.data, saveFile, resSaveName, null);
                yield break;
            }

            if (request.isNetworkError || request.isHttpError)
            {
                callBack(0);
                Debug.Log("Download Error:" + request.error);
                yield break;
            }

            callBack(request.downloadProgress);
            // Reports progress once per frame until the request ends.
            yield return null;
        }
    }
    
    /// <summary>
    /// 写文件到本地
    /// </summary>
    /// <param name="res"></param>
    /// <param name="savePath"></param>
    /// <param name="fileUrl"></param>
    /// <param name="callBack"></param>
    public static void SaveFile(byte[] res, string savePath, string fileUrl,Action callBack)
    {
        // Creates the folder if needed, and replaces any existing file of the same name.
        if (!Directory.Exists(savePath))
        {
            Directory.CreateDirectory(savePath);
        }

        var targetPath = savePath + "/" + fileUrl;
        if (File.Exists(targetPath))
        {
            Debug.Log("delect local cloud down");
            File.Delete(targetPath);
        }

        // Create already truncates the file, so the earlier delete is not needed for overwriting.
        var saveFile = new FileInfo(savePath + "/" + fileUrl).Create();
        saveFile.Write(res, 0, res.Length);
        saveFile.Close();
        saveFile.Dispose();
       // The callback is optional and runs only after the file has been written and closed.
       callBack?.Invoke();
    }
}
