/*
 * Provides file-system helpers: creating an empty file in a directory, emptying a directory of all
 * its files and subfolders, and making sure the parent folder of a path exists.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public class FileTool
{
    /// <summary>
    /// 创建文件到指定目录
    /// </summary>
    /// <param name="fileDict"></param>
    /// <param name="fileName"></param>
    public static void CreateFile(string fileDict, string fileName)
    {
        if (!File.Exists(fileDict))
        {
            Directory.CreateDirectory(fileDict);
        }

        // Create replaces any existing file of that name with an empty one, and disposing the
        // stream releases the handle at once.
        var fileStream = new FileInfo($"{fileDict}/{fileName}").Create();
        fileStream.Dispose();
    }
  

    /// <summary>
    /// 删除文件和文件夹
    /// </summary>
    public static void DeleteAllFile(string srcPath)
    {
        // Any failure, such as a missing folder, stops the deletion at that point and is only
        // logged; srcPath itself is kept.
        try
        {
            //获取指定路径下面的所有资源文件  
            var fileSystemInfos = new DirectoryInfo(srcPath).GetFileSystemInfos();
            foreach (FileSystemInfo fileSystemInfo in fileSystemInfos)
            {
                if (fileSystemInfo is DirectoryInfo directoryInfo)
                {
                    var subDir = new DirectoryInfo(fileSystemInfo.FullName); //获取子目录下的所有文件和子文件夹  
                    //删除子目录和文件  
                    subDir.Delete(true);
                }
                else
                {
                    //删除指定文件  
                    File.Delete(fileSystemInfo.FullName);
                }
            }
        }
        catch (Exception)
        {
            Debug.Log("delete " + srcPath + " error");
        }
    }

    /// <summary>
    /// 创建路径到所在地址
    /// </summary>
    /// <param name="path"></param>
    public static void CreatePath(string path)
    {
        var fileInfo = new FileInfo(path);
        var directoryInfo = fileInfo.Directory;
        // Only the parent directory is created, never the file.
        if (!Directory.Exists(directoryInfo.FullName))
            directoryInfo.Create();
    }
}
