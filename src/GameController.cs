/*
 * Runs one level: it tracks player health and ammo, counts kills through the Died events of AI
 * components, and ends the level with a delayed lose or win screen. Awake loads weapon data,
 * removes enemies carried over from a relive and collects the AI components; OnEnable subscribes
 * to them, and Start sets up the selected weapon and the enemy total. Update checks the end
 * conditions each frame and refreshes the HUD. The Relive, Restart, Next and Menu buttons leave
 * the scene, and the static UnityCallSDK.enemiesnum counter carries state into the next load. Many
 * steps query UnityCallSDK for a comma-separated status string and act only on its first field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System;
using ChartboostSDK;
public class GameController : MonoBehaviour {

    [Header("Canvas Gameobjects")]
    public GameObject HUD;
    public GameObject gameOver, gameWin,loading;
    public GameObject pausePanel;
    public GameObject luckPackage, doubleCash;

    [Header("Text Objects")]
    public Text gameOverText;
    public Text healthText, enemiesText, ammo_bulletsText, winCash, totalCash;
    public FPSPlayer FPSPlayerComponent;
    /// <summary>
    /// Cache for Instance, filled on first access.
    /// </summary>
    static GameController myInstance;

    public int winReward;
     bool isGameover;
    /// <summary>
    /// Static, so other scripts write them directly; Update ends the game only when both are zero
    /// or below.
    /// </summary>
    public static int bulletsLeft , ammoLeft;//child bullets
    /// <summary>
    /// Filled once in Awake and used for both subscribing and unsubscribing, so AI components
    /// created later are never counted.
    /// </summary>
    AI[] npcAIs;
     /// <summary>
     /// deadEnemies counts kills in this load only; totalEnemies leaves out enemies removed for a
     /// relive.
     /// </summary>
     int totalEnemies, deadEnemies;
    WeaponsInfo weaponsInfo;
    public GameObject enemies;
    public static GameController Instance
    {
        get
        {
            // Searches the scene on first use; if no GameController exists, this returns null.
            if (myInstance == null)
            {
                myInstance = FindObjectOfType(typeof(GameController)) as GameController;
            }
            return myInstance;
        }
    }

    void Awake()
    {
        //Cache chartboost interstitial
        Chartboost.cacheInterstitial(CBLocation.Default);

        //Load weapon data..
        weaponsInfo = Resources.Load("Data/Weapons/WeaponsInfo") as WeaponsInfo;

        //Hide game over canvas..
        gameOver.SetActive(false);
        isGameover = false;
        // Relive stores the kill count in enemiesnum and reloads the scene, so the first
        // enemiesnum children of enemies are destroyed by index. For example, 10 enemies with 3
        // carried over leaves 7. enemiesnum must not exceed the child count, or GetChild throws.
        // Destroy is deferred, so FindObjectsOfType below still finds the removed ones, which is
        // why Start subtracts enemiesnum from npcAIs.Length.
        if (UnityCallSDK.enemiesnum != 0)
        {
            for (int i = 0; i < UnityCallSDK.enemiesnum; i++)
            {
                Destroy(enemies.transform.GetChild(i).gameObject);
            }
        }
        //Get all NPC.
        npcAIs = FindObjectsOfType<AI>();
    }

    /// <summary>
    /// Unity runs Awake before OnEnable on the same object, so npcAIs is already filled here.
    /// </summary>
    void OnEnable()
    {
        //Subscribe the method to NPC death event..
        SubscribeNPCDeath();
    }

    void OnDisable()
    {
        //Unsubscribe the method to NPC death event..
        UnsubscribeNPCDeath();
    }

    void SubscribeNPCDeath()
    {
        foreach (AI npcAI in npcAIs)
        {
            npcAI.Died += OnNPCDied;
        }
    }

    void UnsubscribeNPCDeath()
    {
        foreach (AI npcAI in npcAIs)
        {
            npcAI.Died -= OnNPCDied;
        }
    }

    void OnNPCDied(System.Object sender, EventArgs e)
    {

        deadEnemies++;
    }

    /// <summary>
    /// Sets up the weapon here rather than in Awake, and subtracts the carried-over kills to get
    /// the enemy total.
    /// </summary>
    void Start()
    {
        // Only the first comma-separated field is read. For each of these four codes, "1" or "3"
        // makes the matching U3dCallSDK call, and any other value skips it.
        string[] msg1 = UnityCallSDK.U3dCallSDKReturnString("104", "104").Split(',');
        if (msg1[0] == "1" || msg1[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("104", "104");
        }
        string[] msg2 = UnityCallSDK.U3dCallSDKReturnString("126", "126").Split(',');
        if (msg2[0] == "1" || msg2[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("126", "126");
        }

        string[] msg4 = UnityCallSDK.U3dCallSDKReturnString("128", "128").Split(',');
        if (msg4[0] == "1" || msg4[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("128", "128");
        }
        string[] msg5 = UnityCallSDK.U3dCallSDKReturnString("129", "129").Split(',');
        if (msg5[0] == "1" || msg5[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("129", "129");
        }
        //Lower the music volume.
        MusicController.Music.lowVolume();

        //Set the player weapon natively..
        SetupWeapon();

        //Select the player weapon..
        SelectWeapon();

        //Work out the number of NPC in the game..
        totalEnemies = npcAIs.Length-UnityCallSDK.enemiesnum;
    }

    void Update()
    {
        //Update player sprint status..
        FPSPlayerComponent.FPSWalkerComponent.sprintActive = FPSPlayerComponent.InputComponent.sprintHold;

        //Determine if player is dead..
        if (FPSPlayerComponent.HitPoints < 1 && !isGameover)
        {
            // Setting isGameover before the Invoke stops the later checks and later frames from
            // scheduling a second end screen. HitPoints 0.5 counts as dead.
            isGameover = true;

            gameOverText.text = "您已死亡";
            // Invoke finds the method by its name string, so renaming GameOver would break this
            // without a compile error.
            Invoke("GameOver", 2.0f);
        }

        // This is checked after death, so if both happen in the same frame, the death text is
        // shown.
        if (bulletsLeft <= 0&&ammoLeft<=0 && !isGameover)
        {
            isGameover = true;


            gameOverText.text = "弹药耗尽";
            Invoke("GameOver", 2.0f);
        }

        //Determine if all NPCs are killed..
        if (deadEnemies >= totalEnemies && !isGameover)
        {
            // If the player dies in the same frame the last enemy falls, the death check above has
            // already set isGameover, so the loss stands. If totalEnemies is zero or below, the
            // level is won at once.
            isGameover = true;
            Invoke("LevelComplete", 2.0f);
        }

        //Update health stats..
        int health = (int)FPSPlayerComponent.HitPoints;
        // The cast truncates, so 19.9 shows as 19.
        healthText.text = health.ToString();

        //Update ammo stats..
        ammo_bulletsText.text = bulletsLeft.ToString() + " \\ " + ammoLeft.ToString();
        //Update enemies stats..
        enemiesText.text = deadEnemies.ToString() + " \\ " + totalEnemies.ToString();

        //Update ammo and health color..
        if (ammoLeft <= 10)
            ammo_bulletsText.color = Color.red;
        else if (ammoLeft <= 20)
            ammo_bulletsText.color = Color.yellow;
        else
            ammo_bulletsText.color = Color.white;

        // Ammo colour depends only on the reserve: ammoLeft 10 is red, 15 is yellow and 25 is
        // white. Health uses the float HitPoints, so 20.0 is red.
        if (FPSPlayerComponent.HitPoints <= 20)
            healthText.color = Color.red;
    }

    //Activate game over UI
    void GameOver()
    {
        // Runs two seconds after the death or ammo check fires.
        gameOver.SetActive(true);
        HUD.SetActive(false);
    }

    //Activate game win UI
    void LevelComplete()
    {
        // For example, selectedLvlIdx 3 gives the key "complete4", which is what LevelButton with
        // num 4 reads.
        int nextLevelNum = LevelSelection.selectedLvlIdx + 1;
        
        //Unlock the next level.
        if (PlayerPrefs.GetInt("complete" + nextLevelNum, 0) == 0)
        {
            // Written only while the key is still 0, so replaying a level leaves an unlocked key
            // unchanged.
            PlayerPrefs.SetInt("complete" + nextLevelNum, 1);
        }

        //Set the win reward..
        winCash.text = "钞票 奖励 " + "\t\t\t\t\t" + winReward.ToString();
        // The reward is added each time a level is completed.
        Prefs.Instance.CurrentCash += winReward;

        //Set the total cash..
        totalCash.text = Prefs.Instance.CurrentCash.ToString();

        //Show the win screen..
        gameWin.SetActive(true);
        HUD.SetActive(false);
        // Code "54" is checked first; "1" or "3" shows the package. Otherwise code "4" with "1",
        // "2" or "3" shows it.
        string[] msg7 = UnityCallSDK.U3dCallSDKReturnString("54", "54").Split(',');
        if (msg7[0] == "1" || msg7[0] == "3")
        {
            luckPackage.SetActive(true);
        }
        else
        {
            string[] msg8 = UnityCallSDK.U3dCallSDKReturnString("4", "4").Split(',');

            if (msg8[0] == "1" || msg8[0] == "2" || msg8[0] == "3")
            {
                luckPackage.SetActive(true);
            }
        }

        // Code "56" with "1" or "3" shows doubleCash. Otherwise code "6" with "1" or "3" does.
        string[] msg9 = UnityCallSDK.U3dCallSDKReturnString("56", "56").Split(',');
        if (msg9[0] == "1" || msg9[0] == "3")
        {
            //激励广告激活
            doubleCash.SetActive(true);
        }
        else
        {
            //计费激活
            string[] msg10 = UnityCallSDK.U3dCallSDKReturnString("6", "6").Split(',');
            if (msg10[0] == "1" || msg10[0] == "3")
            {
                doubleCash.SetActive(true);
            }
        }

        // A "56" value of "2" goes to the else branch above, where code "6" may turn doubleCash
        // on; this line then hides it again.
        if (msg9[0] == "2") {//关闭超级宝箱
            doubleCash.SetActive(false);
        }
        // Clears the relive carry-over so the next load of a level starts with all its enemies.
        UnityCallSDK.enemiesnum = 0;
    }

    void showAd()
    {
        //Show chartboost interstitial ad..
        if (Chartboost.hasInterstitial(CBLocation.Default))
        {
            Debug.Log("Showing chartboost interstitial.");
            Chartboost.showInterstitial(CBLocation.Default);
        }

        //or, show admob.
        else
            AdmobManager.Instance.ShowInterstitial();

    }

    public void Quit()
    {
        SoundController.Sound.Click();

        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void Menu()
    {
        SoundController.Sound.Click();

        MainMenuNew.isNextPressed = false;
        // pauseGame sets timeScale to 0, and that value persists across scene loads, so every exit
        // resets it.
        Time.timeScale = 1;
        // Clears the relive carry-over so that no enemies are removed on the next level load.
        UnityCallSDK.enemiesnum = 0;
        SceneManager.LoadScene(0);//Lobby
    }
    /// <summary>
    /// 下一关
    /// </summary>
    public void Next()
    {
        SoundController.Sound.Click();

        // Next sets isNextPressed to true and Menu sets it to false before both load build index
        // 0. Next also sends codes "108" and "126".
        MainMenuNew.isNextPressed = true;
        Time.timeScale = 1;
        UnityCallSDK.enemiesnum = 0;
        UnityCallSDK.U3dCallSDK("108", "108");
        UnityCallSDK.U3dCallSDK("126", "126");
        SceneManager.LoadScene(0);
    }

    public void Restart()
    {
        SoundController.Sound.Click();

        MainMenuNew.isNextPressed = false;
        Time.timeScale = 1;
        // A restart begins the level afresh, so a relive's carry-over is cleared.
        UnityCallSDK.enemiesnum = 0;
        // The loading object stays visible until the scene reloads.
        loading.SetActive(true);
        string[] msg = UnityCallSDK.U3dCallSDKReturnString("113", "113").Split(',');
        if (msg[0] == "1" || msg[0] == "3")
        {
            // Passes startScene as a callback, so when the reload happens depends on CallU3d2Sdk.
            UnityCallSDK.Instance.CallU3d2Sdk(startScene, "113");
        }
        else
        {
            // The reload is delayed one second and found by name, so the method must keep the name
            // startScene.
            Invoke("startScene", 1f);
        }
         
    }
    /// <summary>
    /// Shows the Relive panel when a video or paid relive is offered; with no offer the player
    /// relives at once.
    /// </summary>
    public void ShowRelive()
    {
        string[] msg2 = UnityCallSDK.U3dCallSDKReturnString("51", "51").Split(',');
        if (msg2[0] == "1" || msg2[0] == "3")
        {
            // Needs a direct child of gameOver named "Relive"; if Find returns null, this line
            // throws.
            gameOver.transform.Find("Relive").gameObject.SetActive(true);
        }
        else if (msg2[0] == "0" || msg2[0] == "2")
        {
            string[] msg1 = UnityCallSDK.U3dCallSDKReturnString("1", "1").Split(',');

            if (msg1[0] == "1" || msg1[0] == "2" || msg1[0] == "3")
            {
                gameOver.transform.Find("Relive").gameObject.SetActive(true);
            }
            else
            {
                // With no offer, the player relives at once without seeing the panel.
                Relive();
            }
           
        }
       
        
    }
    public void Relive()
    {
        // Adds to the carry-over, so it grows across relives. For example, 3 kills, then a relive,
        // then 2 more kills gives 5, and the next load removes 5 enemies.
        UnityCallSDK.enemiesnum += deadEnemies;

        MainMenuNew.isNextPressed = false;
        Time.timeScale = 1;
        // No reset of isGameover is needed because the reload rebuilds this component.
        loading.SetActive(true);
        Invoke("startScene", 1f);
    }
        public void pauseGame()
    {
        SoundController.Sound.Click();

        // Freezes time-scaled movement and Invoke timers until resumeGame or a scene exit sets it
        // back to 1.
        Time.timeScale = 0;
        pausePanel.SetActive(true);
        HUD.SetActive(false);
        // A "105" status of "1" or "3" sends a request while the game is paused.
        string[] msg7 = UnityCallSDK.U3dCallSDKReturnString("105", "105").Split(',');
        if (msg7[0] == "1" || msg7[0] == "3")
        {
            UnityCallSDK.U3dCallSDK("105", "购买道具");
        }
    }

    public void resumeGame()
    {
        SoundController.Sound.Click();

        // Reverses pauseGame.
        Time.timeScale = 1;
        pausePanel.SetActive(false);
        HUD.SetActive(true);
    }

    //Natively set the player weapon..
    void SetupWeapon()
    {
        // SelectedWeapon must be a valid index into weaponsInfo.weapons. The weapon data is
        // matched to a scene weapon by GameObject name.
        Weapon weapon = weaponsInfo.weapons[Prefs.Instance.SelectedWeapon];
        WeaponBehavior weaponBehavior = GetWeaponBehavior(weapon.name);

        if (weaponBehavior != null)
        {
            // All three counts take the magazine size, so the weapon starts full. For example, a
            // magazine of 30 gives 30 loaded and 30 per reload.
            weaponBehavior.BulletsLeft = weapon.magazineSize;
            weaponBehavior.bulletsPerClip = weapon.magazineSize;
            weaponBehavior.bulletsToReload = weapon.magazineSize;
            weaponBehavior.Ammo = weapon.ammo;
            // The cast truncates, so a damage of 12.7 becomes 12.
            weaponBehavior.damage = (int)weapon.damage;
            weaponBehavior.shotSpread = weapon.inaccuracy;
        }
    }

    //Get the weapon behavior given a name of the weapon..
    WeaponBehavior GetWeaponBehavior(string name)
    {
        // A linear search that skips empty slots and returns the first name match.
        for (int i = 0; i < FPSPlayerComponent.PlayerWeaponsComponent.weaponOrder.Length; i++)
        {
            GameObject weapon = FPSPlayerComponent.PlayerWeaponsComponent.weaponOrder[i];

            if (weapon != null && weapon.name == name)
                return weapon.GetComponent<WeaponBehavior>();
        }

        // Callers treat null as "no such weapon" and leave the scene defaults in place.
        return null;
    }

    //Select the weapon..
    void SelectWeapon()
    {
        Weapon weapon = weaponsInfo.weapons[Prefs.Instance.SelectedWeapon];
        WeaponBehavior weaponBehavior = GetWeaponBehavior(weapon.name);

        // If no weapon matches, no weapon is selected here.
        if (weaponBehavior != null)
            StartCoroutine(FPSPlayerComponent.PlayerWeaponsComponent.SelectWeapon(weaponBehavior.weaponNumber, false, false));
    }

    public void startScene() {
        // Reloads by name, which resets every component. Static fields such as enemiesnum,
        // bulletsLeft and ammoLeft keep their values.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    //show video ad if ready, otherwise show admob
    void ShowVideoAd()
    {

        if (Advertisement.IsReady())
            Advertisement.Show();
        else
            AdmobManager.Instance.ShowInterstitial();
    }
}
