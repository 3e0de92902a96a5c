/*
 * Builds LevelModel objects from a size or from a SerializedLevelModel, and turns a LevelModel
 * back into a SerializedLevelModel. Loading creates an empty level of the stored size, then
 * creates, initializes and adds each stored tile; saving scans every grid cell and keeps only
 * occupied ones.
 */
using System.Collections.Generic;
using PrineRex.Utils.Math;
using UnityEngine;

public static class LevelFactory
{
    public static LevelModel CreateLevelModel(Point2D size)
    {
        return new LevelModel(size);
    }

    public static LevelModel CreateLevelModel(SerializedLevelModel serializedLevelModel)
    {
        var levelModel = CreateLevelModel(serializedLevelModel.size);
        foreach (var serializedTileModel in serializedLevelModel.serializedTiles)
        {
            var tileModel = TileFactory.CreateTileModel(serializedTileModel, levelModel);
            // Each tile is created with a reference to the level and initialized before it is
            // added.
            tileModel.Initialize();

            levelModel.AddTile(tileModel);
        }
        

        return levelModel;
    }

    public static SerializedLevelModel SerializeLevelModel(LevelModel levelModel)
    {
        // The result is an in-memory ScriptableObject; this method does not save it as an asset.
        var levelModelAsset = ScriptableObject.CreateInstance<SerializedLevelModel>();
        levelModelAsset.size = levelModel.size;

        levelModelAsset.serializedTiles = new List<SerializedTileModel>();
        // Cells are visited column by column, x outer and y inner, and empty cells are skipped, so
        // the list can be shorter than size.x times size.y.
        for (int x = 0; x < levelModel.size.x; x++)
        {
            for (int y = 0; y < levelModel.size.y; y++)
            {
                var tile = levelModel.GetTile(x, y);
                if (tile != null)
                {
                    levelModelAsset.serializedTiles.Add(TileFactory.SerializeTileModel(tile));
                }
            }
        }

        return levelModelAsset;
    }


}
