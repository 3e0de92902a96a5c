/*
 * Shared mediator for the audio toggles, which keeps the toggle in step with AudioSettingsModel.
 * Subclasses supply only the setting to read and the toggle action.
 */
using PrineRex.Audio;
using PrineRex.Strange;

namespace PrineRex.Settings
{
    public abstract class AudioToggleMediator<T> : TapButtonMediator<T> where T : AudioToggle
    {
        [Inject]
        protected AudioSettingsModel audioSettingsModel;

        /// <summary>
        /// Subscribes first and then refreshes once, so the view shows the current setting straight
        /// away and follows later changes.
        /// </summary>
        public override void OnRegister()
        {
            audioSettingsModel.OnRefresh += OnRefresh;
            base.OnRegister();
            OnRefresh();
        }

        public override void OnRemove()
        {
            audioSettingsModel.OnRefresh -= OnRefresh;
            base.OnRemove();
        }

        /// <summary>
        /// Sealed so a click always goes through Toggle; the visible state comes back through
        /// OnRefresh.
        /// </summary>
        protected sealed override void OnClick()
        {
            Toggle();
        }

        protected abstract void Toggle();

        private void OnRefresh()
        {
            view.SetActive(AudioEnabled);
        }

        protected abstract bool AudioEnabled { get; }
    }
}
