/*
 * Models a crossing tile that lets power pass straight through along each axis independently,
 * recording the axes already used in the current pass and adding joint edges to the trace.
 */
using System.Collections.Generic;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;
using UnityEngine;

public class StarTileModel : TileModel
{
    /// <summary>
    /// Holds each entry direction together with its opposite, so one entry blocks the whole axis
    /// until DeenergizeAndClearRecursiveCheck runs.
    /// </summary>
    private List<Point2D> recursiveCheckDirections;
    public StarTileModel(int id, Point2D position, int rotation, List<ConnectionLayer> connectionLayers, bool linked, LevelModel levelModel) : base(id, position, rotation, connectionLayers, linked, TileType.Star, levelModel)
    {
        recursiveCheckDirections = new List<Point2D>();
    }

    public override bool HasConnection(Point2D connection, bool rotated)
    {
        return true;
    }

    public override bool RecursivlyEnergize(List<TileConnectionData> tileConnections, Point2D connection, TileConnectionData invokerData, bool rotated)
    {
        // Example: after an entry along d, both d and d.Opposite() are stored, so a later entry
        // along either returns false and the trace cannot loop.
        if (recursiveCheckDirections.Contains(connection) || recursiveCheckDirections.Contains(connection.Opposite()))
            return false;

        if (rotated)
            rotatedConnectionLayers[0].energized = true;
        else
            connectionLayers[0].energized = true;

        recursiveCheckDirections.Add(connection);
        recursiveCheckDirections.Add(connection.Opposite());

        var tileConnection = new TileConnectionData();
        tileConnection.currentTileID = id;
        if(invokerData != null)
            invokerData.nextTileConnections.Add(new SingleConnection(tileConnection, connection.Opposite(), true));
        tileConnections.Add(tileConnection);

        // Hands the opposite of the entry direction and the new node to the base EnergizeFurther.
        EnergizeFurther(tileConnections, connection.Opposite(), tileConnection, rotated);
        return true;
    }
    /// <summary>
    /// Must run between passes; otherwise the stored directions reject every later entry.
    /// </summary>
    public override void DeenergizeAndClearRecursiveCheck(bool rotated)
    {
        recursiveCheckDirections.Clear();
        if (rotated)
            rotatedConnectionLayers[0].energized = false;
        else
            connectionLayers[0].energized = false;
    }
}
