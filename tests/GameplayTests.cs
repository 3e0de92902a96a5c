/*
 * Tests that play levels in the Gameplay and Main scenes. They tap tiles and UI, then check "show"
 * dumps, audio and analytics lines, and the saved PlayerPrefs. BootWithSave builds a save of three
 * packs with three levels each, plus a coin balance, so a test can start on a chosen level. PathOf
 * finds a button's path wherever it sits, so the "click" command can reach it.
 */
using System;
using System.Linq;
using PrineRex.LevelPacks;
using PrineRex.Utils.Math;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestLevels;

public class GameplayTests
{
    static void Boot(string scene = "Main") => TestBoot.Boot(scene);

    const string Unplayed = "{\"rewardStarsClaimed\":0,\"stars\":-1}";

    /// <summary>Boots Main on saved progress: the packs before the given one done, the given levels of it done, and the coins.</summary>
    static void BootWithSave(int levelsDone, int coins, int pack = 0)
    {
        // A pack is open when p ≤ pack, and a level is done when its pack is earlier or it lies
        // before levelsDone in the given pack; BootWithSave(2, 0, pack: 1) therefore starts on
        // level 2-3.
        string Pack(int p) => "{\"isUnlocked\":" + (p <= pack ? "true" : "false") + ",\"rewardClaimed\":false,\"levels\":["
            + string.Join(",", Enumerable.Range(0, 3).Select(i => p < pack || p == pack && i < levelsDone ? "{\"rewardStarsClaimed\":1,\"stars\":1}" : Unplayed)) + "]}";
        TestBoot.BootWithSave(("LevelPacks.Save", "{\"packs\":[" + string.Join(",", Enumerable.Range(0, 3).Select(Pack)) + "]}"), ("Economy.Currency", coins));
        TestBoot.Run("wait 1");
    }

    /// <summary>The show path of the first active object holding a T.</summary>
    static string PathOf<T>() where T : Component
    {
        // First throws if no active object holds a T; the path is built upward, one parent at a
        // time, joined by "/".
        var t = UnityEngine.Object.FindObjectsOfType<T>().First(c => c.gameObject.activeInHierarchy).transform;
        var path = t.name;
        for (t = t.parent; t != null; t = t.parent)
            path = t.name + "/" + path;
        return path;
    }

    static int Coins => PlayerPrefs.GetInt("Economy.Currency");

    [Fact]
    public void PlayingTheFirstLevelWinsItAndSavesTheStars()
    {
        Boot();
        var start = TestBoot.Run("wait 1", "show Level", "show Tabs/Gameplay/UI");
        // Level 1-1 opens with beam 2 facing S and a hint shown; one turn of tile 2 solves it.
        Assert.Contains("LevelNumber \"1-1\"", start);
        Assert.Contains("Beam 2 S", start);
        Assert.Contains("Hint", start);

        var move = TestBoot.Run("click Level/Tile 2", "wait 0.5", "show Level");
        Assert.Contains("[audio] play Rotate", move);
        Assert.Contains("[audio] play DestinationOn", move);
        Assert.Contains("Beam 2 N", move);
        Assert.DoesNotContain("Beam 2 S", move);
        Assert.DoesNotContain("Hint", move);

        // After the win the buttons give way to the tap-anywhere object, which opens the result window at once, and only one.
        var won = TestBoot.Run("wait 1.5", "show Tabs/Gameplay/UI");
        Assert.Contains("stars=1", won);
        Assert.Contains("TapAnywhere", won);
        Assert.DoesNotContain("Restart", won);
        // After the 3 s wait there is still just one result window, though the tap opened one at
        // once.
        Assert.Contains("ResultWindow", TestBoot.Run("click Tabs/Gameplay/UI/TapAnywhere", "show Windows"));
        TestBoot.Run("wait 3");
        Assert.Single(UnityEngine.Object.FindObjectsOfType<PrineRex.Result.ResultWindow>());
        Assert.Contains("\"stars\":1", PlayerPrefs.GetString("LevelPacks.Save"));

        // A reboot that keeps prefs opens the next level, 1-2.
        TestBoot.Boot("Main", keepPrefs: true);
        Assert.Contains("LevelNumber \"1-2\"", TestBoot.Run("wait 1", "show Tabs/Gameplay/UI"));
    }

    [Fact]
    public void RestartReloadsTheSameLevel()
    {
        Boot();
        TestBoot.Run("wait 1", "click Level/Tile 1");
        // The texture is taken before the restart; Unity's == treats a destroyed object as null,
        // which is what the check at the end relies on.
        var texture = UnityEngine.Object.FindObjectOfType<PrineRex.Gameplay.GameplayCamera>().RenderTexture;
        var restart = TestBoot.Run("click Tabs/Gameplay/UI/Buttons/Restart", "wait 1", "show Level");
        Assert.Contains("GameStart", restart);
        Assert.Contains("levelID=0", restart);
        Assert.Contains("Beam 2 S", restart);
        Assert.True(texture == null); // the unloaded level's render texture is released

        // With the gameplay tab gone, loading a level reaches none of its views.
        UnityEngine.Object.Destroy(EngineHost.Find("Tabs/Gameplay"));
        // The restart is called on the model directly, since the button is gone with the tab.
        TestBoot.Get<PrineRex.Gameplay.GameplayModel>().RestartLevel();
        Assert.DoesNotContain("Exception", TestBoot.Run("wait 1"));
    }

