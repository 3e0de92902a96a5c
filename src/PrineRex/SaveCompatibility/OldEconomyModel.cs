/*
 * Loads the economy save in the old layout from its key, so that its hints, unlocked skin IDs and
 * active skin can be migrated.
 */
using System.Collections.Generic;

namespace PrineRex.SaveCompatibility
{
    public class OldEconomyModel : CompatibilityJSONSave<OldEconomySave>
    {
        public OldEconomyModel() : base("Economy.Save")
        {
        }

        public OldEconomySave Save => save;
    }

    [System.Serializable]
    public class OldEconomySave
    {
        public int hints;

        public List<string> skinItems = new List<string>();
        public string activeSkin = "default";
    }
}
