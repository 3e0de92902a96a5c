/*
 * Tests that boot the Main scene and check ads, the no-ads offer, purchases, the rate prompt, the
 * back-to-game banner and quitting. Each test drives the game through TestBoot commands or by
 * dispatching signals straight from the container. It then checks the printed log, the "show
 * Windows" dump, PlayerPrefs keys and model queries. Boot writes a LevelPacks.Save of three packs
 * with three levels each, so a test can start at a chosen point of progress. Printed returns only
 * the text a call adds to the shared output. Models must be fetched again with TestBoot.Get after
 * every Boot.
 */
using System;
using System.Linq;
using PrineRex.Ads;
using PrineRex.Gameplay;
using PrineRex.IAP;
using PrineRex.LevelPackEconomy;
using PrineRex.LevelPacks;
using PrineRex.NoAds;
using PrineRex.Rater;
using Level = PrineRex.Utils.Structures.Tuple<int, int>;
using UnityEngine;
using Xunit;

/// <summary>Ads, the no-ads offer, purchases, the rate prompt, back-to-game and quit.</summary>
public class AdsTests
{
    /// <summary>
    /// Done is a level with one star earned and one reward star claimed; Unplayed has stars -1 and
    /// nothing claimed.
    /// </summary>
    const string Done = "{\"rewardStarsClaimed\":1,\"stars\":1}", Unplayed = "{\"rewardStarsClaimed\":0,\"stars\":-1}";

    /// <summary>Boots Main, on saved progress when levelsDone is given: that many levels of pack 0 done (pack 1 open after all 3).</summary>
    static void Boot(int levelsDone = -1, bool keepPrefs = false)
    {
        // The default of -1 means no crafted save, and keepPrefs is passed on so that a reboot can
        // keep what earlier steps of the same test stored.
        if (levelsDone < 0)
        {
            TestBoot.Boot("Main", keepPrefs);
            return;
        }
        // Builds one pack of exactly three levels: the first `done` are Done and the rest
        // Unplayed, so Pack(true, 2) gives [Done, Done, Unplayed].
        string Pack(bool open, int done) => "{\"isUnlocked\":" + (open ? "true" : "false") + ",\"rewardClaimed\":false,\"levels\":[" + string.Join(",", Enumerable.Range(0, 3).Select(i => i < done ? Done : Unplayed)) + "]}";
        // Pack 0 is open with levelsDone levels done, pack 1 opens only when levelsDone is 3, and
        // pack 2 stays locked; Boot(3) therefore leaves pack 1 open with nothing played.
        TestBoot.BootWithSave(("LevelPacks.Save", "{\"packs\":[" + Pack(true, levelsDone) + "," + Pack(levelsDone == 3, 0) + "," + Pack(false, 0) + "]}"));
    }

    /// <summary>What a call of the program and a frame after it print.</summary>
    static string Printed(Action call)
    {
        // Reading the builder's length marks where this call's output begins, so the Substring
        // below drops everything printed earlier in the test.
        int start = TestBoot.Output.GetStringBuilder().Length;
        call();
        // The short wait lets one frame run, so output that appears a frame after the call is
        // included.
        TestBoot.Run("wait 0.1");
        return TestBoot.Output.ToString().Substring(start);
    }

    static string Windows() => TestBoot.Run("show Windows");

    /// <summary>
    /// Reads the CanvasGroup alpha of the object at path; the back-to-game test reads 0 as hidden
    /// and 1 as shown.
    /// </summary>
    static float Alpha(string path) => EngineHost.Find(path).GetComponent<CanvasGroup>().alpha;

