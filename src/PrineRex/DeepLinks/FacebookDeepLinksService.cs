/*
 * Deep link source backed by the Facebook SDK: it makes sure the SDK is initialized, activates the
 * app, then asks once for deferred app link data and reports that link's origin query value
 * through DeeplinkCallback.
 */
using Facebook.Unity;
using System;
using UnityEngine;
using UnityEngine.Events;
using PrineRex.Utils.Parse;
using PrineRex.Utils.Extensions;

namespace PrineRex.DeepLinks
{
    public class FacebookDeepLinksService : IDeepLinksService
    {
        public UnityAction<string> DeeplinkCallback { get; set; }

        public void Initialize()
        {
            if (FB.IsInitialized)
            {
                Debug.Log("[FacebookDeepLinksService] Facebook service already initialized - proceeding with app activation");
                Activate();
            }
            else
            {
                Debug.Log("[FacebookDeepLinksService] Facebook not initialized - proceeding with initialization");
                // Activation then runs only from OnInitCompleted, and only if the SDK reports
                // itself initialized; otherwise the failure is logged and no link is fetched.
                FB.Init(OnInitCompleted);
            }
        }

        private void OnInitCompleted()
        {
            if (FB.IsInitialized) 
            {
                Debug.Log("[FacebookDeepLinksService] Facebook service initialization completed - proceeding with app activation");
                Activate();
            }
            else
            {
                Debug.LogError("[FacebookDeepLinksService] Failed to initialize facebook service");
            }
        }

        private void Activate()
        {
            FB.ActivateApp();
            FB.Mobile.FetchDeferredAppLinkData(OnDeepLinkCallback);
        }

        private void OnDeepLinkCallback(IAppLinkResult result)
        {
            // Null results and target URLs without the text origin are dropped silently; the check
            // is a plain substring test over the whole URL, not a query key test.
            if (result != null && result.TargetUrl != null && result.TargetUrl.Contains("origin"))
            {
                string origin = URLUtils.GetQueryValue(result.TargetUrl, "origin");
                DeeplinkCallback.Dispatch(origin);
            }
        }
    }
}
