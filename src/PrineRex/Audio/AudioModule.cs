/*
 * Registers the audio services with the injector and wires ad, window and tab signals to audio
 * commands. Initialize then starts the settings model, which applies the saved switches to the
 * mixer.
 */
using System;
using PrineRex.Ads;
using PrineRex.Strange;
using PrineRex.Tab;
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.Audio
{
    public class AudioModule : ContextModule
    {
        public override void MapBindings()
        {
            // Uses the first AudioSourceFactory found in the loaded scene; if none exists, the
            // bound value is null.
            injectionBinder.Bind<AudioSourceFactory>().ToValue(UnityEngine.Object.FindObjectOfType<AudioSourceFactory>());
            // Takes the first AudioManager asset under any Resources folder; an empty result makes
            // the [0] index throw.
            injectionBinder.Bind<AudioManager>().ToValue(Resources.LoadAll<AudioManager>(string.Empty)[0]);
            injectionBinder.Bind<AudioSettingsModel>().ToSingleton();
            injectionBinder.Bind<AudioPlayerModel>().ToSingleton();

            this.BindSignalToCommand<AdShownSignal, MuteMusicCommand>();
            this.BindSignalToCommand<AdCompleteSignal, RestoreMusicCommand>();
            // Window shows and hides both go to the same command.
            this.BindSignalToCommand<WindowShownSignal, PlayWindowSfxCommand>();
            this.BindSignalToCommand<WindowHiddenSignal, PlayWindowSfxCommand>();
            this.BindSignalToCommand<TabShowingSignal, PlayTabChangeSfxCommand>();
        }

        public override void Initialize()
        {
            this.GetInstance<AudioSettingsModel>().Init();
        }
    }
}
