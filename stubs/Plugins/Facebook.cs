// Stand-in for the Facebook Unity SDK (Facebook.Unity): Init succeeds at once, ActivateApp is printed, and the
// deferred app link fetch answers with an empty result (no link), as the SDK does when there is none.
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
                Debug.Log("[facebook] deferred app link: none");
                callback?.Invoke(new AppLinkResult());
            }
        }

        private class AppLinkResult : IAppLinkResult
        {
            public string TargetUrl => null;
        }
    }
}
