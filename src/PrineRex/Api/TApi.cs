/*
 * Static entry point for gameplay code to reach app services. Init must run first, because it
 * resolves the gameplay, audio and localization models from the injection binder. After that, the
 * sfx, localization and star or win calls forward to those models. Star and win reports are
 * silently dropped while the gameplay model is null, but the sfx and localization calls need Init.
 * The class also holds shared state: the current level, skins, hint callbacks, result delay and
 * safe area.
 */
using strange.extensions.injector.api;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using PrineRex.Audio;
using PrineRex.Gameplay;
using PrineRex.Haptic;
using PrineRex.Utils.Structures;
using PrineRex.Localization;
using System.Collections.Generic;

namespace PrineRex.Api
{
	public static class TApi
	{
		private static GameplayModel gameplayModel;
		private static AudioPlayerModel audioPlayerModel;
		private static AudioManager audioManager;
		private static LocalizationModel localizationModel;

		/// <summary>
		/// Rect.zero means no safe area has been set, and the getter then falls back to the full
		/// screen.
		/// </summary>
		private static Rect safeArea = Rect.zero;
		public static float resultDelay = 0.75f;
		
		public static UnityAction HintsActivated;
		public static UnityAction HintsDeactivated;
		public static Tuple<int, int> currentLevel = new Tuple<int, int>(-1, -1);
		/// <summary>
		/// The active skin of each skin category (background, lasers), as SetTApiCurrentSkinCommand sets it.
		/// </summary>
		public static List<string> currentSkin = new List<string>() {"default", "default"};
		
		public static void Init(IInjectionBinder injectionBinder)
		{
			gameplayModel = injectionBinder.GetInstance<GameplayModel>();
			audioPlayerModel = injectionBinder.GetInstance<AudioPlayerModel>();
			audioManager = injectionBinder.GetInstance<AudioManager>();
			localizationModel = injectionBinder.GetInstance<LocalizationModel>();
		}

		public static AudioSource PlaySfx(AudioClip clip, float volume = 1f, float delay = 0f)
		{
			return audioPlayerModel.PlaySfx(clip, volume, delay);
		}

		public static AudioSource PlaySfx(AudioClipData clipData, float delay = 0f)
		{
			return audioPlayerModel.PlaySfx(clipData, delay);
		}

		public static AudioMixerGroup SFXGroup => audioManager.SfxGroup;

		/// <summary>
		/// The null check lets gameplay code report stars before Init without throwing.
		/// </summary>
		public static void StarsChanged(int stars, int totalStars)
		{
			if (gameplayModel != null)
				gameplayModel.StarsChanged(stars, totalStars);
		}

		public static void StarsChanged()
		{
			StarsChanged(0, 0);
		}

		public static void GameplayWon(int stars, int totalStars, float resultDelay = 0.75f)
		{
			// resultDelay is stored even when gameplayModel is null.
			TApi.resultDelay = resultDelay;
			if (gameplayModel != null)
				gameplayModel.GameplayWon(stars, totalStars);
		}

		public static void GameplayWon()
		{
			GameplayWon(0, 0);
		}

		public static void TriggerHapticFeedback()
		{
			HapticFeedback.Trigger();
		}
		
		public static string GetLocalization(string key)
		{
			return localizationModel.GetString(key);
		}
		
		public static Rect SafeArea
		{
			// Example: on a 1080x1920 screen with nothing set, this returns (0, 0, 1080, 1920); a
			// rect set to exactly Rect.zero also returns the full screen.
			get { return safeArea == Rect.zero ? new Rect(0, 0, Screen.width, Screen.height) : safeArea; }
			set { safeArea = value; }
		}
	}
}
