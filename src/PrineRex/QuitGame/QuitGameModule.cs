/*
 * Registers view-to-mediator bindings for the quit feature: the try-quit button and the close-app
 * button each get their own mediator.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.QuitGame
{
    public class QuitGameModule : ContextModule
    {
        public override void MapBindings()
        {
            mediationBinder.BindView<TryQuitGameButon>().ToMediator<TryQuitGameButtonMediator>();
            mediationBinder.BindView<CloseAppButton>().ToMediator<CloseAppButtonMediator>();
        }
    }
}
