/*
 * Holds one level's puzzle state and recomputes power flow after each move. Initialize must run
 * before input, since it builds the event data that Energize fills. HandlePlayerInput rotates the
 * tapped tile, or the whole linked group, then clears the grid and re-energizes it from every
 * source tile. It then recounts energized star tiles, checks that all destinations are energized,
 * and passes the rotations and connection chains to MoveCompleted. Both Energize and GetHintData
 * flatten the chains so that each run of joint connections becomes one connection.
 */
using System.Collections.Generic;
using System.Linq;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Structures;
using UnityEngine.Events;


    public class GameplayModel
    {
        public LevelModel levelModel { get; private set; }
        public UnityAction<GameplayEventData> MoveCompleted;
        public UnityAction PointsChanged;
        public bool gameplayWon { get; private set; }
        public Tuple<int, int> Points { get; private set; }

        /// <summary>
        /// Replaced by a new instance on each input or hint request, so GetCurrentConnectionData
        /// returns whichever was built last.
        /// </summary>
        private GameplayEventData gameplayEventData;


        public GameplayModel(LevelModel levelModel)
        {
            this.levelModel = levelModel;
        }

        public void Initialize()
        {
            gameplayEventData = new GameplayEventData();
            Energize();
            CalculatePoints();
        }

        public void HandlePlayerInput(int id)
        {
            // After a win, input is ignored and no MoveCompleted is raised.
            if (gameplayWon) return;
            var tile = levelModel.GetTile(id);
            // A new instance keeps rotations from earlier moves out of this move's data.
            gameplayEventData = new GameplayEventData();

            // An unknown id rotates nothing, but the board is still re-energized and the event
            // still fires with an empty rotation list.
            if (tile != null)
            {
                // A linked tile rotates every tile in levelModel.linkedTiles, not just the tapped
                // one.
                if (tile.linked)
                {
                    foreach (var tileModel in levelModel.linkedTiles)
                    {
                        tileModel.Rotate();
                        gameplayEventData.rotatedTilesID.Add(tileModel.id);
                    }
                }
                else
                {
                    tile.Rotate();
                    gameplayEventData.rotatedTilesID.Add(tile.id);
                }
            }

            Energize();
            CalculatePoints();

            // Only ever set to true, never back to false.
            if (CheckVictoryConditions())
                gameplayWon = true;

            if (MoveCompleted != null) MoveCompleted(gameplayEventData);
        }

        public GameplayEventData GetCurrentConnectionData()
        {
            return gameplayEventData;
        }

        public GameplayEventData GetHintData()
        {
            // This replaces the move data, so GetCurrentConnectionData afterwards returns the hint
            // chains.
            gameplayEventData = new GameplayEventData();
            for (var i = 0; i < levelModel.size.x; ++i)
            {
                for (var j = 0; j < levelModel.size.y; ++j)
                {
                    var tile = levelModel.GetTile(i, j);
                    // Passes false here, where Energize passes true to the same calls.
                    if (tile != null) tile.DeenergizeAndClearRecursiveCheck(false);
                }
            }

            foreach (var sourceTile in levelModel.sourceTiles)
            {
                gameplayEventData.tileConnections[sourceTile.id] = new List<TileConnectionData>();
                sourceTile.RecursivlyEnergize(gameplayEventData.tileConnections[sourceTile.id], false);
            }

            // A second clearing pass runs after the traversal, not only before it.
            for (var i = 0; i < levelModel.size.x; ++i)
            {
                for (var j = 0; j < levelModel.size.y; ++j)
                {
                    var tile = levelModel.GetTile(i, j);
                    if (tile != null) tile.DeenergizeAndClearRecursiveCheck(false);
                }
            }

            ParseGameplayEventData();

            return gameplayEventData;
        }

        //Deenergizing and Energizing from the start again
        private void Energize()
        {
            for (var i = 0; i < levelModel.size.x; ++i)
            {
                for (var j = 0; j < levelModel.size.y; ++j)
                {
                    var tile = levelModel.GetTile(i, j);
                    if (tile != null) tile.DeenergizeAndClearRecursiveCheck(true);
                }
            }

            foreach (var sourceTile in levelModel.sourceTiles)
            {
                gameplayEventData.tileConnections[sourceTile.id] = new List<TileConnectionData>();
                sourceTile.RecursivlyEnergize(gameplayEventData.tileConnections[sourceTile.id], true);
            }

            ParseGameplayEventData();
        }

        private void ParseGameplayEventData()
        {
            foreach (var pair in gameplayEventData.tileConnections)
            {
                // The first entry of each source's list is the root of the walk; First throws if
                // RecursivlyEnergize left the list empty.
                var startTile = pair.Value.First();
                var dataList = pair.Value;
                RecurseParseGameplayEventdata(startTile, dataList);
            }
        }
        /// <summary>
        /// Walks the connection tree depth-first and shortens joint runs in place.
        /// </summary>
        private void RecurseParseGameplayEventdata(TileConnectionData data, List<TileConnectionData> tileConnectionDataList)
        {
            if (data == null) return;
            foreach (var connection in data.nextTileConnections)
            {
                if (connection.joint)
                {
                    var target = connection.target;
                    connection.passingTilesID.Add(target.currentTileID);
                    tileConnectionDataList.Remove(target);
                    // Only a joint that continues in the same direction extends the run.
                    var nextConnection = target.nextTileConnections.Find(x => x.direction == connection.direction && x.joint);
                    while(nextConnection != null)
                    {
                        target = nextConnection.target;
                        connection.passingTilesID.Add(target.currentTileID);
                        tileConnectionDataList.Remove(target);
                        nextConnection = target.nextTileConnections.Find(x => x.direction == connection.direction && x.joint);
                    }
                    // Example: A→B joint, B→C joint, C→D non-joint, all one direction.
                    // passingTilesID becomes [B, C], B and C leave the list, and the connection's
                    // target becomes D.
                    connection.target = target.nextTileConnections.Find(x => x.direction == connection.direction).target;
                }
                RecurseParseGameplayEventdata(connection.target, tileConnectionDataList);
            }

        }


        public bool CheckVictoryConditions()
        {
            foreach (var tileModel in levelModel.destinationTiles)
                if (!tileModel.IsEnergized())
                    return false;

            return true;
        }

        private void CalculatePoints()
        {
            var points = 0;
            var maxPoints = levelModel.starTiles.Count;
            // Created on the first call so the comparison below has a value; the second item is
            // the star tile count.
            if (Points == null) Points = new Tuple<int, int>(points, maxPoints);

            for (var i = 0; i < levelModel.size.x; i++)
            {
                for (var j = 0; j < levelModel.size.y; j++)
                {
                    var tile = levelModel.GetTile(i, j);
                    if (tile != null && tile.tileType == TileType.Star && tile.IsEnergized()) points++;
                }
            }

            // Example: 3 star tiles with 2 energized gives Points (2, 3) and raises PointsChanged.
            // A first call that counts 0 raises nothing, because Points already starts at 0.
            if (Points.first != points)
            {
                Points = new Tuple<int, int>(points, maxPoints);
                PointsChanged.Dispatch();
            }
        }
    }
