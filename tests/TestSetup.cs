using System.Collections.Generic;
using System.Linq;
using PrineRex.Utils.Math;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Small level builders shared by the tests.</summary>
static class TestLevels
{
    /// <summary>A tile record; dirs lists its sides as N/E/S/W letters, '|' starts the next layer.</summary>
    public static SerializedTileModel Tile(TileType type, int x, int y, string dirs = "", int rotation = 0, bool linked = false)
    {
        var layers = dirs.Split('|').Select(l => new ConnectionLayer(l.Select(c => Point2D.FromDirection(System.Enum.Parse<DirectionTetra>(c.ToString()))).ToList())).ToList();
        return new SerializedTileModel(type, new Point2D(x, y), 0, rotation, layers, linked);
    }

    /// <summary>A level of the given size through LevelFactory; tile ids follow the argument order.</summary>
    public static LevelModel Level(int width, int height, params SerializedTileModel[] tiles)
    {
        var serialized = ScriptableObject.CreateInstance<SerializedLevelModel>();
        serialized.size = new Point2D(width, height);
        serialized.serializedTiles = new List<SerializedTileModel>(tiles);
        for (int i = 0; i < tiles.Length; i++)
            tiles[i].id = i;
        return LevelFactory.CreateLevelModel(serialized);
    }

    /// <summary>Every tile's type, place, rotation, link and sides, to compare levels.</summary>
    public static string Describe(LevelModel level)
    {
        var serialized = LevelFactory.SerializeLevelModel(level);
        return level.size + ": " + string.Join("; ", serialized.serializedTiles.Select(t => t.id + " " + t.tileType + t.position + " r" + t.rotation + (t.linked ? " L " : " ")
            + string.Join("|", t.connectionLayers.Select(l => string.Concat(l.connections.Select(c => c.ToDirection().ToString())))))); 
    }

    /// <summary>The level wrapper on a new object, with the generator parameter assets.</summary>
    public static LevelGeneratorWrapper Wrapper()
    {
        EngineHost.Reset();
        var wrapper = new GameObject("LevelGenerator").AddComponent<LevelGeneratorWrapper>();
        // The list is a serialized field that the Gameplay scene fills; nothing else sets it.
        typeof(LevelGeneratorWrapper).GetField("generatorParameters", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(wrapper, Resources.LoadAll<LevelGeneratorParameters>("Generator").OrderBy(p => p.id).ToList());
        return wrapper;
    }
}
