/*
 * Builds a random puzzle level from a seed, or returns null when the result is rejected.
 * Initialize stores the parameters and builds the validator list, and Generate must run after it.
 * Generate reseeds Unity's global random generator, picks a size and a source count, and grows
 * paths out from source tiles. Each step of a path places a tile type drawn from a weighted
 * randomizer, limited to the types that have a legal spot. A passing matrix marks every cell a
 * path has crossed, and all steps share it so that later paths, teleport partners and stars
 * respect earlier ones.
 */
using UnityEngine;
using System.Collections.Generic;
using PrineRex.Utils.Math;
using PrineRex.Utils.Structures;
using System.Linq;
using PrineRex.Utils.Extensions;


public class LevelGenerator
{
    /// <summary>
    /// The validator list exists from construction, so Initialize can clear and refill it on every
    /// call.
    /// </summary>
    public LevelGenerator()
    {
        levelValidators = new List<LevelValidator>();
    }

    /// <summary>
    /// Generate reads the parameters and validators set here, so this must run first; calling it
    /// again rebuilds the validators from the new parameters.
    /// </summary>
    public void Initialize(LevelGeneratorParameters levelGeneratorParameters)
    {
        parameters = levelGeneratorParameters;

        InitializeValidators();
    }

    /// <summary>
    /// The order of steps matters. InitializeStructures resets all per-level state before paths
    /// grow, and AddStars needs the passing matrix that paths leave behind. Links must be set
    /// before InitializeTiles, and rotation happens only after validation, so the validators see
    /// tiles as they were generated.
    /// </summary>
    public LevelModel Generate(int seed)
    {
        InitializeRandomGenerator(seed);
        RandomBasicParameters();
        InitializeStructures();
        GeneratePaths();
        AddStars();
        AddLinks();
        InitializeTiles();

        // finalValidator is checked first, so a level flagged by FinishPath returns null without
        // running any validator.
        if (!finalValidator || !Validate(seed))
        {
            return null;
        }

        RotateTiles();

        return levelModel;
    }

    /// <summary>
    /// Reseeds from the current local time in whole seconds, cast to int, so calls made in
    /// different seconds give different sequences.
    /// </summary>
    public static void ResetRandomGenerator()
    {
        var start = new System.DateTime(1970, 1, 1);
        var end = System.DateTime.Now;
        UnityEngine.Random.InitState((int)(end - start).TotalSeconds);
    }

    /// <summary>
    /// Every draw in this class goes through UnityEngine.Random's global state, so the same seed
    /// and parameters give the same level only if nothing else draws between the calls.
    /// </summary>
    private void InitializeRandomGenerator(int seed)
    {
        UnityEngine.Random.InitState(seed);
    }

    private void RandomBasicParameters()
    {
        // Integer Range excludes its upper bound, hence the +1. Y starts at the chosen X, so the
        // level is never wider than it is tall. For example, with min 4, max 5 and maxY 7, X may
        // be 5 and Y is then 5 to 7.
        int levelSizeX = UnityEngine.Random.Range(parameters.minXSize, parameters.maxXSize + 1);
        int levelSizeY = UnityEngine.Random.Range(levelSizeX, parameters.maxYSize + 1);
        levelSize = new Point2D(levelSizeX, levelSizeY);

        sourceCount = UnityEngine.Random.Range(parameters.minSourceCount, parameters.maxSourceCount + 1);
    }

