using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Paths, names and keys that the whole game reads.
/// </summary>
public class ApplicationConst
{
    public const string AppVersion = "1.0.0";

    public const SDKChannelType SdkChannelType = SDKChannelType.Taptap;

    public const float DefaultSoundVolume = 0.8f;

    /// <summary>
    /// The resource server; a setting (the host's --res-server), not a fixed address.
    /// </summary>
    public static string ResServerUrl = "http://127.0.0.1:8000";

    #region AssetBundle -----
    public const string ManifestName = "AssetBundles";
    public const string AbPackageName = "data";
    public static string LocalABRootPath => Application.persistentDataPath + "/AssetBundles";
    public static string LocalManifestPath => LocalABRootPath + "/" + ManifestName;
    public static string DownAssetManifestPath => LocalManifestPath;
    public static string OnlineManifestPath => ResServerUrl + "/" + ManifestName;
    public static string GameResExportPath => Application.streamingAssetsPath + "/AssetBundles";
    public static string LocalDataPath => LocalABRootPath;

    /// <summary>
    /// Files in the bundle folders that are neither copied nor downloaded.
    /// </summary>
    public static readonly List<string> IgnoreUpdateFile = new List<string>();
    #endregion

    #region Asset -----
    public const string LevelUpRandom = "LevelRandomTable";
    public const string Achievement = "Achievement";
    public const string ConstantsValues = "ConstantsValues";
    public const string RankScore = "RankScore";
    public const string CharacterIcon = "CharacterInfo";
    #endregion

    #region Save -----
    public static string LocalSavePath => Application.persistentDataPath + "/SaveFile.es3";
    public static string LocalAchievementPath => Application.persistentDataPath + "/Achievement.es3";
    public const string SaveDataKey = "PlayerData";
    public const string SaveAchiDataKey = "AchievementData";
    public const string SavePassword = "tk-achievement-save";
    #endregion
}
