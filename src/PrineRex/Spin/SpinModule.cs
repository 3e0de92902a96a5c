/*
 * Registers the spin feature: the signal and model as singletons, mediators for the window and the
 * double button, and the signal bound to the command that opens the window.
 */
using PrineRex.Strange;

namespace PrineRex.Spin
{
    public class SpinModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<ShowSpinWindowSignal>().ToSingleton();

            injectionBinder.Bind<SpinModel>().ToSingleton();

            mediationBinder.BindView<SpinWindow>().ToMediator<SpinWindowMediator>();
            mediationBinder.BindView<SpinDoubleButton>().ToMediator<SpinDoubleButtonMediator>();

            commandBinder.Bind<ShowSpinWindowSignal>().To<ShowSpinWindowCommand>();
        }
    }
}