    /// <summary>
    /// Runs on every Generate call, so no tile, mark, id or candidate carries over from the
    /// previous level.
    /// </summary>
    private void InitializeStructures()
    {
        // Level
        levelModel = LevelFactory.CreateLevelModel(levelSize);

        // Passing matrix
        passingMatrix = new bool[levelSize.x][];
        for (int x = 0; x < levelSize.x; ++x)
        {
            passingMatrix[x] = new bool[levelSize.y];
        }

        // Tile ID managing
        tileID = 0;

        // Starts as true, and only FinishPath sets it to false.
        finalValidator = true;

        // Tile randomizer
        tileTypeRandomizer = new ModularRandomizer<TileType>();

        // The second argument takes the max-count parameters. Destination (2) and Teleport (1) get
        // fixed values here, and Teleport gets a drop of 0.
        tileTypeRandomizer.Add(TileType.Destination, 2, parameters.destinationPriority, parameters.destinationProbabilityDrop, true, false);
        tileTypeRandomizer.Add(TileType.Corner, parameters.maxCornerCount, parameters.cornerPriority, parameters.cornerProbabilityDrop);
        tileTypeRandomizer.Add(TileType.DoubleCorner, parameters.maxDoubleCorner, parameters.doubleCornerPriority, parameters.doubleCornerProbabilityDrop);
        tileTypeRandomizer.Add(TileType.Divider3, parameters.maxDivider3, parameters.divider3Priority, parameters.divider3ProbabilityDrop);
        tileTypeRandomizer.Add(TileType.Divider4, parameters.maxDivider4, parameters.divider4Priority, parameters.divider4ProbabilityDrop);
        tileTypeRandomizer.Add(TileType.Tunnel, parameters.maxTunnel, parameters.tunnelPriority, parameters.tunnelProbabilityDrop);
        tileTypeRandomizer.Add(TileType.Block, parameters.maxBlock, parameters.blockPriority, parameters.blockProbabilityDrop);
        tileTypeRandomizer.Add(TileType.Teleport, 1, parameters.teleportPriority, 0, false, false);

        // Must follow all the Add calls.
        tileTypeRandomizer.Initialize();

        // Potential structures
        potentialTargetsDictionary = new Dictionary<TileType, List<Tuple<Point2D, Point2D>>>();
        // There is one list for each type the randomizer can return, so
        // potentialTargetsDictionary[type] in RecursivlyGeneratePath always finds a key.
        potentialTargetsDictionary.Add(TileType.Destination, new List<Tuple<Point2D, Point2D>>());
        potentialTargetsDictionary.Add(TileType.Corner, new List<Tuple<Point2D, Point2D>>());
        potentialTargetsDictionary.Add(TileType.DoubleCorner, new List<Tuple<Point2D, Point2D>>());
        potentialTargetsDictionary.Add(TileType.Divider3, new List<Tuple<Point2D, Point2D>>());
        potentialTargetsDictionary.Add(TileType.Divider4, new List<Tuple<Point2D, Point2D>>());
        potentialTargetsDictionary.Add(TileType.Tunnel, new List<Tuple<Point2D, Point2D>>());
        potentialTargetsDictionary.Add(TileType.Block, new List<Tuple<Point2D, Point2D>>());
        potentialTargetsDictionary.Add(TileType.Teleport, new List<Tuple<Point2D, Point2D>>());
    }

    /// <summary>
    /// Makes sourceCount attempts, and each one can be skipped, so the level may end with fewer
    /// sources.
    /// </summary>
    private void GeneratePaths()
    {
        for (int i = 0; i < sourceCount; ++i)
        {
            Point2D startingCandidate = FindIsolatedPosition();

            // minusOne means the level has no empty cell left.
            if (startingCandidate == Point2D.minusOne)
            {
                continue;
            }

            List<Point2D> adjacentPositions = levelModel.GetAdjacentPositions(startingCandidate);
            bool hasEmptyNeighbour = false;

            foreach (var pos in adjacentPositions)
            {
                if (levelModel.GetTile(pos) == null)
                {
                    hasEmptyNeighbour = true;
                    break;
                }
            }

            // A source with no empty neighbour could not start a path.
            if (!hasEmptyNeighbour)
            {
                continue;
            }

            // The id is used up even if the source is dropped at the next check, so ids need not
            // be contiguous.
            TileModel model = TileFactory.CreateTileModel(TileType.Source, tileID++, startingCandidate, 0, null, false, levelModel);

            // A source with no open direction is never added to the level.
            if (!ConfigureSourceDirections(model))
            {
                continue;
            }

            // The source cell is marked before paths grow, so no path can run back through it.
            MarkPassingMatrix(startingCandidate);

            levelModel.AddTile(model);

            // Each chosen direction starts its own finishable path with pathCount 1.
            foreach (var con in model.connectionLayers[0].connections)
            {
                RecursivlyGeneratePath(model, con, 1, true);
            }
        }
    }

