/*
 * Each fact launches the scene afresh through GameTest and plays one job as a player would,
 * through clicks, toggles, sliders, keys and timed frames. Some facts write a StatisticsData file
 * into the save folder before Launch, and others set statistics through Stats, so the starting
 * supplies and upgrades are known. Outcomes are read from on-screen texts, component fields, the
 * captured log and the saved files. Several expected counts follow from a launch with no save
 * showing 100 supplies and a clip of 6.
 */
using System.IO;
using System.Linq;
using Behaviors;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One short test for each job of shared/JOBS.md.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void LaunchShowsTheMenuWithSavedStatisticsAndGivesTheDailyPrize()
    {
        Directory.CreateDirectory(saves);
        // Seeds the save folder before Launch, so the menu must read these values from
        // StatisticsData.dat.
        File.WriteAllText(Path.Combine(saves, "StatisticsData.dat"), JsonUtility.ToJson(new StatisticsData { HighScore = 500, Currency = 40, MoreAmmo_Item = 2 }));
        Launch();
        Assert.True(Shown("MenuPanel"));
        Assert.False(Shown("GamePanel"));
        Assert.Equal("500", Text("HighScore"));
        // The saved 40 shows as 140, so launching added 100, the same amount a launch with no save
        // shows.
        Assert.Equal("140", Text("Supplies"));
        Assert.Equal("2", Text("More ammo"));
        Assert.Equal(Hero.Zack, Player.hero);
        // Zack is the default hero, and only the chosen hero's object stays active.
        Assert.False(Menu.Instance.Heroes[1].gameObject.activeSelf);
        Assert.True(DataHelper.Instance.IsConnectedToGoogleServices);
        Assert.Contains("OnInitialized: PASS", Log);
    }

    [Fact]
    public void ChosenHeroIsTheOnlyOneActiveAndIsRemembered()
    {
        Launch();
        Click("Heroes");
        Click("Zoey");
        Assert.Equal(Hero.Zoey, Player.hero);
        Assert.False(Menu.Instance.Heroes[0].gameObject.activeSelf);
        // Relaunching reads the same saves folder, so Zoey must have been stored there.
        Launch();
        Assert.Equal(Hero.Zoey, Player.hero);
    }

    [Fact]
    public void PlayUsesUpgradesAndSpawnsZombiesAsTheClockRuns()
    {
        Launch();
        // With one MoreAmmo upgrade, starting a game uses it: the menu count drops to 0 and
        // maxAmmo is 8, two above the 6 a reload gives.
        Stats.Items_Update_MoreAmmo(1);
        StartGame();
        Assert.True(Shown("GamePanel"));
        Assert.Equal("0", Text("More ammo"));
        Assert.Equal(8, Player.maxAmmo);
        Assert.Equal(8, Object.FindObjectOfType<AmmoDrum>().Bullets.Count);
        // After 8 seconds of frames, zombies are on the field and the clock reads 00:08.
        Host.Wait(8);
        Assert.NotEmpty(Manager.ListOfEnemiesLeft.Concat(Manager.ListOfEnemiesRight));
        Assert.StartsWith("00:08", Text("Time"));
        Assert.True(Find<Camera>("Camera").transform.position.y > 4);
    }

    [Fact]
    public void ShootingKillsTheNearestZombieAndAnEmptyGunWarns()
    {
        Launch();
        StartGame();
        // Waits for exactly one zombie so the shot has a single target; whichever list holds it
        // tells which side to shoot.
        Until(() => Manager.ListOfEnemiesLeft.Count + Manager.ListOfEnemiesRight.Count == 1);
        bool left = Manager.ListOfEnemiesLeft.Count == 1;
        Click(left ? "ShootLeft" : "ShootRight");
        // One kill gives 10 points, combo 1 and one step of the special bar, and it takes ammo
        // from 6 to 5, with the drum matching.
        Assert.Equal(1, Player.killCount);
        Assert.Equal(10, Player.Score);
        Assert.Equal(1, Player.currentCombo);
        Assert.Equal(1, Player.SpecialBar);
        Assert.True(Menu.Instance.fadeOn);
        Assert.Equal(5, Player.ammo);
        Assert.Equal(5, Object.FindObjectOfType<AmmoDrum>().Bullets.Count);
        // A shot at the empty side misses and resets the combo but still uses a bullet: 5 → 4,
        // then four more shots leave 0.
        Click(left ? "ShootRight" : "ShootLeft");
        Assert.Equal(0, Player.currentCombo);
        for (int i = 0; i < 4; i++)
            Click("ShootLeft");
        Assert.Equal(0, Player.ammo);
        Assert.False(Shown("ReloadSign"));
        // The click on an empty gun shows ReloadSign and plays EmptyClip. ShotsFired is 6, the six
        // shots that had ammo, without the empty click.
        Click("ShootLeft");
        Assert.True(Shown("ReloadSign"));
        Assert.Equal(Player.gun.EmptyClip, Player.gun.GetComponent<AudioSource>().lastOneShot);
        Assert.Equal(6, Stats.ShotsFired);
    }

    [Fact]
    public void ReloadFillsAmmoAndDrum()
    {
        Launch();
        StartGame();
        // Six shots empty the gun and the seventh clicks empty; after Reload and one frame, ammo
        // and drum are back at 6.
        for (int i = 0; i < 7; i++)
            Click("ShootLeft");
        Click("Reload");
        Host.Frame();
        Assert.Equal(6, Player.ammo);
        Assert.Equal(6, Object.FindObjectOfType<AmmoDrum>().Bullets.Count);
        Assert.False(Shown("ReloadSign"));
        Assert.Equal("6", Text("Ammo"));
    }

    [Fact]
    public void SpecialGivesEndlessAmmoForFiveSeconds()
    {
        Launch();
        // SpecialReadyAtStart makes the bar full when the game starts, shown by its full colour
        // and the ready sound.
        Stats.Items_Update_SpecialReadyAtStart(1);
        StartGame();
        Assert.Equal(Menu.Instance.fullBarColor, Menu.Instance.Specialbar.color);
        Assert.True(Menu.Instance.Audio_SpecialReady.isPlaying);
        // While the special runs, a shot leaves ammo at 6 and the counter shows ∞. About 5.1
        // seconds later it has ended, with the bar emptied and its colour back to default.
        Click("Special");
        Click("ShootLeft");
        Host.Frame();
        Assert.Equal("∞", Text("Ammo"));
        Assert.Equal(6, Player.ammo);
        Host.Wait(5.1f);
        Assert.False(Player.SpecialActive);
        Assert.Equal(0, Player.SpecialBar);
        Assert.Equal(Menu.Instance.defaultBarColor, Menu.Instance.Specialbar.color);
    }

    [Fact]
    public void ZombiesWalkInAndBite()
    {
        Launch();
        StartGame();
        // Waits for the first bite (health below 3); one more frame lets the Vitals animator hold
        // Health 2.
        Until(() => Player.GetPlayerHealth() < 3);
        Host.Frame();
        Assert.Equal(2, Menu.Instance.Vitals.GetInteger("Health"));
    }

    [Fact]
    public void PlayerDownOffersAContinue()
    {
        Launch();
        StartGame();
        GoDown();
        Host.Frame();
        Assert.True(Shown("ContinuePanel"));
        Assert.False(Shown("Controls"));
        // The continue offer counts down from 5, and reviving costs 100, which the 100 supplies of
        // a new launch can pay.
        Assert.Equal("5", Text("ContinueTimer"));
        Assert.Equal("Revive 100", Text("ReviveText"));
        Assert.True(Menu.Instance.ContinuePay.interactable);
        Assert.True(Menu.Instance.ContinueVideoReward.interactable);
    }

    [Fact]
    public void PayingRevivesAndSpawningResumesLater()
    {
        Launch();
        StartGame();
        GoDown();
        Click("ContinuePay");
        // The 100 supplies less the 100 revive leave 0. Health is back at 3, and every zombie
        // still listed is dead.
        Assert.Equal(0, Stats.Currency);
        Assert.False(Menu.PlayerDown);
        Assert.Equal(3, Player.GetPlayerHealth());
        Assert.False(Shown("ContinuePanel"));
        Assert.All(Manager.ListOfEnemiesLeft.Concat(Manager.ListOfEnemiesRight), z => Assert.True(z.GetComponent<Enemy>().health <= 0));
        // Spawning is paused right after the revive and is running again within 3.1 seconds.
        Assert.False(Manager.Instance.Spawning);
        Host.Wait(3.1f);
        Assert.True(Manager.Instance.Spawning);
    }

    [Fact]
    public void VideoRevives()
    {
        Launch();
        StartGame();
        GoDown();
        Host.Frame();
        Click("ContinueVideoReward");
        // The rewarded video is logged as shown, and the player is no longer dead.
        Assert.Contains("Ad shown: rewardedVideo", Log);
        Assert.False(Player.GetDead());
    }

    [Fact]
    public void GameOverShowsTheResultsAndSavesThem()
    {
        Launch();
        StartGame();
        Until(() => Manager.ListOfEnemiesLeft.Count + Manager.ListOfEnemiesRight.Count == 1);
        // One kill before going down, so the results show 1 kill, a score of 10 and 1 earned.
        Click(Manager.ListOfEnemiesLeft.Count == 1 ? "ShootLeft" : "ShootRight");
        GoDown();
        Click("Cancel");
        Assert.True(Shown("RestartPanel"));
        Assert.Equal("1", Text("R_Kills"));
        Assert.Equal("10", Text("R_Score"));
        Assert.Equal("1", Text("R_Earnings"));
        Assert.False(Menu.Instance.R_button.interactable);
        // The restart button unlocks within 2.1 seconds. The 1 earned is added to the 100 of
        // launch, giving 101, and the totals are stored in PlayerPrefs and StatisticsData.dat.
        Host.Wait(2.1f);
        Assert.True(Menu.Instance.R_button.interactable);
        Assert.Equal(101, Stats.Currency);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalKills"));
        Assert.Contains("\"TimesPlayed\":1", File.ReadAllText(Path.Combine(saves, "StatisticsData.dat")));
    }

    [Fact]
    public void RestartResetsAndReturnsToTheMenu()
    {
        Launch();
        StartGame();
        GoDown();
        Click("Cancel");
        Host.Wait(2.1f);
        Click("R_button");
        // Waits up to 3 seconds for the fade to black, then 4 more for the menu, with enemies,
        // spawn count and health reset and the black screen cleared.
        Until(() => Menu.Instance.Blackscreen.color == Color.black, 3);
        Host.Wait(4);
        Assert.True(Shown("MenuPanel"));
        Assert.False(Menu.GameStarted);
        Assert.Empty(Manager.ListOfEnemiesLeft.Concat(Manager.ListOfEnemiesRight));
        Assert.Equal(0, Manager.Instance.zSpanwed);
        Assert.Equal(3, Player.GetPlayerHealth());
        Assert.Equal(Color.clear, Menu.Instance.Blackscreen.color);
    }

    [Fact]
    public void PauseStopsTimeAndQuitRestarts()
    {
        Launch();
        StartGame();
        Host.Wait(1);
        Click("Pause");
        Host.Frame();
        // The clock text is read one frame after Pause; it must stay the same through a second of
        // frames, then move after Resume.
        string clock = Text("Time");
        Host.Wait(1);
        Assert.Equal(clock, Text("Time"));
        Assert.True(Shown("PausePanel"));
        Click("Resume");
        Host.Wait(1);
        Assert.NotEqual(clock, Text("Time"));
        Click("Pause");
        Click("Quit");
        // Quit from the pause menu puts the time scale back at 1 and returns to the menu within 5
        // seconds.
        Assert.Equal(1, Time.timeScale);
        Host.Wait(5);
        Assert.True(Shown("MenuPanel"));
    }

    [Fact]
    public void BuyingAnUpgradeTakesSupplies()
    {
        Launch();
        Stats.UpdateCurrency(1000);
        Click("Shop");
        Assert.Null(Host.Toggle("Upgrade"));
        // Prices are shown with a thousands separator; DC, priced 2,500, is not interactable with
        // 1000 held.
        Assert.Equal("500", Text("ARAS price"));
        Assert.Equal("2,500", Text("DC price"));
        Assert.False(Find<Button>("DC").interactable);
        // MP takes all 1000 and adds one MoreAmmo, after which ARAS at 500 is no longer
        // interactable.
        Click("MP");
        Assert.Equal(0, Stats.Currency);
        Assert.Equal(1, Stats.MoreAmmo_Item);
        Assert.False(Find<Button>("ARAS").interactable);
        Click("Back");
        Assert.Equal("1", Text("More ammo"));
    }

    [Fact]
    public void VideoGivesSuppliesAndPacksGoToTheUnpaidStore()
    {
        Launch();
        Click("Shop");
        Assert.Null(Host.Toggle("Supplies"));
        // The video adds 100 to the 100 of launch, giving 200, and counts once in timesShopVideo.
        // The 1000 pack is then refused by the store, which Launch set not to pay, so supplies
        // stay at 200.
        Click("Video");
        Assert.Equal(200, Stats.Currency);
        Assert.Equal("200", Text("Supplies"));
        Assert.Equal(1, TimeHelper.Instance.timesShopVideo);
        Click("Supplies1000");
        Assert.Contains("OnPurchaseFailed", Log);
        Assert.Equal(200, Stats.Currency);
    }

    [Fact]
    public void OptionsSetSoundQualityAndAds()
    {
        Launch();
        Click("Options");
        Click("Sound");
        Assert.Equal(1, Find<Slider>("Music").value);
        // The Effects slider drives effect sources such as Audio_Reload: 0.25 in gives volume
        // 0.25.
        Assert.Null(Host.Slide("Effects", 0.25f));
        Assert.Equal(0.25f, Menu.Instance.Audio_Reload.volume);
        Click("Back");
        Click("Quality");
        // Down moves quality to Medium, level 1, and turning Shadows off makes Apply set
        // shadowDistance to 0.
        Click("Down");
        Assert.Equal("Medium", Text("QualityLevel"));
        Assert.Null(Host.Toggle("Shadows"));
        Click("Apply");
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal(0, QualitySettings.shadowDistance);
        Click("Etc");
        // NoAds leaves ads on and its button still usable, and Restore only logs that the platform
        // is not supported.
        Click("NoAds");
        Assert.False(TimeHelper.Instance.AdsOff);
        Assert.True(OptionsManager.instance.AdsBtn.interactable);
        Click("Restore");
        Assert.Contains("Not supported on this platform", Log);
        // QualitySettings is static and Launch does not reset it, so level 2 and shadow distance
        // 40 are put back for the facts that run later.
        QualitySettings.SetQualityLevel(2);
        QualitySettings.shadowDistance = 40;
    }

    [Fact]
    public void ProfileShowsTheSavedStatistics()
    {
        Directory.CreateDirectory(saves);
        File.WriteAllText(Path.Combine(saves, "StatisticsData.dat"), JsonUtility.ToJson(new StatisticsData { TotalKills = 42, LongestTimeWZoey = 61.5f }));
        Launch();
        Click("Profile");
        Assert.True(Shown("ProfilePanel"));
        Assert.Equal("42", Text("TotalKills"));
        // 61.5 seconds shows as minutes, seconds and hundredths: 01:01.50.
        Assert.Equal("01:01.50", Text("LongestTimeZoey"));
    }

    [Fact]
    public void LeaderboardsShowWhatTheGameReported()
    {
        Launch();
        Stats.UpdateHighscore(1234);
        Stats.UpdateCurrency(250000);
        Click("Leaderboard");
        Click("Leaderboards");
        Click("Achievements");
        Assert.Contains("LEADERBOARD_ID_HIGHSCORE 1234", Log);
        // 250000 supplies against the one-million achievement is logged as 25%.
        Assert.Contains("ACHIEVEMENT_ID_ONE_MILLION 25%", Log);
    }

    [Fact]
    public void DailyPanelShowsTheWeek()
    {
        Launch();
        Click("Daily");
        Host.Frame();
        // Seven days are shown: day 0 is ticked, day 1 offers one SpecialReady, and the last prize
        // is 100 coins.
        DailyItem[] week = World.All<DailyItem>().ToArray();
        Assert.Equal(7, week.Length);
        Assert.True(week[0].toogleImage.gameObject.activeSelf);
        Assert.False(week[1].toogleImage.gameObject.activeSelf);
        Assert.Equal("x1", week[1].dailyText.text);
        Assert.Equal("SpecialReady", week[1].dailyImage.sprite.name);
        Assert.Equal("Coins", Find<Image>("LastPrize").sprite.name);
        Assert.Equal("x100", Text("LastPrizeAmount"));
        Click("Close");
        Assert.False(Shown("DailyPanel"));
    }

    [Fact]
    public void LoadSceneShowsATipAndBuildsTheSceneAnew()
    {
        Launch();
        Menu before = Menu.Instance;
        // Asking for scene 3 only logs that it can't be loaded.
        Menu.Instance.LoadSceneNum(3);
        Assert.Contains("Cant load scene num3", Log);
        Click("LoadScene");
        Assert.True(Shown("LoadingPanel"));
        Assert.Contains(Text("Tip"), Object.FindObjectOfType<Tips_Scripts>().Texts);
        // One frame runs the pending load, which builds a new Menu that shows 100 supplies again.
        Host.Frame();
        Assert.NotSame(before, Menu.Instance);
        Assert.True(Shown("MenuPanel"));
        Assert.False(Shown("LoadingPanel"));
        Assert.Equal("100", Text("Supplies"));
    }

    [Fact]
    public void ExitAndEscapeQuit()
    {
        Launch();
        Click("Exit");
        Assert.True(Application.quitRequested);
        Launch();
        // Escape requests a quit just like the Exit button.
        Host.Key("escape");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void DebugKeysSpawnOneZombieOfThatType()
    {
        Launch(debug: true);
        // In debug mode, key 4 spawns exactly one Heavy zombie and counts it in Heavies.
        Host.Key("4");
        Host.Frame();
        Transform heavy = Manager.ListOfEnemiesLeft.Concat(Manager.ListOfEnemiesRight).Single();
        Assert.Equal(ZombieType.Heavy, heavy.GetComponent<Enemy>().Type);
        Assert.Equal(1, Manager.Instance.Heavies);
    }

    [Fact]
    public void VitalsStatesPlayHeartbeatFlatlineAndSilence()
    {
        Launch();
        Animator vitals = Menu.Instance.Vitals;
        AudioSource audio = vitals.GetComponent<AudioSource>();
        InDanger[] states = vitals.GetBehaviours<InDanger>();
        // The three InDanger states, in order, start the heartbeat, switch to the flatline and
        // stop the sound.
        states[0].OnStateEnter(vitals, default, 0);
        Assert.Equal(Vitals_Audio.instance.a_HeartRate, audio.clip);
        Assert.True(audio.isPlaying);
        states[1].OnStateEnter(vitals, default, 0);
        Assert.Equal(Vitals_Audio.instance.a_Flatline, audio.clip);
        states[2].OnStateEnter(vitals, default, 0);
        Assert.False(audio.isPlaying);
        // ChangeBoolValue sets Hit on enter and, with onExitReverse, clears it on exit.
        var change = new ChangeBoolValue { boolName = "Hit", value = true, applyOnEnter = true, onExitReverse = true };
        change.OnStateEnter(vitals, default, 0);
        Assert.True(vitals.GetBool("Hit"));
        change.OnStateExit(vitals, default, 0);
        Assert.False(vitals.GetBool("Hit"));
    }

    [Fact]
    public void TutorialHintsFadeAfterFiveSeconds()
    {
        Launch();
        StartGame();
        // At 4.5 seconds the hints are still fully opaque; by 6.5 seconds they have faded below
        // 0.01.
        Host.Wait(4.5f);
        Assert.Equal(1, Find<Image>("HintLeft").color.a);
        Host.Wait(2);
        Assert.True(Find<Image>("HintLeft").color.a < 0.01f);
        Assert.True(Find<Text>("HintRightText").color.a < 0.01f);
    }

    [Fact]
    public void SavedDataSurvivesANewLaunch()
    {
        Launch();
        // 600 supplies less ARAS's 500 give the 100 read after the relaunch, along with the
        // SpecialReady upgrade, music at 0.4 and the first daily prize marked obtained.
        Stats.UpdateCurrency(600);
        Click("Shop");
        Host.Toggle("Upgrade");
        Click("ARAS");
        AudioManager.instance.SetMusicLVL(0.4f);
        Launch();
        Assert.Equal(100, Stats.Currency);
        Assert.Equal(1, Stats.SpecialReadyAtStart_Item);
        Assert.Equal(0.4f, AudioManager.instance.music.volume);
        Assert.True(TimeHelper.Instance.prizeManager.prizesList[0].obtained);
    }
}
