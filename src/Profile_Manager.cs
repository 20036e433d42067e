/*
 * Fills the profile screen's text fields from the shared Statistics instance when the screen
 * starts; times are formatted through Menu.GetTime and counts with ToString.
 */
using UnityEngine;
using UnityEngine.UI;

public class Profile_Manager : MonoBehaviour 
{
    public Statistics Stats;
    public Text Highscore;
    public Text TimesPlayed;
    public Text ShotsFired;
    public Text LongestCombo;
    public Text longestTime;
    public Text LGZack;
    public Text LGZoey;
    public Text TotalTimePlayed;
    public Text TotalKills;
    public Text HighKills;
    public Text TKZack;
    public Text TKZoey;

    void Start()
    {
        // Read in Start, after every Awake in the scene, so Statistics.Stats is assigned when both
        // objects share a scene.
        Stats = Statistics.Stats;
        LoadText();
    }

    /// <summary>
    /// Public, so it can be called again to refresh the screen after the statistics change.
    /// </summary>
    public void LoadText()
    {
        Highscore.text = Stats.HighScore.ToString();
        TimesPlayed.text = Stats.TimesPlayed.ToString();
        ShotsFired.text = Stats.ShotsFired.ToString();
        LongestCombo.text = Stats.LongestCombo.ToString();
        longestTime.text = Menu.GetTime(Stats.LongestTime);
        LGZack.text = Menu.GetTime(Stats.LongestTimeWZack);
        LGZoey.text = Menu.GetTime(Stats.LongestTimeWZoey);
        TotalTimePlayed.text = Menu.GetTime(Stats.TotalTimePlayed);
        TotalKills.text = Stats.TotalKills.ToString();
        HighKills.text = Stats.HighestKills.ToString();
        TKZack.text = Stats.TotalKillsWZack.ToString();
        TKZoey.text = Stats.TotalKillsWZoey.ToString();
    }
}
