/*
 * Unlocks a pack after a rewarded ad. If the LevelPack ad starts, the command listens for ad
 * completion and retains itself. The matching completion unlocks the pack, loads its first level,
 * switches to the pack tab, hides the locked window and releases the command. OnAdCompleteYX runs
 * the same unlock sequence directly, without touching the listener.
 */
using PrineRex.Ads;
using PrineRex.Analytics;
using PrineRex.LevelPacks;
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Utils.Structures;
using PrineRex.Windows;
using UnityEngine;
using PrineRex.Tab;

namespace PrineRex.LevelPackEconomy
{
    public class TryUnlockLevelPackAdCommand : TapCommand
    {
        [Inject] int packID;
        [Inject] IAdsModel adsModel;
        [Inject] ShowTabSignal showTabSignal;
        [Inject] AdCompleteSignal adCompleteSignal;
        [Inject] LevelPacksModel levelPacksModel;
        [Inject] ShowLevelPackSignal showLevelPack;
        [Inject] LoadGameplaySignal loadGameplay;
        [Inject] WindowModel windowModel;

        public override void Execute()
        {
			Debug.Log("解锁包=1=");
            // When no ad is shown, nothing is subscribed or retained, so the command ends at once.
            if (adsModel.TryShowAd(AdPlacement.LevelPack))
            {
                adCompleteSignal.AddListener(OnAdComplete);
                Retain();
            }
        }

        void OnAdComplete(AdResultData resultData)
        {
            // Completions for other placements are ignored, and the listener stays attached.
            if (resultData.placement != AdPlacement.LevelPack)
                return;
            adCompleteSignal.RemoveListener(OnAdComplete);
            Debug.Log("解锁包=2=");
			AnalyticsDataHelper.packUnlockedSource = PackUnlockedSource.Ad;
            levelPacksModel.UnlockPack(packID);
            loadGameplay.Dispatch(new Tuple<int, int>(packID, 0));
            showTabSignal.Dispatch(TabType.LevelPacks);
            showLevelPack.Dispatch(packID);
            windowModel.Hide<LevelPackLockedWindow>();
            Release();
        }
			public void OnAdCompleteYX()
			{
            Debug.Log("解锁包=4=");
				AnalyticsDataHelper.packUnlockedSource = PackUnlockedSource.Ad;
				levelPacksModel.UnlockPack(packID);
				loadGameplay.Dispatch(new Tuple<int, int>(packID, 0));
				showTabSignal.Dispatch(TabType.LevelPacks);
				showLevelPack.Dispatch(packID);
				windowModel.Hide<LevelPackLockedWindow>();
				Release();
			}
		}
	}
