/*
 * Feeds a pack's summary view from the model: completed levels, collected stars, unlock state and
 * whether it is the active pack. Refresh runs on registration, on enabling, on level completion,
 * on pack unlock and on gameplay load. Completing a pack's last level while its reward is
 * unclaimed pauses the view's medal, gift and unlock visuals. Loading gameplay, or the
 * refresh-pause signal with false, releases them with the latest stored values.
 */
using PrineRex.Strange;
using PrineRex.Utils.Structures;
using PrineRex.Gameplay;

namespace PrineRex.LevelPacks
{
    public class LevelPackInfoMediator : TapMediator<LevelPackInfoView>
    {
        [Inject]
        private LevelPacksModel levelPacksModel { get; set; }
        [Inject]
        private GameplayLoadedSignal gameplayLoaded { get; set; }
        [Inject]
        private GameplayModel gameplayModel { get; set; }
        [Inject]
        private SetLevelPackInfoRefreshPauseSignal setLevelPackInfoRefreshPause { get; set; }

        public override void OnRegister()
        {
            levelPacksModel.OnLevelCompleted += OnLevelCompleted;
            levelPacksModel.OnPackUnlocked += OnPackUnlocked;
            gameplayLoaded.AddListener(OnGameplayLoaded);
            setLevelPackInfoRefreshPause.AddListener(OnRefreshPause);

            Refresh();
        }

        public override void OnRemove()
        {
            levelPacksModel.OnLevelCompleted -= OnLevelCompleted;
            levelPacksModel.OnPackUnlocked -= OnPackUnlocked;
            gameplayLoaded.RemoveListener(OnGameplayLoaded);
            setLevelPackInfoRefreshPause.RemoveListener(OnRefreshPause);
        }

        private void OnEnable()
        {
            // OnEnable can fire before injection. A null model means the mediator is not set up
            // yet, and OnRegister will run Refresh instead.
            if(levelPacksModel != null)
            {
                Refresh();
            }
        }

        private void OnLevelCompleted(int packID, int levelID)
        {
            Tuple<int, int> nextLevel = levelPacksModel.NextLevel(packID, levelID);

            // A null next level, or one in another pack, means the completed level was the pack's
            // last. For example, finishing the final level of pack 1 yields a next level in pack
            // 2.
            if (nextLevel == null || nextLevel.first != packID)
            {
                if (!levelPacksModel.IsRewardClaimed(packID))
                {
                    // Pausing before Refresh lets the view store the new counts without showing
                    // the medal, gift or unlock changes yet. The counter, progress bar and stars
                    // still update.
                    view.SetRefreshPaused(true);
                }
            }

            Refresh();
        }

        private void OnPackUnlocked(int packID)
        {
            Refresh();
        }

        private void OnGameplayLoaded(Tuple<int, int> level)
        {
            // Loading any level lifts the pause, then Refresh applies the current state.
            view.SetRefreshPaused(false);

            Refresh();
        }

        private void OnRefreshPause(bool pause)
        {
            view.SetRefreshPaused(pause);
        }

        private void Refresh()
        {
            view.SetLevelsCompleted(levelPacksModel.NumCompletedLevels(view.PackID));
            view.SetStarsCollected(levelPacksModel.NumCollectedStars(view.PackID));
            view.SetUnlocked(levelPacksModel.IsPackUnlocked(view.PackID));
            
            // A negative pack in currentLevel means no level is loaded, so the model's current
            // pack decides which entry is active. Otherwise the loaded level's pack decides.
            if (gameplayModel.currentLevel.first < 0)
            {
                view.SetActive(levelPacksModel.CurrentPack() == view.PackID);
            }
            else
            {
                view.SetActive(gameplayModel.currentLevel.first == view.PackID);
            }
        }
    }
}
