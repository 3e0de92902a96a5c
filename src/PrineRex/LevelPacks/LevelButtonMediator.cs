/*
 * Keeps a level button in step with the model and starts the level when it is tapped. Refresh
 * reads the unlock state, whether this is the loaded level, and the collected stars. It runs on
 * registration, on the view's OnRefresh, on level completion, on pack unlock and on gameplay load.
 * A tap on an unlocked level dispatches an ad request, then a coroutine loads the level, switches
 * to the gameplay tab and hides the pack panel, with short waits between the steps.
 */
using System.Collections;
using PrineRex.Ads;
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Utils.Extensions;
using PrineRex.Utils.Structures;
using UnityEngine;

namespace PrineRex.LevelPacks
{
    public class LevelButtonMediator : TapButtonMediator<LevelButton>
    {
        [Inject]
        private LevelPacksModel levelPacksModel { get; set; }
        [Inject]
        private GameplayModel gameplayModel { get; set; }
        [Inject]
        private GameplayLoadedSignal gameplayLoaded { get; set; }
        [Inject]
        private ShowTabSignal showTab { get; set; }
        [Inject]
        private HideLevelPackSignal hideLevelPack { get; set; }
        [Inject]
        private TryShowAdSignal tryShowAd { get; set; }

        public override void OnRegister()
        {
            // With this subscription, any later SetData on this view makes the mediator re-read
            // the model for the new IDs.
            view.OnRefresh += Refresh;

            levelPacksModel.OnLevelCompleted += OnLevelCompleted;
            levelPacksModel.OnPackUnlocked += OnPackUnlocked;
            gameplayLoaded.AddListener(OnGameplayLoaded);

            base.OnRegister();

            // Calling Refresh here as well covers a SetData that ran before the subscription
            // above.
            Refresh();
        }

        public override void OnRemove()
        {
            // Every subscription made in OnRegister is undone here, so a removed mediator stops
            // reacting to model and signal events.
            view.OnRefresh -= Refresh;

            levelPacksModel.OnLevelCompleted -= OnLevelCompleted;
            levelPacksModel.OnPackUnlocked -= OnPackUnlocked;
            gameplayLoaded.RemoveListener(OnGameplayLoaded);

            base.OnRemove();
        }

        private void OnPackUnlocked(int packID)
        {
            Refresh();
        }

        private void OnLevelCompleted(int packID, int levelID)
        {
            Refresh();
        }

        private void OnGameplayLoaded(Tuple<int, int> level)
        {
            Refresh();
        }

        private void Refresh()
        {
            view.SetUnlocked(levelPacksModel.IsLevelUnlocked(view.PackID, view.LevelID));
            // Active marks the level currently loaded in gameplay; both the pack (first) and the
            // level (second) must match.
            view.SetActive(gameplayModel.currentLevel.first == view.PackID && gameplayModel.currentLevel.second == view.LevelID);
            view.SetStars(levelPacksModel.NumCollectedStars(view.PackID, view.LevelID));
        }

        protected override void OnClick()
        {
            // Taps on locked levels do nothing: no ad request and no load.
            if (!levelPacksModel.IsLevelUnlocked(view.PackID, view.LevelID))
            {
                return;
            }

            // The ad request goes out with the Level placement before the level loads.
            tryShowAd.Dispatch(AdPlacement.Level);

            StartCoroutine(GoToGameplay());
        }

        private IEnumerator GoToGameplay()
        {
            // The level loads first. After 0.05 s the gameplay tab is shown, and after another 0.2
            // s the pack panel is hidden. Both waits use WaitForSeconds, so they follow Unity's
            // scaled time.
            gameplayModel.LoadLevel(new Tuple<int, int>(view.PackID, view.LevelID));

            yield return new WaitForSeconds(0.05f);

            showTab.Dispatch(TabType.Gameplay);

            yield return new WaitForSeconds(0.2f);

            hideLevelPack.Dispatch();
        }
    }
}
