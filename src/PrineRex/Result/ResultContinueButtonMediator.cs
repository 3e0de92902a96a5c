/*
 * On click, requests a Level-placement ad, dispatches the continue-gameplay signal and hides the
 * result window. It then calls showInters on the current Android activity.
 */
using PrineRex.Ads;
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Result
{
    public class ResultContinueButtonMediator : TapButtonMediator<ResultContinueButton>
    {
        [Inject]
        ContinueGameplaySignal continueGameplay { get; set; }
        [Inject]
        WindowModel windowModel { get; set; }
        [Inject]
        TryShowAdSignal tryShowAd { get; set; }
        
        protected override void OnClick()
        {
            tryShowAd.Dispatch(AdPlacement.Level);
            continueGameplay.Dispatch();
            windowModel.Hide<ResultWindow>();
            using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The using declarations dispose both Java proxies when OnClick returns, after this
            // call has run.
            currentActivity.Call("showInters");
        }
    }
}
