using System.Collections.Generic;
using PrineRex.Config;
using UnityEngine;

namespace PrineRex.Localization
{
	/// <summary>
	/// Localization config.
	/// </summary>
	[CreateAssetMenu(fileName = "LocalizationConfig", menuName = "PrineRex/LocalizationConfig")]
	public class LocalizationConfig : AbstractConfig
	{
		public Language overrideLanguage;
		[SerializeField] private List<LanguageData> languages = new List<LanguageData>();

		/// <summary>
		/// Get the language data by language code and, if not exists, create new one.
		/// </summary>
		/// <param name="language">Language structure.</param>
		/// <param name="create">Create the language data if not exists.</param>
		/// 
		/// <returns>Newly created language data or <c>null</c> is it not exists or is not created.</returns>
		public LanguageData GetLanguageData(Language language, bool create = false)
		{
			// Matching uses Language ==, so an entry with no region matches any region of that
			// language. The first match in list order wins.
			LanguageData languageData = languages.Find(x => x.language == language);

			// A missing entry is added only when create is set; otherwise null is returned.
			if (languageData == null && create)
			{
				languageData = new LanguageData(language);
				languages.Add(languageData);
			}

			return languageData;
		}

		/// <summary>
		/// Check if there is a language exists in localization data.
		/// </summary>
		/// <param name="language">Language structure.</param>
		/// 
		/// <returns>Existance status.</returns>
		public bool HasLanguage(Language language)
		{
			return GetLanguageData(language) != null;
		}

		/// <summary>
		/// Parse localization data into selected language data.
		/// </summary>
		/// <param name="language">Language.</param>
		/// <param name="textAsset"></param>
		public void Parse(Language language, TextAsset textAsset)
		{
			// Parsing into an existing language adds only new keys. Keys already present keep
			// their first value.
			GetLanguageData(language, true).Parse(textAsset);
		}

		/// <summary>
		/// Clear all localization data.
		/// </summary>
		public void Clear()
		{
			// Every parsed language and its font setting is dropped.
			this.languages = new List<LanguageData>();
		}
	}
}
