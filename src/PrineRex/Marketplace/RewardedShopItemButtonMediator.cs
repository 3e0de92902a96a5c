/*
 * Drives the rewarded-video button: it shows the configured reward amount, updates the cooldown
 * countdown each frame and, on tap, asks the current Android activity through the Java bridge to
 * play a video. The reward is granted in RewardVideoCompleted, which calls
 * economyModel.TryAddRewardedCurrency. The subscriptions made in OnRegister are removed in
 * OnRemove.
 */
using PrineRex.Ads;
using PrineRex.Analytics;
using PrineRex.Config;
using PrineRex.Economy;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.EventSystems;

namespace PrineRex.Marketplace
{
    public class RewardedShopItemButtonMediator : TapButtonMediator<RewardedShopItemButton>
    {
        [Inject]
        private IAdsModel adsModel = null;

        [Inject]
        private EconomyConfig economyConfig = null;

        [Inject]
        private AdCompleteSignal adCompleteSignal = null;

        [Inject]
        private EconomyModel economyModel = null;

        public override void OnRegister()
        {
            economyConfig.OnChanged += OnConfigChanged;
            adCompleteSignal.AddListener(OnAdComplete);

            base.OnRegister();

            Refresh();
        }

        public override void OnRemove()
        {
            economyConfig.OnChanged -= OnConfigChanged;
            adCompleteSignal.RemoveListener(OnAdComplete);

            base.OnRemove();
        }

        void Update()
        {
            // Time-limited buttons show the model's remaining time; others get zero, which shows
            // the ready state.
            view.SetTime(view.isTimeLimited ? economyModel.RewardedTimeRemaining : 0);
        }

        private void OnConfigChanged(AbstractConfig config)
        {
            Refresh();
        }

        private void OnAdComplete(AdResultData data)
        {
        }

        private void Refresh()
        {
            // Only the amount depends on config; the countdown is handled in Update.
            view.SetData(economyConfig.rewardedCurrencyAmount);
        }

        protected override void OnClick()
        {
            Debug.Log("视频奖励金币父对象==" + view.transform.name);
            {
                // A video is requested when the button is not time-limited or its cooldown has run
                // out; otherwise the tap only logs.
                if (!view.isTimeLimited || economyModel.RewardedTimeRemaining <= 0)
                {
                    AndroidJavaObject jo = new AndroidJavaClass("com.unity3d.player.UnityPlayer")
                        .GetStatic<AndroidJavaObject>("currentActivity");
                    // The view's GameObject name is the argument passed to the Java method
                    // showVideo.
                    jo.Call("showVideo", view.transform.name);
                }
            }
            Debug.Log("奖励视频按钮名字==" + EventSystem.current.currentSelectedGameObject.transform.name);
        }

        void Start()
        {
            // Places the button at a fixed local position, 150 units below its parent's origin,
            // then logs each coordinate.
            view.transform.localPosition = new Vector3(0.0f, -150.0f, 0.0f);
            Debug.Log("奖励视频坐标=x=" + view.transform.localPosition.x);
            Debug.Log("奖励视频坐标=y=" + view.transform.localPosition.y);
            Debug.Log("奖励视频坐标=z=" + view.transform.localPosition.z);
            // Shown only when the activity reports video ads ready; checked once at start only. A
            // running cooldown shows as the countdown that Update keeps current.
            view.gameObject.SetActive(new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<bool>("hasVideoAds"));
        }

        void RewardVideoCompleted(string ad)
        {
            // Only the exact string "1" adds the rewarded currency, passing true; any other value,
            // including null, is ignored.
            if (ad == "1")
            {
                economyModel.TryAddRewardedCurrency(true);
            }
        }
    }
}
