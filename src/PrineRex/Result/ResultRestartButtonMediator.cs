/*
 * On click, requests a Level-placement ad, dispatches the restart signal and hides the result
 * window. It then calls showInters on the current Android activity, in the same order as the
 * continue mediator.
 */
using PrineRex.Ads;
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Result
{
    public class ResultRestartButtonMediator : TapButtonMediator<ResultRestartButton>
    {
        [Inject]
        WindowModel windowModel { get; set; }
        [Inject]
        RestartGameplaySignal restartGameplay { get; set; }
        [Inject]
        TryShowAdSignal tryShowAd { get; set; }

        protected override void OnClick()
        {
            tryShowAd.Dispatch(AdPlacement.Level);
            restartGameplay.Dispatch();
            windowModel.Hide<ResultWindow>();
            using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            using AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Both Java proxies are disposed by their using declarations when the method ends.
            currentActivity.Call("showInters");
        }
    }
}
