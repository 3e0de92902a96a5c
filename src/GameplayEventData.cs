/*
 * Plain data classes for one gameplay event: TileConnectionData nodes, each a tile id with
 * outgoing SingleConnection edges, form a trace of how power spread. GameplayEventData groups such
 * traces under integer keys alongside the ids of rotated tiles.
 */
using System.Collections.Generic;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;
using UnityEngine;

public class SingleConnection
{
    public TileConnectionData target;
    public Point2D direction;
    public bool joint;
    public List<int> passingTilesID;
    public SingleConnection(TileConnectionData target, Point2D direction, bool joint = false)
    {
        this.target = target;
        this.direction = direction;
        this.joint = joint;
        this.passingTilesID = new List<int>();
    }
}

public class TileConnectionData
{
    public int currentTileID;
    public List<SingleConnection> nextTileConnections;

    public TileConnectionData()
    {
        nextTileConnections = new List<SingleConnection>();
        // -1 marks a node whose tile has not been assigned yet; the tile models overwrite it with
        // their id when they create a node.
        currentTileID = -1;
    }
}

public class GameplayEventData
{
    public Dictionary<int, List<TileConnectionData>> tileConnections;
    public List<int> rotatedTilesID;

    public GameplayEventData()
    {
        tileConnections = new Dictionary<int, List<TileConnectionData>>();
        rotatedTilesID = new List<int>();
    }
}
