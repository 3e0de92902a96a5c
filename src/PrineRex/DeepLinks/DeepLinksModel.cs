/*
 * Collects deep link services, forwards every origin they report as a DeepLinkCalledSignal, and
 * persists the first origin ever seen as the install origin. Services must be added with
 * AddService before Initialize, because Initialize initializes only the services already in the
 * list and then starts a 10 second wait. After the wait, if no origin was stored, "default" is
 * saved, and DeepLinkInitializedSignal is dispatched with the stored value.
 */
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using PrineRex.PlayerPrefs;
using PrineRex.Utils.Behaviours;
using UnityEngine;

namespace PrineRex.DeepLinks
{
    [UsedImplicitly]
    public class DeepLinksModel
    {
        [Inject] private DeepLinkInitializedSignal deepLinkInitialized;
        [Inject] private DeepLinkCalledSignal deepLinkCalled;

        private readonly List<IDeepLinksService> services;

        private const float WAIT_TIME_SEC = 10f;
        private const string DEFAULT_INSTALL_ORIGIN = "default";

        /// <summary>
        /// Persisted under its key, so once set it survives restarts and later deep links never
        /// overwrite it.
        /// </summary>
        private readonly StringPP installOrigin = new StringPP("DeepLinks.InstallOrigin");

        public DeepLinksModel()
        {
            services = new List<IDeepLinksService>();
        }

        public void Initialize()
        {
            foreach (var service in services)
                service.Initialize();
            CoroutineManager.StartCoroutine(WaitAndSetInstallOrigin());
        }

        public void AddService(IDeepLinksService service)
        {
            service.DeeplinkCallback += OnDeeplinkCallback;
            services.Add(service);
        }

        private void OnDeeplinkCallback(string origin)
        {
            // Every deep link is announced, even when the install origin is already set.
            deepLinkCalled.Dispatch(origin);
            TrySaveInstallOrigin(origin);
        }

        private void TrySaveInstallOrigin(string origin)
        {
            if (string.IsNullOrEmpty(installOrigin.Value))
                installOrigin.Value = origin;
        }

        private IEnumerator WaitAndSetInstallOrigin()
        {
            yield return new WaitForSeconds(WAIT_TIME_SEC);
            TrySaveInstallOrigin(DEFAULT_INSTALL_ORIGIN);
            deepLinkInitialized.Dispatch(installOrigin);
        }

        ~DeepLinksModel()
        {
            foreach (var service in services)
                service.DeeplinkCallback -= OnDeeplinkCallback;
        }
    }
}
