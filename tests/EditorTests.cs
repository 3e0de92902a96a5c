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
    static void Boot()
    {
        TApi.currentLevel = new PrineRex.Utils.Structures.Tuple<int, int>(-1, -1);
        TestBoot.Boot("LevelEditor");
    }

    /// <summary>Quits, so the editor's OnDestroy drops its static hooks before the next test.</summary>
    public void Dispose()
    {
        TestBoot.Run("quit");
        LevelEditorController.valuePressed = LevelEditorController.ctrlPressed = false;
        TApi.currentLevel = new PrineRex.Utils.Structures.Tuple<int, int>(-1, -1);
    }

    static LevelEditorController Editor => UnityEngine.Object.FindObjectOfType<LevelEditorController>();
    static EditorTile Tile(int id) => EngineHost.Find("EditorLevelView(Clone)/" + id).GetComponent<EditorTile>();

    /// <summary>A click on a tile with a number key (value) or Ctrl held, as the editor's Update records them.</summary>
    static string Click(int id, int value = 0, bool ctrl = false)
    {
        LevelEditorController.value = value;
        LevelEditorController.valuePressed = value > 0;
        LevelEditorController.ctrlPressed = ctrl;
        var output = TestBoot.Run("click EditorLevelView(Clone)/" + id);
        LevelEditorController.valuePressed = LevelEditorController.ctrlPressed = false;
        return output;
    }

    static string Describe(EditorTile t) => $"{t.type} p{t.parameter} l{t.localRotation} r{t.rotation}";

    /// <summary>Source at (0,0) turned one step off its destination at (0,1) in rotation mode.</summary>
    static void EditSourceAndDestination()
    {
        Click(0, value: 1);
        Click(1);
        Click(1);
        TestBoot.Run("key LeftAlt");
        Click(0, ctrl: true);
        TestBoot.Run("key LeftAlt");
    }

    [Fact]
    public void EditingSetsTypesValuesAndRotationsAndClearEmptiesTheGrid()
    {
        Boot();
        Click(0, value: 3);
        Assert.Equal("Source p3 l0 r0", Describe(Tile(0)));
        Assert.Equal("Source1010", Tile(0).mainSpriteRenderer.sprite.name);

        Click(2); Click(2); Click(2);
        Click(2, ctrl: true);
        Assert.Equal("Corner p0 l1 r0", Describe(Tile(2)));
        Assert.Equal(270f, EngineHost.Find("EditorLevelView(Clone)/2/Root").transform.localEulerAngles.z, 1);

        TestBoot.Run("key LeftAlt");
        Assert.True(Editor.RotationMode);
        Click(2, ctrl: true);
        Assert.Equal("Corner p0 l1 r1", Describe(Tile(2)));
        Assert.Equal(180f, EngineHost.Find("EditorLevelView(Clone)/2/Root").transform.localEulerAngles.z, 1);

        TestBoot.Run("call LevelEditor Clear");
        Assert.All(Enumerable.Range(0, 24), id => Assert.Equal(TileType.Empty, Tile(id).type));
    }

    [Fact]
    public void GenerateLevelFillsTheGridWithTheGeneratedLevel()
    {
        Boot();
        var o = TestBoot.Run("call LevelEditor GenerateLevel", "wait 1"); Assert.True(o.Contains("Level number:"), o);
        var level = Editor.currentLoadedLevel;
        Assert.Contains(level.serializedTiles, t => t.tileType == TileType.Source);
        foreach (var t in level.serializedTiles)
            Assert.Equal(t.tileType, Tile(t.position.x * 6 + t.position.y).type);
        Assert.Equal(level.serializedTiles.Count, Enumerable.Range(0, 24).Count(id => Tile(id).type != TileType.Empty));
    }

    [Fact]
    public void SaveNamesAndKeepsTheLevelAndLoadPutsItBack()
    {
        Boot();
        Click(7, value: 2);
        Click(7, ctrl: true);
        Editor.Save();
        Assert.Matches(@"^\d{6}-\d{4}$", Editor.currentLoadedLevel.name);
        Assert.Equal(Editor.currentLoadedLevel.name, Editor.levelName);

        TestBoot.Run("call LevelEditor Clear");
        Assert.Equal(TileType.Empty, Tile(7).type);
        TestBoot.Run("call LevelEditor Load");
        Assert.Equal("Source p2 l1 r0", Describe(Tile(7)));
    }

    [Fact]
    public void PlayOpensGameplayOnTheEditedLevelAndItCanBeWon()
    {
        Boot();
        EditSourceAndDestination();
        var start = TestBoot.Run("call LevelEditor Play", "wait 0.5", "show Level");
        Assert.Contains("Tile 1", start);
        Assert.Contains("Beam 0 E", start);

        var won = TestBoot.Run("click Level/Tile 0", "click Level/Tile 0", "click Level/Tile 0", "wait 1", "show Level");
        Assert.Contains("[audio] play Win", won);
        Assert.Contains("Beam 0 N", won);
    }

    [Fact]
    public void BakedSeedsGoIntoThePackAndEachPlaysToAWin()
    {
        Boot();
        var baked = TestBoot.Run("call LevelBaker Bake", "wait 1");
        Assert.Contains("[LevelBaker] Pack 2 level 3: seed 9", baked);
        Assert.Contains("[LevelBaker] Pack 2 level 4: seed 10", baked);
        Assert.Contains("[LevelBaker] Bake complete.", baked);

        var pack = Resources.Load<LevelPacksConfig>("Levels/LevelPacksConfig").GetPack(2);
        Assert.Equal(5, pack.NumLevels);
        foreach (int id in new[] { 3, 4 })
        {
            var level = Assert.IsType<BakedLevelConfig>(pack.GetLevel(id));
            TApi.currentLevel = new PrineRex.Utils.Structures.Tuple<int, int>(2, id);
            SceneManager.LoadScene("Gameplay");
            TestBoot.Run("wait 0.5");
            // Every generated tile is solved at rotation 0; linked tiles turn together.
            var model = LevelGeneratorWrapper.GeneratePrebakedLevel(level.seed, level.parametersID);
            var turns = Enumerable.Range(0, model.size.x).SelectMany(x => Enumerable.Range(0, model.size.y).Select(y => model.GetTile(x, y))).Where(t => t != null && t.rotation != 0)
                .GroupBy(t => t.linked ? -1 : t.id).SelectMany(g => Enumerable.Repeat("click Level/Tile " + g.First().id, 4 - g.First().rotation));
            Assert.Contains("[audio] play Win", TestBoot.Run(turns.Append("wait 1").ToArray()));
        }
    }

    [Fact]
    public void LoadRefusesNoLevelAndALevelLargerThanTheGrid()
    {
        Boot();
        Assert.Contains("Error: No level specified.", TestBoot.Run("call LevelEditor Load"));
        Editor.currentLoadedLevel = LevelFactory.SerializeLevelModel(Level(5, 7));
        Assert.Contains("SIZE MISMATCH!", TestBoot.Run("call LevelEditor Load"));
    }

    [Fact]
    public void BakingSkipsExistingLevelsAndEditorGenerationLeavesThePackAlone()
    {
        Boot();
        var baker = UnityEngine.Object.FindObjectOfType<LevelBaker>();
        baker.enlargePackSize = false;
        baker.fillUpTo = 10;
        var output = TestBoot.Run("call LevelBaker Bake", "call LevelEditor GenerateLevel", "wait 1");
        Assert.Contains("[LevelBaker] Bake complete.", output);
        Assert.DoesNotContain("[LevelBaker] Pack", output);
        Assert.Equal(3, baker.levelPacksConfig.GetPack(2).NumLevels);
    }
}
