/*
 * Registers EconomyModel with the injector as a single shared instance for the whole context.
 */
using UnityEngine;
using PrineRex.Strange;

namespace PrineRex.Economy
{
    public class EconomyModule : ContextModule
    {
        public EconomyModule() { }

        public override void MapBindings()
        {
            injectionBinder.Bind<EconomyModel>().ToSingleton();
        }
    }
}
