/*
 * Hides the no-ads window through WindowModel as soon as the ads-removed signal fires. It listens
 * only between OnRegister and OnRemove, so an open no-ads window closes once ads are removed.
 */
using PrineRex.Ads;
using PrineRex.Strange;
using PrineRex.Windows;

namespace PrineRex.NoAds
{
    public class NoAdsWindowMediator : TapMediator<NoAdsWindow>
    {
        [Inject]
        AdsRemovedSignal adsRemoved { get; set; }
        [Inject]
        WindowModel windowModel { get; set; }

        public override void OnRegister()
        {
            adsRemoved.AddListener(OnAdsRemoved);
        }

        public override void OnRemove()
        {
            adsRemoved.RemoveListener(OnAdsRemoved);
        }

        void OnAdsRemoved()
        {
            windowModel.Hide<NoAdsWindow>();
        }
    }
}
