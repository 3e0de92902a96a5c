// Stand-in for the Facebook Unity SDK (Facebook.Unity): Init succeeds at once, ActivateApp is printed, and the
// deferred app link fetch answers on the next frame (as the SDK answers through its own object) with the link in
// FACEBOOK_DEFERRED_APP_LINK, or with an empty result (no link) when it is unset, as the SDK does when there is none.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public interface IResult { }

    public interface IAppLinkResult : IResult
    {
        string TargetUrl { get; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }

        public static void Init(InitDelegate onInitComplete = null)
        {
            Debug.Log("[facebook] init");
            IsInitialized = true;
            onInitComplete?.Invoke();
        }

        public static void ActivateApp() => Debug.Log("[facebook] activate app");

        public static class Mobile
        {
            public static void FetchDeferredAppLinkData(FacebookDelegate<IAppLinkResult> callback = null)
            {
                string url = Environment.GetEnvironmentVariable("FACEBOOK_DEFERRED_APP_LINK") is { Length: > 0 } link ? link : null;
                var plugin = new GameObject("UnityFacebookSDKPlugin").AddComponent<Plugin>();
                UnityEngine.Object.DontDestroyOnLoad(plugin.gameObject);
                plugin.answer = () =>
                {
                    Debug.Log("[facebook] deferred app link: " + (url ?? "none"));
                    callback?.Invoke(new AppLinkResult { TargetUrl = url });
                };
            }
        }

        private class Plugin : MonoBehaviour
        {
            public Action answer;

            void Update()
            {
                Destroy(gameObject);
                answer();
            }
        }

        private class AppLinkResult : IAppLinkResult
        {
            public string TargetUrl { get; init; }
        }
    }
}
