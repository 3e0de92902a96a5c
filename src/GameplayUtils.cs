/*
 * Rotates tile connections by whole steps through the DirectionTetra enum.
 */
using System.Collections.Generic;
using PrineRex.Utils.Math;

public static class GameplayUtils
{
    public static Point2D RotateConnection(Point2D connectionToRotate, int rot)
    {
        // Adds rot to the direction's enum index and wraps by the count of enum names; with four
        // names, index 3 plus rot 2 gives 5 % 4 = 1. A negative sum stays negative under %.
        return Point2D.FromDirection((DirectionTetra)(((int)(connectionToRotate.ToDirection()) + rot) % System.Enum.GetNames(typeof(DirectionTetra)).Length));
    }

    public static ConnectionLayer RotateConnectionLayer(ConnectionLayer layerToRotate, int rot)
    {
        var newLayerConnections = new List<Point2D>();
        foreach (var doorDirection in layerToRotate.connections)
        {
            newLayerConnections.Add(RotateConnection(doorDirection, rot));
        }
        // The clone takes the rotated list, so the input layer's connections are not changed here.
        var newLayer = layerToRotate.DeepClone();
        newLayer.connections = newLayerConnections;
        return newLayer;
    }
}
