/*
 * Exercises the shop features end to end by booting the program and driving it with typed commands
 * through TestBoot.Run, which returns whatever the commands printed. Each test starts either from
 * an empty save or from BootWithSave with chosen PlayerPrefs values. Assertions read that printed
 * text, the coin balance stored in PlayerPrefs, and model instances taken from the running
 * context. The tests cover the daily and level spins, buying a skin, rewarded coins and their
 * cooldown, failed coin purchases, and how spin prizes are drawn.
 */
using System;
using System.Linq;
using PrineRex.Economy;
using PrineRex.Spin;
using PrineRex.TabNotifications;
using UnityEngine;
using Xunit;

/// <summary>Issue 7: spin wheel, skins and marketplace.</summary>
public class ShopTests
{

    /// <summary>
    /// The balance is read from the same PlayerPrefs key that BootWithSave seeds, so it reflects
    /// what the economy saved.
    /// </summary>
    static int Coins => PlayerPrefs.GetInt("Economy.Currency");

    /// <summary>
    /// A one-pack save whose first level has one star and reward claimed, while the other two
    /// levels hold stars -1; the level-spin test loads it so the game opens on a level past the
    /// first.
    /// </summary>
    const string FirstLevelDone = "{\"packs\":[{\"isUnlocked\":true,\"rewardClaimed\":false,\"levels\":[{\"rewardStarsClaimed\":1,\"stars\":1},"
        + "{\"rewardStarsClaimed\":0,\"stars\":-1},{\"rewardStarsClaimed\":0,\"stars\":-1}]}]}";

    [Fact]
    public void TheDailySpinPaysTheDrawnPrizeAndTheDoubleButtonPaysItAgainAfterAVideo()
    {
        TestBoot.Boot();
        TestBoot.Run("click TabBar/Marketplace", "click Tabs/Marketplace/DailySpin");
        // Clicked right after boot, DailySpin opens no window; after the 20-second wait below, the
        // same click does.
        Assert.DoesNotContain("SpinWindow", TestBoot.Run("show Windows"));

        TestBoot.Run("wait 20", "click Tabs/Marketplace/DailySpin", "wait 1");
        // Slot 3 shows 50, and the first draw without collected prizes is index 3 (see the prize
        // test), so the payout is 50.
        Assert.Contains("Prize3 \"50\"", TestBoot.Run("show Windows/SpinWindow(Clone)"));
        // The wheel needs this time to finish before coins are credited.
        TestBoot.Run("wait 5.5");
        Assert.Equal(50, Coins);
        // Doubling pays the 50 again, so 50 becomes 100.
        Assert.Contains("rewarded video watched", TestBoot.Run("click Windows/SpinWindow(Clone)/SpinDouble", "wait 1"));
        Assert.Equal(100, Coins);
        Assert.DoesNotContain("SpinWindow", TestBoot.Run("show Windows"));
        Assert.DoesNotContain("FREE SPIN", TestBoot.Run("click Tabs/Marketplace/DailySpin", "wait 1", "show Tabs/Marketplace"));
        Assert.DoesNotContain("SpinWindow", TestBoot.Run("show Windows"));
    }

    [Fact]
    public void TheLevelSpinOnTheResultWindowOpensTheWheelThatPaysItsPrize()
    {
        // Starts on the saved progress with 100 coins.
        TestBoot.BootWithSave(("LevelPacks.Save", FirstLevelDone), ("Economy.Currency", 100));
        TestBoot.Run("wait 1", "click Tabs/Gameplay/UI/Buttons/Hints", "wait 1");
        TestBoot.TurnHintedTiles();
        TestBoot.Run("wait 5");
        // Read after the level ends, so the next comparison isolates the spin's prize.
        int before = Coins;
        Assert.Contains("LevelSpinClick {isFree=True}", TestBoot.Run("click Windows/ResultWindow(Clone)/Spin", "wait 1"));
        TestBoot.Run("wait 5.5");
        Assert.Equal(before + 50, Coins);
        TestBoot.Run("wait 3", "click Windows/SpinWindow(Clone)/Continue", "wait 1");
        Assert.DoesNotContain("SpinWindow", TestBoot.Run("show Windows"));
    }

    [Fact]
    public void BuyingASkinUnlocksAndSelectsItAndRestartsTheLevelInItsColours()
    {
        const string Night = "click Tabs/Skins/Shop/Scroll/Content/0/Items/1";
        TestBoot.Boot();
        // With no coins no skin badge is due: each collapses as it loads.
        Assert.DoesNotContain("Badge", TestBoot.Run("click TabBar/Skins", "wait 0.3", "show Tabs/Skins/Shop"));
        // With zero coins, trying to buy the skin opens the no-currency window instead.
        Assert.Contains("NoCurrencyWindow", TestBoot.Run("wait 1", "click TabBar/Skins", Night, "wait 1", "show Windows"));

        TestBoot.BootWithSave(("Economy.Currency", 100));
        TestBoot.Run("wait 1");
        var badge = EngineHost.Find("TabBar/Skins/Badge").GetComponent<TabNotification>();
        Assert.True(badge.IsActive);
        Assert.Equal("default", ColorConfigProvider.GetBackgroundColorConfig().name);
        // 100 coins before and 60 after puts the skin's price at 40.
        var bought = TestBoot.Run("click TabBar/Skins", Night, "wait 2", "show Tabs/Skins/Shop/Scroll/Content/0");
        Assert.Contains("SkinUnlocked {skinID=night}", bought);
        Assert.Contains("GameStart", bought);
        // Removing carriage returns makes the multi-line match work on either line-ending style.
        Assert.Contains("#0\n      Toggle\n        Off \"OFF\"", bought.Replace("\r", ""));
        Assert.Contains("#1\n      Toggle\n        On \"ON\"", bought.Replace("\r", ""));
        Assert.Equal(60, Coins);
        Assert.Equal("night", ColorConfigProvider.GetBackgroundColorConfig().name);
        Assert.False(badge.IsActive);
    }

