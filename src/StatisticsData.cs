/// <summary>
/// Plain serializable record of currency, high score, kill, shot, combo and time figures, play
/// counts and five item counters. It has no behaviour of its own, so the code that loads or saves
/// it decides what each field means.
/// </summary>
[System.Serializable]
public class StatisticsData
{
    public int Currency;
    public int HighScore;
    public float LongestTime;
    public int TotalKills;
    public int HighestKills;
    public int TotalKillsWZack;
    public int TotalKillsWZoey;
    public float LongestTimeWZack;
    public float LongestTimeWZoey;
    public int ShotsFired;
    public int LongestCombo;
    public float TotalTimePlayed;
    public int TimesPlayed;
    public int SpecialReadyAtStart_Item;
    public int MoreAmmo_Item;
    public int BodyArmor_Item;
    public int SpecialRecharge_Item;
    public int DobleComboUP_Item;
}
