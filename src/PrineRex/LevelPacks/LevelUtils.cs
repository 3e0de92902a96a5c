/*
 * Formats a level's display name as the one-based pack number, a hyphen and the one-based level
 * number, so pack 0, level 4 gives "1-5".
 */
using PrineRex.Utils.Structures;

namespace PrineRex.LevelPacks
{
    public static class LevelUtils
    {
        public static string GetLevelName(Tuple<int, int> level)
        {
            // In the tuple overload, first is the pack and second is the level.
            return GetLevelName(level.first, level.second);
        }

        public static string GetLevelName(int packID, int levelID)
        {
            return GetLevelName((packID + 1).ToString(), levelID);
        }

        private static string GetLevelName(string packName, int levelID)
        {
            return packName + "-" + (levelID + 1);
        }
    }
}
