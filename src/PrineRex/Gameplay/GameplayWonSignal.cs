/*
 * Signal announcing a won level, with its result as payload.
 */
using UnityEngine;
using UnityEngine.Events;
using PrineRex.Strange;

namespace PrineRex.Gameplay
{
    public class GameplayWonSignal : TapSignal<GameplayWinData> { }

    /// <summary>
    /// Read-only win result; SaveLevelCompletedCommand stores packID, levelID and stars, and does
    /// not read totalStars.
    /// </summary>
    public class GameplayWinData
    {
        public readonly int packID;
        public readonly int levelID;
        public readonly int stars;
        public readonly int totalStars;

        public GameplayWinData(int packID, int levelID, int stars, int totalStars)
        {
            this.packID = packID;
            this.levelID = levelID;
            this.stars = stars;
            this.totalStars = totalStars;
        }
    }
}
