/*
 * Base asset for a level: a star count, which packs sum into their totals, and a tutorial flag.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace PrineRex.LevelPacks
{
    public abstract class LevelConfig : ScriptableObject
    {
        [UsedImplicitly] public int stars;
        [UsedImplicitly] public bool isTutorial;
    }
}
