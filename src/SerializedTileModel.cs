/*
 * Serializable snapshot of one tile's type, position, id, rotation, linked flag and connection
 * layers.
 */
using System.Collections.Generic;
using PrineRex.Utils.Math;

[System.Serializable]
public class SerializedTileModel
{
    public Point2D position;
    public int id;
    public TileType tileType;
    public bool linked;
    public int rotation;
    public List<ConnectionLayer> connectionLayers;

    /// <summary>
    /// Parameter order differs from field order; a null layer list becomes an empty list, and a
    /// non-null one is stored as given.
    /// </summary>
    public SerializedTileModel(TileType tileType, Point2D position, int id, int rotation, List<ConnectionLayer> connectionLayers, bool linked)
    {
        this.position = position;
        this.id = id;
        this.connectionLayers = connectionLayers ?? new List<ConnectionLayer>();
        this.tileType = tileType;
        this.rotation = rotation;
        this.linked = linked;
    }
}
