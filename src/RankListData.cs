/*
 * Holds ranking lists keyed by RankType, which JSON deserialization fills. It can return a sorted
 * top list or build the Integral list from scores.
 */
using System;
using System.Collections.Generic;
using System.Linq;


public class RankListData
{
    public Dictionary<RankType, List<RankDataItem>> RankDataContainers;

    public List<RankDataItem> GetDataByType(RankType rankType)
    {
        if (RankDataContainers.ContainsKey(rankType))
        {
            // Sorts descending by Value and keeps the first 100. Example: scores 5, 9 and 7 come
            // back as 9, 7, 5.
            return RankDataContainers[rankType].OrderBy(da => da.Value).Reverse().Take(GameConst.RankCount).ToList();
        }

        return new List<RankDataItem>();
    }


    public void UpdateIntegralValue(List<int> randomScore)
    {
        List<RankDataItem> rankDataItems = new List<RankDataItem>();
        // Dictionary.Add throws if an Integral list already exists, so this method can run only
        // once per instance.
        RankDataContainers.Add(RankType.Integral, rankDataItems);
        foreach (var score in randomScore)
        {
            RankDataContainers[RankType.Integral].Add(new RankDataItem(){Score = score});
        }
    }
}
