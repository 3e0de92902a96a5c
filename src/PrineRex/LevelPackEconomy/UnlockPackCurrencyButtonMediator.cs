/*
 * On tap, dispatches TryUnlockLevelPackCurrencySignal with the pack ID that the locked window
 * stored on the button.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPackEconomy
{
    public class UnlockPackCurrencyButtonMediator : TapButtonMediator<UnlockPackCurrencyButton>
    {
        [Inject] private TryUnlockLevelPackCurrencySignal tryUnlockLevelPackCurrency;

        protected override void OnClick()
        {
            tryUnlockLevelPackCurrency.Dispatch(view.PackID);
        }
    }
}
