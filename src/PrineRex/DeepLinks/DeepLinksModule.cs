/*
 * Binds the deep-link signals and model as singletons, then registers deep-link services with the
 * model and initializes it.
 */
using PrineRex.Strange;
using PrineRex.Utils.Tools;
using UnityEngine;

namespace PrineRex.DeepLinks
{
    public class DeepLinksModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<DeepLinkCalledSignal>().ToSingleton();
            injectionBinder.Bind<DeepLinkInitializedSignal>().ToSingleton();
            injectionBinder.Bind<DeepLinksModel>().ToSingleton();
        }

        public override void Initialize()
        {
            DeepLinksModel deepLinksModel = GetInstance<DeepLinksModel>();
            // The Firebase service is added only when the Firebase dependency check passes.
            // Facebook is always added, and Initialize runs after both.
            if (FirebaseDependencies.Check())
            {
                deepLinksModel.AddService(new FirebaseDeepLinksService());
            }
            deepLinksModel.AddService(new FacebookDeepLinksService());
            deepLinksModel.Initialize();
        }
    }
}
