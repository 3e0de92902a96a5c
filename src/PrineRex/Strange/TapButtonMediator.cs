/*
 * Binds the button's OnClick to HandleClick, which plays the configured button-click sound and
 * then calls the subclass's OnClick. The named method is subscribed in OnRegister and the same
 * delegate removed in OnRemove, so clicks after removal no longer reach the mediator.
 */
using PrineRex.Audio;

namespace PrineRex.Strange
{
    /// <summary>
    /// Plays the click sound and calls OnClick each time its button is clicked.
    /// </summary>
    public abstract class TapButtonMediator<TButton> : TapMediator<TButton> where TButton : TapButton
    {
        [Inject]
        private AudioPlayerModel audioPlayerModel;
        [Inject]
        private AudioClipsConfig audioClipsConfig;

        public override void OnRegister()
        {
            view.OnClick += HandleClick;
        }

        public override void OnRemove()
        {
            view.OnClick -= HandleClick;
        }

        protected abstract void OnClick();

        /// <summary>
        /// Subclasses can override this to play another sound, or none.
        /// </summary>
        protected virtual void PlayClickSFX()
        {
            audioPlayerModel.PlaySfx(audioClipsConfig.buttonClick);
        }

        private void HandleClick()
        {
            PlayClickSFX();
            OnClick();
        }
    }
}
