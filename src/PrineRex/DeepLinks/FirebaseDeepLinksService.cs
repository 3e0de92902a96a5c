/*
 * Deep link source backed by Firebase Dynamic Links: Initialize subscribes to DynamicLinkReceived,
 * and each received link's origin query value is reported through DeeplinkCallback until the
 * finalizer unsubscribes.
 */
using Firebase.DynamicLinks;
using System;
using UnityEngine;
using UnityEngine.Events;
using PrineRex.Utils.Parse;
using PrineRex.Utils.Extensions;

namespace PrineRex.DeepLinks
{
    public class FirebaseDeepLinksService : IDeepLinksService
    {
        public UnityAction<string> DeeplinkCallback { get; set; }

        public void Initialize()
        {
            try
            {
                // A failure to subscribe is logged, not thrown, so the other services in
                // DeepLinksModel's loop still initialize.
                DynamicLinks.DynamicLinkReceived += OnDeepLinkCallback;
            }
            catch(Exception e)
            {
                Debug.LogError($"[FirebaseDeepLinksService] An exception has occured: {e.Message}");
            }
        }

        private void OnDeepLinkCallback(object sender, EventArgs args)
        {
            ReceivedDynamicLinkEventArgs dynamicLinkArgs = args as ReceivedDynamicLinkEventArgs;
            // Only the query part of the URL, as given by Uri.Query, is handed to GetQueryValue.
            string origin = URLUtils.GetQueryValue(dynamicLinkArgs.ReceivedDynamicLink.Url.Query, "origin");
            DeeplinkCallback.Dispatch(origin);
        }

        ~FirebaseDeepLinksService()
        {
            try
            {
                DynamicLinks.DynamicLinkReceived -= OnDeepLinkCallback;
            }
            catch (Exception e)
            {
                Debug.LogError($"[FirebaseDeepLinksService] An exception has occured: {e.Message}");
            }
        }
    }
}