    /// <summary>
    /// The direction count is 1 plus the successes of up to additionalSourceDirectionMaxCount
    /// trials, whose probability falls by the drop after each trial. For example, with 0.6, a drop
    /// of 0.25 and a max of 3, the trials run at 0.6, 0.35 and 0.1. A direction qualifies only if
    /// its unmarked run has more than one cell. The method returns false when no direction
    /// qualifies.
    /// </summary>
    private bool ConfigureSourceDirections(TileModel source)
    {
        int sourceDirectionCount = 1;

        if (parameters.additionalSourceDirectionMaxCount > 0)
        {
            float sourceDirectionProbabilityIterator = Mathf.Clamp(parameters.additionalSourceDirectionProbability, 0.0f, 1.0f);

            for (int i = 0; i < parameters.additionalSourceDirectionMaxCount; ++i)
            {
                if (UnityEngine.Random.Range(0.0f, 1.0f) <= sourceDirectionProbabilityIterator)
                {
                    ++sourceDirectionCount;
                }

                sourceDirectionProbabilityIterator = Mathf.Clamp
                    (sourceDirectionProbabilityIterator - parameters.additionalSourceDirectionProbabilityDrop, 0.0f, 1.0f);
            }
        }

        List<Point2D> directions = new List<Point2D>();

        for (int dirIndex = 0; dirIndex < typeof(DirectionTetra).NumItems(); ++dirIndex)
        {
            if (GetUnmarkedPath(levelModel.GetPathByPositionAndConnection(source.position, Point2D.FromDirection((DirectionTetra)dirIndex))).Count > 1)
            {
                directions.Add(Point2D.FromDirection((DirectionTetra)dirIndex));
            }
        }

        if (directions.Count == 0)
        {
            return false;
        }

        // Draws directions without replacement and stops early if they run out.
        for (int i = 0; i < sourceDirectionCount && directions.Count > 0; ++i)
        {
            int direction = UnityEngine.Random.Range(0, directions.Count);
            source.AddConnection(0, directions[direction]);
            directions.RemoveAt(direction);
        }

        return true;
    }

