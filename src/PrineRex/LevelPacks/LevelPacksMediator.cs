/*
 * Builds the pack list on registration and scrolls it to the relevant pack. The scroll happens
 * then and again each time the LevelPacks tab is shown.
 */
using PrineRex.Gameplay;
using PrineRex.Strange;
using PrineRex.Tab;

namespace PrineRex.LevelPacks
{
    public class LevelPacksMediator : TapMediator<LevelPacksView>
    {
        [Inject]
        private LevelPackButtonFactory levelPackButtonFactory { get; set; }
        [Inject]
        private LevelPacksModel levelPacksModel { get; set; }
        [Inject]
        private LevelPacksConfig levelPacksConfig { get; set; }
        [Inject]
        private TabShownSignal tabShown { get; set; }
        [Inject]
        private GameplayModel gameplayModel { get; set; }

        public override void OnRegister()
        {
            tabShown.AddListener(OnTabShown);

            view.SetButtons(levelPackButtonFactory.GetButtons());

            RefreshNormalizedPosition();
        }

        public override void OnRemove()
        {
            tabShown.RemoveListener(OnTabShown);
        }

        private void OnTabShown(TabType tabType)
        {
            if (tabType == TabType.LevelPacks)
            {
                RefreshNormalizedPosition();
            }
        }

        private void RefreshNormalizedPosition()
        {
            int index;

            // A loaded level's pack takes priority. With none loaded (null or negative pack), the
            // model's current pack minus one is used.
            if (gameplayModel.currentLevel != null && gameplayModel.currentLevel.first >= 0)
            {
                index = gameplayModel.currentLevel.first;
            }
            else
            {
                index = levelPacksModel.CurrentPack() - 1;
            }

            // The index is normalised over NumPacks - 2. For example, with 6 packs and index 2 the
            // scroll position is 2/4 = 0.5.
            view.SetScrollPosition((float)index / (float)(levelPacksConfig.NumPacks - 2));
        }
    }
}
