/*
 * Keeps the local asset bundle folder in step with the server. CheckAsset starts one coroutine
 * that runs these steps in order: on first launch it copies the packaged bundles into the local
 * folder, then loads the local manifest and lists bundles whose files are absent, then downloads
 * the server manifest, compares hashes per bundle, and fetches each changed, new or missing
 * bundle. curManifest and onlineManifest are filled during that coroutine and read by
 * GetDownloadFileName, so the comparison is valid only after both loads have run.
 * UpdateDownProcess pushes progress to the caller every frame, and GameState.HotUpdateSuccess
 * records whether every download landed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class AssetBundleManager : MonoBehaviour
{
    /// <summary>
    /// Manifest read from the local folder. It stays null when no local manifest file exists, and
    /// GetDownloadFileName then treats every server bundle as new.
    /// </summary>
    private AssetBundleManifest curManifest;

    /// <summary>
    /// Manifest parsed from the server response. It is null until a 200 response arrives.
    /// </summary>
    private AssetBundleManifest onlineManifest;

    /// <summary>
    /// Cached yield instruction that UpdateDownProcess reuses every frame instead of allocating a
    /// new one.
    /// </summary>
    private WaitForEndOfFrame _wait = new WaitForEndOfFrame();

    /// <summary>
    /// 检查本地AB包是否缺失
    /// </summary>
    private void CheckLocalAbIntegrity(List<string> localMiss)
    {
        // Matching is by bare file name across the whole folder tree, so a file in any subfolder
        // counts as present. curManifest must be loaded before this runs.
        List<string> localFiles = PathUtils.GetFilesPath(ApplicationConst.LocalABRootPath).Select(Path.GetFileName).ToList();
        foreach (string bundleName in curManifest.GetAllAssetBundles())
        {
            if (!localFiles.Contains(bundleName))
            {
                localMiss.Add(bundleName);
            }
        }
    }

    /// <summary>
    /// 计算文件的MD5值
    /// </summary>
    private static string GetMD5HashFromFile(string fileName)
    {
        try
        {
            byte[] hash;
            using (FileStream file = new FileStream(fileName, FileMode.Open))
            {
                // The hex string below is 32 lowercase characters: the "x2" format gives two per
                // byte of the 16-byte digest.
                hash = new MD5CryptoServiceProvider().ComputeHash(file);
            }

            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                builder.Append(hash[i].ToString("x2"));
            }
            return builder.ToString();
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing or locked file, surfaces as a plain Exception that
            // carries only the original message.
            throw new Exception("GetMD5HashFromFile() fail,error:" + ex.Message);
        }
    }

    /// <summary>
    /// 检查资源更新
    /// </summary>
    public void CheckAsset(UnityAction onComplete = null, Action<float, int> downProcess = null)
    {
        // Returns at once; the caller learns of completion only through onComplete.
        StartCoroutine(progress(onComplete, downProcess));
    }

    /// <summary>
    /// onComplete runs at the end whether or not the manifest request failed. Downloads start only
    /// when that request itself succeeded.
    /// </summary>
    private IEnumerator progress(UnityAction onComplete, Action<float, int> downProcess = null)
    {
        // 首次启动 先把包内资源拷贝到下载目录
        if (PlayerPrefs.GetString("IsFirstLaunch", "true") == "true")
        {
            // The copy must finish before the local manifest is checked, so that on first launch
            // the packaged manifest is already in place.
            yield return StartCoroutine(StreamingAssetfolderCopyToDownloadFolder());
        }

        List<string> localMissingFile = new List<string>();
        if (File.Exists(ApplicationConst.LocalManifestPath))
        {
            AssetBundle localBundle = AssetBundle.LoadFromFile(ApplicationConst.LocalManifestPath);
            curManifest = localBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            // Unload(false) frees the bundle but keeps the loaded manifest object usable.
            localBundle.Unload(false);
            Debug.Log("load local success");
            localMissingFile.Clear();
            CheckLocalAbIntegrity(localMissingFile);
        }

        Debug.Log("down manifest from server:" + ApplicationConst.OnlineManifestPath);
        UnityWebRequest webReq = UnityWebRequest.Get(ApplicationConst.OnlineManifestPath);
        yield return webReq.SendWebRequest();
        // On a network or HTTP error nothing is downloaded, not even missing local files.
        if (webReq.isNetworkError || webReq.isHttpError)
        {
            Debug.Log(webReq.error);
        }
        else
        {
            if (webReq.responseCode == 200)
            {
                Debug.Log("down AssetBundleManifest from server success");
                AssetBundle onlineBundle = AssetBundle.LoadFromMemory(webReq.downloadHandler.data);
                onlineManifest = onlineBundle.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
                onlineBundle.Unload(false);
                // The raw server manifest is written before any bundle downloads, so it is on disk
                // even if later downloads fail.
                WriteFile(ApplicationConst.DownAssetManifestPath, webReq.downloadHandler.data);
            }

            // Runs for any response that is not an error. If the code is not 200, onlineManifest
            // keeps whatever it held before.
            yield return StartCoroutine(Download(localMissingFile, downProcess));
        }

        onComplete?.Invoke();
    }

    /// <summary>
    /// 下载需要更新的文件
    /// </summary>
    private IEnumerator Download(List<string> localMiss, Action<float, int> downProcess = null)
    {
        // Merge example: changed bundles [b, c] plus missing files [a, c] give [b, c, a]. Ignored
        // names are then dropped.
        List<string> downloadFileList = GetDownloadFileName();
        localMiss.ForEach(miss =>
        {
            if (!downloadFileList.Contains(miss))
            {
                downloadFileList.Add(miss);
            }
        });
        // List.Remove drops only the first match, which is enough because the merge keeps names
        // unique.
        ApplicationConst.IgnoreUpdateFile.ForEach(ignore => downloadFileList.Remove(ignore));

        Debug.Log("need down files : " + downloadFileList.Count);
        if (downloadFileList.Count <= 0)
        {
            // Having nothing to fetch counts as a successful update.
            GameState.HotUpdateSuccess = true;
            Debug.Log("not need down");
            yield break;
        }

        StartInitSequence.LoadPrompt.Invoke("文件下载中 ……");
        // Set true up front and cleared by any skipped or failed file, so it ends false if any
        // file could not be written.
        GameState.HotUpdateSuccess = true;
        foreach (string updateFile in downloadFileList)
        {
            string savePath = ApplicationConst.LocalABRootPath + "/" + updateFile;
            // Rejects names whose resolved path leaves the local folder, such as "../x", which
            // resolves to a sibling of LocalABRootPath.
            if (!IsInsideFolder(ApplicationConst.LocalABRootPath, savePath))
            {
                Debug.Log("skip bundle outside local folder: " + updateFile);
                GameState.HotUpdateSuccess = false;
                continue;
            }

            string path = ApplicationConst.ResServerUrl + "/" + updateFile;
            UnityWebRequest req = UnityWebRequest.Get(path);
            // Started before sending so progress is reported from the first frame. It is stopped
            // below and also ends by itself once the request is done.
            Coroutine processCoro = StartCoroutine(UpdateDownProcess(req, downProcess));
            yield return req.SendWebRequest();
            if (req.isNetworkError || req.isHttpError)
            {
                Debug.Log(req.error);
                // A failed file is not retried in this run. On a later check,
                // CheckLocalAbIntegrity lists it again only if its file is absent.
                GameState.HotUpdateSuccess = false;
                StopCoroutine(processCoro);
                yield return null;
            }
            else if (req.responseCode == 200)
            {
                StopCoroutine(processCoro);
                byte[] data = req.downloadHandler.data;
                // WriteFile overwrites any older copy at savePath.
                WriteFile(savePath, data);
                Debug.LogFormat("{0} down:{1} success -> {2} | len =[{3}]", updateFile, path, savePath, data.Length);
            }

            // Yields until the end of the frame between files.
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// 刷新下载进度
    /// </summary>
    private IEnumerator UpdateDownProcess(UnityWebRequest request, Action<float, int> processCallBack)
    {
        do
        {
            // The do-while form gives at least one report, even when the request is already done.
            processCallBack?.Invoke(request.downloadProgress, request.downloadHandler.data.Length);
            yield return _wait;
        } while (!request.isDone);
    }

    /// <summary>
    /// 对比本地与服务器清单 得到需要下载的文件
    /// </summary>
    private List<string> GetDownloadFileName()
    {
        // With no local manifest every server bundle is downloaded. With neither manifest the list
        // is empty.
        if (curManifest == null)
        {
            if (onlineManifest == null)
            {
                return new List<string>();
            }
            return new List<string>(onlineManifest.GetAllAssetBundles());
        }

        List<string> downloadFiles = new List<string>();
        if (curManifest.GetHashCode() != onlineManifest.GetHashCode())
        {
            string[] localBundles = curManifest.GetAllAssetBundles();
            string[] onlineBundles = onlineManifest.GetAllAssetBundles();
            Dictionary<string, Hash128> localHashes = new Dictionary<string, Hash128>();
            foreach (string bundleName in localBundles)
            {
                localHashes.Add(bundleName, curManifest.GetAssetBundleHash(bundleName));
            }

            // Example: local {a:h1, b:h2} and server {a:h1, b:h3, c:h4} give [b, c]. Bundles found
            // only in the local manifest are not listed, and their files are left in place.
            foreach (string bundleName in onlineBundles)
            {
                if (localHashes.ContainsKey(bundleName))
                {
                    if (onlineManifest.GetAssetBundleHash(bundleName) != localHashes[bundleName])
                    {
                        downloadFiles.Add(bundleName);
                    }
                }
                else
                {
                    downloadFiles.Add(bundleName);
                }
            }
        }

        return downloadFiles;
    }

    private static bool IsInsideFolder(string baseFolder, string path)
    {
        // Appending exactly one separator stops a sibling such as ".../ABX/f" from matching the
        // root ".../AB". An empty base falls back to the current directory.
        string root = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder)
            .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(path);
        // The ordinal comparison is case-sensitive, so paths must match the casing of the base
        // folder.
        return full.StartsWith(root, StringComparison.Ordinal);
    }

    private void WriteFile(string path, byte[] data)
    {
        FileInfo file = new FileInfo(path);
        DirectoryInfo parentDir = file.Directory;
        if (!parentDir.Exists)
        {
            parentDir.Create();
        }

        // FileInfo.Create truncates an existing file, so the new bytes fully replace the old ones.
        using (FileStream stream = file.Create())
        {
            stream.Write(data, 0, data.Length);
            stream.Flush();
        }
    }

    /// <summary>
    /// 将包内资源拷贝到下载目录
    /// </summary>
    private IEnumerator StreamingAssetfolderCopyToDownloadFolder()
    {
        // Returning here leaves IsFirstLaunch unchanged, so the check repeats on every launch
        // until the folder exists.
        if (!Directory.Exists(ApplicationConst.GameResExportPath))
        {
            Debug.Log("no need unzip!");
            yield break;
        }

        string[] files = PathUtils.GetFilesPath(ApplicationConst.GameResExportPath);
        foreach (string filePath in files)
        {
            // Ignored files are never copied, which matches how Download skips them.
            if (ApplicationConst.IgnoreUpdateFile.Contains(Path.GetFileName(filePath))) continue;

            UnityWebRequest req = UnityWebRequest.Get(filePath);
            string tarPath = filePath.Replace(ApplicationConst.GameResExportPath, ApplicationConst.LocalABRootPath);
            yield return req.SendWebRequest();
            if (req.isNetworkError || req.isHttpError)
            {
                // A file that fails to read is skipped, yet the flag below is still set; later
                // runs rely on the missing-file check to fetch it.
                Debug.Log(req.error);
            }
            else
            {
                // An existing target is deleted first; otherwise its folder chain is created.
                if (File.Exists(tarPath))
                {
                    File.Delete(tarPath);
                }
                else
                {
                    PathUtils.CreateFolderByFilePath(tarPath);
                }

                using (FileStream stream = File.Create(tarPath))
                {
                    stream.Write(req.downloadHandler.data, 0, req.downloadHandler.data.Length);
                    stream.Flush();
                }
            }
        }

        // Set only after the whole loop, so a run interrupted mid-copy repeats the copy on the
        // next launch.
        PlayerPrefs.SetString("IsFirstLaunch", "false");
    }
}
