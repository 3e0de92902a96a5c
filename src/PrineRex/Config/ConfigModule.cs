/*
 * Binds the config model, a remote config service and the change signal, choosing the Firebase
 * service when its dependency check passes and a null service otherwise. After Init, every config
 * the model returns is bound under its own runtime type, so each config can be injected by its
 * concrete class.
 */
using PrineRex.Strange;
using PrineRex.Utils.Tools;

namespace PrineRex.Config
{   
    public class ConfigModule : ContextModule
    {
        public override void MapBindings()
        {
            injectionBinder.Bind<ConfigModel>().To<ConfigModel>().ToSingleton();
            if (FirebaseDependencies.Check())
            {
                injectionBinder.Bind<IRemoteConfigService>().To<FirebaseRemoteConfigService>().ToSingleton();
            }
            else
            {
                injectionBinder.Bind<IRemoteConfigService>().To<NullRemoteConfigService>().ToSingleton();
            }
            injectionBinder.Bind<ConfigChangedSignal>().ToSingleton();
        }

        public override void Initialize()
        {
            this.GetInstance<ConfigModel>().Init();
            var configs = this.GetInstance<ConfigModel>().GetAllConfigs();
            foreach (var config in configs)
            {
                // Uses GetType rather than the declared type, so each config is bound under its
                // concrete class.
                injectionBinder.Bind(config.GetType()).ToValue(config);
            }
        }
    }
}
