/*
 * Holds a rectangular grid of tiles indexed by x then y, plus per-type lists (destination, source,
 * teleport, star) and a linked list that mirror what the grid contains. AddTile and PopTile keep
 * the grid and those lists in step, so tiles should enter and leave only through them. Most
 * queries scan the whole grid in column-major order. The line-walking helpers step outward from a
 * position along a connection vector until they hit a tile or leave the grid, returning
 * Point2D.minusOne for off-grid cells. TileModel's energizing traversal uses these helpers to find
 * neighbours.
 */
using System;
using System.Collections.Generic;
using PrineRex.Utils.Structures;
using System.Linq;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;
using Point2D = PrineRex.Utils.Math.Point2D;

public class LevelModel : IDeepCloneable<LevelModel>
{
    public Point2D size { get; private set; }
    public List<TeleportTileModel> teleportTiles { get; private set; }
    public List<SourceTileModel> sourceTiles { get; private set; }
    public List<TileModel> destinationTiles { get; private set; }
    public List<TileModel> starTiles { get; private set; }
    public List<TileModel> linkedTiles { get; private set; }
    
    /// <summary>
    /// Jagged grid addressed as tiles[x][y]; a null cell means the position is empty.
    /// </summary>
    TileModel[][] tiles;

    public LevelModel(Point2D size)
    {
        this.size = size;
        Initialize();
    }

    /// <summary>
    /// Rebuilds the grid from size and replaces every list, so calling it again discards all tiles
    /// placed so far.
    /// </summary>
    public void Initialize()
    {
        tiles = new TileModel[size.x][];
        for(int i = 0; i < size.x; i++)
        {
            tiles[i] = new TileModel[size.y];
        }
        destinationTiles = new List<TileModel>();
        sourceTiles = new List<SourceTileModel>();
        teleportTiles = new List<TeleportTileModel>();
        starTiles = new List<TileModel>();
        linkedTiles = new List<TileModel>();
    }

    /// <summary>
    /// Throws if the cell is already taken, so a position holds at most one tile; otherwise stores
    /// it and registers it in the list for its type, while other types go only into the grid.
    /// </summary>
    public void AddTile(TileModel tile)
    {
        if (tiles[tile.position.x][tile.position.y] != null)
            throw new Exception("Already occupied!");
        tiles[tile.position.x][tile.position.y] = tile;
        switch (tile.tileType)
        {
            case TileType.Destination:
                destinationTiles.Add(tile);
                break;
            case TileType.Source:
                sourceTiles.Add(tile as SourceTileModel);
                break;
            case TileType.Teleport:
                teleportTiles.Add(tile as TeleportTileModel);
                break;
            case TileType.Star:
                starTiles.Add(tile);
                break;
        }
        // Being linked is tracked apart from the type, so a tile can sit in both a type list and
        // linkedTiles.
        if (tile.linked)
            linkedTiles.Add(tile);
    }

    public TileModel GetTile(Point2D position)
    {
        return tiles[position.x][position.y];
    }

    public TileModel GetTile(int i, int j)
    {
        return GetTile(new Point2D(i, j));
    }

    /// <summary>
    /// Looks the tile up by id first and then removes it by position.
    /// </summary>
    public TileModel PopTile(int id)
    {
        return PopTile(GetTile(id).position);
    }

    public TileModel PopTile(Point2D position)
    {
        return PopTile(position.x, position.y);
    }

    /// <summary>
    /// Returns the ids of the first two tiles that touch horizontally or vertically, scanning x
    /// outer and y inner and checking the right neighbour before the lower one; for example tiles
    /// at (0,0) and (0,1) only give (id at (0,0), id at (0,1)). Returns null when no two tiles
    /// touch.
    /// </summary>
    public PrineRex.Utils.Structures.Tuple<int, int> FindTwoNearbyTilesID()
    {
        for(int i = 0; i < size.x; i++)
        {
            for(int j = 0; j < size.y; j++)
            {
                if (i + 1 < size.x && GetTile(i, j) != null && GetTile(i + 1, j) != null)
                    return new PrineRex.Utils.Structures.Tuple<int, int>(GetTile(i, j).id, GetTile(i + 1, j).id);
                if (j + 1 < size.y && GetTile(i, j) != null && GetTile(i, j + 1) != null)
                    return new PrineRex.Utils.Structures.Tuple<int, int>(GetTile(i, j).id, GetTile(i, j + 1).id);
            }
        }
        return null;
    }

