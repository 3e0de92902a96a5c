/*
 * Level data for saving: id, grid size and serialized tiles.
 */
using System.Collections.Generic;
using PrineRex.LevelPacks;
using PrineRex.Utils.Math;

public class SerializedLevelModel : LevelConfig
{
    public int id;
    public Point2D size;
    public List<SerializedTileModel> serializedTiles;
}
