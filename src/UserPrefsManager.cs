/*
 * Player save handling. LocalDataSave stores PlayerData as a JSON string under
 * ApplicationConst.SaveDataKey through ES3, and on load it advances the login-day counter when the
 * last login fell on an earlier local date. UserPrefsManager loads that save into PlayerData or,
 * when none loads, creates and saves defaults, and it saves again on application quit.
 * CloudDataSave has empty methods, and its LoadData always returns false.
 */
using System;
using System.IO;
using UnityEngine;
using Newtonsoft.Json;

public interface IDataSave<T>
{
    public T Data { get; }

    // 第一次要进行数据匹配 决定采用何种数据本体
    public void ReplaceAndSave(T newData);
    
    /// <summary>
    /// 读取用户存档
    /// </summary>
    public bool LoadData();
    public void SaveData(T data);
}

public class CloudDataSave<T> : IDataSave<T> where T : PlayerData
{
    public T Data { get; }

    public void ReplaceAndSave(T newData)
    {
        
    }
    public bool LoadData()
    {
        return false;
    }

    public void SaveData(T data)
    {
       
    }
}


public class LocalDataSave<T> : IDataSave<T> where T : PlayerData
{
    private string _filePath;

    private T _localData;

    public T Data => _localData;

    public void ReplaceAndSave(T newData)
    {
        
    }

    public bool LoadData()
    {
        //只读取第一个存档目录
        if (!File.Exists(ApplicationConst.LocalSavePath))
        {
            // No file at LocalSavePath means no save, so Data becomes null and false is returned.
            _localData = default(T);
            return false;
        }

        string dataString = ES3.Load<string>(ApplicationConst.SaveDataKey);
        
        var data = JsonConvert.DeserializeObject<T>(dataString);
        //数据验证或其他操作
        if (data != null)
        {
            // Used only in the log line below.
            var currTimeStamp = TimeTool.GetTimeStamp(true)- data.LastLoginTimestamp;
            // A login on a later calendar day counts, however few hours have passed.
            if (DateTimeOffset.FromUnixTimeSeconds(data.LastLoginTimestamp).LocalDateTime.Date < DateTime.Today)
            {
                Debug.Log($"currTimeStamp : {currTimeStamp},data.LastLoginTimestamp : {data.LastLoginTimestamp}");
                // The stamp is updated only on a new day, so repeated loads on one day keep the
                // first load's stamp; loads at 09:00 and 21:00 raise LoginDayCount once.
                // FromUnixTimeSeconds above reads the stamp as Unix seconds.
                data.LastLoginTimestamp = TimeTool.GetTimeStamp(true);
                data.LoginDayCount ++;
                
                Debug.Log("player login data add");
            }
            _localData = data;
            return true;
        }
        else
        {
            // JSON that deserializes to null is treated as no save.
            _localData = default(T);
            return false;
        }
    }

    public void SaveData(T data)
    {
        _localData = data;
        // The whole object is serialized, and Data now returns this instance.
        string dataString = JsonConvert.SerializeObject(_localData);
       
        ES3.Save(ApplicationConst.SaveDataKey, dataString);
        Debug.Log("save user prefs");
    }
}

public abstract class UserPrefsManager<T> : MonoBehaviour ,ISingleton where T : PlayerData, new()
{
    protected LocalDataSave<T> _localSave;

    protected CloudDataSave<T> _cloudSave;

    public abstract void OnSingleCreate();

    public T PlayerData { get; protected set; }

    /// <summary>
    /// _localSave must be assigned before this runs.
    /// </summary>
    protected void GetPlayerDataAndInit()
    {
        Debug.Log("start load local save");
        // 读取本地存档 存在则获取本地存档 没有则获取默认数据
        if (_localSave.LoadData())
        {
            PlayerData = _localSave.Data;
        }
        else
        {
            var defaultData = new T();
            // A fresh save starts with LoginDayCount at its default and the stamp set to now, so
            // the first load on a later day counts it.
            defaultData.LastLoginTimestamp = TimeTool.GetTimeStamp(true);
            PlayerData = defaultData;
            _localSave.SaveData(PlayerData);
        }
    }

    private void OnApplicationQuit()
    {
        // Skipped when no data was ever set, so a null object is never written.
        if (PlayerData != null)
        {
            _localSave.SaveData(PlayerData);
        }
    }

    public void DownServerPlayerData()
    {
        // The result is discarded.
        _cloudSave.LoadData();
    }
}


public abstract class PlayerData
{
    /// <summary>
    ///     玩家登录天数
    /// </summary>
    public int LoginDayCount;
    
    /// <summary>
    ///     玩家上次登陆时间 用于结合LoginTime判断是否跨天登陆
    /// </summary>
    public long LastLoginTimestamp;
    
    /// <summary>
    /// 判断第一次创建初始化函数
    /// </summary>
    public abstract void Init();
}
