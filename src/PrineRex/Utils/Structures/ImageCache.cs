// ImageCache: gives the image at a URL to the caller once it is downloaded. This build has no
// network (no server to load from), so no download can succeed: Load logs the URL and never calls
// back. Cross-promo entries then stay not ready (CrossPromoData.IsReady) and are not shown, and
// the ad flow goes on to the rater or the ad.
using System;
using UnityEngine;

namespace PrineRex.Utils.Structures
{
    public static class ImageCache
    {
        public static void Load(string url, Action<Sprite> onLoaded)
        {
            Debug.LogFormat("[ImageCache] No network: '{0}' not loaded.", url);
        }
    }
}
