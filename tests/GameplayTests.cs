using System;
using System.IO;
using System.Linq;
using PrineRex.LevelPacks;
using PrineRex.Utils.Math;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestLevels;

public class GameplayTests
{
    /// <summary>A fresh process starts with no current level and no hint listeners; the tests share one.</summary>
    static void Boot(string scene = "Main", bool keepPrefs = false)
    {
        PrineRex.Api.TApi.currentLevel = new PrineRex.Utils.Structures.Tuple<int, int>(-1, -1);
        PrineRex.Api.TApi.HintsActivated = PrineRex.Api.TApi.HintsDeactivated = null;
        TestBoot.Boot(scene, keepPrefs);
    }

    const string Unplayed = "{\"rewardStarsClaimed\":0,\"stars\":-1}";

    /// <summary>Boots Main on saved progress: the given levels of pack 0 done, and the coins.</summary>
    static void BootWithSave(int levelsDone, int coins)
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "gameplay-" + Guid.NewGuid().ToString("N") + ".prefs"));
        EngineHost.Reset();
        var levels = string.Join(",", Enumerable.Range(0, 3).Select(i => i < levelsDone ? "{\"rewardStarsClaimed\":1,\"stars\":1}" : Unplayed));
        var locked = "{\"isUnlocked\":false,\"rewardClaimed\":false,\"levels\":[" + string.Join(",", Enumerable.Repeat(Unplayed, 3)) + "]}";
        PlayerPrefs.SetString("LevelPacks.Save", "{\"packs\":[{\"isUnlocked\":true,\"rewardClaimed\":false,\"levels\":[" + levels + "]}," + locked + "," + locked + "]}");
        PlayerPrefs.SetInt("Economy.Currency", coins);
        Boot("Main", keepPrefs: true);
        TestBoot.Run("wait 1");
    }

    /// <summary>The show path of the first active object holding a T.</summary>
    static string PathOf<T>() where T : Component
    {
        var t = UnityEngine.Object.FindObjectsOfType<T>().First(c => c.gameObject.activeInHierarchy).transform;
        var path = t.name;
        for (t = t.parent; t != null; t = t.parent)
            path = t.name + "/" + path;
        return path;
    }

    static int Coins => PlayerPrefs.GetInt("Economy.Currency");

    [Fact(Skip = "open: the ResultWindow and NoCurrencyWindow flows are not finished (issues 6 and 7)")]
    public void PlayingTheFirstLevelWinsItAndSavesTheStars()
    {
        Boot();
        var start = TestBoot.Run("wait 1", "show Level", "show UI");
        Assert.Contains("LevelNumber \"1-1\"", start);
        Assert.Contains("Beam 2 S", start);
        Assert.Contains("Hint", start);

        var move = TestBoot.Run("click Level/Tile 2", "wait 0.5", "show Level");
        Assert.Contains("[audio] play Rotate", move);
        Assert.Contains("[audio] play DestinationOn", move);
        Assert.Contains("Beam 2 N", move);
        Assert.DoesNotContain("Beam 2 S", move);
        Assert.DoesNotContain("Hint", move);

        var result = TestBoot.Run("wait 5", "show Windows");
        Assert.Contains("stars=1", result);
        Assert.Contains("ResultWindow", result);
        Assert.Contains("\"stars\":1", PlayerPrefs.GetString("LevelPacks.Save"));

        Boot("Main", keepPrefs: true);
        Assert.Contains("LevelNumber \"1-2\"", TestBoot.Run("wait 1", "show UI"));
    }

    [Fact]
    public void RestartReloadsTheSameLevel()
    {
        Boot();
        TestBoot.Run("wait 1", "click Level/Tile 1");
        var restart = TestBoot.Run("click UI/Restart", "wait 1", "show Level");
        Assert.Contains("GameStart", restart);
        Assert.Contains("levelID=0", restart);
        Assert.Contains("Beam 2 S", restart);
    }

    [Fact(Skip = "open: the ResultWindow and NoCurrencyWindow flows are not finished (issues 6 and 7)")]
    public void ContinueLoadsTheNextLevelOfThePack()
    {
        Boot();
        TestBoot.Run("wait 1", "click Level/Tile 2", "wait 5");
        var next = TestBoot.Run("click " + PathOf<PrineRex.Result.ResultContinueButton>(), "wait 1", "show UI");
        Assert.Contains("LevelNumber \"1-2\"", next);
        Assert.Contains("Tile", TestBoot.Run("show Level"));
    }

    [Fact(Skip = "open: the ResultWindow and NoCurrencyWindow flows are not finished (issues 6 and 7)")]
    public void HintsChargeCoinsOrOpenTheNoCoinsWindow()
    {
        BootWithSave(1, 100);
        var hints = TestBoot.Run("show UI", "click UI/Hints", "wait 1", "show Level");
        Assert.Contains("LevelNumber \"1-2\"", hints);
        Assert.Equal(90, Coins);
        Assert.Contains("Hint", hints.Substring(hints.IndexOf("> show Level")));

        BootWithSave(1, 0);
        var poor = TestBoot.Run("click UI/Hints", "wait 1", "show Windows", "show Level");
        Assert.Contains("NoCurrencyWindow", poor);
        Assert.DoesNotContain("Hint", poor.Substring(poor.IndexOf("> show Level")));
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void WithNoCurrentLevelARandomLevelIsGeneratedAndWonByTurningTheHintedTiles()
    {
        Boot("Gameplay");
        var shown = TestBoot.Run("wait 1", "show Level");
        Assert.Contains("Tile 0", shown);
        for (int clicks = 0; clicks < 100; clicks++)
        {
            var hinted = UnityEngine.Object.FindObjectsOfType<TileView>().FirstOrDefault(t => t.IsHintShown);
            if (hinted == null) break;
            TestBoot.Run("click Level/" + hinted.name, "wait 0.5");
        }
        Assert.Contains("[audio] play Win", TestBoot.Output.ToString());
    }
}
