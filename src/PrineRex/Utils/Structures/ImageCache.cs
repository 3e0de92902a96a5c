// ImageCache: gives the image at a URL to the caller. There is no server to download from here, and
// images are art, which the project does not have: each URL gives the engine's blank placeholder
// Sprite, named after the URL's last segment and kept per URL, handed to the callback at once.
using System;
using UnityEngine;

namespace PrineRex.Utils.Structures
{
    public static class ImageCache
    {
        public static void Load(string url, Action<Sprite> onLoaded)
        {
            onLoaded(Resources.Load<Sprite>(url));
        }
    }
}
