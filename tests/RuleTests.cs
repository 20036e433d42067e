/*
 * Tests the game's rules by driving the running game the way a player would, with clicks, key
 * presses, waits and polling, and then asserting on the game's shared state in Manager, Player,
 * Stats, Menu and the shop and prize managers. Every test starts with Launch. With debug on,
 * number keys spawn single zombies, so the tests can control exactly what is on the field.
 * Progress is kept between launches in PlayerPrefs and in files under saves. Writing a fixed
 * LastPrizeDay value before Launch is how the tests make that launch count as a new day.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on, related cases grouped.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// Builds a fresh array on each access, so callers get a snapshot that later spawns or deaths
    /// do not change.
    /// </summary>
    static Transform[] Zombies => Manager.ListOfEnemiesLeft.Concat(Manager.ListOfEnemiesRight).ToArray();

    /// <summary>
    /// Shoots the side that has a zombie, preferring left. With both sides empty it clicks
    /// ShootRight, which is a miss.
    /// </summary>
    static void ShootAZombie() => Click(Manager.ListOfEnemiesLeft.Count > 0 ? "ShootLeft" : "ShootRight");

    /// <summary>
    /// Plays one game through to the menu: the player goes down, declines the revive, waits for the
    /// restart panel and presses restart. The wait ends only once the black fade is fully clear, so
    /// a following call starts from an idle menu.
    /// </summary>
    static void GameOverAndRestart()
    {
        StartGame();
        GoDown();
        Click("Cancel");
        Host.Wait(2.1f);
        Click("R_button");
        Until(() => Shown("MenuPanel") && Menu.Instance.Blackscreen.color == Color.clear);
    }

    [Fact]
    public void GameSpawnsOnlyNormalZombiesUntilFiveAndThenSpeedsUp()
    {
        Launch();
        StartGame();
        Until(() => Manager.Instance.zSpanwed == 5);
        Assert.All(Zombies, z => Assert.Equal(ZombieType.Normal, z.GetComponent<Enemy>().Type));
        Assert.True(Manager.Instance.spawnMediums);
        // After the fifth spawn one speed-up has been applied: 1.5 × 0.9 = 1.35.
        Assert.Equal(1.35f, Manager.Instance.maxSpawnTime, 3);
    }

    [Fact]
    public void SpawnerUnlocksTypesInOrder()
    {
        Launch(debug: true);
        StartGame();
        Manager m = Manager.Instance;
        // Each pass spawns one zombie, kills it and reloads, so the spawn count equals the loop
        // index. The flags must switch on exactly at 5, 10, 20, 40 and 60 spawns.
        for (int spawned = 1; spawned <= 60; spawned++)
        {
            Host.Key("1");
            ShootAZombie();
            Click("Reload");
            Host.Wait(0.5f);
            Assert.Equal(spawned >= 5, m.spawnMediums);
            Assert.Equal(spawned >= 10, m.spawnCrawler);
            Assert.Equal(spawned >= 20, m.spawnHeavy);
            Assert.Equal(spawned >= 40, m.spawnJumper);
            Assert.Equal(spawned >= 60, m.spawnReviver);
        }
        // Six 0.9 steps have been applied by spawn 60: 0.9^6 ≈ 0.531, and 1.5 × 0.531 ≈ 0.797. The
        // clamp leaves the product unchanged because it already lies between 0 and 1.
        Assert.Equal(1.5f * Mathf.Clamp(0.9f * 0.9f * 0.9f * 0.9f * 0.9f * 0.9f, 0, 1), m.maxSpawnTime, 3);
    }

    [Fact]
    public void DeadZombieSinksIntoTheFinishZoneAndGoesBackToItsPool()
    {
        Launch(debug: true);
        StartGame();
        Host.Key("1");
        Transform zombie = Zombies.Single();
        // One normal zombie is out of the pool, so nine remain and the pool holds ten.
        Assert.Equal(9, Manager.Instance.NormalZs.Count);
        ShootAZombie();
        Assert.Empty(Zombies);
        Assert.Equal(0, Manager.Instance.zombiesOnScene);
        // Allows up to 10 seconds for the body to sink and return to the pool. The pooled object
        // must then be inactive, not dead and not a trigger, so it can be reused as if new.
        Until(() => Manager.Instance.NormalZs.Count == 10, 10);
        Assert.False(zombie.gameObject.activeSelf);
        Assert.False(zombie.GetComponent<Enemy>().dead);
        Assert.False(zombie.GetComponent<Collider>().isTrigger);
    }

    [Fact]
    public void DoubleComboAndRechargeUpgradesDoubleTheGainsAndAMissEndsTheCombo()
    {
        Launch(debug: true);
        Stats.Items_Update_DobleComboUP(1);
        Stats.Items_Update_SpecialRecharge(1);
        StartGame();
        Host.Key("1");
        Host.Key("1");
        ShootAZombie();
        ShootAZombie();
        // Two kills with the double-combo upgrade give a combo of 2 and then 4. Each kill scores
        // 10 × the combo at that point, giving 20 + 40. Each kill adds 2 to the special bar.
        Assert.Equal(4, Player.currentCombo);
        Assert.Equal(10 * 2 + 10 * 4, Player.Score);
        Assert.Equal(4, Player.SpecialBar);
        // No zombie is left, so this shot misses. The combo resets to 0 while the highest combo
        // keeps 4.
        Click("ShootLeft");
        Assert.Equal(0, Player.currentCombo);
        Assert.Equal(4, Player.HighestCombo);
        Assert.False(Menu.Instance.fadeOn);
    }

    [Fact]
    public void SpecialBarStopsAtItsMaximum()
    {
        Launch(debug: true);
        StartGame();
        // Starting one point below the maximum of 10 shows that the gain is capped rather than
        // overflowing.
        Player.SpecialBar = 9;
        Host.Key("1");
        Host.Key("1");
        ShootAZombie();
        Assert.Equal(10, Player.SpecialBar);
        ShootAZombie();
        Assert.Equal(10, Player.SpecialBar);
        Assert.Equal(Menu.Instance.fullBarColor, Menu.Instance.Specialbar.color);
    }

    [Fact]
    public void BodyArmorTakesTheFirstBite()
    {
        Launch(debug: true);
        Stats.Items_Update_BodyArmor(1);
        StartGame();
        Host.Key("1");
        // SendMessage calls a method named AT on the zombie's components. The first bite is
        // absorbed by the armor, so health stays at 3, and only the second bite lowers it.
        Zombies[0].gameObject.SendMessage("AT");
        Assert.Equal(3, Player.GetPlayerHealth());
        Zombies[0].gameObject.SendMessage("AT");
        Assert.Equal(2, Player.GetPlayerHealth());
    }

    [Fact]
    public void JumperBitesFromSixUnits()
    {
        Launch(debug: true);
        StartGame();
        Host.Key("5");
        Transform jumper = Zombies.Single();
        // Waits up to 15 seconds for the first bite. A distance above 4 shows the bite landed from
        // range, together with the Jumped flag.
        Until(() => Player.GetPlayerHealth() < 3, 15);
        Assert.True(Vector3.Distance(jumper.position, Player.transform.position) > 4);
        Assert.True(jumper.GetComponent<Enemy>().Jumped);
    }

    [Fact]
    public void ReviverHitButNotKilledGoesDownAndGetsUp()
    {
        Launch(debug: true);
        StartGame();
        Host.Key("6");
        Enemy reviver = Zombies.Single().GetComponent<Enemy>();
        // Lets one frame pass so the freshly spawned reviver is set up before it is shot.
        Host.Frame();
        ShootAZombie();
        Assert.False(reviver.dead);
        // By 2.5 s the reviver is down. It holds its x position for the next second, stands up by
        // 5.5 s and is moving again one second later.
        Host.Wait(2.5f);
        Assert.True(reviver.animator.GetBool("Down"));
        Vector3 down = reviver.transform.position;
        Host.Wait(1);
        Assert.Equal(down.x, reviver.transform.position.x);
        Host.Wait(2);
        Assert.False(reviver.animator.GetBool("Down"));
        Host.Wait(1);
        Assert.NotEqual(down.x, reviver.transform.position.x);
    }

    [Fact]
    public void ReviveCostGrowsAndTheCountdownEndsTheGame()
    {
        Launch();
        StartGame();
        GoDown();
        Click("ContinuePay");
        // The second knock-down shows the raised price of 200, and the pay button is disabled.
        // Host.Click then returns a message instead of pressing it.
        GoDown();
        Assert.Equal("Revive 200", Text("ReviveText"));
        Assert.False(Menu.Instance.ContinuePay.interactable);
        Assert.Equal("ContinuePay is off", Host.Click("ContinuePay"));
        // The countdown reads 4 after 1.1 s. After a further 4.1 s the game is over and the
        // restart panel is shown.
        Host.Wait(1.1f);
        Assert.Equal("4", Text("ContinueTimer"));
        Assert.False(Menu.GameOver);
        Host.Wait(4.1f);
        Assert.True(Menu.GameOver);
        Assert.True(Shown("RestartPanel"));
    }

    [Fact]
    public void DiscountedPricesAndBuyButtonsFollowTheSupplies()
    {
        Launch();
        Stats.UpdateCurrency(400);
        ShopManager.instance.DiscountApplied = true;
        Click("Shop");
        Host.Toggle("Upgrade");
        // Discounted prices appear rounded and with thousands separators. ARAS at 375 is
        // affordable with 400 supplies, but AR at 563 is not. Buying ARAS leaves 400 − 375 = 25.
        Assert.Equal("375", Text("ARAS price"));
        Assert.Equal("563", Text("AR price"));
        Assert.Equal("1,875", Text("DC price"));
        Assert.True(Find<Button>("ARAS").interactable);
        Assert.False(Find<Button>("AR").interactable);
        Assert.Equal("400", Text("Supplies"));
        Click("ARAS");
        Assert.Equal(25, Stats.Currency);
        Assert.Equal(1, Stats.SpecialReadyAtStart_Item);
    }

    [Fact]
    public void DailyPrizesGoRoundTheWeekOncePerDay()
    {
        Launch();
        // The first launch grants day one. Each pass resets the stored day, so the next launch
        // grants the next prize, up to day seven.
        for (int day = 2; day <= 7; day++)
        {
            PlayerPrefs.SetInt("LastPrizeDay", 20200101);
            Launch();
        }
        Assert.All(TimeHelper.Instance.prizeManager.prizesList, p => Assert.True(p.obtained));
        Assert.Equal(350, Stats.Currency);
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { Stats.SpecialReadyAtStart_Item, Stats.MoreAmmo_Item, Stats.BodyArmor_Item, Stats.SpecialRecharge_Item, Stats.DobleComboUP_Item });
        // A launch without resetting the day grants nothing more.
        Launch();
        Assert.Equal(350, Stats.Currency);
        // A new day after the full week starts the round again at its first prize: 350 + 100 =
        // 450, with only one prize marked obtained.
        PlayerPrefs.SetInt("LastPrizeDay", 20200101);
        Launch();
        Assert.Equal(450, Stats.Currency);
        Assert.Equal(1, TimeHelper.Instance.prizeManager.prizesList.Count(p => p.obtained));
    }

    [Fact]
    public void ShopVideoGivesSuppliesFiveTimesADay()
    {
        Launch();
        Click("Shop");
        Host.Toggle("Supplies");
        for (int i = 0; i < 5; i++)
            Click("Video");
        // The sixth press is refused because the daily limit of five has been used.
        Assert.Equal("Video is off", Host.Click("Video"));
        Assert.Equal(600, Stats.Currency);
        // A new day makes the video button usable again.
        PlayerPrefs.SetInt("LastPrizeDay", 20200101);
        Launch();
        Click("Shop");
        Host.Toggle("Supplies");
        Assert.True(Find<Button>("Video").interactable);
    }

    [Fact]
    public void PaidStoreAddsThePackAndNoAdsTurnsAdsOff()
    {
        Launch();
        // Makes the test store report purchases as paid.
        UnityPurchasing.answersPaid = true;
        Click("Shop");
        Host.Toggle("Supplies");
        Click("Supplies6000");
        // The 6000 pack is added on top of the balance the launch left, giving 6100.
        Assert.Equal(6100, Stats.Currency);
        Assert.Equal("6,100", Text("Supplies"));
        Click("Back");
        Click("Options");
        Click("Etc");
        Click("NoAds");
        Assert.True(TimeHelper.Instance.AdsOff);
        Assert.False(OptionsManager.instance.AdsBtn.interactable);
        // Relaunching checks that the no-ads purchase persists and keeps the button disabled.
        Launch();
        Click("Options");
        Click("Etc");
        Assert.False(OptionsManager.instance.AdsBtn.interactable);
    }

    [Fact]
    public void InterstitialComesEveryThirdGameOverUnlessNoAdsWasBought()
    {
        Launch();
        GameOverAndRestart();
        GameOverAndRestart();
        // The first two game-overs show no interstitial, and the third does.
        Assert.DoesNotContain("Ad shown: video", Log);
        GameOverAndRestart();
        Assert.Contains("Ad shown: video", Log);
        TimeHelper.Instance.AdsOff = true;
        for (int i = 0; i < 3; i++)
            GameOverAndRestart();
        // Three more game-overs with ads off would otherwise have reached the sixth, so exactly
        // one ad line must be in the log.
        Assert.Single(Log.Split('\n'), line => line.StartsWith("Ad shown: video"));
    }

    [Fact]
    public void StatisticsAreLoadedFromTheirFileAndACorruptFileIsIgnored()
    {
        Launch();
        StartGame();
        Until(() => Zombies.Length == 1);
        ShootAZombie();
        GoDown();
        Click("Cancel");
        // With the prefs file deleted, the kill and score values can only come from
        // StatisticsData.dat.
        File.Delete(Path.Combine(saves, "PlayerPrefs.json"));
        Launch();
        Assert.Equal(1, Stats.TotalKills);
        Assert.Equal(10, Stats.HighScore);
        // A statistics file that cannot be parsed is ignored, and TotalKills is taken from
        // PlayerPrefs instead.
        File.WriteAllText(Path.Combine(saves, "StatisticsData.dat"), "{ not json");
        PlayerPrefs.SetInt("TotalKills", 3);
        Launch();
        Assert.Equal(3, Stats.TotalKills);
    }

    [Fact]
    public void GetTimeShowsHoursOnlyWhenThereAreSome()
    {
        // 65.5 s is 1 min 5.50 s, so no hours field appears. 3725.25 s is 1 h 2 min 5.25 s.
        Assert.Equal("01:05.50", Menu.GetTime(65.5f));
        Assert.Equal("1:02:05.25", Menu.GetTime(3725.25f));
    }

    [Fact]
    public void TipIsNeverTheSameTwice()
    {
        Launch();
        Tips_Scripts tips = Object.FindObjectOfType<Tips_Scripts>();
        // Checks that 31 tips in a row each differ from the one before.
        string last = tips.GetTip();
        for (int i = 0; i < 30; i++)
        {
            string tip = tips.GetTip();
            Assert.NotEqual(last, tip);
            last = tip;
        }
        // The first tip after a relaunch also differs from the last tip of the previous run, so
        // the last tip must be remembered across launches.
        Launch();
        Assert.NotEqual(last, Object.FindObjectOfType<Tips_Scripts>().GetTip());
    }
}
