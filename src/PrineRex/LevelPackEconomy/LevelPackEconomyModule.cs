/*
 * Registers the pack-economy wiring. The unlock buttons, gift buttons and reward window each get
 * their mediator, and each signal is bound to the command that handles it. Binding
 * WindowShownSignal to TryClaimLevelRewardCommand makes every shown window run that command, which
 * then checks for result windows itself.
 */
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.LevelPackEconomy
{
    public class LevelPackEconomyModule : ContextModule
    {
        public override void MapBindings()
        {
            mediationBinder.BindView<UnlockPackAdButton>().ToMediator<UnlockPackAdButtonMediator>();
            mediationBinder.BindView<UnlockPackCurrencyButton>().ToMediator<UnlockPackCurrencyButtonMediator>();

			mediationBinder.BindView<GiftContinueButton>().ToMediator<GiftContinueButtonMediator>();
			mediationBinder.BindView<GiftDoubleButton>().ToMediator<GiftDoubleButtonMediator>();

            mediationBinder.BindView<LevelPackRewardWindow>().ToMediator<LevelPackRewardWindowMediator>();

            // These three commands, and the reward-window command below, each receive a pack ID
            // from their int signal.
            commandBinder.Bind<ShowLevelPackLockedSignal>().To<ShowLevelPackLockedCommand>();
            commandBinder.Bind<TryUnlockLevelPackAdSignal>().To<TryUnlockLevelPackAdCommand>();
            commandBinder.Bind<TryUnlockLevelPackCurrencySignal>().To<TryUnlockLevelPackCurrencyCommand>();

            commandBinder.Bind<ShowLevelPackRewardSignal>().To<ShowLevelPackRewardCommand>();
            commandBinder.Bind<ClaimLevelPackRewardSignal>().To<ClaimLevelPackRewardCommand>();

            commandBinder.Bind<WindowShownSignal>().To<TryClaimLevelRewardCommand>();
        }
    }
}
