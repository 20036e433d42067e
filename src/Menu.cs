/*
 * Drives the game's menus, in-game HUD and the down, continue and restart flow, and handles revive
 * payments. Start restores the saved ad counter and last hero, then opens the main tab. While
 * GameStarted is true, Update applies upgrades once per run, copies player stats onto the HUD
 * every frame and, when PlayerDown is seen, starts Continue_Option once, guarded by Acted.
 * Continue_Option counts down until GameOver, then RestartPanelInfo records the run and may show
 * an ad. Restart fades to black, clears the static flags and run counters, and fades back in; this
 * class only reads and clears PlayerDown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using UnityEngine.Advertisements;

[RequireComponent(typeof(Ads_Service))]
public class Menu : MonoBehaviour {
    #region GameVariables

    /// <summary>
    /// Found in Start through GetComponent; the RequireComponent attribute on the class makes sure
    /// one is attached.
    /// </summary>
    private Ads_Service Ads;
    public static bool GameStarted = false;
    public static bool PlayerDown = false, GameOver = false;
    /// <summary>
    /// Counts downs in the current run and scales the revive price; RestartInScene sets it back to
    /// 0.
    /// </summary>
    private int PlayerDowns = 0;
    public Statistics infoManager;
    /// <summary>
    /// Counts finished runs toward the next ad; stored in PlayerPrefs under "t_i" so it carries
    /// across sessions.
    /// </summary>
    [HideInInspector]public int t_i;
    /// <summary>
    /// PlayAd shows an ad each time t_i reaches this value, so with 3 every third finished run.
    /// </summary>
    private int Timestoplay = 3; 

    public GameObject GamePanel;
    public GameObject gameControls;
    public GameObject MenuPanel;
    public GameObject InMenuPanel;
    public GameObject SelectionPanel, ShopPanel, DailyPanel, ContinuePanel, RestartPanel, PausePanel, ProfilePanel, LeaderboardPanel, OptionsPanel;
    public Image Blackscreen;
    [Header("Game")]
    public Text AmmoCount;
    public Text Score, HighScore, GameTime, ComboCounter;
    public static Player player;
    public Image ReloadSign;
       
	[Header("Audios")]
	public AudioSource Audio_Reload;
	public AudioSource Audio_GameOver;
	public AudioSource Audio_SpecialReady, Audio_SpecialActive;
	public AudioSource Audio_GameOverFX;
    [Header("Continue")]
    public Text ContinueTimer;
    public Button ContinuePay;
	public Button ContinueVideoReward;
    [Header("Restart Panel")]
    public Text R_time;
    public Text R_Kills;
    public Text R_Score;
    public Text R_Earnings;
    public Button R_button;
    [Header("Heroes")]
    public Player[] Heroes;
    string lastHero;
    [Header("Information")]
	public Animator Vitals; // the Health of the player in a Animation
    public GameObject Bullet;
    public AmmoDrum ammoDrum;
    public Image combo;
    public Text comboTex;
    public Color comboColor;
    public float fadeIn = 5;
    public float fadeOut = 5;
    /// <summary>
    /// t is counted down in Update and clears fadeOn once it drops below zero; this class never
    /// refills it.
    /// </summary>
    public float timer = 3;
    public bool fadeOn;
    public float t = 3;
    public Image Specialbar;
    public Color defaultBarColor, fullBarColor; // Default color while charging, full color when ready
    public bool Tutorial;
    public Canvas HintScreen;
    public List<Image> HintsI;
    public List<Text> HintT;
    /// <summary>
    /// Set when the continue flow starts, so Continue_Option runs once per down; cleared on any
    /// frame where the player is not down.
    /// </summary>
    bool Acted;
    /// <summary>
    /// Lets Update apply upgrades and power-ups once per run; RestartInScene clears it.
    /// </summary>
    bool CheckedPowers = false;
	/// <summary>
	/// Run time in seconds; it grows by scaled deltaTime, so it stops while paused.
	/// </summary>
	public float GTime;
	public string TimeText;
    public UpgradeMananager upgradeManager;
    bool paused = false;
    int CostOfRevive;
    /// <summary>
    /// Allows one video revive per run until RestartInScene clears it.
    /// </summary>
    bool RewardedUsed = false;
    #endregion

    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static Menu Instance = null;
    void Start ()
	{
		Instance = this;
        Ads = GetComponent<Ads_Service>();
        DataHelper.Instance.ConnectToGooglePlayServices();
        // GetInt returns 0 when the key has never been saved.
        t_i = PlayerPrefs.GetInt("t_i");
        upgradeManager = UpgradeMananager.Instance; // Manage the Upgrades 
        ammoDrum = FindObjectOfType<AmmoDrum>();
        comboTex = combo.GetComponentInChildren<Text>();
        infoManager = Statistics.Stats;
        HighScore.text = infoManager.GetHighScore().ToString();
        // Defaults to "Zack" on first launch; ChooseHero then activates that hero and sets the
        // static player.
        lastHero = PlayerPrefs.GetString("Last Hero", "Zack");
        ChooseHero(lastHero);
        TabMain();
        PausePanel.SetActive(false);
        ReloadSign.gameObject.SetActive(false);
        ContinuePanel.SetActive(false);

        // AddRange appends to anything already assigned in the inspector. HintT is indexed in step
        // with HintsI, so the hint screen needs at least as many Text children as Image children.
        HintsI.AddRange(HintScreen.GetComponentsInChildren<Image>());
        
            HintT.AddRange(HintScreen.GetComponentsInChildren<Text>());

        {// Preloads all Effects for Performance
        // Loads every asset under a Resources/FX folder up front; the returned array is discarded.
        Resources.LoadAll("FX");
        }
    }
	
    void Update () 
    {
        #region Test
        // On Android the back button reports as escape, so it quits the app too.
        if(Input.GetKey("escape"))
        {
        Application.Quit();
        
        }

        if (!GameStarted)
        {
            GamePanel.SetActive(false);
        }

        #endregion

        if(GameStarted)// When Game is Initialized 
        {
            // GetLostHint sets Tutorial to false at once, so the fade coroutine starts only once.
            if (Tutorial)
            {
                StartCoroutine(GetLostHint());
            }

            if (CheckedPowers == false)
            {
                upgradeManager.ApplyUpgrade();
                player.PowerUpActivation();

                if (ammoDrum)
                {
                    Reload();
                }
                CheckedPowers = true;
            }
            // If no drum existed when the run began, the lookup is retried every frame and the
            // drum is filled once it is found.
            if (!ammoDrum)
            {
                ammoDrum = FindObjectOfType<AmmoDrum>();
                Reload();
            }
            Vitals.SetInteger("Health", player.GetPlayerHealth());
            if (player.SpecialActive == true)
                AmmoCount.text = "∞"; // Ammo Display is a Infinity sign
            else
                AmmoCount.text = player.ammo.ToString();

            Score.text = player.Score.ToString();
            HighScore.text = infoManager.GetHighScore().ToString();
            ComboCounter.text = player.currentCombo.ToString();
            GameTime.text = TimeText;
            // Fill fraction for the bar, e.g. SpecialBar 30 and SpecialBarMax 120 give 25, then
            // 0.25; the clamp keeps an overcharged bar at 1.
            float reload = (player.SpecialBar / player.SpecialBarMax) * 100; // Calculates the fill of the Special Bar
            reload = reload / 100;
            reload = Mathf.Clamp(reload, 0, 1);
            Specialbar.fillAmount = reload;
            ComboFade();
            ColorAlpha();
            t -= Time.deltaTime;
            if (t < 0)
                fadeOn = false;

            // Reads the numbers back from the labels; a failed parse gives 0. HighScore was just
            // refreshed, so a score equal to the high score is written again on every frame.
            int playerScore; // Convert Text into Integers to set Highscore
            int.TryParse(Score.text, out playerScore);
            int highestScore;
            int.TryParse(HighScore.text, out highestScore);
            if (playerScore >= highestScore)
            {
                infoManager.UpdateHighscore(player.Score);
            }
        }


        // Not down: the restart panel stays hidden and the run timer advances. Controls come back
        // only when not paused.
        if (!PlayerDown)
        {
            RestartPanel.SetActive(false);
            if (GameStarted)
            {
                GTime += Time.deltaTime;
                TimeText = GetTime(GTime);
                if(paused == false)
                gameControls.SetActive(true);
            }

            Acted = false;
        }
        else
        {
            // Down: the first frame hides the controls, counts the down and opens the continue
            // offer.
            if (Acted == false)
            {
                gameControls.SetActive(false);
                PlayerDowns++;
                StartCoroutine(Continue_Option());
            }
        }
    }

    void PlayAd()
    {
        // For example, t_i at 2 becomes 3, which equals Timestoplay, so an ad plays and the
        // counter goes back to 0. The value is saved either way.
        t_i++;
        Acted = true;
        if (t_i == Timestoplay)
        {
            Ads.ShowAd();
            t_i = 0;
        }
        PlayerPrefs.SetInt("t_i", t_i);
    }

    public void StartGame()
    {
        // Flags the run as started so Update's HUD and timer work begins on the next frame.
        GameStarted = true;
        ChangeTab(Tabs.Game);
        gameControls.SetActive(true);
        Behaviors.Vitals_Audio.instance.Reset();
        Statistics.Stats.TimesPlayed += 1;
        player.Reset();
    }

    /// <summary>
    /// Formats seconds as mm:ss.ff, or h:mm:ss.ff once an hour has passed. For example, 75.678
    /// gives 01:15.67 and 3725.5 gives 1:02:05.50.
    /// </summary>
    public static string GetTime(float time)
    {
        string TimeText;
        float Seconds, Minutes, Hours, milliseconds;
        System.TimeSpan TimeToDisplay = System.TimeSpan.FromSeconds(time);
        // Fraction of a second cut to hundredths, e.g. 0.678 becomes 0.67. The ".00" format prints
        // it with the current culture's decimal mark.
        milliseconds = (int)((time - (int)time) * 100) / 100f;
        Seconds = TimeToDisplay.Seconds;
        Minutes = TimeToDisplay.Minutes;
        // Whole hours come from the raw seconds, so they keep counting past 24, while TimeSpan
        // minutes and seconds wrap.
        Hours = (int)time / 3600;
        if (Hours <= 0)
        {
            TimeText = Minutes.ToString("00") + ":" + Seconds.ToString("00") + milliseconds.ToString(".00");
        }
        else
        {
            TimeText = Hours + ":" + Minutes.ToString("00") + ":" + Seconds.ToString("00") + milliseconds.ToString(".00");
        }
        return TimeText;
    }

    public void PauseGame()
    {
        // A time scale of 0 stops scaled deltaTime, so GTime and WaitForSeconds timers stop too.
        Time.timeScale = 0f;
        PausePanel.SetActive(true);
        gameControls.SetActive(false);
        paused = true;
    }

    public void UnPauseGame()
    {
        Time.timeScale = 1f;
        PausePanel.SetActive(false);
        gameControls.SetActive(true);
        paused = false;
    }

    public void QuitGame()
    {
        // Restores the time scale first; otherwise Time.deltaTime stays 0 and the fade in
        // RestartInScene could never move toward black.
        UnPauseGame();
        Manager.Instance.FreezeZombies(true);
        Restart();
    }

    IEnumerator Continue_Option()
    {
        Acted = true;
        ContinuePanel.SetActive(true);
        // The price rises with each down in a run: 100 for the first, 200 for the second, and so
        // on.
        CostOfRevive = 100;
        CostOfRevive *= PlayerDowns;
        // Expects a child named "ReviveText" under the pay button.
        Transform Revive = ContinuePay.transform.Find("ReviveText");
        Text ReviveText = Revive.GetComponent<Text>();
        ReviveText.text = "Revive " + CostOfRevive;
        CanBuy(CostOfRevive, ContinuePay);
        yield return null;
        CanVideoRevive(ContinueVideoReward);
        // This local t hides the t field. The label shows 5, 4, 3, 2, 1, then GameOver is set; the
        // waits use scaled time.
        float t = 5;
        // The loop also ends if GameOver is set from outside, and then the restart panel opens.
        while (GameOver == false)
        {
            
            ContinueTimer.text = t.ToString();
            yield return new WaitForSeconds(1);
            t--;
            if(t <= 0)
            {
                GameOver = true;
            }
        }
        StartCoroutine(RestartPanelInfo());
        
    }

    public void Continue_Pay()
    {
        // Buy deducts the price only when it is affordable, so a failed purchase leaves the player
        // down.
        if(Buy(CostOfRevive))
        Continue();
    }

    public void Continue_VideoReward()
    {
        // Only requests the ad and marks the video revive as spent; nothing here calls Continue.
        Ads.ShowRewardedAd();
        RewardedUsed = true;
    }

    public void Continue()
    {
        Manager.Instance.KillAllActiveZombies();
        Manager.Instance.Spawning = false;
        ContinuePanel.SetActive(false);
        gameControls.SetActive(true);
        // Stops Continue_Option before its timer can set GameOver. It also stops any other
        // coroutine running on this component.
        StopAllCoroutines();
        
        
        player.Continue();
        // Reports full progress on an achievement through Unity's Social API; the callback ignores
        // the result.
        Social.ReportProgress("CgkIro2A494aEAIQBA", 100, (bool success) => {
        });
    }

    public void ContinueCancel()
    {
       
        // Stops the countdown so it cannot open the restart panel a second time.
        StopAllCoroutines();
        StartCoroutine(RestartPanelInfo());
    }

    IEnumerator RestartPanelInfo()
    {
        // The restart button stays disabled for two seconds, until the wait below ends.
        R_button.interactable = false;
        ContinuePanel.SetActive(false);
        RestartPanel.SetActive(true);
        Audio_GameOver.PlayDelayed(1f);
        Audio_GameOverFX.Play();
        // Earnings are computed once and reused for the stats record and the label.
        int Earning = player.CheckEarnings();
        if (GTime > infoManager.LongestTime)
        {
            infoManager.UpdateLongestTime(GTime);
        }
        Statistics.Stats.GetGameInfo(player.hero, GTime, player.HighestCombo, player.killCount, Earning);
        Statistics.Stats.UpdateInfo();
        R_time.text = TimeText;
        R_Kills.text = player.killCount.ToString();
        R_Score.text = Score.text;
        R_Earnings.text = Earning.ToString();
        yield return new WaitForSeconds(2);
        R_button.interactable = true;
        // Counts this finished run toward the next ad.
        PlayAd();
    }

    public void Restart()
    {
        StartCoroutine(RestartInScene());
    }

    IEnumerator RestartInScene()
    {
        // Lerps toward black by 7×deltaTime each frame. Unity's Color equality is approximate, so
        // this slowing lerp does end.
        while (true == true)
        {
            yield return new WaitForEndOfFrame();

            Blackscreen.color = Color.Lerp(Blackscreen.color, Color.black, 7 * Time.deltaTime);
            if (Blackscreen.color == Color.black)
            {
                break;
            }
        }
        // Restart All
        player.Reset();
        Manager.Reset();
        SpecialReset();
        GameStarted = false;
        GameOver = false;
        GTime = 0f;
        TabMain();
        PlayerDown = false;
        PlayerDowns = 0;
        RewardedUsed = false;
        CheckedPowers = false;
        // Undoes any pause left over from PauseGame.
        Time.timeScale = 1;
        // Forces a full garbage collection while the screen is black.
        GarbageCollection();
        while (true == true)
        {
            yield return new WaitForEndOfFrame();

            // Fades back in at a slower rate than the fade out.
            Blackscreen.color = Color.Lerp(Blackscreen.color, Color.clear, 5 * Time.deltaTime);

            if (Blackscreen.color == Color.clear)
            {
                break;
            }
        }
    }

    public void warnReload()
    {
        ReloadSign.gameObject.SetActive(true);
        Audio_Reload.Play();
    }
    #region ExternalClasses
    public void Reload()
    {
        if (ReloadSign.IsActive())
        {
            ReloadSign.gameObject.SetActive(false);
            
        }
        // Adds bullets from the drum's current count up to maxAmmo; nothing is added if the drum
        // is already full.
        for (int i = ammoDrum.Bullets.Count; i < player.maxAmmo; i++)
        {
            ammoDrum.AddBullet();
        }

    }

    public void ShootBullet()
    {
        ammoDrum.UnParentBullet();
    }

    public void ComboFade() // Defines the Animation 
    {
        // While fadeOn is true the combo badge fades toward white and its text toward comboColor;
        // otherwise both fade out.
        if (fadeOn == true)
        {
            combo.color = Color.Lerp(combo.color, Color.white, fadeIn * Time.deltaTime);
            ColorChange(comboColor);
        }

        if (fadeOn == false)
        {
            combo.color = Color.Lerp(combo.color, Color.clear, fadeOut * Time.deltaTime);
        }
    }

    public void ColorChange(Color color)
    {
        comboTex.color = Color.Lerp(comboTex.color, color, fadeIn * Time.deltaTime);
    }

    public void ColorAlpha()
    {
        if (fadeOn == false)
        {
            comboTex.color = Color.Lerp(comboTex.color, Color.clear, fadeOut * Time.deltaTime);
        }
    }

    public void SpecialBarReady()
    {
        // Switches the bar to its ready color; SpecialReset restores the charging color.
        Specialbar.color = fullBarColor;
        Audio_SpecialReady.Play();
    }

    public void SpecialReset()
    {
        Specialbar.color = defaultBarColor; // Displays Default Color
    }

    public void SpecialActive()
    {
        Audio_SpecialActive.Play();
    }

    public void ExitApplication()
    {
        Application.Quit();
    }

    public void TabShop() // Displaypanels betwenn Menu Categories
    {
        ChangeTab(Tabs.Shop);
        // Needs a SupplyText in the scene to refresh the currency label.
        SupplyText.GetCurrency(FindObjectOfType<SupplyText>().CurrencyText);
    }

    public void TabSelection()
    {
        ChangeTab(Tabs.Character);
    }

    public void TabMain()
    {
        ChangeTab(Tabs.Main);
        // Falls back to the singleton if the reference was lost, since Restart also calls this.
        if (!upgradeManager)
        {
            upgradeManager = UpgradeMananager.Instance;
        }
        // Refreshes upgrade data each time the main menu opens.
        upgradeManager.CallUpdate();
        SupplyText.GetCurrency(FindObjectOfType<SupplyText>().CurrencyText);
    }

    public void DailyOn()
    {
        DailyPanel.SetActive(true);
    }

    public void DailyOff()
    {
        DailyPanel.SetActive(false);
    }

    public void TabProfile()
    {
        ChangeTab(Tabs.Profile);
    }

    public void TabLeaderboard()
    {
        ChangeTab(Tabs.Leaderboard);
    }

    public void TabOptions()
    {
        ChangeTab(Tabs.Options);
        OptionsManager.instance.Back();
    }

    public void ChangeTab(Tabs ToTab)
    {
        // Each case shows one panel and hides the others. Main and Game also switch InMenuPanel,
        // which the other tabs leave as it was. DailyPanel is hidden in every case. Pause,
        // continue and restart panels are never touched here.
        switch (ToTab)
        {
            
            case Tabs.Main:
                InMenuPanel.SetActive(true);
                MenuPanel.SetActive(true);
                GamePanel.SetActive(false);
                SelectionPanel.SetActive(false);
                ShopPanel.SetActive(false);
                DailyPanel.SetActive(false);
                ProfilePanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                OptionsPanel.SetActive(false);
                break;

            case Tabs.Game:
                InMenuPanel.SetActive(false);
                MenuPanel.SetActive(false);
                GamePanel.SetActive(true);
                SelectionPanel.SetActive(false);
                DailyPanel.SetActive(false);
                ShopPanel.SetActive(false);
                ProfilePanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                OptionsPanel.SetActive(false);
                break;

            case Tabs.Character:
                MenuPanel.SetActive(false);
                GamePanel.SetActive(false);
                SelectionPanel.SetActive(true);
                ShopPanel.SetActive(false);
                DailyPanel.SetActive(false);
                ProfilePanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                OptionsPanel.SetActive(false);
                break;

            case Tabs.Shop:
                MenuPanel.SetActive(false);
                GamePanel.SetActive(false);
                SelectionPanel.SetActive(false);
                ShopPanel.SetActive(true);
                DailyPanel.SetActive(false);
                ProfilePanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                OptionsPanel.SetActive(false);
                break;

            case Tabs.Profile:
                MenuPanel.SetActive(false);
                GamePanel.SetActive(false);
                SelectionPanel.SetActive(false);
                ShopPanel.SetActive(false);
                DailyPanel.SetActive(false);
                ProfilePanel.SetActive(true);
                LeaderboardPanel.SetActive(false);
                OptionsPanel.SetActive(false);
                break;

            case Tabs.Leaderboard:
                MenuPanel.SetActive(false);
                GamePanel.SetActive(false);
                SelectionPanel.SetActive(false);
                ShopPanel.SetActive(false);
                DailyPanel.SetActive(false);
                ProfilePanel.SetActive(false);
                LeaderboardPanel.SetActive(true);
                OptionsPanel.SetActive(false);
                break;

            case Tabs.Options:
                MenuPanel.SetActive(false);
                GamePanel.SetActive(false);
                SelectionPanel.SetActive(false);
                ShopPanel.SetActive(false);
                DailyPanel.SetActive(false);
                ProfilePanel.SetActive(false);
                LeaderboardPanel.SetActive(false);
                OptionsPanel.SetActive(true);
                break;
        }
    }

    public Player GetPlayer()
    {
        return player;
    }

    public void ChooseHero(string selection)
    {
        // "Zack" uses slot 0 and "Zoey" slot 1. Any other string changes nothing, so player keeps
        // its previous value and no choice is saved.
        switch (selection)
        {
            case "Zack":
                Player hero1 = Heroes[0];
                foreach (Player hero in Heroes)
                {

                    if (hero != hero1)
                    {
                        hero.gameObject.SetActive(false);
                    }

                    else
                    {
                        hero.gameObject.SetActive(true);
                    }
                }
                player = Heroes[0];
                PlayerPrefs.SetString("Last Hero", "Zack");
                break;

            case "Zoey":
                hero1 = Heroes[1];
                foreach (Player hero in Heroes)
                {
                    if (hero != hero1)
                    {
                        hero.gameObject.SetActive(false);
                    }

                    else
                    {
                        hero.gameObject.SetActive(true);
                    }
                }
                player = Heroes[1];
                PlayerPrefs.SetString("Last Hero", "Zoey");
                break;
        }
    }

    public void LoadSceneNum(int num)
    {
        // Valid indices run from 0 to sceneCountInBuildSettings minus 1; anything outside that
        // only logs a warning.
        if (num < 0 || num >= SceneManager.sceneCountInBuildSettings)
        {
            Debug.LogWarning("Cant load scene num" + num + ", Scenemanager only has " + SceneManager.sceneCountInBuildSettings + "Scenes in BuildSettings!");
            return;
        }
        LoadingScreenManager.LoadScene(num);
    }
    #endregion
    IEnumerator GetLostHint()
    {
        
        // Cleared first so that Update, which checks Tutorial every frame, does not start this
        // coroutine again.
        Tutorial = false;
        yield return new WaitForSeconds(5);
        // Fades each hint image and its matching text by 10% per physics step, so alpha goes 1,
        // 0.9, 0.81 and so on. The loop checks only the first image's alpha, and the step does not
        // depend on time scale.
        while (HintsI[0].color.a > 0)
        {
            int t = 0;
            foreach (Image i in HintsI)
            {
                i.color = Color.Lerp(i.color, Color.clear, 0.1f);
                HintT[t].color = Color.Lerp(HintT[t].color, Color.clear, 0.1f);
                t++;
            }
            
            yield return new WaitForFixedUpdate();
        }
    }

    void TutorialDisabled()
    {
        // Does a single 10% step of the same hint fade.
        int t = 0;
        foreach (Image i in HintsI)
        {
            i.color = Color.Lerp(i.color, Color.clear, 0.1f);
            HintT[t].color = Color.Lerp(HintT[t].color, Color.clear, 0.1f);
            t++;
        }
    }

    #region Billing
    public bool CanBuy(int Cost, Button Item)
    {
        // Turns the button on or off to match whether the price fits the current balance.
        if(Cost > infoManager.Currency)
        {
            Item.interactable = false;
            return false;
        }
        if (Cost <= infoManager.Currency)
        {
            Item.interactable = true;
            return true;
        }

        return false;
    }

    public bool CanVideoRevive(Button item)
    {
        // The video revive is offered only if it is unused this run and Ads_Service reports a
        // rewarded ad ready.
        if (RewardedUsed == false)
        {
            if (Ads.RewardReady() == true)
            {
                item.interactable = true;
                return true;
            }

            else
            {
                item.interactable = false;
                return false;
            }
            
        }
        else
        {
            item.interactable = false;
            return false;
        }

    }

    public bool Buy(int Cost)
    {
        if (infoManager.Currency < Cost)
        {

            return false;
        }
        if (infoManager.Currency >= Cost)
        {

            // Reads the balance from infoManager but writes it through Statistics.Stats, both set
            // from the same Statistics instance in Start.
            Statistics.Stats.UpdateCurrency(Statistics.Stats.GetCurrency() - Cost);
            return true;
        }
        
        return false;
    }

    public void ToLeaderboard()
    {
        // The leaderboard UI is shown only to a signed-in user; otherwise it just logs.
        if (Social.localUser.authenticated)
        {
            
            Social.ShowLeaderboardUI();
        }

        else
        {
           
            Debug.Log("Could not Show Leaderboards");
        }
    }

    public void ToAchivement()
    {
        // Same sign-in check as ToLeaderboard, but for the achievements UI.
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }

        else
        {

            Debug.Log("Could not Show Achievements");
        }
    }


    #endregion

    public void GarbageCollection()
    {
        System.GC.Collect();
    }
}
