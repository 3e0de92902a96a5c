using PrineRex.Api;
using PrineRex.Strange;

namespace PrineRex.Skins
{
    //Note: Extracted a command for removing coupling when ActiveSkinChanged signal is fired
    //Note2: TApi should be dependent on SkinsModel. This reduces noise in this case.
    public class SetTApiCurrentSkinCommand : TapCommand
    {
        [Inject]
        private SkinsModel skinsModel;

        /// <summary>
        /// Copies the active skin of every category into TApi after each ActiveSkinChanged.
        /// </summary>
        public override void Execute()
        {
            TApi.currentSkin = skinsModel.GetActiveSkins();
        }
    }
}
