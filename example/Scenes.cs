// Builds the game's scenes in code, as the Unity scenes hold them, and registers them for loading.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Maps each scene name to its builder. SceneManager.LoadScene only records the name, and the
    /// builder runs at the start of the next frame, after the unkept root objects are destroyed.
    /// </summary>
    public static void Register()
    {
        SceneManager.scenes["Main Menu"] = MainMenu;
        SceneManager.scenes["Game Play"] = GamePlay;
    }

    static void MainMenu()
    {
        // The strings below are PlayerPrefs key names, not values; the tests save under the same
        // names, such as Coins, XP and Gun1, which is the second entry in guns.
        var gm = Make("GameManager").AddComponent<GameManager>();
        gm.coins = "Coins";
        gm.xp = "XP";
        gm.lastWeapon = "LastWeapon";
        gm.removeAds = "RemoveAds";
        gm.unLockedLevels = "UnlockedLevels";
        gm.guns = new[] { "Gun0", "Gun1", "Gun2" };
        gm.clickSound = gm.gameObject.AddComponent<AudioSource>();

        var m = Make("Menu").AddComponent<MenuController>();
        m.xpValueText = Label("XP", m.gameObject);
        m.virtualCurrencyText = Label("Coins", m.gameObject);
        m.mainMenu = Make("Main Menu");
        m.removeAdsButton = Make("Remove Ads", m.mainMenu);
        m.exitPannel = Make("Exit Dialog", null, false);

        var gs = m.gunSelection = Make("Gun Selection", null, false);
        // Each gun's trailing stats run in the order power, spear speed, stability, zoom and
        // reload speed; the tests read Pole Spear's power of 55 as a bar scale of 0.55.
        m.weapons = new List<Weapon>
        {
            Gun("Hawaiian Sling", 0, 0, 40, 35, 50, 20, 80),
            Gun("Pole Spear", 250, 100, 55, 50, 60, 30, 60),
            Gun("Band Speargun", 500, 300, 70, 70, 65, 50, 45),
        };
        // One hidden model per weapon, in the same order as weapons, parented to Gun Selection.
        m.guns = m.weapons.ConvertAll(w => Make(w.weaponName, gs, false)).ToArray();
        m.previousGunB = Make("Previous Gun", gs);
        m.nextGunB = Make("Next Gun", gs);
        m.weaponText = Label("Gun Name", gs);
        m.priceText = Label("Price", gs);
        m.lockedIcon = Make("Locked", gs);
        m.requirementPanel = Make("Requirements", gs);
        m.requireXPText = Label("Required XP", m.requirementPanel);
        m.requireCoins = Label("Required Coins", m.requirementPanel);
        m.powerBar = Make("Power", gs).transform;
        m.spearSpeed = Make("Spear Speed", gs).transform;
        m.stability = Make("Stability", gs).transform;
        m.zoom = Make("Zoom", gs).transform;
        m.reloadSpeed = Make("Reload Speed", gs).transform;
        m.g_nextButton = Make("Next", gs);
        m.g_purchaseButton = Make("Buy", gs);
        m.g_purchasePannel = Make("Buy Dialog", gs, false);
        m.g_notEnoughPannel = Make("Message", gs, false);
        m.missingItem = Label("Message Text", m.g_notEnoughPannel);

        var ls = m.levelSelection = Make("Level Selection", null, false);
        m.reigon1 = Make("Region 1", ls);
        m.reigon2 = Make("Region 2", ls, false);
        m.reigon3 = Make("Region 3", ls, false);
        var regions = new[] { m.reigon1, m.reigon2, m.reigon3 };
        m.Levels = new Button[9];
        // Nine level buttons, three per region: i / 3 picks the region, so Level 4 (i = 3) goes to
        // Region 2 and Level 9 (i = 8) goes to Region 3.
        for (int i = 0; i < m.Levels.Length; i++)
        {
            m.Levels[i] = Make("Level " + (i + 1), regions[i / 3]).AddComponent<Button>();
            // Each button's lock is its first child; the tests read GetChild(0) as that lock.
            Make("Lock", m.Levels[i].gameObject);
        }
        m.loading = Make("Loading", null, false);
    }

    static void GamePlay()
    {
        var lm = Make("LevelManager").AddComponent<LevelManager>();
        lm.fadeOverlay = Make("Fade Overlay").AddComponent<CanvasGroup>();
        lm.waterEffect = Make("Water Effect", null, false);
        lm.underWaterEnv = Make("Underwater Environment", null, false);
        lm.player = Make("Player");
        lm.startPoint = Make("Start Point").transform;
        // The player is moved here when the cutscene hands over, which the tests check as (0, -10,
        // 0).
        lm.startPoint.position = new Vector3(0, -10, 0);
        lm.gameControls = Make("Game Controls", null, false);
        // Camera.main is set by hand because the engine here keeps it as a plain static field. The
        // fish label projects through it from (0, 0, -10), looking along +z, so both fish lie in
        // front of it.
        Camera.main = Make("Player Camera").AddComponent<Camera>();
        Camera.main.transform.position = new Vector3(0, 0, -10);

        var diver = Make("Scuba Diver");
        diver.transform.position = new Vector3(0, 1, 5);
        diver.AddComponent<Animator>();
        diver.AddComponent<Rigidbody>();
        diver.AddComponent<Collider>();
        var s = diver.AddComponent<ScubaDiverMovement>();
        s.camera1 = Make("Cutscene Camera 1");
        Make("Camera 1 Rig", s.camera1);
        Make("Camera 1 Look Point", s.camera1).transform.position = new Vector3(0, 4, 1);
        s.camera2 = Make("Cutscene Camera 2", null, false);
        s.scubaPath = Make("Scuba Path", null, false);
        s.timeToReachPlayer = 2;
        s.timeToReachDestination = 4;

        Fish("Grouper", "Giant Grouper", new Vector3(0, -5, 10));
        Fish("Snapper", "Red Snapper", new Vector3(6, -8, 20));
        var label = Make("Fish Label", null, false);
        // The label starts hidden, so its script gets no Awake or Update yet. Program.Click still
        // searches every script, active or not, so SetTarget reaches it.
        label.AddComponent<OnScreenFishIndicator>().fishNameText = label.AddComponent<Text>();
    }

    /// <summary>
    /// An inactive object cannot be found with GameObject.Find, which skips anything not active in
    /// the hierarchy, and a child of an inactive parent stays hidden even though its own flag is
    /// on.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform);
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

    /// <summary>
    /// The stats after price and XP are read by position, so fewer than five throws an index error.
    /// </summary>
    static Weapon Gun(string name, float price, float xp, params float[] stats) => new Weapon
    {
        weaponName = name, price = price, xp = xp,
        power = stats[0], spearSpeed = stats[1], stability = stats[2], zoom = stats[3], reloadSpeed = stats[4],
    };

    static void Fish(string name, string fishName, Vector3 position)
    {
        var fish = Make(name);
        fish.transform.position = position;
        fish.AddComponent<BreakableObject>().fishName = fishName;
    }
}
