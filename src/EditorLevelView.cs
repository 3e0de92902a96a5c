/*
 * Builds the editable grid of tiles and converts it to and from a saved level. Initialize must run
 * first, since it creates the tile list that every other method walks. CreateLevel turns each
 * non-empty tile's type, local rotation and parameter into connection layers and a star count.
 * LoadLevel reverses this by matching saved tiles to grid tiles by position and recovering local
 * rotation and parameter from layer 0. The remaining methods apply rotation state to every tile.
 */
using System.Collections.Generic;
using UnityEngine;

using PrineRex.Utils.Math;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Structures;

public class EditorLevelView : MonoBehaviour
{
	/// <summary>
	/// Template that is cloned once per grid cell, with the tiles parented under this view.
	/// </summary>
	[SerializeField] private EditorTile editorTilePrefab;
	private Point2D size;
	private List<EditorTile> tiles;

	/// <summary>
	/// Tiles are added x-major, so id equals x * size.y + y. With size 4x3, the tile at (1,2) gets
	/// id 5.
	/// </summary>
	public void Initialize(Point2D size)
	{
		this.size = size;
		tiles = new List<EditorTile>();

		int id = 0;

		for (int x = 0; x < size.x; x++)
		{
			for (int y = 0; y < size.y; y++)
			{
				EditorTile newTile = Instantiate(editorTilePrefab, transform);
				// Centers the grid on this view. With size 4x3, cell (0,0) sits at (-2, -1.5) and
				// cell (3,2) at (1, 0.5).
				newTile.transform.localPosition = new Vector2(x - size.x / 2f, y - size.y / 2f);
				newTile.Initialize(new Point2D(x, y), id++);
				tiles.Add(newTile);
			}
		}
	}

	/// <summary>
	/// Returns a new ScriptableObject that holds only the non-empty tiles, plus the number of Star
	/// tiles.
	/// </summary>
	public SerializedLevelModel CreateLevel()
	{
		SerializedLevelModel serializedLevelModel = ScriptableObject.CreateInstance<SerializedLevelModel>();
		serializedLevelModel.size = size;
		serializedLevelModel.serializedTiles = new List<SerializedTileModel>();

		int stars = 0;

		foreach (EditorTile tile in tiles)
		{
			if (tile.type == TileType.Empty)
			{
				continue;
			}

			SerializedTileModel serializedTile = null;

			// Every kept tile starts with one empty layer. Types with no case below (such as Star
			// or Destination) are saved with that empty layer.
			List<ConnectionLayer> connectionLayers = new List<ConnectionLayer>();
			connectionLayers.Add(new ConnectionLayer());

			// Each layer is built in the unrotated base orientation. The tile's localRotation is
			// applied afterwards in a single pass.
			switch (tile.type)
			{
				case TileType.Star:
					{
						stars++;
						break;
					}

				case TileType.Corner:
					{
						connectionLayers[0].connections.Add(Point2D.N);
						connectionLayers[0].connections.Add(Point2D.E);

						break;
					}

				case TileType.Divider3:
					{
						connectionLayers[0].connections.Add(Point2D.N);
						connectionLayers[0].connections.Add(Point2D.E);
						connectionLayers[0].connections.Add(Point2D.S);

						break;
					}

				case TileType.Divider4:
					{
						connectionLayers[0].connections.Add(Point2D.N);
						connectionLayers[0].connections.Add(Point2D.E);
						connectionLayers[0].connections.Add(Point2D.S);
						connectionLayers[0].connections.Add(Point2D.W);

						break;
					}

				case TileType.Tunnel:
					{
						connectionLayers[0].connections.Add(Point2D.N);
						connectionLayers[0].connections.Add(Point2D.S);

						break;
					}

				// Two independent paths: N-E on layer 0 and S-W on layer 1.
				case TileType.DoubleCorner:
					{
						connectionLayers[0].connections.Add(Point2D.N);
						connectionLayers[0].connections.Add(Point2D.E);

						connectionLayers.Add(new ConnectionLayer());

						connectionLayers[1].connections.Add(Point2D.S);
						connectionLayers[1].connections.Add(Point2D.W);

						break;
					}

				case TileType.Source:
					{
						connectionLayers[0].connections.Add(Point2D.N);

						// The parameter picks extra outputs beside N. Values outside 2 to 5 leave
						// only N.
						switch (tile.parameter)
						{
							case 2:
								connectionLayers[0].connections.Add(Point2D.E);
								break;

							case 3:
								connectionLayers[0].connections.Add(Point2D.S);
								break;

							case 4:
								connectionLayers[0].connections.Add(Point2D.E);
								connectionLayers[0].connections.Add(Point2D.S);
								break;

							case 5:
								connectionLayers[0].connections.Add(Point2D.E);
								connectionLayers[0].connections.Add(Point2D.S);
								connectionLayers[0].connections.Add(Point2D.W);
								break;
						}

						break;
					}
			}

			// Only localRotation is baked into the connections. The separate rotation value is
			// stored as its own field.
			for (int i = 0; i < connectionLayers.Count; i++)
			{
				connectionLayers[i] = GameplayUtils.RotateConnectionLayer(connectionLayers[i], tile.localRotation);
			}

			serializedTile = new SerializedTileModel(tile.type, tile.position, tile.id, tile.rotation, connectionLayers, tile.linked);

			serializedLevelModel.serializedTiles.Add(serializedTile);
		}

		serializedLevelModel.stars = stars;
		return serializedLevelModel;
	}

