/*
 * Builds the concrete tile model for a tile type and converts between runtime tiles and their
 * serialized form. Source, Teleport, Star and Destination get their own subclasses; Corner,
 * DoubleCorner, Divider3, Divider4, Tunnel and Block all use the plain TileModel with the type
 * passed in.
 */
using System.Collections.Generic;
using PrineRex.LevelPacks;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;
using UnityEngine;


public static class TileFactory
{
    public static TileModel CreateTileModel(TileType tileType, int id, Point2D position, int rotation, List<ConnectionLayer> connectionLayers, bool linked, LevelModel levelModel)
    {
        // Each branch passes connectionLayers.DeepClone() to the constructor rather than the
        // caller's list.
        switch (tileType)
        {
            case TileType.Source:
                return new SourceTileModel(id, position, rotation, connectionLayers.DeepClone(), linked, levelModel);
            case TileType.Teleport:
                return new TeleportTileModel(id, position, rotation, connectionLayers.DeepClone(), linked, levelModel);
            case TileType.Star:
                return new StarTileModel(id, position, rotation, connectionLayers.DeepClone(), linked, levelModel);
            case TileType.Destination:
                return new DestinationTileModel(id, position, rotation, connectionLayers.DeepClone(), linked, levelModel);
            case TileType.Corner:
            case TileType.DoubleCorner:
            case TileType.Divider3:
            case TileType.Divider4:
            case TileType.Tunnel:
            case TileType.Block:
                return new TileModel(id, position, rotation, connectionLayers.DeepClone(), linked, tileType, levelModel);
        }

        // Any type not listed above yields null, so callers must handle a null result.
        return null;
    }

    public static TileModel CreateTileModel(SerializedTileModel serializedTileModel, LevelModel levelModel)
    {
        // Clones the serialized layers before the call above clones them again, so the new tile is
        // built from copies rather than the stored list.
        return CreateTileModel(serializedTileModel.tileType, serializedTileModel.id, serializedTileModel.position, serializedTileModel.rotation, serializedTileModel.connectionLayers.DeepClone(), serializedTileModel.linked, levelModel);
    }

    public static SerializedTileModel SerializeTileModel(TileModel tileModel)
    {
        // Passes a DeepClone() of the tile's current layers rather than the live list.
        return new SerializedTileModel(tileModel.tileType, tileModel.position, tileModel.id, tileModel.rotation, tileModel.connectionLayers.DeepClone(), tileModel.linked);
    }

}