    [Fact]
    public void RewardedCoinsPayAfterAVideoAndCoinPurchasesEndInTheBillingFailure()
    {
        TestBoot.Boot();
        TestBoot.Run("click TabBar/Marketplace");
        Assert.Contains("rewarded video watched", TestBoot.Run("click Tabs/Marketplace/RewardedCoins"));
        Assert.Equal(25, Coins);

        Assert.DoesNotContain("Pack0", TestBoot.Run("show Tabs/Marketplace/Packs"));
        // The coin pack and special offer buttons hide themselves on start, so the test makes their mediators' call.
        int from = TestBoot.Output.GetStringBuilder().Length;
        // Set first so the failure events report Marketplace as their source.
        PrineRex.Analytics.AnalyticsDataHelper.iapSource = PrineRex.Analytics.IAPSource.Marketplace;
        TestBoot.Get<PrineRex.IAP.IAPModel>().PurchaseProduct("coins_small");
        TestBoot.Get<PrineRex.IAP.IAPModel>().PurchaseProduct("special_offer");
        TestBoot.Run("wait 1");
        var bought = TestBoot.Output.ToString().Substring(from);
        Assert.Contains("PurchaseFail {source=Marketplace, productID=coins_small}", bought);
        Assert.Contains("PurchaseFail {source=Marketplace, productID=special_offer}", bought);
        Assert.Equal(25, Coins);
    }

    [Fact]
    public void SpinPrizesFollowTheScriptedIndicesThenTheWeights()
    {
        TestBoot.Boot();
        var spin = TestBoot.Get<SpinModel>();
        var config = TestBoot.Get<SpinConfig>();
        // With no prizes collected, the first draw is fixed at index 3.
        Assert.Equal(3, spin.GetPrizeIndex(false));

        // One collected prize moves the draws onto the weights.
        TestBoot.BootWithSave(("Spin.PrizesCollected", 1));
        spin = TestBoot.Get<SpinModel>();
        config = TestBoot.Get<SpinConfig>();
        // With weight 0, prize 5 must never be drawn.
        config.prizes[5].weight = 0;
        var counts = new int[6];
        for (int i = 0; i < 10000; i++) counts[spin.GetPrizeIndex(false)]++;
        Assert.Equal(0, counts[5]);
        for (int i = 0; i < 5; i++)
            Assert.InRange(counts[i] / 10000f, config.prizes[i].weight / 95f - 0.03f, config.prizes[i].weight / 95f + 0.03f);

        spin.ClaimPrize();
        Assert.False(spin.IsLevelSpinFree);
    }

    [Fact]
    public void RewardedCoinsWaitTheirCooldownAfterAClaim()
    {
        TestBoot.Boot();
        var economy = TestBoot.Get<EconomyModel>();
        Assert.Equal(0f, economy.RewardedTimeRemaining);
        TestBoot.Run("click TabBar/Marketplace", "click Tabs/Marketplace/RewardedCoins");
        // The range leaves room for the seconds spent between the claim and this check.
        Assert.InRange(economy.RewardedTimeRemaining, 295f, 300f);
        var shown = TestBoot.Run("show Tabs/Marketplace/RewardedCoins");
        Assert.Contains("Time \"", shown);
        Assert.DoesNotContain("Icon", shown);
        // During the cooldown a click starts no video and pays nothing.
        Assert.DoesNotContain("showVideo", TestBoot.Run("click Tabs/Marketplace/RewardedCoins"));
        Assert.Equal(25, Coins);
        // A restart while the cooldown runs shows the button with its countdown.
        TestBoot.Boot(keepPrefs: true);
        Assert.Contains("Time \"", TestBoot.Run("click TabBar/Marketplace", "show Tabs/Marketplace/RewardedCoins"));

        // The claim is stored 301 seconds in the past as a UTC file time, just beyond the cooldown
        // checked above.
        string claimedLongAgo = DateTime.Now.AddSeconds(-301).ToFileTimeUtc().ToString();
        TestBoot.BootWithSave(("Economy.IsNew", 0), ("Economy.RewardedCurrencyTimestamp", claimedLongAgo), ("Economy.Currency", 25));
        Assert.Equal(0f, TestBoot.Get<EconomyModel>().RewardedTimeRemaining);
        TestBoot.Run("click TabBar/Marketplace", "click Tabs/Marketplace/RewardedCoins");
        // The expired cooldown allows a new claim: 25 + 25 = 50.
        Assert.Equal(50, Coins);
    }
}
