/*
 * Loads the level-pack save from its key as LevelPacksSave, so that migration can change it and
 * flush it back.
 */
using PrineRex.LevelPacks;

namespace PrineRex.SaveCompatibility
{
    public class OldLevelPacksModel : CompatibilityJSONSave<LevelPacksSave>
    {
        public OldLevelPacksModel() : base("LevelPacks.Save")
        {
        }

        public LevelPacksSave Save => save;
    }

    public class OldLevelPacksSave
    {
    }
}
