/*
 * Mirrors hint state to TApi: bound to both the hint activated and hint deactivated signals, it
 * reads HintsModel when it runs and fires the matching TApi event.
 */
using UnityEngine;
using PrineRex.Strange;
using PrineRex.Api;
using PrineRex.Utils.Extensions;

namespace PrineRex.Gameplay
{
    public class DispatchTApiHintCommand : TapCommand
    {
        [Inject] private HintsModel hintsModel;

        public DispatchTApiHintCommand() { }

        public override void Execute()
        {
            if (hintsModel.IsHintActive)
                TApi.HintsActivated.Dispatch();
            else
                TApi.HintsDeactivated.Dispatch();
        }
    }
}