    /// <summary>
    /// Extends a path from invoker along direction, recursing until pathCount reaches maxPathLength
    /// or nothing can be placed. Finishable is false only for the extra arms of dividers. When such
    /// an arm cannot continue, the invoker is left unchanged rather than being turned into a
    /// destination, and Block becomes a possible target.
    /// </summary>
    private void RecursivlyGeneratePath(TileModel invoker, Point2D direction, int pathCount, bool finishable)
    {
        // Stop if we reach maxPathLength
        if (pathCount >= parameters.maxPathLength)
        {
            if (finishable)
            {
                FinishPath(invoker);
            }

            return;
        }

        // A result with one cell that already holds a tile means the line is blocked right away.
        var path = GetUnmarkedPath(levelModel.GetPathByPositionAndConnection(invoker.position, direction));

        // Stop if the path has no target
        if (path.Count == 0 || (path.Count == 1 && levelModel.GetTile(path.Last()) != null))
        {
            if (finishable)
            {
                FinishPath(invoker);
            }

            return;
        }

        // Search potential targets
        if (!FindPotentialTargets(path, direction, finishable))
        {
            // Stop if there are no potential targets
            if (finishable)
            {
                FinishPath(invoker);
            }

            return;
        }

        // Generate a random type
        TileType type = GetRandomTileType();

        // Choose a random potential target from all those with the given type
        int index = UnityEngine.Random.Range(0, potentialTargetsDictionary[type].Count);
        // first is the target cell and second is the direction the path leaves that cell in.
        Point2D position = potentialTargetsDictionary[type][index].first;
        Point2D newDirection = potentialTargetsDictionary[type][index].second;

        // The entry side, so the new tile connects back toward invoker.
        Point2D inverseDir = direction.Opposite();

        TileModel tileModel = levelModel.GetTile(position);

        // Only DoubleCorner candidates can be cells that already hold a tile (a Corner). This
        // branch therefore runs only when type is DoubleCorner.
        if (tileModel == null)
        {
            tileModel = TileFactory.CreateTileModel(type, tileID++, position, 0, null, false, levelModel);
            levelModel.AddTile(tileModel);
        }
        else
        {
            // If the path has been generated already and intersect another path it's considered to be a Double Corner
            tileModel.tileType = TileType.DoubleCorner;
        }

        // Cells jumped over between invoker and the target are marked too, which later makes them
        // the only places where stars can go.
        MarkPassingPath(invoker.position, position, direction);

        switch (type)
        {
            // If it's a Destination or a Block
            case TileType.Destination:
            case TileType.Block:
                {
                    // Destination and Block end the path without connections.
                    return;
                }

            // If it's a Corner or a Tunnel
            case TileType.Corner:
            case TileType.Tunnel:
                {
                    tileModel.AddConnection(0, newDirection);
                    tileModel.AddConnection(0, inverseDir);
                    RecursivlyGeneratePath(tileModel, newDirection, pathCount + 1, true);
                    break;
                }

            // If it's a Double Corner
            case TileType.DoubleCorner:
                {
                    // Layer 1 keeps the crossing path separate from the Corner's own layer 0.
                    tileModel.AddConnection(1, newDirection);
                    tileModel.AddConnection(1, inverseDir);
                    RecursivlyGeneratePath(tileModel, newDirection, pathCount + 1, true);
                    break;
                }

            // If it's a Divider 3
            case TileType.Divider3:
                {
                    tileModel.AddConnection(0, newDirection);
                    tileModel.AddConnection(0, inverseDir);

                    // Looks for a second candidate at the same cell with a new direction, to use
                    // as the third arm.
                    foreach (var target in potentialTargetsDictionary[type])
                    {
                        if (target.first == position && !tileModel.HasConnection(target.second))
                        {
                            tileModel.AddConnection(0, target.second);
                            break;
                        }
                    }

                    if (tileModel.connectionLayers[0].connections.Count > 3)
                    {
                        throw new System.Exception("That should have never happened");
                    }

                    // With no such candidate, a random unused direction is added straight to the
                    // list.
                    if (tileModel.connectionLayers[0].connections.Count < 3)
                    {
                        var availableDirections = new List<Point2D> { Point2D.N, Point2D.E, Point2D.S, Point2D.W };

                        foreach (var connection in tileModel.connectionLayers[0].connections)
                        {
                            availableDirections.Remove(connection);
                        }

                        tileModel.connectionLayers[0].connections.Add(availableDirections[UnityEngine.Random.Range(0, availableDirections.Count)]);
                    }

                    // The main branch stays finishable, and each remaining arm grows as a
                    // non-finishable branch.
                    RecursivlyGeneratePath(tileModel, newDirection, pathCount + 1, true);

                    foreach (var dir in tileModel.connectionLayers[0].connections)
                    {
                        if (dir != newDirection && dir != inverseDir)
                        {
                            RecursivlyGeneratePath(tileModel, dir, pathCount + 1, false);
                        }
                    }

                    break;
                }

            // If it's a Divider 4
            case TileType.Divider4:
                {
                    tileModel.AddConnection(0, newDirection);
                    tileModel.AddConnection(0, inverseDir);

                    // Divider4 gets all four directions, whatever the candidates were.
                    for (int dirIndex = 0; dirIndex < typeof(DirectionTetra).NumItems(); ++dirIndex)
                    {
                        Point2D dir = Point2D.FromDirection((DirectionTetra)dirIndex);

                        if (!tileModel.connectionLayers[0].connections.Contains(dir))
                        {
                            tileModel.connectionLayers[0].connections.Add(dir);
                        }
                    }

                    RecursivlyGeneratePath(tileModel, newDirection, pathCount + 1, true);

                    foreach (var dir in tileModel.connectionLayers[0].connections)
                    {
                        if (dir != newDirection && dir != inverseDir)
                        {
                            RecursivlyGeneratePath(tileModel, dir, pathCount + 1, false);
                        }
                    }

                    break;
                }

            // If it's a Teleport
            case TileType.Teleport:
                {
                    // The partner must be an empty, unmarked cell, other than this one, that has
                    // its own open run in newDirection.
                    var teleportAvailable = FindPossibleTeleportPositions(tileModel.position, newDirection);

                    if (teleportAvailable.Count == 0)
                    {
                        // With no partner cell the teleport tile becomes a destination, which
                        // flags the level for rejection.
                        FinishPath(tileModel);
                        return;
                    }

                    var destination = teleportAvailable[UnityEngine.Random.Range(0, teleportAvailable.Count)];

                    // Create its associate destination
                    var associate = TileFactory.CreateTileModel(type, tileID++, destination, 0, null, false, levelModel);
                    MarkPassingMatrix(destination);
                    levelModel.AddTile(associate);

                    // The path continues from the partner in the same direction.
                    RecursivlyGeneratePath(associate, newDirection, pathCount + 1, true);
                    break;
                }
        }
    }

