/*
 * Tests that boot the LevelEditor scene and check editing, generation, save and load, play-testing
 * and level baking. The editor grid is 24 EditorTile children of EditorLevelView(Clone), named by
 * id, and commands act on them with clicks and held keys. Describe and Angle turn a tile's state
 * and drawn angle into plain values to compare. Dispose quits after every test, so each test boots
 * a fresh scene.
 */
using System;
using System.Linq;
using PrineRex.Api;
using PrineRex.LevelBaker;
using PrineRex.LevelPacks;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static TestLevels;

public class EditorTests : IDisposable
{
    /// <summary>
    /// Tiles are found by appending their id to this path.
    /// </summary>
    const string Grid = "EditorLevelView(Clone)/";

    /// <summary>Quits, so the editor's OnDestroy drops its static hooks before the next test.</summary>
    public void Dispose() => TestBoot.Run("quit");

    /// <summary>
    /// The controller is looked up on each use, so it always belongs to the current boot.
    /// </summary>
    static LevelEditorController Editor => UnityEngine.Object.FindObjectOfType<LevelEditorController>();
    static EditorTile Tile(int id) => EngineHost.Find(Grid + id).GetComponent<EditorTile>();
    /// <summary>
    /// Example output: "Corner p0 l1 r0 linked" is a linked corner with parameter 0, local rotation
    /// 1 and rotation 0.
    /// </summary>
    static string Describe(EditorTile t) => $"{t.type} p{t.parameter} l{t.localRotation} r{t.rotation}{(t.linked ? " linked" : "")}";
    /// <summary>
    /// The z Euler angle in degrees of the tile's drawn Root.
    /// </summary>
    static float Angle(int id) => EngineHost.Find(Grid + id + "/Root").transform.localEulerAngles.z;

    [Fact]
    public void EditingSetsTypesValuesAndRotationsAndClearEmptiesTheGrid()
    {
        TestBoot.Boot("LevelEditor");
        // After these steps tile 0 is still Empty but carries parameter 3, and tile 1 is a Star.
        TestBoot.Run($"hold 3 click {Grid}0", $"rclick {Grid}1", $"mclick {Grid}0");
        Assert.Equal("Empty p3 l0 r0", Describe(Tile(0)));
        Assert.Equal("Star p0 l0 r0", Describe(Tile(1)));
        TestBoot.Run($"hold 4 click {Grid}0");
        Assert.Equal("Source p4 l0 r0", Describe(Tile(0)));
        Assert.Equal("Source1110", Tile(0).mainSpriteRenderer.sprite.name);

        // Three plain clicks turn tile 2 into a Corner, Ctrl-click raises its local rotation to 1,
        // and Ctrl with the middle button links it; one quarter turn is drawn at 270°.
        TestBoot.Run($"click {Grid}2", $"click {Grid}2", $"click {Grid}2", $"hold LeftControl click {Grid}2", $"hold LeftControl mclick {Grid}2");
        Assert.Equal("Corner p0 l1 r0 linked", Describe(Tile(2)));
        Assert.Equal(270f, Angle(2), 1);

        // LeftAlt switches to rotation mode, where Ctrl-click raises the rotation instead; l1 plus
        // r1 is drawn at 180°.
        TestBoot.Run("key LeftAlt", $"hold LeftControl click {Grid}2");
        Assert.True(Editor.RotationMode);
        Assert.Equal("Corner p0 l1 r1 linked", Describe(Tile(2)));
        Assert.Equal(180f, Angle(2), 1);
        // Leaving rotation mode draws only the local rotation again, so the angle goes back to
        // 270°.
        TestBoot.Run("key LeftAlt");
        Assert.Equal(270f, Angle(2), 1);

        TestBoot.Run("call LevelEditor Clear");
        Assert.All(Enumerable.Range(0, 24), id => Assert.Equal(TileType.Empty, Tile(id).type));
    }

    [Fact]
    public void GenerateLevelFillsTheGridWithTheGeneratedLevel()
    {
        TestBoot.Boot("LevelEditor");
        // The output is passed as the message, so a failure shows what generation printed.
        var o = TestBoot.Run("call LevelEditor GenerateLevel", "wait 1"); Assert.True(o.Contains("Level number:"), o);
        var level = Editor.currentLoadedLevel;
        Assert.Contains(level.serializedTiles, t => t.tileType == TileType.Source);
        foreach (var t in level.serializedTiles)
            Assert.Equal(t.tileType, Tile(t.position.x * 6 + t.position.y).type);
        // The count of non-Empty tiles equals the count of serialized ones, so no grid tile was
        // left over from before.
        Assert.Equal(level.serializedTiles.Count, Enumerable.Range(0, 24).Count(id => Tile(id).type != TileType.Empty));
    }

