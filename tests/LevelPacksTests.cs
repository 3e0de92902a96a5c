/*
 * Tests for level packs: the list and pack views, unlocking for coins or by progress, star and
 * pack rewards, the tutorial level, medals and moving an old save into new keys. Saves are written
 * as JSON packs through Pack and BootWithPacks, with a coin balance under Economy.Currency. The
 * list shows packs in reverse order, so Content/2 is pack 0. WinWithHints plays a level the way a
 * player would, so coin checks include the 10-coin hint.
 */
using System;
using System.Linq;
using PrineRex.LevelPackEconomy;
using PrineRex.LevelPacks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Issue 7: level packs, their economy, first-time flow and old saves.</summary>
public class LevelPacksTests
{

    static int Coins => PlayerPrefs.GetInt("Economy.Currency");

    /// <summary>
    /// Paths of the result, pack reward and locked-pack windows as they appear under Windows.
    /// </summary>
    const string Result = "Windows/ResultWindow(Clone)", Reward = "Windows/LevelPackRewardWindow(Clone)", Locked = "Windows/LevelPackLockedWindow(Clone)";

    /// <summary>A saved pack: unlocked or not, and the stars of each level (-1 = not played).</summary>
    static string Pack(bool unlocked, params int[] stars) =>
        "{\"isUnlocked\":" + (unlocked ? "true" : "false") + ",\"rewardClaimed\":false,\"levels\":["
        + string.Join(",", stars.Select(s => "{\"rewardStarsClaimed\":" + Math.Max(s, 0) + ",\"stars\":" + s + "}")) + "]}";

    /// <summary>Boots Main on a save holding these PlayerPrefs values, then lets the first screen settle.</summary>
    static void BootWithSave(params (string key, object value)[] prefs)
    {
        TestBoot.BootWithSave(prefs);
        TestBoot.Run("wait 1");
    }

    /// <summary>
    /// Packs go into the save in argument order, starting with pack 0.
    /// </summary>
    static void BootWithPacks(int coins, params string[] packs) =>
        BootWithSave(("LevelPacks.Save", "{\"packs\":[" + string.Join(",", packs) + "]}"), ("Economy.Currency", coins));

    /// <summary>Wins the loaded level as a player would: hints on, then each hinted tile turned until none is left.</summary>
    static void WinWithHints()
    {
        TestBoot.Run("click Tabs/Gameplay/UI/Buttons/Hints", "wait 1");
        TestBoot.TurnHintedTiles();
        // The 8 s wait lets the win finish and the result window open.
        TestBoot.Run("wait 8");
    }

    static Image Medal(string path) => EngineHost.Find(path + "/Medal").GetComponent<Image>();

    static bool PackUnlocked(int pack) => TestBoot.Get<LevelPacksModel>().IsPackUnlocked(pack);

    [Fact]
    public void TheTabListsThePacksAndOpensAPackAndItsLevel()
    {
        BootWithPacks(0, Pack(true, 1, 1, -1));
        // A pack with two of three levels done shows "2/3" in both its Levels and Count labels.
        var list = TestBoot.Run("click TabBar/LevelPacks", "show Tabs/LevelPacks/List");
        Assert.Contains("Title \"欢迎\"", list);
        Assert.Contains("Levels \"2/3\"", list);
        Assert.Contains("Count \"2/3\"", list);
        Assert.Contains("Title \"初学者\"", list);

        var pack = TestBoot.Run("click Tabs/LevelPacks/List/Content/2", "wait 1", "show Tabs/LevelPacks/Pack");
        // Button #2 is the pack's third level, labelled "3"; its first button opens level 1-1.
        Assert.Contains("LevelButton(Clone) #2", pack);
        Assert.Contains("Number \"3\"", pack);
        Assert.Contains("LevelNumber \"1-1\"", TestBoot.Run("click Tabs/LevelPacks/Pack/Buttons/Content/0", "wait 2", "show Tabs/Gameplay/UI"));
        Assert.Contains("to=Gameplay", TestBoot.Output.ToString());
    }

