/*
 * Holds the AppsFlyer key strings as a Unity asset, created from the PrineRex menu.
 */
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.Analytics
{
    [CreateAssetMenu(fileName = "AppsFlyerConfig.asset", menuName = "PrineRex/AppsFlyerConfig")]
    public class AppsFlyerConfig : AbstractConfig
    {
        public string DEVELOPER_KEY;
        public string ANDROID_KEY;
        public string IOS_KEY;
    }
}
