/*
 * Models the power source: its layers start energized, it starts a pass through the base tile
 * logic, and it refuses to be energized by neighbours.
 */
using System.Collections.Generic;
using PrineRex.LevelPacks;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;
using UnityEngine;

public class SourceTileModel : TileModel
{
    public SourceTileModel(int id, Point2D position, int rotation, List<ConnectionLayer> connectionLayers, bool linked, LevelModel levelModel) : base(id, position, rotation, connectionLayers, linked, TileType.Source, levelModel)
    {
        // Marks every layer in the list passed in as energized; a null list is skipped.
        if (connectionLayers != null)
        {
            foreach (var connectionLayer in connectionLayers)
            {
                connectionLayer.energized = true;
            }
        }
    }

    /// <summary>
    /// Only resets recursivelyChecked on each layer of the chosen set; energized is left as is, so
    /// the source stays powered between passes.
    /// </summary>
    public override void DeenergizeAndClearRecursiveCheck(bool rotated)
    {
        foreach (var connectionLayer in !rotated ? connectionLayers : rotatedConnectionLayers)
        {
            connectionLayer.recursivelyChecked = false;
        }
    }

    public void RecursivlyEnergize(List<TileConnectionData> tileConnections, bool rotated)
    {
        foreach (var connectionLayer in rotatedConnectionLayers)
        {
            base.RecursivlyEnergize(tileConnections, Point2D.zero, null, rotated);
        }
    }

    /// <summary>
    /// Always returns false, so a trace arriving from another tile stops here and adds no node.
    /// </summary>
    public override bool RecursivlyEnergize(List<TileConnectionData> tileConnections, Point2D connection, TileConnectionData invokerData, bool rotated)
    {
        return false;
    }
}