    [Fact]
    public void LevelButtonShowsAnInterstitialThatMutesTheMusicAndShowsTheLoader()
    {
        Boot();
        // The 16 s wait gets past the 15 s that must pass before the first ad; list entry
        // Content/2 is pack 0, because the list runs in reverse pack order.
        TestBoot.Run("wait 16", "click TabBar/LevelPacks", "click Tabs/LevelPacks/List/Content/2", "wait 1");
        string ad = TestBoot.Run("click Tabs/LevelPacks/Pack/Buttons/Content/0");
        Assert.Contains("[appodeal] show interstitial level", ad);
        // Each IndexOf is -1 when its line is missing, so the chain below checks both presence and
        // order: mute first, then the ad shown, then the music restored, then the completion.
        int shown = ad.IndexOf("event AdShow {placement=Level, provider=Appodeal}"), mute = ad.IndexOf("[audio] snapshot SfxOnly");
        int restore = ad.IndexOf("[audio] snapshot Both"), complete = ad.IndexOf("event AdComplete {placement=Level, provider=Appodeal, result=Finished}");
        // Passing the output as the message prints it when the order check fails.
        Assert.True(mute >= 0 && shown > mute && restore > shown && complete > restore, ad);
        // The loader window is open straight after the ad and gone one second later.
        Assert.Contains("AsyncLoaderWindow", Windows());
        Assert.DoesNotContain("AsyncLoaderWindow", TestBoot.Run("wait 1", "show Windows"));
    }

    [Fact]
    public void RegainingFocusAsksForAFocusAd()
    {
        Boot();
        TestBoot.Run("wait 16");
        // Losing focus shows nothing; only getting focus back asks for the focus interstitial.
        Assert.DoesNotContain("[appodeal] show", TestBoot.Run("focus false"));
        Assert.Contains("[appodeal] show interstitial focus", TestBoot.Run("focus true"));
    }

    [Fact]
    public void RewardedAdResultReachesTheCaller()
    {
        Boot();
        TestBoot.Run("wait 1");
        // With no save, pack 1 starts locked, so the unlock below can only come from the rewarded
        // ad's Finished result.
        Assert.False(TestBoot.Get<LevelPacksModel>().IsPackUnlocked(1));
        string ad = Printed(() => TestBoot.Get<TryUnlockLevelPackAdSignal>().Dispatch(1));
        Assert.Contains("[appodeal] show rewarded video level_pack", ad);
        Assert.Contains("event AdComplete {placement=LevelPack, provider=Appodeal, result=Finished}", ad);
        Assert.True(TestBoot.Get<LevelPacksModel>().IsPackUnlocked(1));
    }

    [Fact]
    public void NoAdsOfferAfterAnInterstitialFailsUnpaidAndTheReceiptCheckRefusesAPaidOne()
    {
        Boot();
        // Tile 2 solves level 1-1, and the 5 s wait lets the result window open; pressing Continue
        // after the first-ad delay is what brings up the no-ads window checked next.
        TestBoot.Run("wait 16", "click Level/Tile 2", "wait 5", "click Windows/ResultWindow(Clone)/ContinueVariant/Continue", "wait 1");
        Assert.Contains("Price \"$2.99\"", TestBoot.Run("show Windows/NoAdsWindow(Clone)/Buy"));

        // The store fails purchases as unpaid unless told otherwise; the window stays open and no
        // loader window is left behind.
        string unpaid = TestBoot.Run("click Windows/NoAdsWindow(Clone)/Buy", "wait 1");
        Assert.Contains("[billing] purchase remove_ads: failed (unpaid)", unpaid);
        Assert.Contains("event PurchaseFail {source=NoAdsWindow, productID=remove_ads}", unpaid);
        Assert.DoesNotContain("AsyncLoaderWindow", Windows());
        Assert.Contains("NoAdsWindow", Windows());

        // Only the next purchase is paid, but the receipt check refuses it, so a fail event is
        // still logged and NoAds stays false.
        UnityEngine.Purchasing.UnityPurchasing.PayNextPurchase();
        string paid = TestBoot.Run("click Windows/NoAdsWindow(Clone)/Buy", "wait 1");
        Assert.Contains("[billing] purchase remove_ads: paid", paid);
        Assert.Contains("receipt validation for com.example.game: refused", paid);
        Assert.Contains("event PurchaseFail {source=NoAdsWindow, productID=remove_ads}", paid);
        Assert.False(TestBoot.Get<NoAdsModel>().NoAds);
        Assert.Contains("NoAdsWindow", Windows());

        // What a validated purchase would bring: the rest of the chain after the receipt check.
        TestBoot.Get<PurchaseCompleteSignal>().Dispatch(new PurchaseResultData("remove_ads", PurchaseStatus.Success));
        // The wait lets the success chain close the window before the checks.
        TestBoot.Run("wait 1");
        Assert.True(TestBoot.Get<NoAdsModel>().NoAds);
        Assert.DoesNotContain("NoAdsWindow", Windows());
        Assert.False(TestBoot.Get<IAdsModel>().CanShow(AdPlacement.Level));
    }

