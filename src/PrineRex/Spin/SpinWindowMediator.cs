/*
 * Pays the prize when the wheel stops. On OnSpinComplete it first refreshes from the Android
 * activity whether doubling is offered, then claims the prize. The handler is added on register
 * and removed on remove.
 */
using PrineRex.Strange;
using PrineRex.Windows;

using UnityEngine;
using UnityEngine.SceneManagement;


using  PrineRex;
using  PrineRex.PlayerPrefs;

namespace PrineRex.Spin
{
    public class SpinWindowMediator : TapMediator<SpinWindow>
    {
        [Inject]
        private SpinModel spinModel;
        [Inject]
        private PrineRex.Ads.IAdsModel adsModel;

        public override void OnRegister()
        {
            view.OnSpinComplete += OnSpinComplete;
        }

        public override void OnRemove()
        {
            view.OnSpinComplete -= OnSpinComplete;
        }

        private void OnSpinComplete()
        {
            view.SetCanDouble(new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity").Call<bool>("hasVideoAds"));
            spinModel.ClaimPrize();
        }
    }
}
