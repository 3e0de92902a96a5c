using System;
using JetBrains.Annotations;
using UnityEngine;

namespace PrineRex.Localization
{
	/// <summary>
	/// Localization model.
	/// Handles the correct language data (like fallbacking or parsing).
	/// </summary>
	[UsedImplicitly]
	public class LocalizationModel
	{
		[Inject] private ILanguageProvider languageProvider;
		[Inject] private LocalizationConfig config;

		/// <summary>
		/// Get The string based on current language.
		/// </summary>
		/// <param name="key">Key.</param>
		/// 
		/// <returns>Localized string as from the currently chosen language, or key if string is not found.
		/// If there is a language inconsistency, it uses fallback language.
		/// If there is still a language inconsistency, it logs an error instead.
		/// </returns>
		public string GetString(string key)
		{
			// Both lookups go through Language ==, so a region-specific request can match a
			// region-less entry.
			LanguageData languageData = config.GetLanguageData(CurrentLanguage);
			if (languageData == null)
			{
				Debug.LogFormat("[Localization] Localization for language: '{0}' not found. Falling back to: '{1}'.", CurrentLanguage, DefaultLanguage);

				// Fallback
				languageData = config.GetLanguageData(DefaultLanguage);
			}

			if (languageData == null)
			{
				Debug.LogErrorFormat("[Localization] Localization for language: '{0}' not found and there is no localization for default language: '{1}'.", CurrentLanguage, DefaultLanguage);

				// Return key at least.
				return key;
			}

			var text = languageData.GetString(key);

			// Checks the data that was found, so Arabic with any region is flipped, but an English
			// fallback is not.
			if (languageData.language == Language.AR)
				return ParseForArabic(text);

			return text;
		}

		/// <summary>
		/// Get the string based on current language, with a default value.
		/// </summary>
		/// <param name="key"> Key.</param>
		/// <param name="defaultValue">Default value.</param>
		/// 
		/// <returns>Localized string as from the currently chosen language or defaultValue if string is not found.
		/// If there is a language inconsistency, it uses fallback language.
		/// If there is still a language inconsistency, it returns defaultValue instead.</returns>
		public string GetString(string key, string defaultValue)
		{
			string text = this.GetString(key);
			// A missing key comes back as the key itself. A translation that equals its key also
			// yields defaultValue.
			return text == key ? defaultValue : text;
		}

		public Language CurrentLanguage
		{
			get { return config.overrideLanguage != Language.NULL ? config.overrideLanguage : languageProvider.GetCurrentLanguage(); }
		}

		public Language DefaultLanguage
		{
			// English is the fallback whenever the current language has no data.
			get { return Language.EN; }
		}

		/// <summary>
		/// Each line is fixed by ArabicFixer, then lines are emitted in reverse order. Every line,
		/// the last one included, ends with Environment.NewLine, so "a\nb" becomes "b", newline,
		/// "a", newline.
		/// </summary>
		private static string ParseForArabic(string text)
		{
			text = ArabicSupport.ArabicFixer.Fix(text);
			var splitted = text.Split(new[] { "\n" }, StringSplitOptions.None);
			var result = string.Empty;

			for (var i = splitted.Length - 1; i >= 0; i--)
				result += splitted[i] + Environment.NewLine;

			return result;
		}
	}
}
