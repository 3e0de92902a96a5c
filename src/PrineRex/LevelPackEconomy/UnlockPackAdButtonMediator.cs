/*
 * On tap, dispatches TryUnlockLevelPackAdSignal with the pack ID stored on the button.
 */
using PrineRex.Ads;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.LevelPackEconomy
{
    public class UnlockPackAdButtonMediator : TapButtonMediator<UnlockPackAdButton>
    {
        [Inject] private TryUnlockLevelPackAdSignal tryUnlockLevelPackAd;
        [Inject] private IAdsModel adsModel;

        protected override void OnClick()
        {
            Debug.Log("解锁包=0=");
            Debug.Log("解锁包的父对象=="+transform.name);
            tryUnlockLevelPackAd.Dispatch(view.PackID);
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnAdCompleteYX(string ad)
        {
        }

        void Start()
        {
            // The ad button's GameObject is deactivated as soon as this mediator starts, so the
            // button is not visible in the locked window.
            view.transform.gameObject.SetActive(false);

        }
    }
}
