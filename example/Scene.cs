// The game's scene, built in code as Unity would load it: every object and inspector field that the
// scripts read, with blank placeholder clips, sprites and prefabs for the missing art, and each button
// wired to the public method it stands for. Panels are laid out active; Menu.Start hides them.
using System;
using System.Collections.Generic;
using Behaviors;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public static class Scene
{
    /// <summary>
    /// Builds the objects in this order: the manager and its zombie prefabs, the finish zone, both
    /// heroes, the camera markers, the helper singletons, then the canvas and its panels. Each
    /// button gets one listener that calls the game method it stands for, and each panel is stored
    /// in the Menu or manager field that refers to it.
    /// </summary>
    public static void Build(bool debug)
    {
        Manager manager = Obj("Manager").AddComponent<Manager>();
        manager.gameObject.tag = "Manager";
        manager.debug = debug;
        // The spawn points sit at x = -20 and x = +20, one for each side. The pool parent sits 100
        // units below the play area.
        manager.leftSpawn = Obj("LeftSpawn", null, new Vector3(-20, 0, 0)).transform;
        manager.rightSpawn = Obj("RightSpawn", null, new Vector3(20, 0, 0)).transform;
        manager.ListFolder = Obj("Pool", null, new Vector3(0, -100, 0)).transform;
        // Zombie takes name, type, health and NavMeshAgent speed. The Normal and Crawler kinds
        // each get two variants in an array, and the other kinds get one prefab each.
        manager.Zombie = new[] { Zombie("Zombie", ZombieType.Normal, 1, 2f), Zombie("Zombie2", ZombieType.Normal, 1, 2.2f) };
        manager.Medium = Zombie("Medium", ZombieType.Medium, 2, 1.8f);
        manager.Crawler = new[] { Zombie("Crawler", ZombieType.Crawler, 1, 1.2f), Zombie("Crawler2", ZombieType.Crawler, 1, 1.4f) };
        manager.Heavy = Zombie("Heavy", ZombieType.Heavy, 4, 1.2f);
        manager.Jumper = Zombie("Jumper", ZombieType.Jumper, 1, 2.5f);
        manager.Reviver = Zombie("Reviver", ZombieType.Reviver, 2, 1.6f);

        // A wide, flat trigger box (100 × 2 × 100) three units below the origin, with
        // DestroyOnContact on it.
        GameObject finish = Obj("Finish", null, new Vector3(0, -3, 0));
        finish.tag = "Finish";
        Collider zone = finish.AddComponent<Collider>();
        zone.isTrigger = true;
        zone.size = new Vector3(100, 2, 100);
        finish.AddComponent<DestroyOnContact>();

        // menu.Heroes lists the heroes in the same order as the Hero enum, Zack (0) and then Zoey
        // (1).
        Player zack = MakeHero("Zack", Hero.Zack), zoey = MakeHero("Zoey", Hero.Zoey);

        GameObject camera = Obj("Camera", null, new Vector3(0, 2, -10));
        camera.AddComponent<Camera>();
        camera.AddComponent<Game_Camera>();
        // These are two camera marker positions: INpos matches the camera's starting spot, and
        // GMpos is higher and farther back.
        Obj("INpos", null, new Vector3(0, 2, -10));
        Obj("GMpos", null, new Vector3(0, 6, -18));

        Obj("Statistics").AddComponent<Statistics>();
        Obj("DataHelper").AddComponent<DataHelper>();
        Obj("IAPManager").AddComponent<IAPManager>();
        TimeHelper time = Obj("TimeHelper").AddComponent<TimeHelper>();
        // Daily maps a PowerUp of None to a coin prize of that amount, and any other value to one
        // of that power-up. This list has seven entries.
        time.prizeManager.prizesList = new List<DailyPrize>
        {
            Daily(Prize.PowerUp.None, 100), Daily(Prize.PowerUp.SpecialStartReady, 1), Daily(Prize.PowerUp.MagP, 1),
            Daily(Prize.PowerUp.None, 250), Daily(Prize.PowerUp.BodyArmor, 1), Daily(Prize.PowerUp.SpecialRecharge, 1),
            Daily(Prize.PowerUp.DobleCombo, 1),
        };
        UpgradeMananager upgrades = Obj("UpgradeManager").AddComponent<UpgradeMananager>();
        AudioManager audio = Obj("AudioManager").AddComponent<AudioManager>();
        // The music source lives on the AudioManager object. The effects array is filled later,
        // once the menu and gun sources exist.
        audio.music = audio.gameObject.AddComponent<AudioSource>();
        Tips_Scripts tips = Obj("Tips").AddComponent<Tips_Scripts>();
        tips.Texts = new[] { "Reload before the drum runs dry.", "Zombies come from both sides.", "A full bar gives 5 seconds of endless ammo.", "Come back every day for a prize." };
        LoadingScreenManager loading = Obj("LoadingScreen").AddComponent<LoadingScreenManager>();
        loading.tips = tips;

        Transform canvas = Obj("Canvas").transform;
        canvas.gameObject.AddComponent<Canvas>();
        Text supplies = Label("Supplies", Obj("TopBar", canvas).transform);
        // SupplyText is given this label as the place where the currency is written.
        supplies.gameObject.AddComponent<SupplyText>().CurrencyText = supplies;

        GameObject menuObject = Obj("Menu", canvas);
        Ads_Service ads = menuObject.AddComponent<Ads_Service>();
        Menu menu = menuObject.AddComponent<Menu>();
        menu.Heroes = new[] { zack, zoey };
        menu.Audio_Reload = Sound("Audio_Reload", menuObject);
        menu.Audio_GameOver = Sound("Audio_GameOver", menuObject);
        menu.Audio_SpecialReady = Sound("Audio_SpecialReady", menuObject);
        menu.Audio_SpecialActive = Sound("Audio_SpecialActive", menuObject);
        menu.Audio_GameOverFX = Sound("Audio_GameOverFX", menuObject);
        // Both heroes' gun sources are included, so the effects slider sets gunshot volume along
        // with the menu sounds.
        audio.effects = new[] { menu.Audio_Reload, menu.Audio_GameOver, menu.Audio_SpecialReady, menu.Audio_SpecialActive, menu.Audio_GameOverFX, zack.gun.GetComponent<AudioSource>(), zoey.gun.GetComponent<AudioSource>() };
        // Colours are RGB from 0 to 1: gold for the combo, grey for the empty bar, orange for the
        // full bar.
        menu.comboColor = new Color(1, 0.8f, 0);
        menu.defaultBarColor = new Color(0.5f, 0.5f, 0.5f);
        menu.fullBarColor = new Color(1, 0.5f, 0);
        menu.Tutorial = true;
        // The Profile button's lambda captures this variable, not its value. It is assigned at the
        // ProfileManager line further down, before any click can run, so the button reaches the
        // real component.
        Profile_Manager profile = null;

        // Panel creates the child object, writes it to the out field, and returns its transform
        // for adding children.
        Transform main = Panel("MenuPanel", canvas, out menu.MenuPanel);
        menu.InMenuPanel = Obj("InMenuPanel", canvas);
        menu.HighScore = Label("HighScore", main);
        upgrades.SpecialReadyAtStartText = Label("Special ready at start", main);
        upgrades.SpecialRechargeText = Label("Special recharge", main);
        upgrades.MoreAmmoText = Label("More ammo", main);
        upgrades.BodyArmorText = Label("Body armor", main);
        upgrades.DobleComboUPText = Label("Double combo", main);
        Btn("Play", main, menu.StartGame);
        Btn("Heroes", main, menu.TabSelection);
        Btn("Shop", main, menu.TabShop);
        Btn("Daily", main, menu.DailyOn);
        Btn("Profile", main, () => { menu.TabProfile(); profile.LoadText(); });
        Btn("Leaderboard", main, menu.TabLeaderboard);
        Btn("Options", main, menu.TabOptions);
        // Passes scene index 0, the only scene Host registers.
        Btn("LoadScene", main, () => menu.LoadSceneNum(0));
        Btn("Exit", main, menu.ExitApplication);

        Transform game = Panel("GamePanel", canvas, out menu.GamePanel);
        menu.Score = Label("Score", game);
        menu.GameTime = Label("Time", game);
        menu.AmmoCount = Label("Ammo", game);
        menu.ComboCounter = Label("Combo", game);
        menu.Specialbar = Img("SpecialBar", game);
        // The ReloadSign gets a sprite so it appears on the screen dump whenever it is active.
        menu.ReloadSign = Img("ReloadSign", game, "Reload!");
        menu.combo = Img("ComboSign", game);
        // The combo sign and its text start fully transparent, so Screen leaves them out until
        // their colour changes.
        menu.combo.color = Color.clear;
        Label("ComboText", menu.combo.transform, "Combo!").color = Color.clear;
        AmmoDrum drum = Obj("Drum", Obj("Revolver", game).transform).AddComponent<AmmoDrum>();
        // A Bullet prefab and six chamber objects, B1 to B6, each with an Animator. Six matches
        // Player's default maxAmmo.
        drum.Bullet = World.Prefab("Bullet");
        drum.Bullet.AddComponent<Animator>();
        for (int i = 1; i <= 6; i++)
            Obj("B" + i, drum.transform).AddComponent<Animator>();
        Transform controls = Panel("Controls", game, out menu.gameControls);
        // These lambdas read Menu.player when clicked, so they act on whichever hero is current at
        // that moment.
        Btn("ShootLeft", controls, () => Menu.player.ShootLeft());
        Btn("ShootRight", controls, () => Menu.player.ShootRight());
        Btn("Reload", controls, () => Menu.player.Reload());
        Btn("Special", controls, () => Menu.player.Special());
        Btn("Pause", controls, menu.PauseGame);

        GameObject hints = Obj("Hints", canvas);
        menu.HintScreen = hints.AddComponent<Canvas>();
        Label("HintLeftText", Img("HintLeft", hints.transform).transform, "Tap left to shoot left");
        Label("HintRightText", Img("HintRight", hints.transform).transform, "Tap right to shoot right");

        Transform pause = Panel("PausePanel", canvas, out menu.PausePanel);
        Btn("Resume", pause, menu.UnPauseGame);
        Btn("Quit", pause, menu.QuitGame);

        Transform continuePanel = Panel("ContinuePanel", canvas, out menu.ContinuePanel);
        menu.ContinueTimer = Label("ContinueTimer", continuePanel);
        // ContinuePay and ContinueVideoReward are kept in Menu fields, which gives Menu a handle
        // on those two buttons.
        menu.ContinuePay = Btn("ContinuePay", continuePanel, menu.Continue_Pay);
        Label("ReviveText", menu.ContinuePay.transform);
        menu.ContinueVideoReward = Btn("ContinueVideoReward", continuePanel, menu.Continue_VideoReward);
        Btn("Cancel", continuePanel, menu.ContinueCancel);

        Transform restart = Panel("RestartPanel", canvas, out menu.RestartPanel);
        menu.R_time = Label("R_time", restart);
        menu.R_Kills = Label("R_Kills", restart);
        menu.R_Score = Label("R_Score", restart);
        menu.R_Earnings = Label("R_Earnings", restart);
        menu.R_button = Btn("R_button", restart, menu.Restart);

        Transform selection = Panel("SelectionPanel", canvas, out menu.SelectionPanel);
        Btn("Zack", selection, () => menu.ChooseHero("Zack"));
        Btn("Zoey", selection, () => menu.ChooseHero("Zoey"));
        Btn("Back", selection, menu.TabMain);

        Transform daily = Panel("DailyPanel", canvas, out menu.DailyPanel);
        DailyUI dailyUI = daily.gameObject.AddComponent<DailyUI>();
        dailyUI.Pos = Obj("Week", daily).transform;
        dailyUI.AwardedImage = Img("LastPrize", daily);
        dailyUI.awardedText = Label("LastPrizeAmount", daily);
        // A prefab template for one day, with children for the prize image, the obtained tick and
        // the amount text. Images holds six named placeholder sprites in a fixed order.
        dailyUI.dailyPrefab = World.Prefab("Day").AddComponent<DailyItem>();
        dailyUI.dailyPrefab.dailyImage = Img("Prize", dailyUI.dailyPrefab.transform);
        dailyUI.dailyPrefab.toogleImage = Img("Obtained", dailyUI.dailyPrefab.transform, "Tick");
        dailyUI.dailyPrefab.dailyText = Label("Amount", dailyUI.dailyPrefab.transform);
        dailyUI.dailyPrefab.Images = Array.ConvertAll(new[] { "Coins", "SpecialReady", "SpecialRecharge", "MoreAmmo", "BodyArmor", "DoubleCombo" }, n => new Sprite { name = n });
        Btn("Close", daily, menu.DailyOff);

        Transform shopPanel = Panel("ShopPanel", canvas, out menu.ShopPanel);
        ShopManager shop = shopPanel.gameObject.AddComponent<ShopManager>();
        // Both tabs share one ToggleGroup. Each change calls OnChangeTab without the new value,
        // because Tab's listener ignores the bool.
        shop.group = shopPanel.gameObject.AddComponent<ToggleGroup>();
        Tab("Upgrade", shopPanel, shop.group, shop.OnChangeTab);
        Tab("Supplies", shopPanel, shop.group, shop.OnChangeTab);
        Transform upgradeTab = Panel("UpgradePanel", shopPanel, out shop.UpgradePanel);
        Upgrade("ARAS", upgradeTab, shop.Items_Buy_SpecialReadyAtStart);
        Upgrade("AR", upgradeTab, shop.Items_Update_SpecialRecharge);
        Upgrade("MP", upgradeTab, shop.Items_Update_MoreAmmo);
        Upgrade("BA", upgradeTab, shop.Items_Update_BodyArmor);
        Upgrade("DC", upgradeTab, shop.Items_Update_DobleComboUP);
        Transform suppliesTab = Panel("SuppliesPanel", shopPanel, out shop.SuppliesPanel);
        shop.videoSupplies = Btn("Video", suppliesTab, shop.Video_100_Supplies);
        Btn("Supplies1000", suppliesTab, shop.Product_1000_Supplies);
        Btn("Supplies6000", suppliesTab, shop.Product_6000_Supplies);
        Btn("Supplies14000", suppliesTab, shop.Product_14000_Supplies);
        Btn("Supplies30000", suppliesTab, shop.Product_30000_Supplies);
        // The shop's sub-panels and purchase panel start inactive here, unlike the top panels,
        // which Menu.Start hides.
        shop.UpgradePanel.SetActive(false);
        shop.SuppliesPanel.SetActive(false);
        shop.PuchasePanel = Obj("PurchasePanel", shopPanel);
        shop.PuchasePanel.SetActive(false);
        Btn("Back", shopPanel, menu.TabMain);

        Transform optionsPanel = Panel("OptionsPanel", canvas, out menu.OptionsPanel);
        OptionsManager options = optionsPanel.gameObject.AddComponent<OptionsManager>();
        options.group = optionsPanel.gameObject.AddComponent<ToggleGroup>();
        Transform optionsMain = Panel("OptionsMain", optionsPanel, out options.MainPanel);
        // The options buttons pass lowercase keys to OnButtonPress.
        Btn("Sound", optionsMain, () => options.OnButtonPress("sound"));
        Btn("Quality", optionsMain, () => options.OnButtonPress("quality"));
        Btn("Etc", optionsMain, () => options.OnButtonPress("etc"));
        Btn("Credits", optionsMain, () => options.OnButtonPress("credits"));
        Btn("Back", optionsMain, menu.TabMain);
        Transform sound = Panel("SoundPanel", optionsPanel, out options.SoundPanel);
        // Moving either slider calls the matching AudioManager setter, which saves the level and
        // applies it at once.
        audio.musicSlider = Slide("Music", sound, audio.SetMusicLVL);
        audio.sfxSlider = Slide("Effects", sound, audio.SetSFXLVL);
        Btn("Back", sound, options.Back);
        Transform quality = Panel("QualityPanel", optionsPanel, out options.QualityPanel);
        options.qualityText = Label("QualityLevel", quality);
        Btn("Up", quality, options.IncreaseQualityLevel);
        Btn("Down", quality, options.DereaseQualityLevel);
        // The shadow toggle only records the choice in options.Shadows.
        options.shadowToggle = Obj("Shadows", quality).AddComponent<Toggle>();
        options.shadowToggle.onValueChanged.AddListener(on => options.Shadows = on);
        Btn("Apply", quality, options.ApplyChanges);
        Btn("Back", quality, options.Back);
        Transform etc = Panel("EtcPanel", optionsPanel, out options.EtcPanel);
        options.AdsBtn = Btn("NoAds", etc, options.Product_No_Ads);
        Btn("Restore", etc, () => IAPManager.Instance.RestorePurchases());
        Btn("Back", etc, options.Back);
        Transform credits = Panel("CreditPanel", optionsPanel, out options.CreditPanel);
        Label("CreditsText", credits, "A zombie shooter");
        Btn("Back", credits, options.Back);

        Transform profilePanel = Panel("ProfilePanel", canvas, out menu.ProfilePanel);
        // This fills the variable that the Profile button captured.
        profile = Obj("ProfileManager", canvas).AddComponent<Profile_Manager>();
        profile.Highscore = Label("Highscore", profilePanel);
        profile.TimesPlayed = Label("TimesPlayed", profilePanel);
        profile.ShotsFired = Label("ShotsFired", profilePanel);
        profile.LongestCombo = Label("LongestCombo", profilePanel);
        profile.longestTime = Label("LongestTime", profilePanel);
        profile.LGZack = Label("LongestTimeZack", profilePanel);
        profile.LGZoey = Label("LongestTimeZoey", profilePanel);
        profile.TotalTimePlayed = Label("TotalTimePlayed", profilePanel);
        profile.TotalKills = Label("TotalKills", profilePanel);
        profile.HighKills = Label("HighestKills", profilePanel);
        profile.TKZack = Label("KillsZack", profilePanel);
        profile.TKZoey = Label("KillsZoey", profilePanel);
        Btn("Back", profilePanel, menu.TabMain);

        Transform leaderboard = Panel("LeaderboardPanel", canvas, out menu.LeaderboardPanel);
        Btn("Leaderboards", leaderboard, menu.ToLeaderboard);
        Btn("Achievements", leaderboard, menu.ToAchivement);
        Btn("Back", leaderboard, menu.TabMain);

        Transform loadingPanel = Panel("LoadingPanel", canvas, out loading.loadingPanel);
        loading.tipText = Label("Tip", loadingPanel);
        // The loading panel starts hidden, and LoadingScreenManager.LoadScene shows it.
        loading.loadingPanel.SetActive(false);

        menu.Blackscreen = Img("Blackscreen", canvas);
        // The black screen starts transparent, so Screen leaves it out.
        menu.Blackscreen.color = Color.clear;

        GameObject vitals = Obj("Vitals", canvas);
        menu.Vitals = vitals.AddComponent<Animator>();
        // Three InDanger behaviours: two looping, one of them marked Dead, and one marked Revived.
        // Vitals_Audio.Start gives each of them this object's AudioSource.
        menu.Vitals.behaviours.AddRange(new StateMachineBehaviour[] { new InDanger { Loop = true }, new InDanger { Loop = true, Dead = true }, new InDanger { Revived = true } });
        vitals.AddComponent<AudioSource>();
        Vitals_Audio vitalsAudio = vitals.AddComponent<Vitals_Audio>();
        vitalsAudio.a_HeartRate = new AudioClip { name = "HeartRate" };
        vitalsAudio.a_Flatline = new AudioClip { name = "Flatline" };
    }

    /// <summary>
    /// Builds one zombie prefab with its type, hit points, placeholder death and taunt clips, a
    /// NavMeshAgent that stops 0.8 units short with the given speed, and a 1 × 2 × 1 collider.
    /// </summary>
    static GameObject Zombie(string name, ZombieType type, float health, float speed)
    {
        GameObject zombie = World.Prefab(name);
        Enemy enemy = zombie.AddComponent<Enemy>();
        enemy.Type = type;
        enemy.health = health;
        enemy.DeathSounds = new[] { new AudioClip { name = "Death" } };
        enemy.Taunts = new[] { new AudioClip { name = "Taunt" } };
        zombie.AddComponent<Animator>();
        zombie.AddComponent<AudioSource>();
        NavMeshAgent agent = zombie.AddComponent<NavMeshAgent>();
        agent.speed = speed;
        agent.stoppingDistance = 0.8f;
        zombie.AddComponent<AICharacterControl>();
        zombie.AddComponent<Rigidbody>();
        zombie.AddComponent<Collider>().size = new Vector3(1, 2, 1);
        return zombie;
    }

    /// <summary>
    /// Creates the hero with a child gun object. The gun links back to its player and spawns its
    /// flash at its own transform.
    /// </summary>
    static Player MakeHero(string name, Hero hero)
    {
        Player player = Obj(name).AddComponent<Player>();
        player.hero = hero;
        GameObject gun = Obj(name + "Gun", player.transform);
        gun.AddComponent<AudioSource>();
        player.gun = gun.AddComponent<Gun>();
        player.gun.player = player;
        player.gun.gunFlash = World.Prefab("Flash");
        player.gun.flashSpawn = gun.transform;
        player.gun.GunShot = new[] { new AudioClip { name = "Shot" } };
        player.gun.EmptyClip = new AudioClip { name = "Empty" };
        player.gun.Reload = new AudioClip { name = "Reload" };
        return player;
    }

    static DailyPrize Daily(Prize.PowerUp powerUp, int reward)
    {
        Prize.PrizeType type = powerUp == Prize.PowerUp.None ? Prize.PrizeType.Coin : Prize.PrizeType.PowerUp;
        return new DailyPrize { prize = new Prize { prizeType = type, powerUp = powerUp, Reward = reward } };
    }

    /// <summary>
    /// Adds an upgrade button, tags it with its id, and adds a child label named "&lt;id&gt; price"
    /// as the cost text.
    /// </summary>
    static void Upgrade(string id, Transform parent, Action buy)
    {
        Button button = Btn(id, parent, buy);
        UpgradeObject upgrade = button.gameObject.AddComponent<UpgradeObject>();
        upgrade.id = id;
        upgrade.cost = Label(id + " price", button.transform);
        upgrade.CostButton = button;
    }

    /// <summary>
    /// A null parent leaves the object at the root. The position is set in world space after
    /// parenting.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, Vector3 position = default)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.position = position;
        return go;
    }

    static Transform Panel(string name, Transform parent, out GameObject panel)
    {
        panel = Obj(name, parent);
        return panel.transform;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Img(string name, Transform parent, string sprite = null)
    {
        Image image = Obj(name, parent).AddComponent<Image>();
        // A named but empty sprite stands for the art, so Screen can print the sprite name.
        image.sprite = sprite == null ? null : new Sprite { name = sprite };
        return image;
    }

    static Button Btn(string name, Transform parent, Action onClick)
    {
        Button button = Obj(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static void Tab(string name, Transform parent, ToggleGroup group, Action onChange)
    {
        Toggle toggle = Obj(name, parent).AddComponent<Toggle>();
        toggle.group = group;
        toggle.onValueChanged.AddListener(on => onChange());
    }

    static Slider Slide(string name, Transform parent, Action<float> onChange)
    {
        Slider slider = Obj(name, parent).AddComponent<Slider>();
        slider.onValueChanged.AddListener(onChange);
        return slider;
    }

    static AudioSource Sound(string name, GameObject parent) => Obj(name, parent.transform).AddComponent<AudioSource>();
}
