/// <summary>
/// Ranking entry whose Value, required by IData, returns Score.
/// </summary>
public class RankDataItem : IData
{
    public int Score;

    public int Value
    {
        get { return Score; }
    }
}
