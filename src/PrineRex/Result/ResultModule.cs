/*
 * Wires the result feature. A won-gameplay signal triggers ShowResultWindowCommand, and the
 * continue, restart and level-spin buttons each get their mediator. base.MapBindings runs after
 * these bindings.
 */
using PrineRex.Gameplay;
using PrineRex.Strange;

namespace PrineRex.Result
{
    public class ResultModule : ContextModule
    {
        public override void MapBindings()
        {
            commandBinder.GetBinding<GameplayWonSignal>().To<ShowResultWindowCommand>();
            mediationBinder.BindView<ResultContinueButton>().ToMediator<ResultContinueButtonMediator>();
            mediationBinder.BindView<ResultRestartButton>().ToMediator<ResultRestartButtonMediator>();
            mediationBinder.BindView<LevelSpinButton>().ToMediator<LevelSpinButtonMediator>();
            
            base.MapBindings();
        }
    }
}
