using JetBrains.Annotations;

namespace PrineRex.Localization
{
	/// <summary>
	/// Implementation of <c>ILanguageProvider</c> interface,
	/// that uses PreciseLocale plugin.
	/// </summary>
	[UsedImplicitly]
	public class PreciseLocaleProvider : ILanguageProvider
	{
		public Language GetCurrentLanguage()
		{
			// Both values must be non-null, because the Language constructor lowercases them.
			return new Language(PreciseLocale.GetLanguage(), PreciseLocale.GetRegion());
		}
	}

	/// <summary>
	/// Implementation of <c>ILanguageProvider</c> interface,
	/// that alwais returns English language, intended for tests only.
	/// </summary>
	[UsedImplicitly]
	public class NullLanguageProvider : ILanguageProvider
	{
		public Language GetCurrentLanguage()
		{
			// Always English, whatever the device locale.
			return Language.EN;
		}
	}
}
