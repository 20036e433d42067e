/*
 * Keeps the player's lasting statistics and item counts on a static Stats instance. Awake loads
 * every value from PlayerPrefs, then Start overwrites them from a JSON file in persistentDataPath
 * when that file exists and parses, so the file wins. The update methods set a PlayerPrefs key,
 * report to Social leaderboards or achievements, and rewrite the whole file through
 * SaveStatisticsData. GetGameInfo folds one finished game into the totals and records, and
 * UpdateInfo writes those counters to PlayerPrefs.
 */
using UnityEngine;
using System.IO;
using UnityEngine.SocialPlatforms;

public class Statistics : MonoBehaviour 
{
    /// <summary>
    /// Assigned in Awake, where each new instance replaces the last; IAPManager and Profile_Manager
    /// read it from here.
    /// </summary>
    public static Statistics Stats;

    //******STATISTICS DATA******//
    public int Currency;
    public int HighScore;
    public float GTime;
    public int TotalKills;
    public int HighestKills;
    public int TotalKillsWZack;
    public int TotalKillsWZoey;
    public float LongestTime;
    public float LongestTimeWZack;
    public float LongestTimeWZoey;
    public int ShotsFired;
    public int LongestCombo;
    public float TotalTimePlayed;
    public int TimesPlayed;

    //******ITEMS STATISTICS******//
    public int SpecialReadyAtStart_Item;
    public int MoreAmmo_Item;
    public int BodyArmor_Item;
    public int SpecialRecharge_Item;
    public int DobleComboUP_Item;

    void Awake()
    {
        Stats = this;
        // Missing keys read as 0.
        Currency = PlayerPrefs.GetInt("Currency");
        HighScore = PlayerPrefs.GetInt("HighScore");
        LongestTime = PlayerPrefs.GetFloat("LongestTime");

        TotalKills = PlayerPrefs.GetInt("TotalKills", 0);
        HighestKills = PlayerPrefs.GetInt("HighestKills", 0);
        TotalKillsWZack = PlayerPrefs.GetInt("TotalKillsWZack", 0);
        TotalKillsWZoey = PlayerPrefs.GetInt("TotalKillsWZoey", 0);
        LongestTimeWZack = PlayerPrefs.GetFloat("LongestTimeWZack", 0);
        LongestTimeWZoey = PlayerPrefs.GetFloat("LongestTimeWZoey", 0);
        ShotsFired = PlayerPrefs.GetInt("ShotsFired", 0);
        LongestCombo = PlayerPrefs.GetInt("LongestCombo", 0);
        TotalTimePlayed = PlayerPrefs.GetFloat("TotalTimePlayed", 0);
        TimesPlayed = PlayerPrefs.GetInt("TimesPlayed", 0);

        SpecialReadyAtStart_Item = PlayerPrefs.GetInt("I_SpecialReady", 0);
        MoreAmmo_Item = PlayerPrefs.GetInt("I_MoreAmmo", 0);
        BodyArmor_Item = PlayerPrefs.GetInt("I_BodyArmor", 0);
        SpecialRecharge_Item = PlayerPrefs.GetInt("I_SpecialRecharge", 0);
        DobleComboUP_Item = PlayerPrefs.GetInt("I_DobleComboUp", 0);

    }

    private void Start()
    {
        // Runs after Awake, so file values replace PlayerPrefs values; if the file is missing or
        // malformed, the PlayerPrefs values stay.
        LoadStatisticsData();
    }

    //CURRENCY
    public int GetCurrency()
    {
        return Currency;
    }

    /// <summary>
    /// Sets the total rather than adding to it, so callers pass the new total.
    /// </summary>
    public void UpdateCurrency(int Munny)
    {
        PlayerPrefs.SetInt("Currency", Munny);
        Currency = Munny;

        // Progress is a percentage of one million; for example, 250000 reports 25, and anything at
        // or above a million reports 100.
        if (Currency >= 1000000)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_ONE_MILLION", 100f, (bool success) => { });
        }
        else if (Currency < 1000000)
        {
            float m = Currency * 100f / 1000000;
            Social.ReportProgress("ACHIEVEMENT_ID_ONE_MILLION", m, (bool success) => { });
        }