    [Fact]
    public void PurchasesAndRestoreGoToTheStoreAndEndInFailure()
    {
        Boot();
        TestBoot.Run("wait 1");
        var iap = TestBoot.Get<IAPModel>();
        // Prices are listed in the same order as the product ids; coins_medium and remove_ads both
        // cost $2.99.
        Assert.Equal(new[] { "$0.99", "$2.99", "$7.99", "$4.99", "$2.99", "$3.99" },
            new[] { "coins_small", "coins_medium", "coins_large", "special_offer", "remove_ads", "remove_ads_bundle" }.Select(iap.GetPriceString));
        string bought = Printed(() => iap.PurchaseProduct("coins_small"));
        Assert.Contains("event PurchaseInit {", bought);
        Assert.Contains("[billing] purchase coins_small: failed (unpaid)", bought);
        // Searching only after the PurchaseFail line shows that the product id belongs to the fail
        // event and not just to the init event; if the fail line is missing, IndexOf returns -1
        // and Substring throws.
        Assert.Contains("productID=coins_small}", bought.Substring(bought.IndexOf("event PurchaseFail")));
        // The failed purchase adds no coins, and a restore that finds nothing adds no remove_ads
        // entry to the saved IAP data.
        Assert.Equal(0, PlayerPrefs.GetInt("Economy.Currency"));
        Assert.Contains("[billing] restore: nothing restored", Printed(iap.RestorePurchases));
        Assert.DoesNotContain("remove_ads", PlayerPrefs.GetString("IAP.Save"));
    }

    [Fact]
    public void RatePromptAfterThreeLevelsOpensTheStoreAndKeepsTheChoice()
    {
        Boot(3);
        // Boot(3) finishes pack 0; opening the first level of pack 1 (list entry Content/1) is
        // what brings up the rate window.
        TestBoot.Run("wait 1", "click TabBar/LevelPacks", "click Tabs/LevelPacks/List/Content/1", "wait 1", "click Tabs/LevelPacks/Pack/Buttons/Content/0", "wait 1");
        Assert.Contains("RaterWindow", Windows());
        string rate = TestBoot.Run("click Windows/RaterWindow(Clone)/Rate", "wait 1");
        Assert.Contains("event RateClick", rate);
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.game", rate);
        Assert.DoesNotContain("RaterWindow", Windows());

        // Clearing the show-day stamp leaves the stored rate click as the only thing that can
        // block the prompt, and it still blocks after a reboot that keeps prefs.
        PlayerPrefs.SetInt("Rater.ShowDay", 0);
        Boot(keepPrefs: true);
        Assert.False(TestBoot.Get<RaterModel>().TryShowRater());

        // A fresh Boot(3) drops the stored click; the call below is the first show.
        Boot(3);
        Assert.True(TestBoot.Get<RaterModel>().TryShowRater());
        TestBoot.Run("wait 1", "click Windows/RaterWindow(Clone)/Later", "wait 1");
        Assert.DoesNotContain("RaterWindow", Windows());
        // Later closes the window without recording a rate click.
        Assert.Equal(0, PlayerPrefs.GetInt("Rater.RateClicked"));
        Assert.False(TestBoot.Get<RaterModel>().TryShowRater());
        // Each reset of the day stamp acts as a new day: the second and third shows pass and the
        // fourth is refused, so the prompt shows at most three times.
        PlayerPrefs.SetInt("Rater.ShowDay", 0);
        Assert.True(TestBoot.Get<RaterModel>().TryShowRater());
        PlayerPrefs.SetInt("Rater.ShowDay", 0);
        Assert.True(TestBoot.Get<RaterModel>().TryShowRater());
        PlayerPrefs.SetInt("Rater.ShowDay", 0);
        Assert.False(TestBoot.Get<RaterModel>().TryShowRater());
    }

