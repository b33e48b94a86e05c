/*
 * Owns the saved player data and the separately saved achievement and weekly rank data. Awake
 * registers the single instance and builds an AES-encrypted ES3 setting for the achievement file.
 * OnSingleCreate creates the local save, loads player data, then loads StaticData from that file,
 * or creates and saves a new one. UpdateSaveMap copies the board into PlayerData.Map, either fully
 * from the tile matrix or by replaying a move stack, records whether the game is over and saves
 * the player data.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

public class TKDataManager : UserPrefsManager<PlayerDataTK>
{
    #region Instance -----
    private static TKDataManager _instance;
    /// <summary>
    /// 静态数据 包含所有成就相关的数据 存储目录与玩家游戏数据不一致
    /// </summary>
    public StaticData StaticData { get; private set; }
    private ES3Settings _achiSaveSetting;
    public static TKDataManager Instance
    {
        get { return _instance; }
        // The first instance assigned stays; a different later one is destroyed along with its
        // GameObject.
        set
        {
            if (_instance == null)
                _instance = value;
            else if (_instance != value)
            {
                Debug.LogWarning("TKDataManager have more Instance, need destroy last one where name is "
                                 + value.name);
                Destroy(value.gameObject);
            }
        }
    }
    private void Awake()
    {
        Instance = this;
        // This setting has to exist before any achievement load or save, since both pass it to
        // ES3.
        _achiSaveSetting = new ES3Settings(ApplicationConst.LocalAchievementPath,
            ES3.EncryptionType.AES,ApplicationConst.SavePassword);
    }
    #endregion

    public void UpdateSaveMap(bool isGameOver, Stack<ItemMovementDetail> moves = null)
    {
        // Without moves, every cell is rewritten from the matrix: empty cells become 0, the others
        // take their tile level.
        if (moves == null)
        {
            for (int i = 0; i < GameConst.Rows; i++)
            {
                for (int j = 0; j < GameConst.Columns; j++)
                {
                    if (MonoSingle<GameTileManager>.I.Matrix[i, j] == null)
                        PlayerData.Map[i * GameConst.Columns + j] = 0;
                    else
                        PlayerData.Map[i * GameConst.Columns + j] = MonoSingle<GameTileManager>.I.Matrix[i, j].Level;
                }
            }
        }
        else
        {
            // A stack enumerates newest first, so Reverse replays moves oldest to newest; for a
            // merge, the target cell takes its level from the current matrix, not from the move.
            foreach (var tileActor in moves.Reverse())
                switch (tileActor.MoveType)
                {
                    case MoveType.Add:
                        PlayerData.Map[tileActor.NewRow * GameConst.Columns + tileActor.NewColumn]
                            = tileActor.NewLevel;
                        break;
                    case MoveType.Delete:
                        PlayerData.Map[tileActor.NewRow * GameConst.Columns + tileActor.NewColumn] = 0;
                        break;
                    case MoveType.Merge:
                        PlayerData.Map[tileActor.MergeOnePos.x * GameConst.Columns + tileActor.MergeOnePos.y] = 0;
                        PlayerData.Map[tileActor.NewRow * GameConst.Columns + tileActor.NewColumn] =
                            MonoSingle<GameTileManager>.I.Matrix[tileActor.NewRow,tileActor.NewColumn].Level;
                        break;
                    // Move and Merge both clear the cell at MergeOnePos before writing the cell at
                    // NewRow, NewColumn.
                    case MoveType.Move:
                        PlayerData.Map[tileActor.MergeOnePos.x * GameConst.Columns + tileActor.MergeOnePos.y] = 0;
                        PlayerData.Map[tileActor.NewRow * GameConst.Columns + tileActor.NewColumn] = tileActor.NewLevel;
                        break;
                }
        }

        // A finished game clears IsHasUnfinishedGame; any other save marks an unfinished game.
        if (isGameOver)
            PlayerData.IsHasUnfinishedGame = false;
        else
            PlayerData.IsHasUnfinishedGame = true;
        _localSave.SaveData(PlayerData);
    }

    /// <summary>
    /// Sets up the player save, loads player data, then the achievement and rank data.
    /// </summary>
    public override void OnSingleCreate()
    {
        _localSave = new LocalDataSave<PlayerDataTK>();
        GetPlayerDataAndInit();
        LoadOrInitAchievementAndRank();
    }

    /// <summary>
    ///  从本地加载或者初始化成就相关数据
    /// </summary>
    private void LoadOrInitAchievementAndRank()
    {
        // A missing file or a null deserialising result leaves StaticData null, which leads to a
        // new StaticData that is saved at once.
        GetAchievementDataAndInit();
        if (StaticData == null)
        {
            StaticData = new StaticData();
            SaveAchievementOrWeekRank();
        }
    }

    private void GetAchievementDataAndInit()
    {
        if (!File.Exists(ApplicationConst.LocalAchievementPath))
        {
            StaticData = null;
            return;
        }
        var content = ES3.Load<string>(ApplicationConst.SaveAchiDataKey,_achiSaveSetting);
        // Replace makes the loaded lists take the place of those the StaticData constructor built,
        // rather than being appended to them.
        var data = JsonConvert.DeserializeObject<StaticData>(content,
            new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
        if (data != null)
        {
            StaticData = data;
            return;
        }
        StaticData = null;
    }

    /// <summary>
    /// Serialises all of StaticData to JSON and stores the string under SaveAchiDataKey in the
    /// encrypted file, the key the load reads back.
    /// </summary>
    public void SaveAchievementOrWeekRank()
    {
        var json = JsonConvert.SerializeObject(StaticData);
        ES3.Save(ApplicationConst.SaveAchiDataKey, json, _achiSaveSetting);
        LogTool.Debug("save user achievement prefs");
    }
}