        SaveStatisticsData();
    }

    //HIGHSCORE
    public int GetHighScore()
    {
        return HighScore;
    }

    /// <summary>
    /// Overwrites the stored score without comparing it to the old one.
    /// </summary>
    public void UpdateHighscore(int Score)
    {
        PlayerPrefs.SetInt("HighScore", Score);
        HighScore = Score;
        Social.ReportScore(HighScore, "LEADERBOARD_ID_HIGHSCORE", (bool success) => { });
        SaveStatisticsData();
    }

    //LONGEST TIME
    public float GetLongestTime()
    {
        return LongestTime;
    }
    public void UpdateLongestTime(float GTime)
    {
        PlayerPrefs.SetFloat("LongestTime", GTime);
        LongestTime = GTime;
        // Leaderboard scores are integers, so the time is multiplied by 1000 and truncated; for
        // example, 12.3456 becomes 12345.
        float m = LongestTime * 1000;
        Social.ReportScore((int)m, "LEADERBOARD_ID_LONGEST_TIME", (bool success) => { });
        SaveStatisticsData();
    }

	public void Items_Update_SpecialReadyAtStart (int value)
	{
        // The value is added, so a negative value subtracts; no lower bound is applied.
        SpecialReadyAtStart_Item += value;
        PlayerPrefs.SetInt("I_SpecialReady", SpecialReadyAtStart_Item);
        SaveStatisticsData();
	}
    public void Items_Update_MoreAmmo(int value)
	{
        MoreAmmo_Item += value;
        PlayerPrefs.SetInt("I_MoreAmmo", MoreAmmo_Item);
        SaveStatisticsData();
	}
    public void Items_Update_BodyArmor(int value)
	{
        BodyArmor_Item += value;
        PlayerPrefs.SetInt("I_BodyArmor", BodyArmor_Item);
        SaveStatisticsData();
	}
    public void Items_Update_SpecialRecharge(int value)
	{
        SpecialRecharge_Item += value;
        PlayerPrefs.SetInt("I_SpecialRecharge", SpecialRecharge_Item);
        SaveStatisticsData();
	}
    public void Items_Update_DobleComboUP(int value)
	{
        DobleComboUP_Item += value;
        PlayerPrefs.SetInt("I_DobleComboUp", DobleComboUP_Item);
        SaveStatisticsData();
	}

	/// <summary>
	/// GetGameInfo changes these counters only in memory, apart from Currency, so they reach
	/// PlayerPrefs only when this runs.
	/// </summary>
	public void UpdateInfo ()
	{
        PlayerPrefs.SetInt("TotalKills", TotalKills);
        PlayerPrefs.SetInt("HighestKills", HighestKills);
        PlayerPrefs.SetInt("TotalKillsWZack", TotalKillsWZack);
        PlayerPrefs.SetInt("TotalKillsWZoey", TotalKillsWZoey);
        PlayerPrefs.SetFloat("LongestTimeWZack", LongestTimeWZack);
        PlayerPrefs.SetFloat("LongestTimeWZoey", LongestTimeWZoey);
        PlayerPrefs.SetInt("ShotsFired", ShotsFired);
        PlayerPrefs.SetInt("LongestCombo", LongestCombo);
        PlayerPrefs.SetFloat("TotalTimePlayed", TotalTimePlayed);
        PlayerPrefs.SetInt("TimesPlayed", TimesPlayed);

        // The first achievement gets full progress, while the second gets the raw play count; for
        // example, 7 plays reports 7.
        if(TimesPlayed >= 1)
        {
            Social.ReportProgress("ACHIEVEMENT_ID_BE_ACTIVE", 100f, (bool success) => { });
            Social.ReportProgress("ACHIEVEMENT_ID_KEEP_COMING_BACK", TimesPlayed, (bool success) => { });
        }

        SaveStatisticsData();
	}

	/// <summary>
	/// Adds one game's kills and time to the chosen hero's totals, then updates the overall totals.
	/// Records are replaced and reported only when beaten; for example, 30 kills against a best of
	/// 25 reports 30. Earnings go through UpdateCurrency, which also rewrites the file. TimesPlayed
	/// and ShotsFired are not changed here.
	/// </summary>
	public void GetGameInfo (Hero Hero, float GameTime, int HighCombo, int Kills, int earnings)
	{
        // A Hero value other than these two cases updates no per-hero statistic.
        switch (Hero)
        {
            case Hero.Zack:
                TotalKillsWZack += Kills;
                if (GameTime > LongestTimeWZack)
                {
                    LongestTimeWZack = GameTime;
                }
                break;

            case Hero.Zoey:
                TotalKillsWZoey += Kills;
                if (GameTime > LongestTimeWZoey)
                {
                    LongestTimeWZoey = GameTime;
                }
                break;
        }

        if (Kills > HighestKills)
        {
            HighestKills = Kills;
            Social.ReportScore(HighestKills, "LEADERBOARD_ID_HIGHEST_KILLS", (bool success) => { });
        }
        
        if (HighCombo > LongestCombo)
        {
            LongestCombo = HighCombo;
            Social.ReportScore(LongestCombo, "LEADERBOARD_ID_MAX_COMBO", (bool success) => { });
        }
        
        TotalTimePlayed += GameTime;
        TotalKills += Kills;

        this.UpdateCurrency(this.GetCurrency() + earnings);
	}

	/// <summary>
	/// Copies every field into a StatisticsData snapshot and replaces the whole file on each call.
	/// </summary>
	public void SaveStatisticsData ()
	{
        StatisticsData data = new StatisticsData();
        data.Currency = Currency;
        data.HighScore = HighScore;
        data.LongestTime = LongestTime;
        data.TotalKills = TotalKills;
        data.HighestKills = HighestKills;
        data.TotalKillsWZack = TotalKillsWZack;
        data.TotalKillsWZoey = TotalKillsWZoey;
        data.LongestTimeWZack = LongestTimeWZack;
        data.LongestTimeWZoey = LongestTimeWZoey;
        data.ShotsFired = ShotsFired;
        data.LongestCombo = LongestCombo;
        data.TotalTimePlayed = TotalTimePlayed;
        data.TimesPlayed = TimesPlayed;
        data.SpecialReadyAtStart_Item = SpecialReadyAtStart_Item;
        data.MoreAmmo_Item = MoreAmmo_Item;
        data.BodyArmor_Item = BodyArmor_Item;
        data.SpecialRecharge_Item = SpecialRecharge_Item;
        data.DobleComboUP_Item = DobleComboUP_Item;

        File.WriteAllText(Application.persistentDataPath + "/StatisticsData.dat", JsonUtility.ToJson(data));
	}

	public void LoadStatisticsData ()
	{
        // With no file present, nothing changes.
        if(File.Exists(Application.persistentDataPath + "/StatisticsData.dat"))
        {
            StatisticsData data;
            try
            {
                data = JsonUtility.FromJson<StatisticsData>(File.ReadAllText(Application.persistentDataPath + "/StatisticsData.dat"));
            }
            catch (System.ArgumentException)
            {
                return;
            }

            Currency = data.Currency;
            HighScore = data.HighScore;
            LongestTime = data.LongestTime;
            TotalKills = data.TotalKills;
            HighestKills = data.HighestKills;
            TotalKillsWZack = data.TotalKillsWZack;
            TotalKillsWZoey = data.TotalKillsWZoey;
            LongestTimeWZack = data.LongestTimeWZack;
            LongestTimeWZoey = data.LongestTimeWZoey;
            ShotsFired = data.ShotsFired;
            LongestCombo = data.LongestCombo;
            TotalTimePlayed = data.TotalTimePlayed;
            TimesPlayed = data.TimesPlayed;
            SpecialReadyAtStart_Item = data.SpecialReadyAtStart_Item;
            MoreAmmo_Item = data.MoreAmmo_Item;
            BodyArmor_Item = data.BodyArmor_Item;
            SpecialRecharge_Item = data.SpecialRecharge_Item;
            DobleComboUP_Item = data.DobleComboUP_Item;
        }
	}
}