	/// <summary>
	/// Accepts a saved level no larger than the grid on either axis and throws otherwise. It does
	/// not reset tiles that are absent from the model, so the caller clears first.
	/// </summary>
	public void LoadLevel(SerializedLevelModel serializedLevelModel)
	{
		if (serializedLevelModel.size.x > this.size.x || serializedLevelModel.size.y > this.size.y)
		{
			throw new System.Exception("SIZE MISMATCH!");
		}

		foreach (SerializedTileModel model in serializedLevelModel.serializedTiles)
		{
			EditorTile candidate = null;

			// Linear search by grid position. A saved tile with no matching grid cell is skipped.
			foreach (EditorTile tile in tiles)
			{
				if (tile.position == model.position)
				{
					candidate = tile;
					break;
				}
			}

			if (candidate == null)
			{
				continue;
			}

			candidate.type = model.tileType;

			// Only layer 0 is used to work out localRotation and parameter through the graphics
			// lookup. Extra layers, such as DoubleCorner's second one, are not read.
			Tuple<int, int> localRotationAndParameter = LevelEditorGraphicsProvider.GetLocalRotationAndParameter(candidate.type, model.connectionLayers[0].connections);
			candidate.localRotation = localRotationAndParameter.first;
			candidate.parameter = localRotationAndParameter.second;
			candidate.rotation = model.rotation;
			candidate.linked = model.linked;

			// Refreshes the transform and sprites after all fields are set.
			candidate.Configure();
		}
	}

	public void Clear()
	{
		foreach (EditorTile tile in tiles)
		{
			tile.Clear();
		}
	}

	public void SetRotationMode(bool on)
	{
		foreach (EditorTile tile in tiles)
		{
			if (on)
			{
				tile.EnableRotateMode();
			}
			else
			{
				tile.DisableRotateMode();
			}
		}
	}

	public void ResetRotation()
	{
		foreach (EditorTile tile in tiles)
		{
			tile.rotation = 0;
		}
	}

	/// <summary>
	/// Every linked tile receives one shared random rotation, drawn when the first linked tile is
	/// reached. Unlinked Destination, Teleport and Star tiles keep their current rotation.
	/// </summary>
	public void RandomRotation()
	{
		int linkedRotation = 0;

		bool linkedCandidatePicked = false;
		foreach (EditorTile tile in tiles)
		{
			if(tile.linked)
			{
				if(!linkedCandidatePicked)
				{
					// The integer Range excludes its upper bound, so the result runs from 0 to
					// NumItems - 1.
					linkedRotation = UnityEngine.Random.Range(0, typeof(DirectionTetra).NumItems());
					linkedCandidatePicked = true;
				}

				tile.rotation = linkedRotation;
			}
			else if(tile.type != TileType.Destination && tile.type != TileType.Teleport && tile.type != TileType.Star)
			{
				tile.rotation = UnityEngine.Random.Range(0, typeof(DirectionTetra).NumItems());
			}
		}
	}
}
