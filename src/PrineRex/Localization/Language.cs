namespace PrineRex.Localization
{
	/// <summary>
	/// Language structure.
	/// language - string of 2 letters language code from ISO 639-1 (here is a list of language codes: https://www.w3schools.com/tags/ref_language_codes.asp).
	/// region (optional) - county ISO 3166-1 code.
	/// </summary>
	[System.Serializable]
	public struct Language
	{
		public static Language EN = new Language("en");
		public static Language AR = new Language("ar");

		public static Language NULL = new Language(string.Empty, string.Empty);

		// Store language settings:
		public string language;
		public string region;

		public Language(string language, string region)
		{
			// Language and region must not be null, since ToLower is called on both. Lowercasing
			// here makes every comparison case-insensitive.
			this.language = language.ToLower();
			this.region = region.ToLower();
		}

		public Language(string language) : this(language, string.Empty)
		{
		}

		/// <summary>
		/// Convert language to a single string like <c>en-US</c>.
		/// </summary>
		/// <returns>String language code.</returns>
		public string ToCode()
		{
			// Gives "en" with no region, or "en-us" with one.
			return string.IsNullOrEmpty(region) ? (language.ToLower()) : (language.ToLower() + '-' + region.ToLower());
		}

		public override string ToString()
		{
			return ToCode();
		}

		/// <summary>
		/// Languages must match, with null and empty counted alike. Regions match when equal or
		/// when either side is empty, so "en" equals "en-us" but "en-us" does not equal "en-gb".
		/// </summary>
		public static bool operator==(Language left, Language right)
		{
			if (!CompareStrings(left.language, right.language))
			{
				return false;
			}

			if (CompareStrings(left.region, right.region))
			{
				return true;
			}

			return string.IsNullOrEmpty(left.region) || string.IsNullOrEmpty(right.region);
		}

		public static bool operator!=(Language left, Language right)
		{
			if (!CompareStrings(left.language, right.language))
			{
				return true;
			}

			return !(string.IsNullOrEmpty(left.region) || string.IsNullOrEmpty(right.region)) && left.region != right.region;
		}

		private static bool CompareStrings(string left, string right)
		{
			if (string.IsNullOrEmpty(left) && string.IsNullOrEmpty(right))
			{
				return true;
			}

			return left == right;
		}

		public override bool Equals(object obj)
		{
			return this == (Language)obj;
		}

		public override int GetHashCode()
		{
			// Only the language, with null and empty alike, since == lets an empty region match any.
			return string.IsNullOrEmpty(language) ? 0 : language.GetHashCode();
		}

		/// <summary>
		/// Parse language from code <c>en-US</c> or <c>en_US</c>.
		/// </summary>
		/// <param name="code">Language code.</param>
		/// 
		/// <returns>Language structure.</returns>
		public static Language FromCode(string code)
		{
			// Underscore is tried before hyphen, so "en_US" gives ("en", "us"). A code with
			// neither separator becomes a language with no region.
			string[] s = code.Contains("_") ? code.Split('_') : null;
			s = s ?? (code.Contains("-") ? code.Split('-') : null);

			return s == null ? new Language(code) : s.Length == 1 ? new Language(s[0]) : new Language(s[0], s[1]);
		}
	}
}