    /// <summary>
    /// Marks each cell from the one after source up to destination. dir grows by one unit along its
    /// axis each step, for example (1,0), (2,0), and so on, until source plus the offset reaches
    /// destination.
    /// </summary>
    private void MarkPassingPath(Point2D source, Point2D destination, Point2D direction)
    {
        Point2D dir = direction;
        Point2D curPos = levelModel.GetPositionByPositionAndConnection(source, dir);
        MarkPassingMatrix(curPos);
        while (curPos != destination)
        {
            dir = new Point2D(dir.x + MathInt.Sign(dir.x), dir.y + MathInt.Sign(dir.y));
            curPos = levelModel.GetPositionByPositionAndConnection(source, dir);
            MarkPassingMatrix(curPos);
        }
    }

    /// <summary>
    /// Cuts the path at the first marked cell and keeps that cell only if it holds a tile, so a
    /// path may end on an existing tile. For [a,b,c] with b marked and holding a tile the result is
    /// [a,b]; with b marked and empty it is [a].
    /// </summary>
    private List<Point2D> GetUnmarkedPath(List<Point2D> path)
    {
        List<Point2D> validPath = new List<Point2D>();
        foreach (var pos in path)
        {
            if (passingMatrix[pos.x][pos.y])
            {
                if (levelModel.GetTile(pos) != null)
                {
                    validPath.Add(pos);
                }

                return validPath;
            }
            else
            {
                validPath.Add(pos);
            }
        }
        return validPath;
    }

    /// <summary>
    /// Types with no candidate are muted for this single draw so the result always has a spot. They
    /// are unmuted afterwards, so the next step starts from every type again.
    /// </summary>
    private TileType GetRandomTileType()
    {
        MuteImpossibleTileTypes();
        TileType type = tileTypeRandomizer.GetRandom();
        UnmuteTileTypes();

        return type;
    }

