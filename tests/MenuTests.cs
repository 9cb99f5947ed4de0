/*
 * A shared harness and the Main Menu tests. GameTest sends console output to a buffer, wipes saved
 * prefs, registers the scenes and loads Main Menu before each test, and its helpers run typed
 * commands through Program.Do and read back what is shown, printed and saved. The tests check
 * texts, visibility, PlayerPrefs and the lines the ad, analytics and billing stubs print.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The state of the engine and the scripts is static and shared between tests, which is why the
/// assembly attribute above turns off parallel runs.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new();
    protected MenuController menu;

    protected GameTest()
    {
        Console.SetOut(output);
        // Clears both the cached values and the file, so every test starts as a first launch.
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Launch();
    }

    protected void Launch()
    {
        // The GameManager survives scene loads, so the old one is destroyed first; Main Menu then
        // builds a fresh one, which would otherwise sit beside it.
        if (GameManager.instance) UnityEngine.Object.Destroy(GameManager.instance.gameObject);
        SceneManager.LoadScene("Main Menu");
        // This single frame loads the scene and runs Awake and Start, so the menu's scripts have
        // started before the test reads anything.
        PlayerLoop.Frame();
        menu = GameObject.Find("Menu").GetComponent<MenuController>();
    }

    protected static void Do(params string[] commands) => Array.ForEach(commands, Program.Do);

    /// <summary>
    /// Gives '+' for each name found active in the hierarchy and '-' for one that is hidden or
    /// destroyed: after m_Next, Shown("Main Menu", "Gun Selection") gives "-+".
    /// </summary>
    protected static string Shown(params string[] names) => string.Concat(names.Select(n => GameObject.Find(n) == null ? '-' : '+'));

    protected string[] Printed(string prefix) => output.ToString().Split('\n').Where(l => l.StartsWith(prefix)).ToArray();

    protected string Texts => string.Join("|", menu.weaponText.text, menu.priceText.text, menu.requireXPText.text, menu.requireCoins.text, menu.xpValueText.text, menu.virtualCurrencyText.text);

    /// <summary>
    /// One character per level: 'o' for open with its lock hidden, 'x' for locked with its lock
    /// shown, and '?' where the lock's visibility matches interactable, so a button that is open
    /// but still shows its lock reads '?'.
    /// </summary>
    protected string Levels => string.Concat(menu.Levels.Select(b => b.interactable == b.transform.GetChild(0).gameObject.activeSelf ? '?' : b.interactable ? 'o' : 'x'));
}

public class MenuTests : GameTest
{
    [Fact]
    public void FirstLaunchShowsGunZeroOwnedAndOpensLevelOne()
    {
        Assert.Equal("Hawaiian Sling|Owned|||0|0", Texts);
        Assert.Equal(0.8f, menu.reloadSpeed.localScale.x);
        Assert.Equal(new[] { "Ads: banner 0" }, Printed("Ads"));
        Assert.Equal("oxxxxxxxx+", Levels + Shown("Remove Ads"));
    }

    [Fact]
    public void LaunchRestoresTheSavedGunUnlockedCountAndRemovedAds()
    {
        foreach (var (key, value) in new[] { ("UnlockedLevels", 4), ("LastWeapon", 2), ("RemoveAds", 1), ("Inaap", 1), ("XP", 7) })
            PlayerPrefs.SetInt(key, value);
        // Drops the first launch's output so the ad check sees only this launch.
        output.GetStringBuilder().Clear();
        Launch();
        Assert.Equal("Band Speargun|Price :500|300|500|7|0", Texts);
        Assert.Equal("ooooxxxxx-", Levels + Shown("Remove Ads"));
        Assert.Empty(Printed("Ads"));
    }

    [Fact]
    public void MainMenuOpensGunSelectionWithAnInterstitialAndBack()
    {
        Do("m_Next");
        Assert.Equal("-+", Shown("Main Menu", "Gun Selection"));
        // Index 0 is the launch banner.
        Assert.Equal("Ads: interstitial 0", Printed("Ads")[1]);
        Do("g_Back");
        Assert.Equal("+-", Shown("Main Menu", "Gun Selection"));
    }

    [Fact]
    public void BrowsingShowsOneGunAndHidesEachArrowAtItsEnd()
    {
        Do("m_Next", "NextGun");
        Assert.Equal("Pole Spear|Price :250|100|250|0|0", Texts);
        Assert.Equal("++--+", Shown("Locked", "Requirements", "Next", "Price", "Buy"));
        Assert.Equal(0.55f, menu.powerBar.localScale.x);
        Do("NextGun", "NextGun");
        Assert.Equal("Band Speargun+-", menu.weaponText.text + Shown("Previous Gun", "Next Gun"));
        Do("PreviousGun", "PreviousGun", "PreviousGun");
        Assert.Equal(new[] { menu.guns[0] }, menu.guns.Where(g => g.activeSelf));
        Assert.Equal("-+--++-", Shown("Previous Gun", "Next Gun", "Locked", "Buy", "Next", "Price", "Requirements"));
    }

    [Fact]
    public void BuyingWithEnoughCoinsAndXPSpendsCoinsAndOwnsTheGun()
    {
        PlayerPrefs.SetInt("Coins", 400);
        PlayerPrefs.SetInt("XP", 100);
        Do("m_Next", "NextGun", "g_Purchase", "g_PurchaseNo");
        Assert.Equal("-", Shown("Buy Dialog"));
        Do("g_Purchase", "g_PurchaseYes");
        // 400 coins less the 250 price leaves 150, and Gun1 now holds 1.
        Assert.Equal("Pole Spear|Owned|100|250|100|150 1", Texts + " " + PlayerPrefs.GetInt("Gun1"));
        Assert.Equal("-+-+", Shown("Buy Dialog", "Next", "Buy", "Message"));
        Do("wait 2.9");
        Assert.Equal("+", Shown("Message"));
        Do("wait 0.1");
        Assert.Equal("-", Shown("Message"));
    }

    [Theory]
    [InlineData(100, 500, "Coins", "150 Coins", "not Enough Coins to Purchase")]
    [InlineData(400, 40, "XP", "60 XP", "Not enough XP to purchase to Purchase")]
    public void BuyingShortOfCoinsOrXPNamesTheShortfallAndBuysNothing(int coins, int xp, string shortOf, string shortfall, string analyticsEvent)
    {
        PlayerPrefs.SetInt("Coins", coins);
        PlayerPrefs.SetInt("XP", xp);
        Do("m_Next", "NextGun", "g_Purchase", "g_PurchaseYes");
        // The shortfall is the price or requirement less what is saved: 250 - 100 = 150 coins, or
        // 100 - 40 = 60 XP.
        Assert.Equal($"You don't have enough {shortOf} to purchase Pole Spear need more {shortfall}", menu.missingItem.text);
        Assert.Equal(new[] { $"Analytics: {analyticsEvent} Pole Spear" }, Printed("Analytics"));
        Assert.Equal(coins + " 0 -++", PlayerPrefs.GetInt("Coins") + " " + PlayerPrefs.GetInt("Gun1") + " " + Shown("Buy Dialog", "Buy", "Message"));
    }

    [Fact]
    public void GunNextSavesTheGunForTheNextLaunchAndRegionTabsSwitch()
    {
        PlayerPrefs.SetInt("Gun1", 1);
        Do("m_Next", "NextGun", "g_Next");
        Assert.Equal("-++-", Shown("Gun Selection", "Level Selection", "Region 1", "Region 3"));
        Do("Region3");
        Assert.Equal("-+", Shown("Region 1", "Region 3"));
        Do("l_Back");
        Assert.Equal("+-", Shown("Gun Selection", "Level Selection"));
        Launch();
        Assert.StartsWith("Pole Spear|Owned", Texts);
    }

    [Fact]
    public void StartingALevelRecordsItShowsLoadingAndLoadsGamePlay()
    {
        Do("LoadLevel 3");
        // Called directly, with no frame after it, so the loading screen can be checked before the
        // next frame swaps the scene.
        menu.l_Next();
        Assert.True(menu.loading.activeSelf);
        PlayerLoop.Frame();
        Assert.Equal(3, GameManager.instance.levelNumber);
        // Menu is gone with the old scene, while GameManager, kept by DontDestroyOnLoad, remains.
        Assert.Equal("-++", Shown("Menu", "LevelManager", "GameManager"));
    }

    [Fact]
    public void EscapeOpensTheExitDialogOnlyOnTheMainMenu()
    {
        Do("m_Next", "Escape");
        Assert.Equal("-", Shown("Exit Dialog"));
        // The second Escape in a row is no new key press, because Escape is still in heldBefore
        // from the frame before, so the analytics line below appears once.
        Do("g_Back", "Escape", "Escape");
        Assert.Equal("+", Shown("Exit Dialog"));
        Assert.Equal(new[] { "Analytics: exit Dialog Open" }, Printed("Analytics"));
        Do("QuitNo");
        Assert.Equal("-", Shown("Exit Dialog"));
        Do("QuitYes");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void RemoveAdsAndRestoreAreRefusedAndGrantNothing()
    {
        Do("RemoveAds remove_ads", "Restore");
        // The billing stub prints one refusal for the purchase and one for the restore.
        Assert.Equal(2, Printed("Billing").Length);
        Assert.Contains("remove_ads not bought", Printed("Billing")[0]);
        Assert.Equal("0+", PlayerPrefs.GetInt("RemoveAds") + Shown("Remove Ads"));
    }

    [Fact]
    public void LinkOpensItsAddressAndShopCustomizeUpgradeClick()
    {
        Do("LinkClick https://example.com/page", "Shop", "Customize", "Upgrade");
        Assert.Equal(new[] { "Opening https://example.com/page" }, Printed("Opening"));
        Assert.Equal(3, Printed("Sound").Length);
    }
}