    [Fact]
    public void LeavingGameplayShowsBackToGameWhosePlayButtonGoesBackToTheLevel()
    {
        Boot();
        // After 2.5 s away from gameplay the banner is still hidden, and one more second shows it.
        TestBoot.Run("wait 1", "click TabBar/LevelPacks", "wait 2.5");
        Assert.Equal(0, Alpha("BackToGame"));
        Assert.Contains("event BackToGameShow {tab=LevelPacks}", TestBoot.Run("wait 1"));
        Assert.Equal(1, Alpha("BackToGame"));
        // Play logs the click, switches to the Gameplay tab, hides the banner and turns the
        // Gameplay canvas on.
        string back = TestBoot.Run("click BackToGame/Play", "wait 1");
        Assert.Contains("event BackToGameClick {tab=LevelPacks}", back);
        Assert.Contains("to=Gameplay", back);
        Assert.Equal(0, Alpha("BackToGame"));
        Assert.True(EngineHost.Find("Tabs/Gameplay").GetComponent<Canvas>().enabled);
    }

    [Fact]
    public void QuitButtonAndBackKeyQuitThroughTheActivity()
    {
        Boot();
        // Quit in the gameplay tab calls the activity's exit and stops the engine host.
        Assert.Contains("[android] exit()", TestBoot.Run("wait 1", "click Tabs/Gameplay/Quit"));
        Assert.False(EngineHost.IsRunning);

        Boot();
        // The Escape key on the gameplay tab, reached again after a visit to Skins, exits the same
        // way.
        TestBoot.Run("wait 4", "click TabBar/Skins", "wait 1", "click TabBar/Gameplay", "wait 1");
        Assert.Contains("[android] exit()", TestBoot.Run("key Escape"));
        Assert.False(EngineHost.IsRunning);
    }