    /// <summary>
    /// Clears the candidates of the previous step, then checks every cell of the path in each
    /// direction except back toward the invoker. A direction counts only if its unmarked run has
    /// more than one cell. An empty cell can take Destination, Divider3 or Divider4; Block only off
    /// a non-finishable arm; Corner when turning; Tunnel when going straight; and Teleport when
    /// going straight with a partner available. An occupied cell counts only if it is a Corner that
    /// would turn into a new, unconnected direction, which makes it a DoubleCorner.
    /// </summary>
    private bool FindPotentialTargets(List<Point2D> path, Point2D direction, bool finishable)
    {
        foreach (var tuple in potentialTargetsDictionary)
        {
            tuple.Value.Clear();
        }

        foreach (var pos in path)
        {
            TileModel tileModel = levelModel.GetTile(pos);

            for (int dirIndex = 0; dirIndex < typeof(DirectionTetra).NumItems(); ++dirIndex)
            {
                Point2D dirCandidate = Point2D.FromDirection((DirectionTetra)dirIndex);

                if (dirCandidate != direction.Opposite() && GetUnmarkedPath(levelModel.GetPathByPositionAndConnection(pos, dirCandidate)).Count > 1)
                {
                    if (tileModel == null)
                    {
                        AddPotentialTarget(TileType.Destination, pos, dirCandidate);
                        AddPotentialTarget(TileType.Divider3, pos, dirCandidate);
                        AddPotentialTarget(TileType.Divider4, pos, dirCandidate);

                        if (!finishable)
                        {
                            AddPotentialTarget(TileType.Block, pos, dirCandidate);
                        }

                        if (dirCandidate != direction)
                        {
                            AddPotentialTarget(TileType.Corner, pos, dirCandidate);
                        }
                        else
                        {
                            AddPotentialTarget(TileType.Tunnel, pos, dirCandidate);
                        }

                        if (dirCandidate == direction && FindPossibleTeleportPositions(pos, dirCandidate).Count != 0)
                        {
                            AddPotentialTarget(TileType.Teleport, pos, dirCandidate);
                        }
                    }
                    else
                    {
                        if (tileModel.tileType == TileType.Corner && !tileModel.HasConnection(dirCandidate) && dirCandidate != direction)
                        {
                            AddPotentialTarget(TileType.DoubleCorner, pos, dirCandidate);
                        }
                    }
                }
            }
        }

        // Returns true only if some type that has candidates can still be drawn.
        foreach (var tuple in potentialTargetsDictionary)
        {
            if (tuple.Value.Count > 0 && tileTypeRandomizer.CanBeRandomized(tuple.Key))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Keeps each (position, direction) pair at most once per type.
    /// </summary>
    private void AddPotentialTarget(TileType type, Point2D position, Point2D direction)
    {
        if (!potentialTargetsDictionary[type].Contains(new Tuple<Point2D, Point2D>(position, direction)))
        {
            potentialTargetsDictionary[type].Add(new Tuple<Point2D, Point2D>(position, direction));
        }
    }

    private void MuteImpossibleTileTypes()
    {
        foreach (var tuple in potentialTargetsDictionary)
        {
            if (tuple.Value.Count == 0)
            {
                tileTypeRandomizer.Mute(tuple.Key);
            }
        }
    }

    private void UnmuteTileTypes()
    {
        foreach (var tuple in potentialTargetsDictionary)
        {
            tileTypeRandomizer.Unmute(tuple.Key);
        }
    }

    /// <summary>
    /// The gate draws from 0.001 to 1, so a linkedProbability of 0 or less never links and 1 or
    /// more always does.
    /// </summary>
    private void AddLinks()
    {
        if (UnityEngine.Random.Range(0.001f, 1.0f) > parameters.linkedProbability)
        {
            return;
        }

        // Starts at 2 and adds decaying trials in the same way as the source directions.
        int linkCount = 2;

        if (parameters.additionalLinkedMaxCount > 0)
        {
            float probabilityIt = Mathf.Clamp(parameters.additionalLinkedProbability, 0.0f, 1.0f);

            for (int i = 0; i < parameters.additionalLinkedMaxCount; ++i)
            {
                if (UnityEngine.Random.Range(0.0f, 1.0f) <= probabilityIt)
                {
                    ++linkCount;
                }

                probabilityIt = Mathf.Clamp(probabilityIt - parameters.additionalLinkedProbabilityDrop, 0.0f, 1.0f);
            }
        }

        List<TileModel> tileModels = new List<TileModel>();

        for (int x = 0; x < levelModel.size.x; ++x)
        {
            for (int y = 0; y < levelModel.size.y; ++y)
            {
                TileModel tileModel = levelModel.GetTile(x, y);

                // Only rotatable path pieces can be linked, which is the same filter RotateTiles
                // uses.
                if (tileModel != null && tileModel.tileType != TileType.Source && tileModel.tileType != TileType.Destination
                    && tileModel.tileType != TileType.Block && tileModel.tileType != TileType.Teleport && tileModel.tileType != TileType.Star)
                {
                    tileModels.Add(tileModel);
                }
            }
        }

        // Linking needs at least two tiles, and the count is capped by the tiles available.
        if (tileModels.Count < 2)
        {
            return;
        }

        for (int i = 0; i < linkCount && tileModels.Count > 0; ++i)
        {
            int tileIndex = UnityEngine.Random.Range(0, tileModels.Count);
            tileModels[tileIndex].linked = true;
            levelModel.linkedTiles.Add(tileModels[tileIndex]);
            tileModels.RemoveAt(tileIndex);
        }
    }

    /// <summary>
    /// Clears energized on every layer except the source layers, then initializes each tile.
    /// </summary>
    private void InitializeTiles()
    {
        for (int x = 0; x < levelModel.size.x; ++x)
        {
            for (int y = 0; y < levelModel.size.y; ++y)
            {
                TileModel tileModel = levelModel.GetTile(x, y);

                if (tileModel != null)
                {
                    if (tileModel.tileType != TileType.Source)
                    {
                        foreach (var connectionLayer in tileModel.connectionLayers)
                        {
                            connectionLayer.energized = false;
                        }
                    }

                    tileModel.Initialize();
                }
            }
        }
    }

    /// <summary>
    /// Replaces the tile with a Destination that keeps its id and position. If the replaced tile
    /// was a Source, Teleport, divider or DoubleCorner, the level is flagged so that Generate
    /// returns null.
    /// </summary>
    private void FinishPath(TileModel finisher)
    {
        if (finisher.tileType == TileType.Teleport || finisher.tileType == TileType.Divider3 || finisher.tileType == TileType.Divider4
            || finisher.tileType == TileType.DoubleCorner || finisher.tileType == TileType.Source)
        {
            finalValidator = false;
        }

        levelModel.PopTile(finisher.id);
        TileModel destination = TileFactory.CreateTileModel(TileType.Destination, finisher.id, finisher.position, 0, null, false, levelModel);
        levelModel.AddTile(destination);
    }

    /// <summary>
    /// Stars go only on cells a path crossed without placing a tile there. If there are fewer such
    /// cells than starCount, fewer stars are placed.
    /// </summary>
    private void AddStars()
    {
        List<Point2D> starPositions = new List<Point2D>();

        for (int x = 0; x < levelModel.size.x; ++x)
        {
            for (int y = 0; y < levelModel.size.y; ++y)
            {
                if (levelModel.GetTile(x, y) == null && passingMatrix[x][y])
                {
                    starPositions.Add(new Point2D(x, y));
                }
            }
        }

        for (int i = 0; i < parameters.starCount && starPositions.Count > 0; ++i)
        {
            int starIndex = UnityEngine.Random.Range(0, starPositions.Count);
            TileModel starModel = TileFactory.CreateTileModel(TileType.Star, tileID++, starPositions[starIndex], 0, null, false, levelModel);
            levelModel.AddTile(starModel);
            starPositions.RemoveAt(starIndex);
        }
    }

    /// <summary>
    /// Validators run in this order, and Validate stops at the first failure. The minimum-sources
    /// check is added only when its flag is set.
    /// </summary>
    private void InitializeValidators()
    {
        levelValidators.Clear();

        levelValidators.Add(new NotBannedSeedValidator());
        levelValidators.Add(new DoubleCornerValidator(parameters.minDoubleCorner));
        levelValidators.Add(new LevelDimensionsValidator());
        levelValidators.Add(new StarNumberValidator(parameters.starCount));
        levelValidators.Add(new LevelWinnableValidator());

        if (parameters.minSourcesValidator)
        {
            levelValidators.Add(new MinimumSourcesValidator(parameters.minSourceCount));
        }
    }

    private bool Validate(int seed)
    {
        foreach (var validator in levelValidators)
        {
            if (!validator.Validate(levelModel, seed))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Keeps the empty, unmarked cells other than excludedPosition whose open run in direction has
    /// more than one cell and does not start at excludedPosition. The --i after RemoveAt keeps the
    /// index on the element that moved into the removed slot.
    /// </summary>
    private List<Point2D> FindPossibleTeleportPositions(Point2D excludedPosition, Point2D direction)
    {
        List<Point2D> validTeleportPositions = new List<Point2D>();

        List<Point2D> positions = levelModel.GetEmptyPositions();
        for (int i = 0; i < positions.Count; ++i)
        {
            if (positions[i] == excludedPosition || passingMatrix[positions[i].x][positions[i].y])
            {
                positions.RemoveAt(i);
                --i;
            }
        }

        if (positions.Count == 0)
        {
            return validTeleportPositions;
        }
        
        foreach (var pos in positions)
        {
            var path = GetUnmarkedPath(levelModel.GetPathByPositionAndConnection(pos, direction));
            
            if (path.Count > 1 && path[0] != excludedPosition)
            {
                validTeleportPositions.Add(pos);
            }
        }

        return validTeleportPositions;
    }

    /// <summary>
    /// Each eligible tile gets a random number of turns, from zero up to one less than the number
    /// of DirectionTetra values. All linked tiles share the count drawn when the scan reaches the
    /// first of them, so they keep the same orientation relative to each other.
    /// </summary>
    private void RotateTiles()
    {
        bool linkRot = false;

        for (int x = 0; x < levelModel.size.x; ++x)
        {
            for (int y = 0; y < levelModel.size.y; ++y)
            {
                TileModel tileModel = levelModel.GetTile(x, y);

                if (tileModel != null && tileModel.tileType != TileType.Source && tileModel.tileType != TileType.Destination
                    && tileModel.tileType != TileType.Block && tileModel.tileType != TileType.Teleport && tileModel.tileType != TileType.Star)
                {
                    // A count is drawn for every eligible tile, including linked tiles after the
                    // first, even though those draws go unused.
                    int rotCount = UnityEngine.Random.Range(0, typeof(DirectionTetra).NumItems());

                    if (tileModel.linked)
                    {
                        if (!linkRot)
                        {
                            linkRot = true;
                            foreach (var linkedTile in levelModel.linkedTiles)
                            {
                                for (int rotIndex = 0; rotIndex < rotCount; ++rotIndex)
                                {
                                    linkedTile.Rotate();
                                }
                            }
                        }
                    }
                    else
                    {
                        for (int rotIndex = 0; rotIndex < rotCount; ++rotIndex)
                        {
                            tileModel.Rotate();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Prefers empty cells that have a full set of neighbours (border cells have fewer) and whose
    /// neighbours are all empty. It falls back to any empty cell, and returns minusOne when there
    /// is none.
    /// </summary>
    private Point2D FindIsolatedPosition()
    {
        List<Point2D> emptyPositions = levelModel.GetEmptyPositions();
        
        if (emptyPositions.Count == 0)
        {
            return Point2D.minusOne;
        }

        List<Point2D> fullyIsolatedPositions = new List<Point2D>();
        List<Point2D> adjacentPositions;

        foreach (var position in emptyPositions)
        {
            adjacentPositions = levelModel.GetAdjacentPositions(position);

            bool fullyIsolated = false;

            if (adjacentPositions.Count == System.Enum.GetNames(typeof(DirectionTetra)).Length)
            {
                fullyIsolated = true;

                foreach (var adjacentPosition in adjacentPositions)
                {
                    if (levelModel.GetTile(adjacentPosition) != null)
                    {
                        fullyIsolated = false;
                        break;
                    }
                }
            }

            if (fullyIsolated)
            {
                fullyIsolatedPositions.Add(position);
            }
        }

        if (fullyIsolatedPositions.Count == 0)
        {
            return emptyPositions[UnityEngine.Random.Range(0, emptyPositions.Count)];
        }
        else
        {
            return fullyIsolatedPositions[UnityEngine.Random.Range(0, fullyIsolatedPositions.Count)];
        }
    }

    private void MarkPassingMatrix(Point2D position)
    {
        passingMatrix[position.x][position.y] = true;
    }

    private void MarkPassingMatrix(int x, int y)
    {
        passingMatrix[x][y] = true;
    }

    private void UnmarkPassingMatrix(Point2D position)
    {
        passingMatrix[position.x][position.y] = false;
    }

    private void UnmarkPassingMatrix(int x, int y)
    {
        passingMatrix[x][y] = false;
    }

    private LevelModel levelModel;                                          // Generate it
    private LevelGeneratorParameters parameters;                            // Get it from scriptable
    /// <summary>
    /// The number of source attempts, not the number of sources that end up placed.
    /// </summary>
    private int sourceCount;
    private Point2D levelSize;

    /// <summary>
    /// The next tile id. FinishPath reuses the id of the tile it replaces.
    /// </summary>
    private int tileID;

    private ModularRandomizer<TileType> tileTypeRandomizer;
    private Dictionary<TileType, List<Tuple<Point2D, Point2D>>>             // Pos/Dir candidates per tile
        potentialTargetsDictionary;

    private List<LevelValidator> levelValidators;
    /// <summary>
    /// False once FinishPath has replaced a tile that should not end a path.
    /// </summary>
    private bool finalValidator;

    /// <summary>
    /// Indexed [x][y]; true for every cell any path has crossed.
    /// </summary>
    private bool[][] passingMatrix;
}
