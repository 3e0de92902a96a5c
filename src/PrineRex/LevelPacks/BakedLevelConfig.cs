/*
 * A level asset that adds an integer seed and a parametersID to the base level fields.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace PrineRex.LevelPacks
{
    public class BakedLevelConfig : LevelConfig
    {
        [UsedImplicitly] public int seed;
        [UsedImplicitly] public int parametersID;
    }
}
