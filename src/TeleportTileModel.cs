/*
 * Models teleport tiles: power entering one is relayed to every other teleport in the level, each
 * of which energizes itself and continues from the opposite of the original entry direction.
 * Per-tile direction lists stop repeated relays within a pass.
 */
using System.Collections.Generic;
using PrineRex.LevelPacks;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;
using UnityEngine;

public class TeleportTileModel : TileModel
{
    private List<Point2D> recursiveCheckDirections;
    public TeleportTileModel(int id, Point2D position, int rotation, List<ConnectionLayer> connectionLayers, bool linked, LevelModel levelModel) : base(id, position, rotation, connectionLayers, linked, TileType.Teleport, levelModel)
    {
        recursiveCheckDirections = new List<Point2D>();
    }

    public override bool HasConnection(Point2D connection, bool rotated)
    {
        return true;
    }

    public override bool RecursivlyEnergize(List<TileConnectionData> tileConnections, Point2D connection, TileConnectionData invokerData, bool rotated)
    {
        // Only the exact entry direction is checked, unlike the star tile, which also blocks the
        // opposite.
        if (recursiveCheckDirections.Contains(connection))
            return false;

        recursiveCheckDirections.Add(connection);

        if (rotated)
            rotatedConnectionLayers[0].energized = true;
        else
            connectionLayers[0].energized = true;

        var tileConnection = new TileConnectionData();
        tileConnection.currentTileID = id;
        if(invokerData != null)
            invokerData.nextTileConnections.Add(new SingleConnection(tileConnection, connection.Opposite()));
        tileConnections.Add(tileConnection);

        // Walks levelModel.teleportTiles, skipping this tile, and hands each other teleport the
        // entry direction plus this tile's node so their nodes link back to it.
        foreach (var teleportTile in levelModel.teleportTiles)
        {
            if (teleportTile != this)
                teleportTile.EnergizeTeleported(tileConnections, connection, tileConnection, rotated);
        }
        return true;
    }

    /// <summary>
    /// Has no revisit check of its own; it records connection.Opposite(), so a later normal entry
    /// to this tile along that direction is rejected by RecursivlyEnergize.
    /// </summary>
    public bool EnergizeTeleported(List<TileConnectionData> tileConnections, Point2D connection, TileConnectionData invokerData, bool rotated)
    {
        if (rotated)
            rotatedConnectionLayers[0].energized = true;
        else
            connectionLayers[0].energized = true;

        recursiveCheckDirections.Add(connection.Opposite());

        var tileConnection = new TileConnectionData();
        tileConnection.currentTileID = id;
        if(invokerData != null)
            invokerData.nextTileConnections.Add(new SingleConnection(tileConnection, Point2D.zero));
        tileConnections.Add(tileConnection);

        EnergizeFurther(tileConnections, connection.Opposite(), tileConnection, rotated);

        return true;
    }

    public override void DeenergizeAndClearRecursiveCheck(bool rotated)
    {
        recursiveCheckDirections.Clear();
        if (rotated)
            rotatedConnectionLayers[0].energized = false;
        else
            connectionLayers[0].energized = false;
    }
}
