/*
 * Tests the lobby and the services around it. These are level locks kept in PlayerPrefs, Prefs
 * defaults and writes, the no-ads purchase through the purchasing stubs, and one ad manager kept
 * across scene loads.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class LobbyTests
{
    [Fact]
    public void LockedLevelsDoNothingAndAnOpenLevelPlaysIt()
    {
        Game.Start();
        // Level3 starts locked: the click stays in the Lobby, and its Number label is hidden.
        Game.Run("click Level3");
        Assert.Equal("Lobby", Engine.SceneName);
        Assert.False(Game.Shown("Level3/Number"));

        // With complete3 set, Level3 opens from the lobby after a round, with five enemies and
        // selectedLvlIdx 3.
        PlayerPrefs.SetInt("complete3", 1);
        Game.Run("click Level1", "click Pause", "click pausePanel/Menu", "click Level3");
        Assert.Equal("Level3", Engine.SceneName);
        Assert.Equal(3, LevelSelection.selectedLvlIdx);
        Assert.Equal("0 \\ 5", Game.Text("HUD/Enemies"));
    }

    [Fact]
    public void PrefsDefaultsAndSavedValues()
    {
        Game.Start();
        Prefs prefs = Prefs.Instance;
        Assert.True(prefs.HasWeapon(0));
        Assert.False(prefs.HasWeapon(1));
        Assert.True(prefs.IsFirstGame);
        Assert.False(prefs.IsNoAdsPurchased);
        Assert.Equal(1, prefs.AimSensitivity);

        // Weapon ownership and IsFirstGame write through to PlayerPrefs, and a false first-game
        // flag is stored as 0.
        prefs.SetHasWeaponStatus(0, false);
        prefs.IsFirstGame = false;
        Assert.False(prefs.HasWeapon(0));
        Assert.Equal(0, PlayerPrefs.GetInt("IsFirstGame", 1));
    }

    [Fact]
    public void NoAdsPurchaseFailsUnpaidAndOnlyTheNoAdsProductSetsTheKey()
    {
        Game.Start();
        // Without a payment the click logs OnPurchaseFailed and leaves the no-ads flag unset.
        Assert.Contains("OnPurchaseFailed", Game.Log(() => Game.Run("click NoAds")));
        Assert.False(Prefs.Instance.IsNoAdsPurchased);

        IAP iap = Object.FindObjectOfType<IAP>();
        // Only the exact k_NoAds product id sets the flag; the same id with a suffix does not.
        iap.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(IAP.k_NoAds + "2", ProductType.NonConsumable))));
        Assert.False(Prefs.Instance.IsNoAdsPurchased);
        iap.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(IAP.k_NoAds, ProductType.NonConsumable))));
        Assert.True(Prefs.Instance.IsNoAdsPurchased);
    }

    [Fact]
    public void OneAdManagerIsKeptAndTheLevelCachesAnInterstitial()
    {
        Game.Start();
        AdmobManager manager = AdmobManager.Instance;
        // The interstitial is shown before the level loads, so the check after loading depends on
        // the level caching one.
        Chartboost.showInterstitial(CBLocation.Default);
        Game.Run("click Level1");
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));

        Game.Run("click Pause", "click pausePanel/Menu");
        // Back in the lobby the manager is the same kept object, and no second one exists.
        Assert.Same(manager, AdmobManager.Instance);
        Assert.Single(Object.FindObjectsOfType<AdmobManager>());
        Assert.Contains("Inter Show", Game.Log(() => manager.ShowInterstitial()));
    }
}
