/*
 * Binds FTUEModel and FTUERefreshSignal as singletons, then in Initialize calls FTUEModel.Init so
 * it listens for loaded levels and computes its first state.
 */
using UnityEngine;

namespace PrineRex.FTUE
{
    public class FTUEModule : PrineRex.Strange.ContextModule
    {
        public FTUEModule() { }

        public override void MapBindings()
        {
            injectionBinder.Bind<FTUEModel>().ToSingleton();
            injectionBinder.Bind<FTUERefreshSignal>().ToSingleton();
        }

        public override void Initialize()
        {
            injectionBinder.GetInstance<FTUEModel>().Init();
        }
    }
}