    /// <summary>
    /// Returns null for an empty cell; otherwise clears the cell and drops the tile from whichever
    /// type list and from linkedTiles it was registered in, undoing AddTile.
    /// </summary>
    public TileModel PopTile(int i, int j)
    {
        var tile = GetTile(i, j);
        if (tile == null)
            return null;
        tiles[i][j] = null;
        switch (tile.tileType)
        {
            case TileType.Destination:
                if (destinationTiles.Contains(tile))
                    destinationTiles.Remove(tile);
                break;
            case TileType.Star:
                if (starTiles.Contains(tile))
                    starTiles.Remove(tile);
                break;
            case TileType.Source:
                if (sourceTiles.Contains(tile as SourceTileModel))
                    sourceTiles.Remove(tile as SourceTileModel);
                break;
            case TileType.Teleport:
                if (teleportTiles.Contains(tile as TeleportTileModel))
                    teleportTiles.Remove(tile as TeleportTileModel);
                break;
        }
        if (tile.linked)
            linkedTiles.Remove(tile);
        return tile;
    }

    /// <summary>
    /// Returns -1 for an empty grid, so adding 1 to the result yields 0 as the first id.
    /// </summary>
    public int FindHighestTileID()
    {
        int id = -1;
        for(int i = 0; i < size.x; i++)
            for(int j = 0; j < size.y; j++)
                if (tiles[i][j] != null && tiles[i][j].id > id)
                    id = tiles[i][j].id;

        return id;
    }

    /// <summary>
    /// Linear scan; if several tiles share an id, the first one in x-then-y order wins, and null is
    /// returned when none matches.
    /// </summary>
    public TileModel GetTile(int id)
    {
        for(int i = 0; i <  size.x; i++)
        {
            for(int j = 0; j < size.y; j++)
            {
                if (tiles[i][j] != null && tiles[i][j].id == id)
                    return tiles[i][j];
            }
        }
        return null;
    }

    public bool ValidatePosition(Point2D position)
    {
        if (position.x < 0 || position.x >= size.x || position.y < 0 || position.y >= size.y)
            return false;

        return true;
    }

    /// <summary>
    /// A direction counts as valid only if ToDirection accepts it; any exception it throws is
    /// treated as invalid.
    /// </summary>
    public bool ValidateDirection(Point2D direction)
    {      
        try
        {
            direction.ToDirection<DirectionTetra>();
        } catch
        {
            return false;
        }

        return true;
    }

    public List<Point2D> GetEmptyPositions()
    {
        List<Point2D> emptyPositions = new List<Point2D>();
        for (int i = 0; i < size.x; i++)
            for (int j = 0; j < size.y; j++)
            {
                var position = new Point2D(i, j);
                if (GetTile(position) == null)
                    emptyPositions.Add(position);
            }

        return emptyPositions;
    }

    /// <summary>
    /// Returns the bounding box of occupied cells as (size, shift), where shift is the top-left
    /// occupied corner; for tiles at (2,3) and (4,5) it gives size (3,3) and shift (2,3).
    /// </summary>
    public PrineRex.Utils.Structures.Tuple<Point2D, Point2D> FindRealContentSizeAndShift()
    {
        int minX = int.MaxValue;
        int maxX = 0;
        int minY = int.MaxValue;
        int maxY = 0;

        for(int i = 0; i < size.x; i++)
        {
            for(int j = 0; j < size.y; j++)
            {
                if (GetTile(i,j) != null)
                {
                    if (i < minX)
                        minX = i;
                    if (i > maxX)
                        maxX = i;

                    if (j < minY)
                        minY = j;
                    if (j > maxY)
                        maxY = j;
                }
            }
        }

        return new PrineRex.Utils.Structures.Tuple<Point2D, Point2D>(new Point2D(maxX - minX + 1, maxY - minY + 1), new Point2D(minX, minY));
    }

