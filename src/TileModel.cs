/*
 * Models one grid tile: its connection directions grouped into layers, a rotated copy of those
 * layers, its rotation and type, and a reference to the level it belongs to. Initialize must run
 * after construction to build rotatedConnectionLayers, which the rotated queries, Rotate and
 * IsEnergized read. Energizing is a depth-first walk: RecursivlyEnergize marks a layer and records
 * a TileConnectionData node, then EnergizeFurther asks the level for the next tile along each
 * connection and recurses into it. DeenergizeAndClearRecursiveCheck has to reset the flags before
 * another walk, or visited layers keep refusing entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;
using Point2D = PrineRex.Utils.Math.Point2D;

public class TileModel
{
    public Point2D position;
    public int id;
    public List<ConnectionLayer> connectionLayers { get; private set; }
    public List<ConnectionLayer> rotatedConnectionLayers { get; private set; }
    public TileType tileType;
    public int rotation;
    public bool linked;
    /// <summary>
    /// Used to find neighbouring tiles during energizing, which is why DeepClone takes the level to
    /// bind the copy to.
    /// </summary>
    protected readonly LevelModel levelModel;

    public TileModel(int id, Point2D position, int rotation, List<ConnectionLayer> connectionLayers, bool linked, TileType tileType, LevelModel levelModel)
    {
        this.position = position;
        this.id = id;
        
        // Guarantees at least one layer, so connectionLayers[0] and rotatedConnectionLayers always
        // have an element.
        this.connectionLayers = connectionLayers ?? new List<ConnectionLayer>();
        if(this.connectionLayers.Count == 0)
            this.connectionLayers.Add(new ConnectionLayer()); 
        this.tileType = tileType;
        this.rotation = rotation;
        this.levelModel = levelModel;
        this.linked = linked;
    }

    /// <summary>
    /// Cloning comes first because ApplyRotation overwrites rotated layers by index and needs a
    /// list of the same length.
    /// </summary>
    public void Initialize()
    {
        CloneConnnectionLayers();
        ApplyRotation();
    }

    public bool HasConnection(Point2D connection)
    {
        return HasConnection(connection, false);
    }

    public virtual bool HasConnection(Point2D connection, bool rotated)
    {
        foreach (var layer in rotated ? rotatedConnectionLayers : connectionLayers)
            if (layer.connections.Contains(connection))
                return true;

        return false;
    }

    /// <summary>
    /// Throws if the connection already exists in any layer, or if the tile already holds as many
    /// connections as DirectionTetra has items; only the unrotated layers change.
    /// </summary>
    public void AddConnection(int layerNumber, Point2D connection)
    {
        int connectionCount = 0;
        foreach (var layer in connectionLayers)
        {
            if (layer.connections.Contains(connection))
                throw new Exception("Connectioin already exists!");
            connectionCount += layer.connections.Count;
        }

        if (connectionCount >= EnumExtensions.NumItems(typeof(DirectionTetra)))
            throw new Exception("Connection count per tile exceeded!");

        // Pads with empty layers up to the requested index, e.g. one layer and layerNumber 2 adds
        // two.
        if (layerNumber >= connectionLayers.Count)
        {
            for (int i = connectionLayers.Count; i < layerNumber + 1; i++)
                connectionLayers.Add(new ConnectionLayer());
        }
        connectionLayers[layerNumber].connections.Add(connection);
    }

    /// <summary>
    /// Enters the first layer that carries the incoming connection; a zero connection enters the
    /// first layer unconditionally, which starts a walk. Returns false when the layer was already
    /// visited or no layer matches, and true once the layer has been energized and explored.
    /// </summary>
    public virtual bool RecursivlyEnergize(List<TileConnectionData> tileConnections, Point2D connection, TileConnectionData invokerData, bool rotated) 
    {
        foreach (var layer in rotated ? rotatedConnectionLayers : connectionLayers)
        {
            if (layer.connections.Contains(connection) || connection == Point2D.zero)
            {
                if (layer.recursivelyChecked) return false;
                layer.recursivelyChecked = true;
                layer.energized = true;

                TileConnectionData currentTileConnectionData = new TileConnectionData();
                currentTileConnectionData.currentTileID = id;
                // The invoker records an edge to this tile in the direction leading from here back
                // to it, flagged when this tile is a Tunnel.
                if (invokerData != null)
                    invokerData.nextTileConnections.Add(new SingleConnection(currentTileConnectionData, connection.Opposite(), tileType == TileType.Tunnel));
                tileConnections.Add(currentTileConnectionData);

                // This includes the connection the walk arrived through; the invoker's layer is
                // already checked, so that branch stops at once.
                foreach (var conn in layer.connections)
                    EnergizeFurther(tileConnections, conn, currentTileConnectionData, rotated);

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Three outcomes: a tile with a matching opposite connection is recursed into; a tile without
    /// one gets a dead-end node; empty line gets an edge with a null target.
    /// </summary>
    protected void EnergizeFurther(List<TileConnectionData> tileConnections, Point2D connection, TileConnectionData currentTileConnectionData, bool rotated)
    {
        TileModel nextTilePotential = levelModel.GetTileByPositionAndConnectionInLine(position, connection);
        //There is tile 
        if (nextTilePotential != null)
        {
            if (nextTilePotential.HasConnection(connection.Opposite(), rotated))
            {
                if (!nextTilePotential.RecursivlyEnergize(tileConnections, connection.Opposite(), currentTileConnectionData, rotated))
                {
                    // The neighbour was already visited; add a back edge only if none of its
                    // records already points at this tile, which stops the edge to the invoker
                    // from being recorded twice.
                    var repeating = tileConnections.FindAll(x => x.currentTileID == nextTilePotential.id);
                    if (!repeating.Any(x => x.nextTileConnections.Any(y => y.target != null && y.target.currentTileID == this.id)))
                    {
                        TileConnectionData repeatNextTileConnectionData = new TileConnectionData();
                        repeatNextTileConnectionData.currentTileID = nextTilePotential.id;
                        currentTileConnectionData.nextTileConnections.Add(new SingleConnection(repeatNextTileConnectionData, connection, false));
                    }
                }               
            }
            else
            {
                TileConnectionData nextTileConnectionData = new TileConnectionData();
                nextTileConnectionData.currentTileID = nextTilePotential.id;
                currentTileConnectionData.nextTileConnections.Add(new SingleConnection(nextTileConnectionData, connection, false));
            }
        }
        else
            currentTileConnectionData.nextTileConnections.Add(new SingleConnection(null, connection, false));

    }

    /// <summary>
    /// Clears both flags on every layer of the chosen set, so the next walk can enter them again.
    /// </summary>
    public virtual void DeenergizeAndClearRecursiveCheck(bool rotated)
    {
        foreach (var layer in rotated ? rotatedConnectionLayers : connectionLayers)
        {
            layer.recursivelyChecked = false;
            layer.energized = false;
        }
    }

    /// <summary>
    /// True only if every rotated layer was energized; layers that share a tile are not enough on
    /// their own.
    /// </summary>
    public bool IsEnergized()
    {
        bool energized = true;

        foreach (var layer in rotatedConnectionLayers)
            energized &= layer.energized;

        return energized;
    }

    private void CloneConnnectionLayers()
    {
        rotatedConnectionLayers = new List<ConnectionLayer>();

        foreach(var layer in connectionLayers)
            rotatedConnectionLayers.Add(layer.DeepClone());
    }

    public void Rotate()
    {
        // Wraps around after the last direction, e.g. with four names rotation 3 becomes 0.
        rotation = (rotation + 1) % Enum.GetNames(typeof(DirectionTetra)).Length;
        ApplyRotation();
    }

    /// <summary>
    /// Each rotated layer is rebuilt from its unrotated original, so rotations never compound.
    /// </summary>
    private void ApplyRotation()
    {
        for(int i = 0; i < connectionLayers.Count; i++)
            rotatedConnectionLayers[i] = GameplayUtils.RotateConnectionLayer(connectionLayers[i], rotation);
    }

    /// <summary>
    /// Tiles that look the same in every orientation accept any rotation; DoubleCorner and Tunnel
    /// also accept rotation 2.
    /// </summary>
    public bool IsProperlyRotated()
    {
        switch (tileType)
        {
            case TileType.Empty:
            case TileType.Destination:
            case TileType.Divider4:
            case TileType.Block:
            case TileType.Teleport:
            case TileType.Star:
                return true;
            case TileType.DoubleCorner:
            case TileType.Tunnel:
                return rotation == 0 || rotation == 2;
            case TileType.Corner:
            case TileType.Divider3:
                return rotation == 0;
            case TileType.Source:
                if (connectionLayers[0].connections.Count == 1 || connectionLayers[0].connections.Count == 3)
                    return rotation == 0;
                else if (connectionLayers[0].connections.Count == 4)
                    return true;
                else if (connectionLayers[0].connections.Count == 2)
                {
                    // Two opposite connections form a straight line, which looks the same at
                    // rotation 2.
                    if (connectionLayers[0].connections[0] == connectionLayers[0].connections[1].Opposite())
                        return rotation == 0 || rotation == 2;
                    return rotation == 0;
                }

                return true;
            default:
                return true;
        }
    }

    /// <summary>
    /// The copy keeps the same id, position and rotation, and is initialized here so its rotated
    /// layers are ready when the new level adds it.
    /// </summary>
    public TileModel DeepClone(LevelModel levelModel)
    {
        TileModel clone = TileFactory.CreateTileModel(tileType, id, position, rotation, connectionLayers, linked, levelModel);
        clone.Initialize();
        return clone;
    }
}
