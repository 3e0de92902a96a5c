/*
 * Config asset for the rater: store bundle IDs, plus the try limit and minimum completed levels
 * that RaterModel checks.
 */
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.Rater
{
    [CreateAssetMenu(fileName = "RaterConfig", menuName = "PrineRex/RaterConfig")]
    public class RaterConfig : AbstractConfig
    {
        public string itunesBundleID;
        public string googlePlayBundleID;
        public int maxTryCount;
        public int minLevelsCompleted;
    }
}
