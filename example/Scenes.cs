// The host's scenes, built in code as Unity would load them (the engine's scene files are not
// written): 0 "Lobby" and the levels 1 to 3. Each button's onClick calls the script method that
// the scene would wire.
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] Weapons = { "Pistol", "Rifle", "Shotgun" };

    public static void Register()
    {
        Engine.AddScene("Lobby", Lobby);
        for (int n = 1; n <= 3; n++)
        {
            int level = n;
            Engine.AddScene("Level" + level, () => Level(level));
        }
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = parent;
        obj.SetActive(active);
        return obj;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject Btn(string name, Transform parent, UnityAction onClick, bool active = true)
    {
        GameObject obj = Obj(name, parent, active);
        obj.AddComponent<Button>().onClick.AddListener(onClick);
        return obj;
    }

    static void Lobby()
    {
        // Kept across loads; a later copy gives way to the first.
        Obj("SDK").AddComponent<UnityCallSDK>();
        Obj("Prefs").AddComponent<Prefs>().defaultSensi = 1;
        Obj("AdmobManager").AddComponent<AdmobManager>();
        GameObject music = Obj("MusicController");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicController>();
        GameObject sound = Obj("SoundController");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundController>().click = new AudioClip { name = "click" };

        GameObject iapObject = Obj("IAP");
        IAP iap = iapObject.AddComponent<IAP>();
        Btn("NoAds", iapObject.transform, iap.BuyNoAds);
        Btn("Restore", iapObject.transform, iap.RestorePurchases);

        Obj("MainMenu").AddComponent<MainMenuNew>();
        LevelSelection selection = Obj("LevelSelection").AddComponent<LevelSelection>();
        for (int n = 1; n <= 3; n++)
        {
            int level = n;
            GameObject button = Btn("Level" + level, selection.transform, () => selection.PlayLevel(level));
            LevelButton levelButton = button.AddComponent<LevelButton>();
            levelButton.num = level;
            levelButton.number = Label("Number", button.transform, level.ToString());
            levelButton.locked = Obj("Locked", button.transform).AddComponent<Image>();
        }

        Transform bg = Obj("bg", Obj("SettingsCanvas").transform).transform;
        GameObject coinButton = Obj("Button", Obj("upperStrip", bg).transform);
        CoinAD coin = coinButton.AddComponent<CoinAD>();
        coin.Getcoin = coinButton.AddComponent<Button>();
        coin.Getcoin.onClick.AddListener(coin.ClickCoin);
        coin.time = Label("Time", coinButton.transform);
        coin.tel = Obj("tel", coinButton.transform);
        coin.CoinUI = Obj("CoinUI", bg);
        coin.AD = Btn("AD", coin.CoinUI.transform, coin.GetCoin);
        coin.VideoAD = Btn("VideoAD", coin.CoinUI.transform, coin.GetVideoCoin);

        GameObject loginPanel = Obj("LoginPanel", bg);
        LoginPackage login = loginPanel.AddComponent<LoginPackage>();
        login.jifei = Btn("jifei", loginPanel.transform, login.GetPackage);
        login.ad = Btn("ad", loginPanel.transform, login.GetPackage);
        login.price = Label("price", loginPanel.transform, "¥2").gameObject;
        login.adVideo = Btn("adVideo", loginPanel.transform, login.GetPackage);
    }

    static void Level(int level)
    {
        GameObject playerObject = Obj("Player");
        FPSPlayer player = playerObject.AddComponent<FPSPlayer>();
        player.FPSWalkerComponent = playerObject.AddComponent<FPSWalker>();
        player.InputComponent = playerObject.AddComponent<InputControl>();
        player.PlayerWeaponsComponent = playerObject.AddComponent<PlayerWeapons>();
        player.PlayerWeaponsComponent.weaponOrder = Weapons.Select((name, i) =>
        {
            GameObject weapon = Obj(name, playerObject.transform, false);
            weapon.AddComponent<WeaponBehavior>().weaponNumber = i;
            return weapon;
        }).ToArray();

        GameObject enemies = Obj("enemies");
        for (int i = 1; i <= level + 2; i++) Obj("Enemy" + i, enemies.transform).AddComponent<AI>();
        Obj("FPSDisplay").AddComponent<FPSDisplay>();

        GameController game = Obj("GameController").AddComponent<GameController>();
        game.FPSPlayerComponent = player;
        game.enemies = enemies;
        game.winReward = 30;

        game.HUD = Obj("HUD");
        game.healthText = Label("Health", game.HUD.transform);
        game.ammo_bulletsText = Label("Ammo", game.HUD.transform);
        game.enemiesText = Label("Enemies", game.HUD.transform);
        Btn("Pause", game.HUD.transform, game.pauseGame);

        game.pausePanel = Obj("pausePanel", null, false);
        Btn("Resume", game.pausePanel.transform, game.resumeGame);
        Btn("Restart", game.pausePanel.transform, game.Restart);
        Btn("Menu", game.pausePanel.transform, game.Menu);
        Btn("Quit", game.pausePanel.transform, game.Quit);

        game.gameOver = Obj("gameOver");
        game.gameOverText = Label("gameOverText", game.gameOver.transform);
        Btn("ShowRelive", game.gameOver.transform, game.ShowRelive);
        Btn("Restart", game.gameOver.transform, game.Restart);
        Btn("Menu", game.gameOver.transform, game.Menu);
        GameObject reliveObject = Obj("Relive", game.gameOver.transform, false);
        GameRelive relive = reliveObject.AddComponent<GameRelive>();
        relive.jifeiBai = Btn("jifeiBai", reliveObject.transform, relive.GetRelive);
        relive.jifeiHei = Btn("jifeiHei", reliveObject.transform, relive.GetRelive);
        relive.ad = Btn("ad", reliveObject.transform, relive.GetRelive);
        relive.adVideo = Btn("adVideo", reliveObject.transform, relive.GetVideoRelive);

        game.gameWin = Obj("gameWin", null, false);
        game.winCash = Label("winCash", game.gameWin.transform);
        game.totalCash = Label("totalCash", game.gameWin.transform);
        Btn("Next", game.gameWin.transform, game.Next);
        Btn("Menu", game.gameWin.transform, game.Menu);
        game.luckPackage = Obj("LuckyPackage", game.gameWin.transform, false);
        LuckyPackage lucky = game.luckPackage.AddComponent<LuckyPackage>();
        lucky.jifei = Btn("jifei", game.luckPackage.transform, lucky.GetPackage);
        lucky.ad = Btn("ad", game.luckPackage.transform, lucky.GetPackage);
        lucky.price = Label("price", game.luckPackage.transform, "¥4").gameObject;
        lucky.adVideo = Btn("adVideo", game.luckPackage.transform, lucky.GetPackage);
        game.doubleCash = Obj("DoubleCash", game.gameWin.transform, false);
        DoubleCash doubleCash = game.doubleCash.AddComponent<DoubleCash>();
        doubleCash.ad = Btn("ad", game.doubleCash.transform, doubleCash.GetDoubleCash);
        doubleCash.adVideo = Btn("adVideo", game.doubleCash.transform, doubleCash.GetVideoDoubleCash);

        game.loading = Label("loading", null, "loading").gameObject;
        game.loading.SetActive(false);
    }
}
