/*
 * Gives migration code read and write access to the save stored under the Skins.Save key.
 */
using PrineRex.Skins;

namespace PrineRex.SaveCompatibility
{
    public class NewSkinsModel : CompatibilityJSONSave<SkinsSave>
    {
        public NewSkinsModel() : base("Skins.Save")
        {
        }

        public SkinsSave Save => save;
    }
}
