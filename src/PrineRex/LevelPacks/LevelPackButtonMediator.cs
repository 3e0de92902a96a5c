/*
 * Routes a tap on a pack entry: an unlocked pack dispatches ShowLevelPackSignal with its pack ID,
 * and a locked one dispatches ShowLevelPackLockedSignal with the same ID.
 */
using PrineRex.LevelPackEconomy;
using PrineRex.Strange;

namespace PrineRex.LevelPacks
{
	public class LevelPackButtonMediator : TapButtonMediator<LevelPackButton>
	{
		[Inject]
        private ShowLevelPackSignal showLevelPack { get; set; }
        [Inject]
        private LevelPacksModel levelPacksModel { get; set; }
        [Inject]
        private ShowLevelPackLockedSignal levelPackLocked { get; set; }

        protected override void OnClick()
		{
            if (levelPacksModel.IsPackUnlocked(view.PackID))
            {
                showLevelPack.Dispatch(view.PackID);
            }
            else
            {
                levelPackLocked.Dispatch(view.PackID);
            }
		}
	}
}