    [Fact]
    public void APackOpensWhileAnotherClosesAndAfterTheSceneIsLoadedAgain()
    {
        BootWithPacks(0, Pack(true, 1, 1, 1), Pack(true, 1, -1, -1));
        // Opening pack 0, closing it and opening pack 1 shows pack 1's title and its "1/3".
        var pack = TestBoot.Run("click TabBar/LevelPacks", "click Tabs/LevelPacks/List/Content/2", "wait 1",
            "click Tabs/LevelPacks/Pack/Close", "click Tabs/LevelPacks/List/Content/1", "wait 2", "show Tabs/LevelPacks/Pack");
        Assert.Contains("Title \"初学者\"", pack);
        Assert.Contains("Levels \"1/3\"", pack);

        // Destroying every root object and loading Main again checks that a fresh scene still
        // opens pack 0.
        foreach (var root in UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null))
            UnityEngine.Object.Destroy(root.gameObject);
        TestBoot.Run("wait 0.1");
        UnityEngine.SceneManagement.SceneManager.LoadScene("Main");
        pack = TestBoot.Run("wait 1", "click TabBar/LevelPacks", "click Tabs/LevelPacks/List/Content/2", "wait 1", "show Tabs/LevelPacks/Pack");
        Assert.Contains("Title \"欢迎\"", pack);
    }

    [Fact]
    public void ALockedPackOpensItsWindowAndUnlocksForCoinsOrByProgress()
    {
        BootWithPacks(60, Pack(true, 1, 1, -1));
        // With 60 coins, pack 1 costs 50; unlocking leaves 10 coins and opens level 2-1.
        var window = TestBoot.Run("click TabBar/LevelPacks", "click Tabs/LevelPacks/List/Content/1", "wait 1", "show " + Locked);
        Assert.Contains("Title \"(II) 初学者\"", window);
        Assert.Contains("Price \"50\"", window);
        var unlock = TestBoot.Run("click " + Locked + "/Unlock", "wait 2", "show Windows", "show Tabs/Gameplay/UI");
        Assert.Contains("source=Currency", unlock);
        Assert.DoesNotContain("LevelPackLockedWindow", unlock);
        Assert.Contains("LevelNumber \"2-1\"", unlock);
        Assert.Equal(10, Coins);
        Assert.True(PackUnlocked(1));

        // Pack 2 (list entry Content/0) costs more than the 10 coins left, so the NoCurrencyWindow
        // opens and nothing is charged.
        TestBoot.Run("click TabBar/LevelPacks", "click Tabs/LevelPacks/List/Content/0", "wait 1", "click " + Locked + "/Unlock", "wait 1");
        Assert.Contains("NoCurrencyWindow", TestBoot.Run("show Windows"));
        Assert.False(PackUnlocked(2));
        Assert.Equal(10, Coins);

        BootWithPacks(100, Pack(true, 1, 1, -1));
        Assert.False(PackUnlocked(1));
        // Winning the third level of pack 0 unlocks pack 1 by progress instead.
        WinWithHints();
        Assert.Contains("source=Progress", TestBoot.Output.ToString());
        Assert.True(PackUnlocked(1));
    }

    [Fact]
    public void TheResultWindowPaysCoinsForNewStarsOnlyOnce()
    {
        TestBoot.Boot();
        var won = TestBoot.Run("wait 1", "click Level/Tile 2", "wait 6", "show " + Result, "show TopBar");
        // The first win of 1-1 pays 5 coins for its new star.
        Assert.Contains("Amount \"+5\"", won);
        Assert.Contains("Coins \"5\"", won);
        Assert.Equal(5, Coins);

        TestBoot.Run("click " + Result + "/ContinueVariant/Continue", "wait 2", "click TabBar/LevelPacks", "click Tabs/LevelPacks/List/Content/2", "wait 1",
            "click Tabs/LevelPacks/Pack/Buttons/Content/0", "wait 2");
        // Replaying 1-1 for the same star pays nothing, and the balance stays at 5.
        var again = TestBoot.Run("click Level/Tile 2", "wait 6", "show " + Result);
        Assert.Contains("LevelName \"1-1\"", again);
        Assert.DoesNotContain("Amount", again);
        Assert.Equal(5, Coins);
    }

    [Fact]
    public void FinishingAPackOpensItsRewardWindowThatPaysAndPaysAgainAfterAnAd()
    {
        BootWithPacks(100, Pack(true, 1, 1, -1));
        WinWithHints();
        TestBoot.Run("click " + Result + "/ContinueVariant/Continue", "wait 6");
        Assert.Contains("Amount \"x 25\"", TestBoot.Run("show " + Reward));
        Assert.Equal(120, Coins); // 100 - 10 for the hint + 5 for the star + 25
        // Double plays a rewarded ad and pays the 25 again: 120 + 25 = 145.
        var doubled = TestBoot.Run("click " + Reward + "/Double", "wait 3", "show Windows", "show Tabs/Gameplay/UI");
        Assert.Contains("result=Finished", doubled);
        Assert.DoesNotContain("LevelPackRewardWindow", doubled);
        Assert.Contains("LevelNumber \"2-1\"", doubled);
        Assert.Equal(145, Coins);

        BootWithPacks(100, Pack(true, 1, 1, -1));
        WinWithHints();
        TestBoot.Run("click " + Result + "/ContinueVariant/Continue", "wait 6");
        // Continue without the ad leaves the balance at 120 and still moves on to 2-1.
        var next = TestBoot.Run("click " + Reward + "/Continue", "wait 3", "show Windows", "show Tabs/Gameplay/UI");
        Assert.DoesNotContain("LevelPackRewardWindow", next);
        Assert.Contains("LevelNumber \"2-1\"", next);
        Assert.Equal(120, Coins);
    }

    [Fact]
    public void TheLevelSpinIsHeldBackOnTheTutorialLevel()
    {
        // A save with no level played puts the player in the tutorial, and its result window has
        // no spin.
        BootWithPacks(100, Pack(true, -1, -1, -1));
        Assert.True(TestBoot.Get<PrineRex.FTUE.FTUEModel>().IsFTUE);
        TestBoot.Run("click Level/Tile 2", "wait 6");
        Assert.DoesNotContain("Spin", TestBoot.Run("show " + Result));

        TestBoot.Run("click " + Result + "/ContinueVariant/Continue", "wait 2");
        // Continuing past that result ends the tutorial, so the next win shows the spin.
        Assert.False(TestBoot.Get<PrineRex.FTUE.FTUEModel>().IsFTUE);
        WinWithHints();
        Assert.Contains("Spin", TestBoot.Run("show " + Result));
    }

    [Fact]
    public void AnOldSaveIsMovedIntoTheNewKeysOnStart()
    {
        BootWithSave(("Economy.Save", "{\"hints\":2,\"skinItems\":[\"store.neon\"],\"activeSkin\":\"store.neon\"}"),
            ("LevelPacks.Save", "{\"packs\":[" + Pack(true, 1, 1, 1) + "," + Pack(false, 1) + "]}"));
        // The old key is removed once the migration succeeds.
        Assert.False(PlayerPrefs.HasKey("Economy.Save"));
        Assert.Contains("Coins \"300\"", TestBoot.Run("show TopBar"));
        // Pack 1 is unlocked after the move and has four levels, one of them done, so play resumes
        // at 2-2.
        Assert.True(PackUnlocked(1));
        Assert.Contains("LevelNumber \"2-2\"", TestBoot.Run("show Tabs/Gameplay/UI"));
        Assert.Contains("Count \"1/4\"", TestBoot.Run("show Tabs/LevelPacks/List/Content/1"));
        // The old store.neon skin becomes the unlocked skin neon, active beside default.
        Assert.Equal("{\"unlockedSkins\":[\"neon\"],\"activeSkins\":[\"default\",\"neon\"]}", PlayerPrefs.GetString("Skins.Save"));
        Assert.Contains("On \"ON\"", TestBoot.Run("show Tabs/Skins/Shop/Scroll/Content/1/Items/1"));

        // The JSON is cut short, so the migration fails and the old key is kept.
        BootWithSave(("Economy.Save", "{\"hints\":2,\"skinItems\":[\"store.neon\"]")); // cut short: the migration fails
        Assert.True(PlayerPrefs.HasKey("Economy.Save"));
    }

    [Fact]
    public void PricesAndRewardsFollowThePack()
    {
        BootWithPacks(0, Pack(true, 1, 1, 1), Pack(true, 1, 1, -1));
        var window = TestBoot.Run("click TabBar/LevelPacks", "click Tabs/LevelPacks/List/Content/0", "wait 1", "show " + Locked);
        // Pack 2 costs 100, and only the no-progress text is shown.
        Assert.Contains("Price \"100\"", window);
        Assert.Contains("NoProgressText", window);
        // The two leading spaces make the match miss "NoProgressText" and hit only a ProgressText
        // line of its own.
        Assert.DoesNotContain("  ProgressText", window);

        // Showing pack 1's reward pays 50 into the empty balance and marks that reward claimed.
        TestBoot.Get<ShowLevelPackRewardSignal>().Dispatch(1);
        Assert.Contains("Amount \"x 50\"", TestBoot.Run("wait 3", "show " + Reward));
        Assert.Equal(50, Coins);
        Assert.True(TestBoot.Get<LevelPacksModel>().IsRewardClaimed(1));

        // Index 3 lies past the three packs and gives price 0, reward 0 and unlock by progress.
        var outside = TestBoot.Get<LevelPackEconomyConfig>().GetData(3);
        Assert.Equal((0, 0, true), (outside.price, outside.reward, outside.unlockWithProgression));
    }

    [Fact]
    public void MedalsFollowTheStarsOfAFinishedPack()
    {
        BootWithPacks(0, Pack(true, 1, 1, 1), Pack(true, 1, 1, 1), Pack(true, 1, 1));
        string list = "Tabs/LevelPacks/List/Content/";
        TestBoot.Run("click TabBar/LevelPacks");
        // Packs 0 and 1 hold the same stars yet show gold and silver medals, while pack 2, which
        // is not finished, shows none.
        Assert.Equal((true, "MedalGold"), (Medal(list + 2).enabled, Medal(list + 2).sprite.name));
        Assert.Equal((true, "MedalSilver"), (Medal(list + 1).enabled, Medal(list + 1).sprite.name));
        Assert.False(Medal(list + 0).enabled);

        TestBoot.Get<ShowLevelPackRewardSignal>().Dispatch(1);
        TestBoot.Run("wait 1");
        // The reward window for pack 1 shows the same silver medal as its list entry.
        Assert.Equal((true, "MedalSilver"), (Medal(Reward).enabled, Medal(Reward).sprite.name));
    }

    [Fact]
    public void ARepeatedStarClaimPaysOnlyTheNewStars()
    {
        TestBoot.Boot();
        var levels = TestBoot.Get<LevelPacksModel>();
        // Each claim returns only the stars above those already claimed: 1, then 0, then 1 for
        // raising it to 2, and 0 for a lower claim, which leaves 2 stored.
        Assert.Equal(1, levels.SetLevelRewardClaimed(1, 0, 1));
        Assert.Equal(0, levels.SetLevelRewardClaimed(1, 0, 1));
        Assert.Equal(1, levels.SetLevelRewardClaimed(1, 0, 2));
        Assert.Equal(0, levels.SetLevelRewardClaimed(1, 0, 0));
        Assert.Equal(2, levels.GetLevelRewardClaimed(1, 0));

        Assert.Equal(3, levels.SetLevelCompleted(1, 1, 3)); // a first completion gains every star
        // A later completion with fewer stars gains nothing.
        Assert.Equal(0, levels.SetLevelCompleted(1, 1, 2));
    }
}
