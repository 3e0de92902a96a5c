using System.Collections.Generic;
using UnityEngine;

namespace PrineRex.Localization
{
	/// <summary>
	/// Language data.
	/// Stores language and list of IDS.
	/// </summary>
	[System.Serializable]
	public class LanguageData
	{
		public Language language;
		public Font font;

		[SerializeField] private List<IDSData> idsList = new List<IDSData>();

		public LanguageData(Language language)
		{
			this.language = language;
		}

		/// <summary>
		/// Get the string by key.
		/// </summary>
		/// <param name="key">Key.</param>
		/// 
		/// <returns>Localized string, or a key if the string for selected key is not found.</returns>
		public string GetString(string key)
		{
			IDSData data = idsList.Find(x => x.key == key);
			if (data == null)
			{
				Debug.LogWarningFormat("[Localization] IDS with a key: '{0}' not found in a '{1}' language data.", key, language);

				// Returning the key itself is how LocalizationModel detects a missing string.
				return key;
			}

			return data.value;
		}

		public void Parse(TextAsset textAsset)
		{
			// Only "\n" splits lines, so a trailing "\r" stays part of the value.
			string[] lines = textAsset.text.Split(new[] { "\n" }, System.StringSplitOptions.None);

			for (int i = 0; i < lines.Length; i++)
			{
				// All double quotes are removed, then the line splits at the first comma only, so
				// values may contain commas. "greet","Hi, you" gives key greet and value Hi, you.
				string[] ids = lines[i].Replace("\"", string.Empty).Split(new[] { ',' }, 2);
				// Blank lines and lines with no comma are skipped.
				if (ids.Length < 2)
				{
					continue;
				}

				// A key is kept from its first line; later duplicates are only logged.
				bool exists = idsList.Exists(x => x.key == ids[0]);
				if (!exists)
				{
					// Parse the string and handle linebreaks
					idsList.Add(new IDSData(ids[0], ids[1].Replace("\\n", "\n")));
				}
				else
				{
					Debug.LogWarningFormat("[Localization] IDS with a key: '{0}' already exists in a '{1}' language data.", ids[0], language);
				}
			}
		}
	}

	[System.Serializable]
	public class IDSData
	{
		public string key;
		public string value;

		public IDSData(string key, string value)
		{
			this.key = key;
			this.value = value;
		}
	}
}
