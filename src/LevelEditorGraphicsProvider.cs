/*
 * Chooses the sprites for editor tiles and reverses that choice when a level is loaded.
 * ConfigureTileSprites rebuilds a tile's base connections from its type and parameter, as the
 * level builder does for layer 0. It then rotates them by localRotation and asks the serialized
 * graphics container for the sprite set that matches. GetLocalRotationAndParameter asks the same
 * container to go from saved connections back to a rotation and parameter. Both static methods go
 * through Instance, so the singleton must exist with its container assigned.
 */
using System.Collections.Generic;
using UnityEngine;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Math;
using PrineRex.Utils.Structures;

public class LevelEditorGraphicsProvider : Singleton<LevelEditorGraphicsProvider>
{
    [SerializeField] private TilesGraphicsContainer tileGraphicsContainer;

    /// <summary>
    /// Only localRotation is baked into the lookup. The tile's other rotation is shown by its
    /// transform instead.
    /// </summary>
    public static void ConfigureTileSprites(EditorTile tile)
    {
        ConnectionLayer connectionLayer = new ConnectionLayer();

        switch (tile.type)
        {
            case TileType.Divider3:
                connectionLayer.connections.Add(Point2D.N);
                connectionLayer.connections.Add(Point2D.E);
                connectionLayer.connections.Add(Point2D.S);
                break;
            case TileType.Divider4:
                connectionLayer.connections.Add(Point2D.N);
                connectionLayer.connections.Add(Point2D.E);
                connectionLayer.connections.Add(Point2D.S);
                connectionLayer.connections.Add(Point2D.W);
                break;
            case TileType.Corner:
            // DoubleCorner is drawn from its first path only, N-E. Its second S-W layer is not
            // part of the lookup.
            case TileType.DoubleCorner:
                connectionLayer.connections.Add(Point2D.N);
                connectionLayer.connections.Add(Point2D.E);
                break;
            case TileType.Source:
                connectionLayer.connections.Add(Point2D.N);
                switch (tile.parameter)
                {
                    case 2:
                        connectionLayer.connections.Add(Point2D.E);
                        break;

                    case 3:
                        connectionLayer.connections.Add(Point2D.S);
                        break;

                    case 4:
                        connectionLayer.connections.Add(Point2D.E);
                        connectionLayer.connections.Add(Point2D.S);
                        break;

                    case 5:
                        connectionLayer.connections.Add(Point2D.E);
                        connectionLayer.connections.Add(Point2D.S);
                        connectionLayer.connections.Add(Point2D.W);
                        break;
                }
                break;
            case TileType.Tunnel:
                connectionLayer.connections.Add(Point2D.N);
                connectionLayer.connections.Add(Point2D.S);
                break;
            // An empty cell shows the default sprite faded to 20% alpha and returns before the
            // container lookup.
            case TileType.Empty:
                tile.mainSpriteRenderer.sprite = tile.defaultSprite;

                Color col = tile.mainSpriteRenderer.color;
                col.a = 0.2f;
                tile.mainSpriteRenderer.color = col;
                tile.additionalSpriteRenderer.sprite = null;
                tile.linkSpriteRenderer.sprite = null;
                return;
        }

        connectionLayer = GameplayUtils.RotateConnectionLayer(connectionLayer, tile.localRotation);

        TileGraphicsUsableData tileGraphicsData = Instance.tileGraphicsContainer.GetTileGraphicsWithRotation(tile.type, connectionLayer.connections, tile.linked);

        tile.mainSpriteRenderer.sprite = tileGraphicsData.mainSprite;

        // Destination and Star never display the additional sprite.
        if (tile.type != TileType.Destination && tile.type != TileType.Star)
        {
            tile.additionalSpriteRenderer.sprite = tileGraphicsData.additionalSprite;
        }
        else
        {
            tile.additionalSpriteRenderer.sprite = null;
        }

        tile.linkSpriteRenderer.sprite = tileGraphicsData.linkSprite;

        // Restores full opacity because the Empty branch may have lowered it earlier.
        Color color = tile.mainSpriteRenderer.color;
        color.a = 1f;
        tile.mainSpriteRenderer.color = color;
    }

    public static Tuple<int, int> GetLocalRotationAndParameter(TileType type, List<Point2D> connections)
    {
        // The linked flag is passed as false, so only the type and connections decide the match.
        TileGraphicsUsableData tileGraphicsData = Instance.tileGraphicsContainer.GetTileGraphicsWithRotation(type, connections, false);

        return new Tuple<int, int>(tileGraphicsData.rotation, tileGraphicsData.parameter);
    }
}