    public List<Point2D> GetAdjacentPositions(Point2D position)
    {
        List<Point2D> adjacentPositions = new List<Point2D>();
        // Walks each DirectionTetra value by casting its index, then keeps only neighbours that
        // fall inside the grid.
        for (int d = 0; d < Enum.GetNames(typeof(DirectionTetra)).Length; d++)
        {
            var direction = Point2D.FromDirection<DirectionTetra>((DirectionTetra)d);
            if (ValidatePosition(position + direction))
                adjacentPositions.Add(position + direction);
        }

        return adjacentPositions;
    }

    /// <summary>
    /// Looks along a straight line from position, starting at position + connection, and returns
    /// the first tile found, or null once the line leaves the grid.
    /// </summary>
    public TileModel GetTileByPositionAndConnectionInLine(Point2D position, Point2D connection)
    {        
        Point2D currentConnection = connection;
        Point2D currentPosition = GetPositionByPositionAndConnection(position, currentConnection);
        if (currentPosition == Point2D.minusOne)
            return null;

        while (currentPosition != Point2D.minusOne)
        {
            var tile = GetTile(currentPosition);
            if (tile != null)
                return tile; 
            // Lengthens the offset by one step in each non-zero axis, e.g. (1,0) becomes (2,0) and
            // (1,-1) becomes (2,-2), so diagonals stay diagonal.
            currentConnection = new Point2D(currentConnection.x + MathInt.Sign(currentConnection.x), currentConnection.y + MathInt.Sign(currentConnection.y));
            currentPosition = GetPositionByPositionAndConnection(position, currentConnection);
        }

        return null;
    }

    /// <summary>
    /// Same walk as GetTileByPositionAndConnectionInLine, but collects every visited cell,
    /// including the cell of the tile that stops it; an empty list means the first step is already
    /// off the grid.
    /// </summary>
    public List<Point2D> GetPathByPositionAndConnection(Point2D position, Point2D connection)
    {
        List<Point2D> path = new List<Point2D>();
        Point2D currentConnection = connection;
        Point2D currentPosition = GetPositionByPositionAndConnection(position, currentConnection);
        if (currentPosition == Point2D.minusOne)
            return path;

        while (currentPosition != Point2D.minusOne)
        {
            var tile = GetTile(currentPosition);
            path.Add(currentPosition);
            if (tile != null)
                return path;
            currentConnection = new Point2D(currentConnection.x + MathInt.Sign(currentConnection.x), currentConnection.y + MathInt.Sign(currentConnection.y));
            currentPosition = GetPositionByPositionAndConnection(position, currentConnection);
        }

        return path;
    }

    /// <summary>
    /// Checks only the single cell at position + connection; the off-grid marker fails
    /// ValidatePosition, so null comes back.
    /// </summary>
    public TileModel GetTileByPositionAndConnection(Point2D position, Point2D connection)
    {
        Point2D potentialConnectionPoint = GetPositionByPositionAndConnection(position, connection);
        if (!ValidatePosition(potentialConnectionPoint))
            return null;

        return GetTile(potentialConnectionPoint);
    }

    /// <summary>
    /// Returns Point2D.minusOne as an off-grid marker; callers compare against it rather than
    /// re-validating.
    /// </summary>
    public Point2D GetPositionByPositionAndConnection(Point2D position, Point2D connection)
    {
        Point2D candidatePosition = position + connection;
        if (ValidatePosition(candidatePosition))
            return candidatePosition;

        return Point2D.minusOne;
    }

    /// <summary>
    /// The offset that leads from source to destination, e.g. source (1,1) and destination (3,1)
    /// give (2,0).
    /// </summary>
    public Point2D GetConnectionBySourceAndDestination(Point2D source, Point2D destination)
    {
        return destination - source;
    }

    /// <summary>
    /// Each tile is cloned against the new level and added through AddTile, so the clone's type
    /// lists are rebuilt and its tiles look up neighbours in the clone, not in this level.
    /// </summary>
    public LevelModel DeepClone()
    {
        LevelModel clone = LevelFactory.CreateLevelModel(size);

        for(int i = 0; i < size.x; i++)
        {
            for(int j = 0; j < size.y; j++)
            {
                var tile = GetTile(i, j);
                if (tile != null)
                    clone.AddTile(tile.DeepClone(clone));
            }
        }

        return clone;
    }
}
