/// <summary>
/// Plain data holder that LoadAllData fills by JSON deserialization, so its field names map to the
/// JSON keys.
/// </summary>
public class ConstantsValues
{
    public int DailyTask;
    public int WeeklyTask;
    public int RefreshByWeeklyOrMth;
    public int LowWeeklyScore;
    public int MidWeeklyScore;
    public int HighWeeklyScore;
    public int LowMthScore;
    public int MidMthScore;
    public int HighMthScore;
}
