/*
 * Binds LocalizationModel and ILanguageProvider as singletons, with PreciseLocaleProvider
 * providing the language.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Localization {
    public class LocalizationModule : ContextModule {
        public override void MapBindings() {
            injectionBinder.Bind<LocalizationModel>().ToSingleton();
            injectionBinder.Bind<ILanguageProvider>().To<PreciseLocaleProvider>().ToSingleton();
        }
    }
}
