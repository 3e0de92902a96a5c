/*
 * Prepares a spin window before it is shown. It fills the wheel with the configured amounts and
 * picks the prize slot, which also records whether this is the daily spin. It then asks the
 * Android activity whether a video ad is available to offer doubling.
 */
using PrineRex.Ads;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Spin
{
    [JetBrains.Annotations.UsedImplicitly]
    public class SpinWindowConstructor : IWindowConstructor<SpinWindow>
    {
        [Inject]
        private SpinModel spinModel;
        [Inject]
        private SpinConfig spinConfig;
        [Inject]
        private IAdsModel adsModel;
        private readonly bool isDailySpin;


        public SpinWindowConstructor(bool isDailySpin)
        {
            this.isDailySpin = isDailySpin;
        }

        public void Construct(SpinWindow window)
        {
            window.SetData(spinConfig.GetPrizesArray(), spinModel.GetPrizeIndex(isDailySpin));
            window.SetCanDouble(new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<bool>("hasVideoAds"));
        }
    }
}
