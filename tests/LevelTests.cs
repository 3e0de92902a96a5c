/*
 * Tests level generation, the board's on-screen scale, the gameplay rules and the seed and level
 * validators. Boards are built with the `Level` and `Tile` helpers: a tile's id follows its place
 * in the argument list, and x comes before y. Generator tests call `Wrapper()` first.
 * `GenerateLevel` reports its result through a callback, so those tests pump engine frames until
 * it fires. `GeneratePrebakedLevel` returns null for a seed the validators reject, and gives the
 * same level again for the same seed and parameters.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static TestLevels;

public class LevelTests
{
    [Fact]
    public void GenerateLevelReportsALevelAndSeedsRepeat()
    {
        Wrapper();
        // A level number whose first seed the validators reject, so the search has to retry.
        int level = Enumerable.Range(0, 100).First(n => LevelGeneratorWrapper.GeneratePrebakedLevel(n * 100, 0) == null);
        LevelModel found = null;
        int seed = -1;
        // The callback is set before the request so the result, delivered on a later frame, is not
        // lost.
        LevelGeneratorWrapper.LevelGenerationComplete = (model, s) => { found = model; seed = s; };
        LevelGeneratorWrapper.GenerateLevel(level, 0);
        // At most 100 frames are pumped, so a search that never reports cannot hang the test;
        // `NotNull` below then fails.
        for (int frame = 0; frame < 100 && found == null; frame++)
            EngineHost.Frames(1);

        Assert.NotNull(found);
        // Seed `level * 100` is known to be rejected, so the search must have retried within the
        // same block of 100: for level 3 the seed lies in 301..399.
        Assert.InRange(seed, level * 100 + 1, level * 100 + 99);
        string described = Describe(found);
        // Regenerating twice from the reported seed must give the same description as the level
        // the search delivered.
        Assert.Equal(described, Describe(LevelGeneratorWrapper.GeneratePrebakedLevel(seed, 0)));
        Assert.Equal(described, Describe(LevelGeneratorWrapper.GeneratePrebakedLevel(seed, 0)));
        Assert.NotEmpty(found.sourceTiles);
        Assert.NotEmpty(found.destinationTiles);

        // Level 9's search with parameters 1 runs over two frames; a request with parameters 0
        // starting meanwhile must not change what it generates.
        var seeds = new System.Collections.Generic.List<(int parameters, int seed)>();
        // Records each search's parameter set and seed as it is found.
        PrineRex.LevelBaker.AbstractLevelGeneratorWrapper.SeedFound = (parameters, s, stars) => seeds.Add((parameters, s));
        LevelGeneratorWrapper.GenerateLevel(9, 1);
        LevelGeneratorWrapper.GenerateLevel(9, 0);
        EngineHost.Frames(10);
        // One seed per request, so the two requests neither merged nor dropped one.
        Assert.Equal(2, seeds.Count);
        // Each seed must still pass with its own parameter set, which shows the second request did
        // not change the first one's parameters.
        Assert.All(seeds, f => Assert.NotNull(LevelGeneratorWrapper.GeneratePrebakedLevel(f.seed, f.parameters)));
    }

    [Fact]
    public void TheBoardIsScaledUpToItsCapOnlyAsFarAsTheSafeAreaHoldsIt()
    {
        // The factory is found only to set its private `scaleCap` field by reflection below.
        TestBoot.Boot("Gameplay");
        var factory = Object.FindObjectOfType<LevelViewFactory>();
        var level = Level(3, 3, Tile(TileType.Source, 0, 0, "E"), Tile(TileType.Destination, 2, 2));
        // Before the cap is raised, the 3×3 board is built at scale 1.
        Assert.Equal(1f, LevelViewFactory.CreateLevelView(level).transform.localScale.x);
        // Three cells fill the 1080 pixel wide safe area at scale 3 (the camera is 9 units wide).
        typeof(LevelViewFactory).GetField("scaleCap", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(factory, 5f);
        // The cap is 5, but the safe area limits the scale to 3: 3 cells × 3 = 9 units, the
        // camera's width. The check allows three decimals.
        Assert.Equal(3f, LevelViewFactory.CreateLevelView(level).transform.localScale.x, 3);
    }

    [Fact]
    public void TurningEveryTileToItsSolvedRotationWinsAGeneratedLevel()
    {
        Wrapper();
        // Each of the parameter sets 0, 1 and 2 must give five playable levels.
        foreach (int parametersID in new[] { 0, 1, 2 })
        {
            int played = 0;
            // Seeds go up from 0 until five levels have been played; seeds that give null levels
            // are skipped.
            for (int seed = 0; played < 5; seed++)
            {
                var level = LevelGeneratorWrapper.GeneratePrebakedLevel(seed, parametersID);
                var gameplay = level == null ? null : new GameplayModel(level);
                gameplay?.Initialize();
                // Levels that come out already solved leave nothing to play.
                if (gameplay == null || gameplay.CheckVictoryConditions())
                    continue;
                played++;
                // The points at the start are kept to check below that `PointsChanged` fired
                // exactly when the total moved.
                int pointChanges = 0, startPoints = gameplay.Points.first;
                gameplay.PointsChanged = () => pointChanges++;
                // Index i is read as tile (i / size.y, i % size.y); on a 3×2 board, i = 5 gives
                // (2, 1). Empty cells give null and are dropped.
                var tiles = Enumerable.Range(0, level.size.x * level.size.y).Select(i => level.GetTile(i / level.size.y, i % level.size.y)).Where(t => t != null).ToList();
                // The generator solves a level at rotation 0 and then turns the tiles away from it.
                foreach (var tile in tiles)
                    while (tile.rotation != 0 && !gameplay.gameplayWon)
                        gameplay.HandlePlayerInput(tile.id);

                // The level's description is the failure message, so a failing seed can be
                // rebuilt.
                Assert.True(gameplay.gameplayWon, Describe(level));
                // The final score equals the number of stars that are energized at the win.
                Assert.Equal(level.starTiles.Count(s => s.IsEnergized()), gameplay.Points.first);
                Assert.Equal(startPoints != gameplay.Points.first, pointChanges > 0);
            }
        }
    }

    [Fact]
    public void TurningATileRelightsTheBeamAndCountsTheStar()
    {
        // Source -> star -> corner (turned one step off) -> destination above it.
        var level = Level(3, 2, Tile(TileType.Source, 0, 0, "E"), Tile(TileType.Star, 1, 0),
            Tile(TileType.Corner, 2, 0, "WN", 1), Tile(TileType.Destination, 2, 1));
        // Ids follow argument order, so the corner is tile 2 and starts at rotation 1.
        var gameplay = new GameplayModel(level);
        gameplay.Initialize();
        int moves = 0, pointChanges = 0;
        // Each press must report one move that turns only tile 2.
        gameplay.MoveCompleted = data => { moves++; Assert.Equal(new[] { 2 }, data.rotatedTilesID); };
        gameplay.PointsChanged = () => pointChanges++;
        // The star lies between the source and the corner, so it is lit at the start and stays
        // lit; `pointChanges` stays 0.
        Assert.Equal(1, gameplay.Points.first);
        for (int i = 0; i < 2; i++)
            gameplay.HandlePlayerInput(2);
        Assert.False(gameplay.gameplayWon);
        // The third press brings the corner to rotation 0, which points the beam north to the
        // destination.
        gameplay.HandlePlayerInput(2);
        Assert.True(gameplay.gameplayWon);
        Assert.Equal(0, level.GetTile(2).rotation);
        Assert.Equal(3, moves);
        Assert.Equal(0, pointChanges);
        // A press after the win does not complete another move.
        gameplay.HandlePlayerInput(2);
        Assert.Equal(3, moves);
    }

    [Fact]
    public void AStarCountsOnlyWhenLit()
    {
        // The corner first points away from the star, so the star lights only once it is turned.
        var level = Level(3, 2, Tile(TileType.Source, 0, 1, "S"), Tile(TileType.Corner, 0, 0, "NE", 3),
            Tile(TileType.Star, 1, 0), Tile(TileType.Destination, 2, 0));
        var gameplay = new GameplayModel(level);
        gameplay.Initialize();
        int pointChanges = 0;
        gameplay.PointsChanged = () => pointChanges++;
        // `Points.first` counts lit stars and `Points.second` counts all stars.
        Assert.Equal(0, gameplay.Points.first);
        Assert.Equal(1, gameplay.Points.second);
        // One press on the corner, tile 1, turns it toward the star, which lights both the star
        // and the destination.
        gameplay.HandlePlayerInput(1);
        Assert.Equal(1, gameplay.Points.first);
        Assert.Equal(1, pointChanges);
        Assert.True(gameplay.gameplayWon);
    }

    [Fact]
    public void ALinkedTileTurnsItsPartners()
    {
        var level = Level(3, 1, Tile(TileType.Corner, 0, 0, "NE", 0, true), Tile(TileType.Tunnel, 1, 0, "EW", 0, true),
            Tile(TileType.Corner, 2, 0, "NE"));
        var gameplay = new GameplayModel(level);
        gameplay.Initialize();
        // Only the tiles passed `true` are linked: pressing tile 1 also turns tile 0, while tile 2
        // keeps rotation 0.
        gameplay.HandlePlayerInput(1);
        Assert.Equal(new[] { 1, 1, 0 }, new[] { 0, 1, 2 }.Select(id => level.GetTile(id).rotation));
    }

    [Fact]
    public void ATeleportPassesTheBeamToItsPartner()
    {
        var level = Level(4, 2, Tile(TileType.Source, 0, 0, "E"), Tile(TileType.Teleport, 1, 0),
            Tile(TileType.Teleport, 2, 1), Tile(TileType.Destination, 3, 1));
        var gameplay = new GameplayModel(level);
        gameplay.Initialize();
        // The level is won with no input, so the beam crosses from the teleport at (1, 0) to its
        // partner at (2, 1) and reaches the destination at (3, 1).
        Assert.True(gameplay.CheckVictoryConditions());
    }

    [Fact]
    public void NotBannedSeedValidatorRejectsABannedSeed()
    {
        // The private static list is replaced with { 42 } and put back in `finally`, so later
        // tests see the real list.
        var banned = typeof(NotBannedSeedValidator).GetField("BANNED_SEEDS", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        var listed = banned.GetValue(null);
        banned.SetValue(null, new[] { 42 });
        try
        {
            // The level is null, so only the seed decides the result.
            Assert.False(new NotBannedSeedValidator().Validate(null, 42));
            Assert.True(new NotBannedSeedValidator().Validate(null, 43));
        }
        finally { banned.SetValue(null, listed); }
    }

    [Fact]
    public void DoubleCornerValidatorRejectsTooFewDoubleCorners()
    {
        var level = Level(2, 2, Tile(TileType.DoubleCorner, 0, 0, "NE|SW"), Tile(TileType.Corner, 1, 1, "NE"));
        // The board has one double corner: a minimum of 1 passes and a minimum of 2 fails.
        Assert.True(new DoubleCornerValidator(1).Validate(level));
        Assert.False(new DoubleCornerValidator(2).Validate(level));
    }

    [Fact]
    public void LevelDimensionsValidatorRejectsContentWiderThanTall()
    {
        // Blocks at x 0 and 2 on one row span three columns and one row, so the content is wider
        // than tall; the same blocks set in one column pass.
        Assert.False(new LevelDimensionsValidator().Validate(Level(4, 4, Tile(TileType.Block, 0, 1), Tile(TileType.Block, 2, 1))));
        Assert.True(new LevelDimensionsValidator().Validate(Level(4, 4, Tile(TileType.Block, 1, 0), Tile(TileType.Block, 1, 2))));
    }

    [Fact]
    public void StarNumberValidatorRejectsAnotherStarCount()
    {
        var level = Level(2, 2, Tile(TileType.Star, 0, 0), Tile(TileType.Star, 1, 1));
        // Only an exact match of the two stars passes; one fewer or one more star than the target
        // fails.
        Assert.True(new StarNumberValidator(2).Validate(level));
        Assert.False(new StarNumberValidator(1).Validate(level));
        Assert.False(new StarNumberValidator(3).Validate(level));
    }

    [Fact]
    public void LevelWinnableValidatorRejectsAnUnlitDestination()
    {
        Assert.True(new LevelWinnableValidator().Validate(Level(3, 1, Tile(TileType.Source, 0, 0, "E"), Tile(TileType.Destination, 2, 0))));
        // A source facing N from (0, 0) does not reach the destination at (2, 0), so the level
        // cannot be won.
        Assert.False(new LevelWinnableValidator().Validate(Level(3, 2, Tile(TileType.Source, 0, 0, "N"), Tile(TileType.Destination, 2, 0))));
    }

    [Fact]
    public void MinimumSourcesValidatorRejectsTooFewSources()
    {
        var level = Level(3, 1, Tile(TileType.Source, 0, 0, "E"), Tile(TileType.Destination, 2, 0));
        // One source meets a minimum of 1 but not a minimum of 2.
        Assert.True(new MinimumSourcesValidator(1).Validate(level));
        Assert.False(new MinimumSourcesValidator(2).Validate(level));
    }
}
