/*
 * Controls the panel that lists a single pack's levels. On ShowLevelPackSignal it fills the
 * panel's info header from config and opens the panel at the height of that pack's button in the
 * list. It then builds the level buttons through LevelButtonFactory and marks whether the pack is
 * completed. The hide signal closes the panel with Hide(), and showing any tab other than
 * LevelPacks closes it with Hide(false). Disabling the panel returns every level button to the
 * factory.
 */
using PrineRex.Audio;
using PrineRex.Strange;
using PrineRex.Tab;

namespace PrineRex.LevelPacks
{
    public class LevelPackMediator : TapMediator<LevelPackView>
    {
        [Inject]
        private ShowLevelPackSignal showLevelPack { get; set; }
        [Inject]
        private HideLevelPackSignal hideLevelPack { get; set; }
        [Inject]
        private LevelPacksConfig levelPacksConfig { get; set; }
        [Inject]
        private LevelButtonFactory levelButtonFactory { get; set; }
        [Inject]
        private TabShownSignal tabShown { get; set; }
        [Inject]
        private LevelPacksModel levelPacksModel { get; set; }
        [Inject]
        private AudioPlayerModel audioPlayerModel { get; set; }
        [Inject]
        private AudioClipsConfig audioClipsConfig { get; set; }

        public override void OnRegister()
        {
            showLevelPack.AddListener(OnShowLevelPack);
            hideLevelPack.AddListener(OnHideLevelPack);
            tabShown.AddListener(OnTabShown);

            // The panel starts hidden, using the same Hide(false) call as a tab switch.
            view.Hide(false);
        }

        public override void OnRemove()
        {
            showLevelPack.RemoveListener(OnShowLevelPack);
            hideLevelPack.RemoveListener(OnHideLevelPack);
            tabShown.RemoveListener(OnTabShown);
        }

        private void OnDisable()
        {
            // OnDisable can run before the mediator has a view, and then there is nothing to
            // release.
            if(view == null)
            {
                return;
            }

            foreach (LevelButton button in view.LevelButtons)
            {
                // Each button goes back to the factory before the list is cleared, so the next
                // show builds a fresh set.
                levelButtonFactory.ReleaseInstance(button);
            }

            view.LevelButtons.Clear();
        }

        private void OnShowLevelPack(int packID)
        {
            LevelPackButtonFactory.SetData(view.LevelPackInfo, levelPacksConfig.GetPack(packID), packID);
            // The y position comes from the static registry of pack buttons, so the button for
            // this pack must already exist.
            view.Show(LevelPackButton.FindButton(packID).transform.position.y);
            view.SetLevelButtons(levelButtonFactory.GetButtons(packID));
            // Completion is judged by the pack's last level alone, at index NumLevels - 1; for a
            // 12-level pack that is level 11.
            view.SetPackCompleted(levelPacksModel.IsLevelCompleted(packID, levelPacksConfig.GetPack(packID).NumLevels - 1));
        }

        private void OnHideLevelPack()
        {
            view.Hide();
        }

        private void OnTabShown(TabType tabType)
        {
            if (tabType != TabType.LevelPacks)
            {
                view.Hide(false);
            }
        }
    }
}