    [Fact]
    public void SaveNamesAndKeepsTheLevelAndLoadPutsItBack()
    {
        TestBoot.Boot("LevelEditor");
        // Tile 7 becomes a Source with parameter 2 and local rotation 1; Save names the level six
        // digits, a dash and four digits, and copies that name into levelName.
        TestBoot.Run($"hold 2 click {Grid}7", $"hold LeftControl click {Grid}7", "call LevelEditor Save", "call LevelEditor Clear");
        Assert.Matches(@"^\d{6}-\d{4}$", Editor.currentLoadedLevel.name);
        Assert.Equal(Editor.currentLoadedLevel.name, Editor.levelName);
        Assert.Equal(TileType.Empty, Tile(7).type);

        TestBoot.Run("call LevelEditor Load");
        Assert.Equal("Source p2 l1 r0", Describe(Tile(7)));
    }

    [Fact]
    public void PlayOpensGameplayOnTheEditedLevelAndItCanBeWon()
    {
        TestBoot.Boot("LevelEditor");
        // Source at (0,0) up into a corner at (0,1) that turns it east to a destination at (1,1); the corner starts one turn off.
        var start = TestBoot.Run($"hold 1 click {Grid}0", $"click {Grid}1", $"click {Grid}1", $"click {Grid}1", $"hold LeftControl click {Grid}1",
            $"click {Grid}7", $"click {Grid}7", "key LeftAlt", $"hold LeftControl click {Grid}1", "key LeftAlt", "call LevelEditor Play", "wait 0.5", "show Level");
        // The level plays with beam 1 facing W, and nothing in it is numbered Tile 2.
        Assert.Contains("Beam 1 W", start);
        Assert.DoesNotContain("Tile 2", start);

        // Three turns of gameplay tile 1, the corner, make four quarter turns with its starting
        // offset, which solves the level.
        var won = TestBoot.Run("click Level/Tile 1", "click Level/Tile 1", "click Level/Tile 1", "wait 1", "show Level");
        Assert.Contains("[audio] play Win", won);
        Assert.Contains("Beam 1 E", won);
    }

    [Fact]
    public void BakedSeedsGoIntoThePackAndEachPlaysToAWin()
    {
        TestBoot.Boot("LevelEditor");
        var baked = TestBoot.Run("call LevelBaker Bake", "wait 1");
        // Baking adds levels 3 and 4 to pack 2, so the pack grows to 5 levels.
        Assert.Contains("[LevelBaker] Pack 2 level 3: seed 902, parameters 0, stars 1", baked);
        Assert.Contains("[LevelBaker] Pack 2 level 4: seed 1000, parameters 0, stars 1", baked);
        Assert.Contains("[LevelBaker] Bake complete.", baked);

        var pack = Resources.Load<LevelPacksConfig>("Levels/LevelPacksConfig").GetPack(2);
        Assert.Equal(5, pack.NumLevels);
        foreach (int id in new[] { 3, 4 })
        {
            var level = Assert.IsType<BakedLevelConfig>(pack.GetLevel(id));
            // The level is chosen by setting TApi.currentLevel before Gameplay loads.
            TApi.currentLevel = new PrineRex.Utils.Structures.Tuple<int, int>(2, id);
            SceneManager.LoadScene("Gameplay");
            TestBoot.Run("wait 0.5");
            // Every generated tile is solved at rotation 0; linked tiles turn together.
            var model = LevelGeneratorWrapper.GeneratePrebakedLevel(level.seed, level.parametersID);
            // Each turned tile needs 4 − rotation clicks, so a tile at rotation 3 needs one;
            // linked tiles share the key -1, so their group is clicked only through its first
            // member.
            var turns = Enumerable.Range(0, model.size.x).SelectMany(x => Enumerable.Range(0, model.size.y).Select(y => model.GetTile(x, y))).Where(t => t != null && t.rotation != 0)
                .GroupBy(t => t.linked ? -1 : t.id).SelectMany(g => Enumerable.Repeat("click Level/Tile " + g.First().id, 4 - g.First().rotation));
            Assert.Contains("[audio] play Win", TestBoot.Run(turns.Append("wait 1").ToArray()));
        }
    }

    [Fact]
    public void LoadRefusesNoLevelAndALevelLargerThanTheGrid()
    {
        TestBoot.Boot("LevelEditor");
        Assert.Contains("Error: No level specified.", TestBoot.Run("call LevelEditor Load"));
        // A 5 by 7 level does not fit the 24-tile grid.
        Editor.currentLoadedLevel = LevelFactory.SerializeLevelModel(Level(5, 7));
        Assert.Contains("SIZE MISMATCH!", TestBoot.Run("call LevelEditor Load"));
    }

    [Fact]
    public void BakingSkipsExistingLevelsAndEditorGenerationLeavesThePackAlone()
    {
        TestBoot.Boot("LevelEditor");
        var baker = UnityEngine.Object.FindObjectOfType<LevelBaker>();
        // With pack growth off and fillUpTo 10, the bake logs no pack lines, and the pack and the
        // level generated in the editor leave pack 2 at 3 levels.
        baker.enlargePackSize = false;
        baker.fillUpTo = 10;
        var output = TestBoot.Run("call LevelBaker Bake", "call LevelEditor GenerateLevel", "wait 1");
        Assert.Contains("[LevelBaker] Bake complete.", output);
        Assert.DoesNotContain("[LevelBaker] Pack", output);
        Assert.Equal(3, baker.levelPacksConfig.GetPack(2).NumLevels);
    }
}
