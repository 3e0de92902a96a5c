/*
 * Holds one layer of a tile's wiring: a list of grid connection points plus energized and
 * recursivelyChecked flags. DeepClone gives the copy its own list filled with new Point2D values.
 */
using System.Collections.Generic;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;

[System.Serializable]
public class ConnectionLayer : IDeepCloneable<ConnectionLayer>
{
    public bool energized;
    public List<Point2D> connections;

    /// <summary>
    /// Neither constructor sets this, so it starts false; DeepClone copies it.
    /// </summary>
    public bool recursivelyChecked;

    public ConnectionLayer()
    {
        energized = false;
        connections = new List<Point2D>();
    }

    public ConnectionLayer(List<Point2D> connections, bool energized = false)
    {
        // A null list becomes an empty one; a non-null list is stored as given, not copied.
        this.connections = connections ?? new List<Point2D>();
        this.energized = energized;
    }

    public ConnectionLayer DeepClone()
    {
        var copy = new ConnectionLayer();
        copy.energized = energized;
        copy.recursivelyChecked = recursivelyChecked;
        copy.connections = new List<Point2D>();
        foreach (var point in connections)
        {
            copy.connections.Add(new Point2D(point.x, point.y));
        }

        return copy;
    }
}
