/*
 * Models an end tile that accepts power from any side and, when reached, marks its first layer
 * energized and adds itself to the connection trace.
 */
using System.Collections.Generic;
using PrineRex.Utils.Math;

public class DestinationTileModel : TileModel
{
    public DestinationTileModel(int id, Point2D position, int rotation, List<ConnectionLayer> connectionLayers, bool linked, LevelModel levelModel) : base(id, position, rotation, connectionLayers, linked, TileType.Destination, levelModel)
    {
    }

    public override bool HasConnection(Point2D connection, bool rotated)
    {
        return true;
    }

    /// <summary>
    /// Uses index 0 of the rotated or unrotated layer set, so that set must hold at least one
    /// layer; returns true on every call with no revisit check.
    /// </summary>
    public override bool RecursivlyEnergize(List<TileConnectionData> tileConnections, Point2D connection, TileConnectionData invokerData, bool rotated)
    {
        if (rotated)
            rotatedConnectionLayers[0].energized = true;
        else
            connectionLayers[0].energized = true;

        var tileConnection = new TileConnectionData();
        tileConnection.currentTileID = id;
        // Links to the invoker only when earlier tiles are already in the trace; with an empty
        // list the new node is just appended.
        if (tileConnections.Count > 0)
            invokerData.nextTileConnections.Add(new SingleConnection(tileConnection, connection.Opposite()));
        tileConnections.Add(tileConnection);

        return true;
    }
}
