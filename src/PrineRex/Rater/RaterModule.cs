/*
 * Binds RaterModel as a singleton and AndroidRaterService as the singleton IRaterService, and maps
 * the rate button view to its mediator.
 */
using PrineRex.Analytics;
using PrineRex.Strange;

namespace PrineRex.Rater
{
    public class RaterModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<RaterModel>().ToSingleton();
            injectionBinder.Bind<IRaterService>().To<AndroidRaterService>().ToSingleton();

            mediationBinder.BindView<RateButton>().ToMediator<RateButtonMediator>();
        }
    }
}
