/*
 * Gives the language the game currently uses.
 */
namespace PrineRex.Localization
{
	public interface ILanguageProvider
	{
		Language GetCurrentLanguage();
	}
}
