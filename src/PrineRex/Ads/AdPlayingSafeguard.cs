/*
 * Records, in real seconds since startup, when an ad last started and last completed, so
 * interstitials can be held back while an ad may still be on screen.
 */
using UnityEngine;

namespace PrineRex.Ads
{
    public class AdPlayingSafeguard
    {
        private float adShowTime;
        private float adCompleteTime;
        private bool isShowing;

        public void AdShown()
        {
            adShowTime = Time.realtimeSinceStartup;
            isShowing = true;
        }

        public void AdComplete()
        {
            adCompleteTime = Time.realtimeSinceStartup;
            isShowing = false;
        }

        /// <summary>
        /// While an ad is showing, another is allowed only 300 seconds after it started (shown at
        /// 100, allowed from 400 if no completion arrives); otherwise it is allowed 10 seconds
        /// after completion. Both times start at zero, so before any ad it passes once startup is
        /// 10 seconds old.
        /// </summary>
        public bool CanShowAd => isShowing ?
            Time.realtimeSinceStartup - adShowTime >= 300 : Time.realtimeSinceStartup - adCompleteTime >= 10;
    }
}
