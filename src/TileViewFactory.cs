/*
 * Instantiates the in-game view for one tile model, picking the prefab by tile type. It then
 * initializes the view with graphics looked up from the model's first connection layer and with
 * colors from the color configs. Finally it places the view so the level's occupied area is
 * centered on the parent.
 */
using UnityEngine;

using PrineRex.Utils.Math;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Structures;

public class TileViewFactory : Singleton<TileViewFactory>
{
	[SerializeField] private TileView standardTileViewPrefab;
	[SerializeField] private SourceTileView sourceTileViewPrefab;
	[SerializeField] private StarTileView starTileViewPrefab;
	[SerializeField] private TeleportTileView teleportTileViewPrefab;
	[SerializeField] private CustomTileView customTileViewPrefab;
	[SerializeField] private DestinationTileView destinationTileViewPrefab;
	[SerializeField] private TilesGraphicsContainer tilesGraphicsContainer;

	public static TileView CreateTileView(TileModel tileModel, Transform parentTransform, LevelModel levelModel)
	{
		// The content size and shift come from the tiles in use, so empty borders of the grid do
		// not push the layout off center.
		Tuple<Point2D, Point2D> sizeShift = levelModel.FindRealContentSizeAndShift();
		Point2D realSize = sizeShift.first;
		Point2D realShift = sizeShift.second;

		BackgroundColorConfig backgroundColorConfig = ColorConfigProvider.GetBackgroundColorConfig();
		LaserColorConfig laserColorConfig = ColorConfigProvider.GetLaserColorConfig();
		TileView newTileView = null;

		switch (tileModel.tileType)
		{
			case TileType.Divider3:
			case TileType.Divider4:
			case TileType.Block:
				newTileView = GameObject.Instantiate(Instance.standardTileViewPrefab, parentTransform);
				break;

			case TileType.Corner:
			case TileType.DoubleCorner:
			case TileType.Tunnel:
				newTileView = GameObject.Instantiate(Instance.customTileViewPrefab, parentTransform);
				break;

			case TileType.Destination:
				newTileView = GameObject.Instantiate(Instance.destinationTileViewPrefab, parentTransform);
				break;

			case TileType.Source:
				newTileView = GameObject.Instantiate(Instance.sourceTileViewPrefab, parentTransform);
				break;

			case TileType.Star:
				newTileView = GameObject.Instantiate(Instance.starTileViewPrefab, parentTransform);
				break;

			case TileType.Teleport:
				newTileView = GameObject.Instantiate(Instance.teleportTileViewPrefab, parentTransform);
				break;
		}

		// Sprite choice depends on the type, the connections of layer 0 only, and the linked flag.
		TileGraphicsUsableData tileGraphicsUsableData = Instance.tilesGraphicsContainer.GetTileGraphicsWithRotation(
			tileModel.tileType, 
			tileModel.connectionLayers[0].connections,
			tileModel.linked);

		newTileView.Initialize(
			tileModel.id, 
			tileGraphicsUsableData,
			backgroundColorConfig.foregroundOffColor, 
			laserColorConfig.foregroundOnColor,
			backgroundColorConfig.CTAColor,
			tileModel.rotation);

		// Subtracts the shift, then half the real size. With position (3,2), shift (1,1) and size
		// (4,2), the view lands at (0,0).
		newTileView.transform.localPosition = new Vector2(tileModel.position.x - realShift.x - realSize.x/2f, tileModel.position.y - realShift.y - realSize.y/2f);

		return newTileView;
	}
}
