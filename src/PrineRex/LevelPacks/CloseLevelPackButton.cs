/*
 * A tap button whose mediator dispatches HideLevelPackSignal on every click, which closes the open
 * level pack panel.
 */
using PrineRex.Strange;

namespace PrineRex.LevelPacks
{
    public class CloseLevelPackButton : TapButton
    {}

    public class CloseLevelPackButtonMediator : TapButtonMediator<CloseLevelPackButton>
    {
        [Inject]
        private HideLevelPackSignal hideLevelPack { get; set; }

        protected override void OnClick()
        {
            hideLevelPack.Dispatch();
        }
    }
}
