/*
 * Handles the spin window's double button. A click asks the Android activity to show a video and
 * passes it this object's name. When the DoubleSpin ad completes, a finished result pays the last
 * prize again. The window is then hidden half a second later, whatever the result.
 * RewardVideoCompleted does the same, driven by a string result.
 */
using PrineRex.Ads;
using PrineRex.Strange;

using DG.Tweening;
using PrineRex.Audio;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


using  PrineRex;
using  PrineRex.PlayerPrefs;

namespace PrineRex.Spin
{
    public class SpinDoubleButtonMediator : TapButtonMediator<SpinDoubleButton>
    {
        [Inject]
        private IAdsModel adsModel;
        [Inject]
        private AdCompleteSignal adComplete;
        [Inject]
        private SpinModel spinModel;
        [Inject]
        private WindowModel windowModel;

        public override void OnRegister()
        {
            adComplete.AddListener(OnAdComplete);
            base.OnRegister();
            Debug.Log("转盘双倍父对象" + transform.name);
        }

        public override void OnRemove()
        {
            adComplete.RemoveListener(OnAdComplete);
            base.OnRemove();
        }
        private void OnAdComplete(AdResultData resultData)
        {
            // Results for other placements are ignored, so other ad flows don't close this window.
            if (resultData.placement == AdPlacement.DoubleSpin)
            {
                if (resultData.result == AdResult.Finished)
                {
                    spinModel.DoublePrize();
                }
                Invoke("HideWindow", 0.5f);
            }
        }

        protected override void OnClick()
        {
            Debug.Log("转盘双倍父对象" + transform.name);
            AndroidJavaObject activityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activityClass.GetStatic<AndroidJavaObject>("currentActivity").Call("showVideo", transform.name);
        }

        private void HideWindow()
        {
            windowModel.Hide<SpinWindow>();
        }

        void RewardVideoCompleted(string ad)
        {

            Debug.Log("获得转盘双倍");
            // Only the string "1" doubles the prize; any other value still closes the window.
            if (ad == "1")
            {
                spinModel.DoublePrize();
            }
            
            Invoke("HideWindow", 0.5f);
        }
    }
}