    [Fact]
    public void ContinueLoadsTheNextLevelOfThePack()
    {
        Boot();
        TestBoot.Run("wait 1", "click Level/Tile 2", "wait 5");
        var next = TestBoot.Run("click " + PathOf<PrineRex.Result.ResultContinueButton>(), "wait 1", "show Tabs/Gameplay/UI");
        Assert.Contains("LevelNumber \"1-2\"", next);
        Assert.Contains("Tile", TestBoot.Run("show Level"));
    }

    [Fact]
    public void HintsChargeCoinsOrOpenTheNoCoinsWindow()
    {
        BootWithSave(1, 100);
        // With 100 coins, a hint on level 1-2 costs 10 and shows on the level.
        Assert.Contains("LevelNumber \"1-2\"", TestBoot.Run("show Tabs/Gameplay/UI", "click Tabs/Gameplay/UI/Buttons/Hints", "wait 1"));
        Assert.Equal(90, Coins);
        Assert.Contains("Hint", TestBoot.Run("show Level"));

        BootWithSave(1, 0);
        // With 0 coins the NoCurrencyWindow opens, no hint is shown and the balance stays at 0.
        Assert.Contains("NoCurrencyWindow", TestBoot.Run("click Tabs/Gameplay/UI/Buttons/Hints", "wait 1", "show Windows"));
        Assert.DoesNotContain("Hint", TestBoot.Run("show Level"));
        Assert.Equal(0, Coins);
    }

    [Fact]
    public void WithNoCurrentLevelARandomLevelIsGeneratedAndWonByTurningTheHintedTiles()
    {
        // Booting Gameplay directly leaves no current level, so a random one is generated.
        Boot("Gameplay");
        var shown = TestBoot.Run("wait 1", "show Level");
        Assert.Contains("Tile 0", shown);
        // A scramble of 0 turns on every tile leaves the level solved and unhinted; one tap unsolves it.
        if (!UnityEngine.Object.FindObjectsOfType<TileView>().Any(t => t.IsHintShown))
            TestBoot.Run("click Level/Tile 0", "wait 0.5");
        TestBoot.TurnHintedTiles();
        Assert.Contains("[audio] play Win", TestBoot.Output.ToString());
    }

    [Fact]
    public void TheWinIsReportedOnceWhenEveryAnimationHasEnded()
    {
        Boot();
        TestBoot.Run("wait 1");
        var sequenceEnds = new System.Collections.Generic.List<int>();
        // The output length is stored at each end of the animation sequence, so each end can be
        // compared with the position of the GameEnd line.
        PrineRex.Utils.AnimationSequencer.AnimationSequencer.Instance.OnComplete += () => sequenceEnds.Add(TestBoot.Output.GetStringBuilder().Length);
        Assert.DoesNotContain("GameEnd", TestBoot.Run("click Level/Tile 2"));
        TestBoot.Run("wait 5");
        var output = TestBoot.Output.ToString();
        var reported = output.IndexOf("Logging analytics event: GameEnd");
        Assert.True(reported > 0 && sequenceEnds.Count > 0 && sequenceEnds.All(end => end <= reported));
        // IndexOf equals LastIndexOf only when GameEnd is logged exactly once.
        Assert.Equal(reported, output.LastIndexOf("Logging analytics event: GameEnd"));
    }

    [Fact]
    public void TheStarsShownFollowTheCollectedOnes()
    {
        // Level 2-3 starts with both stars lit; turning tile 1 takes the beam off the second star.
        BootWithSave(2, 0, pack: 1);
        // ?. gives an empty entry for a star whose image has no sprite.
        string Shown() => string.Join(",", UnityEngine.Object.FindObjectsOfType<PrineRex.Gameplay.UI.GameplayStar>()
            .Select(s => s.GetComponentInChildren<UnityEngine.UI.Image>().sprite?.name));
        Assert.Contains("LevelNumber \"2-3\"", TestBoot.Run("show Tabs/Gameplay/UI"));
        Assert.Equal("StarOn,StarOn", Shown());
        TestBoot.Run("click Level/Tile 1", "wait 1");
        Assert.Equal("StarOn,StarOff", Shown());
    }

    [Fact]
    public void ALinkedTileViewTurnsWithItsPartners()
    {
        // Level 3-2: tiles 3, 4 and 5 are linked (3 is a cross, drawn unturned); tile 1 is not.
        BootWithSave(1, 0, pack: 2);
        // Reads the drawn angle of tiles 1, 4 and 5.
        float[] Angles() => new[] { 1, 4, 5 }.Select(id => EngineHost.Find("Level/Tile " + id + "/Graphics").transform.localEulerAngles.z).ToArray();
        var before = Angles();
        TestBoot.Run("click Level/Tile 5", "wait 1");
        // Each change is wrapped into 0–359, so a step from 90° to 0° gives -90 + 360 = 270.
        var turned = Angles().Zip(before, (a, b) => ((int)Math.Round(a - b) + 360) % 360).ToArray();
        Assert.Equal(new[] { 0, 270, 270 }, turned);
    }
}
