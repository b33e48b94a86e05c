/*
 * Coroutine that opens an AssetBundle from the local data path and reads five JSON text assets one
 * after another. Each asset is deserialized into a property, then the bundle is unloaded and
 * LoadLocalGameDataSuccess fires. The properties stay null until LoadEventData finishes, so
 * readers must wait for that event.
 */
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;

public class LoadAllData : MonoSingle<LoadAllData>
{
    private bool _loading;

    public ConstantsValues ConstantsValues { get; private set; }
    public CharacterInfoDict CharacterInfoDict { get; private set; }

    public LevelRandomTable RandomTable { get; private set; }
    
    public AchievementContainer AchievementContainer { get; private set; }
    
    public RankListData RankListData { get; private set; }

    public IEnumerator LoadEventData()
    {
        Debug.Log("start load from local file");
        AssetBundle bundle = AssetBundle.LoadFromFile($"{ApplicationConst.LocalDataPath}/{ApplicationConst.AbPackageName}");
        
        
        var loadRandomTabel = bundle.LoadAssetAsync<TextAsset>(ApplicationConst.LevelUpRandom);
        yield return loadRandomTabel;
        // The cast yields null text when the asset is not a TextAsset, and
        // JsonConvert.DeserializeObject throws ArgumentNullException on null input.
        RandomTable = JsonConvert.DeserializeObject<LevelRandomTable>((loadRandomTabel.asset as TextAsset)?.text);

        var loadAchievements = bundle.LoadAssetAsync<TextAsset>(ApplicationConst.Achievement);
        yield return loadAchievements;
        AchievementContainer = JsonConvert.DeserializeObject<AchievementContainer>((loadAchievements.asset as TextAsset)?.text);
        var loadConstantsValues = bundle.LoadAssetAsync<TextAsset>(ApplicationConst.ConstantsValues);
        yield return loadConstantsValues;
        ConstantsValues = JsonConvert.DeserializeObject<ConstantsValues>((loadConstantsValues.asset as TextAsset)?.text);
        
        
        var loadRankData = bundle.LoadAssetAsync<TextAsset>(ApplicationConst.RankScore);
        yield return loadRankData;
        RankListData = JsonConvert.DeserializeObject<RankListData>((loadRankData.asset as TextAsset)?.text);

        var loadCharacterInfoDict = bundle.LoadAssetAsync<TextAsset>(ApplicationConst.CharacterIcon);
        yield return loadCharacterInfoDict;
        CharacterInfoDict = JsonConvert.DeserializeObject<CharacterInfoDict>((loadCharacterInfoDict.asset as TextAsset)?.text);

        // Passing false frees the bundle but keeps assets already loaded from it. The deserialized
        // objects no longer depend on the bundle.
        bundle.Unload(false);
        // Fires only after all five loads have finished.
        FrameWorkEvent.LoadLocalGameDataSuccess();
        Debug.Log("end load from local file");
    }
}
