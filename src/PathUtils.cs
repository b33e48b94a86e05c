/*
 * File path helpers used for the asset bundle folders.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class PathUtils
{
    /// <summary>
    /// 根据文件地址创建文件夹
    /// </summary>
    public static void CreateFolderByFilePath(string path)
    {
        FileInfo tarFile = new FileInfo(path);
        DirectoryInfo parentDir = tarFile.Directory;
        if (!parentDir.Exists)
        {
            // DirectoryInfo.Create builds every missing folder in the chain.
            parentDir.Create();
        }
    }


    /// <summary>
    /// Depth-first: each subfolder's files are listed before the folder's own files. .meta files
    /// are skipped, and paths are full paths with forward slashes. A missing folder throws.
    /// </summary>
    public static string[] GetFilesPath(string path)
    {
        DirectoryInfo dirInfo = new DirectoryInfo(path);
        DirectoryInfo[] subDirInfos = dirInfo.GetDirectories();
        List<string> filesPath = new List<string>();
        foreach (DirectoryInfo subDir in subDirInfos)
        {
            filesPath.AddRange(GetFilesPath(subDir.FullName));
        }
        foreach (FileInfo file in dirInfo.GetFiles())
        {
            if (file.Extension != ".meta")
            {
                filesPath.Add(NormalizePath(file.FullName));
            }
        }
        return filesPath.ToArray();
    }

    /// <summary>
    /// 正规化路径为Unity可用格式
    /// </summary>
    static string NormalizePath(string rpath)
    {
        // For example, "C:\a\b" becomes "C:/a/b".
        return rpath.Replace("\\", "/");
    }
}