    [Fact]
    public void AdsModelLimits()
    {
        Boot();
        var ads = TestBoot.Get<IAdsModel>();
        var loaded = TestBoot.Get<GameplayLoadedSignal>();
        TestBoot.Run("wait 1");
        Assert.False(ads.CanShow(AdPlacement.Level));                       // first ad: 15 s
        TestBoot.Run("wait 15");
        Assert.True(ads.CanShow(AdPlacement.Level));                        // and 1 level (the one loaded)
        Assert.True(ads.TryShowAd(AdPlacement.Level));
        // 31 s clears the gap between ads, so only the count of new levels can block the next
        // check.
        TestBoot.Run("wait 31");
        Assert.False(ads.CanShow(AdPlacement.Level));                       // then 2 new levels
        loaded.Dispatch(new Level(0, 1));
        loaded.Dispatch(new Level(0, 1));                         // the same level again does not count
        Assert.False(ads.CanShow(AdPlacement.Level));
        loaded.Dispatch(new Level(0, 2));
        Assert.True(ads.CanShow(AdPlacement.Level));

        // A rewarded ad passes the limits, but interstitials are blocked right after it; 10 s
        // later they are allowed again.
        Assert.True(ads.TryShowAd(AdPlacement.DoubleGift));                // rewarded: no limits, but the safeguard
        TestBoot.Run("wait 0.1");
        Assert.False(ads.CanShow(AdPlacement.Level));
        Assert.True(ads.CanShow(AdPlacement.DoubleGift));
        TestBoot.Run("wait 10");
        Assert.True(ads.CanShow(AdPlacement.Level));

        // After this ad, 29 s and two new levels are not enough; another 1.1 s (30.1 s in all) is.
        Assert.True(ads.TryShowAd(AdPlacement.Level));
        TestBoot.Run("wait 29");
        loaded.Dispatch(new Level(1, 0));
        loaded.Dispatch(new Level(1, 1));
        Assert.False(ads.CanShow(AdPlacement.Level));                       // 30 s between ads
        TestBoot.Run("wait 1.1");
        Assert.True(ads.CanShow(AdPlacement.Level));

        Boot(keepPrefs: true);                                              // after the first launch: the between-ad limits
        ads = TestBoot.Get<IAdsModel>();
        // On a later launch, 16 s is not enough; 31 s plus one loaded level is.
        TestBoot.Run("wait 16");
        Assert.False(ads.CanShow(AdPlacement.Level));
        TestBoot.Run("wait 15");
        TestBoot.Get<GameplayLoadedSignal>().Dispatch(new Level(0, 1));
        Assert.True(ads.CanShow(AdPlacement.Level));

        // Turning ads off blocks the Level and Focus interstitials but leaves the LevelSpin
        // placement allowed.
        TestBoot.Get<NoAdsModel>().SetNoAds();
        Assert.False(ads.CanShow(AdPlacement.Level));
        Assert.False(ads.CanShow(AdPlacement.Focus));
        Assert.True(ads.CanShow(AdPlacement.LevelSpin));
    }

    [Fact]
    public void NoAdsOfferLimits()
    {
        // Boot(0) has no finished level, so the window is refused.
        Boot(0);
        var noAds = TestBoot.Get<NoAdsModel>();
        Assert.False(noAds.TryShowWindow());                                // 1 completed level needed
        Boot(1);
        noAds = TestBoot.Get<NoAdsModel>();
        // A rewarded ad does not open the window by itself; the direct try right after still
        // succeeds.
        TestBoot.Get<IAdsModel>().TryShowAd(AdPlacement.DoubleGift);
        TestBoot.Run("wait 0.1");
        Assert.DoesNotContain("NoAdsWindow", Windows());                    // not after a rewarded ad
        Assert.True(noAds.TryShowWindow());
        Assert.False(noAds.TryShowWindow());                                // once a day
        // Setting the show day to 0 stands for a new day.
        PlayerPrefs.SetInt("NoAds.ShowDay", 0);
        Assert.True(noAds.TryShowWindow());
        PlayerPrefs.SetInt("NoAds.ShowDay", 0);
        Assert.False(noAds.TryShowWindow());                                // at most 2 times
        // Clearing the try count leaves the no-ads flag as the only reason for the last refusal.
        PlayerPrefs.SetInt("NoAds.TryCount", 0);
        noAds.SetNoAds();
        Assert.False(noAds.TryShowWindow());                                // never once ads are off
    }

    [Fact]
    public void BackToGameShowsAtMostThreeTimesEver()
    {
        // Coming back after only 2 s away shows no banner; the loop's 4 s absences each show it.
        Boot();
        TestBoot.Run("wait 1");
        Assert.DoesNotContain("BackToGameShow", TestBoot.Run("click TabBar/Skins", "wait 2", "click TabBar/Gameplay", "wait 4"));
        for (int i = 0; i < 3; i++)
            Assert.Contains("BackToGameShow", TestBoot.Run("click TabBar/Skins", "wait 4", "click TabBar/Gameplay", "wait 1"));
        // The fourth absence shows nothing, and neither does a reboot that keeps prefs, so the
        // count of shows survives between launches.
        Assert.DoesNotContain("BackToGameShow", TestBoot.Run("click TabBar/Skins", "wait 4"));
        Boot(keepPrefs: true);
        Assert.DoesNotContain("BackToGameShow", TestBoot.Run("wait 1", "click TabBar/Skins", "wait 4"));
    }
}
