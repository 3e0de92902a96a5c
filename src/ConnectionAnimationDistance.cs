using PrineRex.Utils.Math;

/// <summary>
/// How far from the tile centre a beam leaving by one side starts, in tiles.
/// </summary>
[System.Serializable]
public class ConnectionAnimationDistance
{
	public Point2D direction;
	public float distance;
}
