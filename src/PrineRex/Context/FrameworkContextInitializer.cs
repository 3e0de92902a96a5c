/*
 * Runs once at start-up to apply app-wide settings and choose the first screen. It logs an
 * app-start event, caps the frame rate at 60 and reapplies the cap on regaining focus, sizes the
 * tween pool and passes the binder to TApi. It then opens gameplay on the current level if its
 * pack is unlocked, otherwise the level-packs tab for the current pack, and starts music.
 */
using DG.Tweening;
using strange.extensions.injector.api;
using PrineRex.Api;
using PrineRex.Audio;
using PrineRex.Analytics;
using PrineRex.Gameplay;
using PrineRex.LevelPacks;
using PrineRex.LevelPackEconomy;
using PrineRex.Tab;
using PrineRex.Utils.Tools;
using UnityEngine;

namespace PrineRex.Context
{
    public class FrameworkContextInitializer : PrineRex.Strange.IContextInitializer
    {
        [Inject]
        private LoadGameplaySignal loadGameplay;

        [Inject]
        private TabModel tabModel;

        [Inject]
        private IInjectionBinder injectionBinder;

        [Inject]
        private LevelPacksModel levelPacksModel;

        [Inject] 
        private IAnalyticsService analyticsService;

        [Inject] 
        private AudioPlayerModel audioPlayerModel;

        [Inject] 
        private ShowLevelPackLockedSignal showLevelPackLocked;

        public void InitializeContext()
        {
            analyticsService.LogEvent(AnalyticsEvent.Create("AppStart").Parameter("firebaseDependencies", FirebaseDependencies.Check()));
            Application.targetFrameRate = 60;
            PrineRex.Utils.Behaviours.ApplicationFocusManager.ApplicationFocusChanged += focus =>
            {
                // Only regaining focus restores the cap; losing focus changes nothing.
                if (focus)
                {
                    Application.targetFrameRate = 60;
                }
            };
            // Reserves room for 500 tweeners and 150 sequences up front.
            DOTween.SetTweensCapacity(500, 150);
            TApi.Init(injectionBinder);

            var currentLevel = levelPacksModel.CurrentLevel();
            // A null level or a locked pack falls back to the level-packs tab.
            if (currentLevel != null && levelPacksModel.IsPackUnlocked(currentLevel.first))
            {
                tabModel.ShowTab(PrineRex.Tab.TabType.Gameplay, false);
                loadGameplay.Dispatch(currentLevel);
            }
            else
            {
                tabModel.ShowTab(PrineRex.Tab.TabType.LevelPacks, false);
                showLevelPackLocked.Dispatch(levelPacksModel.CurrentPack());
            }
            
            audioPlayerModel.PlayMusic(Resources.Load<AudioClip>("Music"), 1f);
        }
    }
}
