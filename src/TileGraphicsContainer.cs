/*
 * Maps a tile type and its connection directions to the sprites and settings that a TileView
 * needs. TileGraphics and SpecificTileSprite are serialized entries on the TilesGraphicsContainer
 * asset. GetTileGraphicsWithRotation copies the type's shared settings. When the type has no
 * default sprite, it looks for a specific sprite whose connection code matches the tile's code in
 * some rotation, and it records that rotation.
 */
using System.Collections.Generic;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Math;
using UnityEngine;

[System.Serializable]
public class TileGraphics 
{
	public TileType type;
	public Sprite defaultSprite;
	public Sprite additionalSprite;
	public List<SpecificTileSprite> specificSprites;
	public Sprite glow;
	public bool rotatable;
	public List<ConnectionAnimationDistance> connectionDistances;
}

[System.Serializable]
public class SpecificTileSprite 
{
	/// <summary>
	/// Matched as an exact string against the code built from a tile's connections.
	/// </summary>
	public string connectionsString;
	public Sprite sprite;
}

[CreateAssetMenu(fileName = "TileGraphicsContainer", menuName = "LaserMaster/TileGraphicsContainer")]
public class TilesGraphicsContainer : ScriptableObject 
{
	[SerializeField] List<TileGraphics> tileGraphics;
	[SerializeField] Sprite link;
	[SerializeField] Sprite hint;

	public TileGraphicsUsableData GetTileGraphicsWithRotation(TileType type, List<Point2D> connections, bool linked) 
	{
		TileGraphicsUsableData tileGraphicsData = new TileGraphicsUsableData();
		// Find returns null when no entry has this type, and the next line then throws.
		TileGraphics graphics = tileGraphics.Find(x => x.type == type);
		// The list is new, so changes to it leave the asset's list alone.
		tileGraphicsData.connectionDistances = new List<ConnectionAnimationDistance>(graphics.connectionDistances);
		tileGraphicsData.mainSprite = graphics.defaultSprite;
		tileGraphicsData.glowSprite = graphics.glow;
		tileGraphicsData.linkSprite = linked ? link : null;
		tileGraphicsData.additionalSprite = graphics.additionalSprite;
		tileGraphicsData.rotatable = graphics.rotatable;
		tileGraphicsData.hintSprite = hint;
		if (tileGraphicsData.mainSprite == null) 
		{
			string connectionsCode = GameplayViewUtils.GetConnectionsSpriteCodeFromList(connections);
			// Each pass tests the current code against every specific sprite. After a failed pass
			// the code is rotated once, for as many passes as DirectionTetra has members.
			for (int i = 0; i < typeof(DirectionTetra).NumItems(); i++) 
			{
				for (int j = 0; j < graphics.specificSprites.Count; j++) 
				{
					if (graphics.specificSprites[j].connectionsString == connectionsCode) 
					{
						tileGraphicsData.mainSprite = graphics.specificSprites[j].sprite;
						// With n directions this gives (n - i) % n. If n is 4, a match on pass 0
						// gives 0 and a match on pass 1 gives 3, which undoes the rotation applied
						// to the code.
						tileGraphicsData.rotation = (typeof(DirectionTetra).NumItems() - i) % typeof(DirectionTetra).NumItems();
						// The parameter is set only for sources. Codes not listed here leave it at
						// 0.
						if (type == TileType.Source && connectionsCode != null) {
							switch (connectionsCode) 
							{
								case "1000":
									tileGraphicsData.parameter = 1;
									break;
								case "1100":
									tileGraphicsData.parameter = 2;
									break;
								case "1010":
									tileGraphicsData.parameter = 3;
									break;
								case "1110":
									tileGraphicsData.parameter = 4;
									break;
								case "1111":
									tileGraphicsData.parameter = 5;
									break;
							}
						}
						return tileGraphicsData;
					}
				}
				connectionsCode = GameplayViewUtils.RotateSpriteCode(connectionsCode);
			}
		}
		// If no specific sprite matches in any rotation, mainSprite stays null and rotation stays
		// 0.
		return tileGraphicsData;
	}
}
