// Stand-in for the PreciseLocale plugin (the device's language and region as ISO codes),
// answered from the operating system's culture.
using System.Globalization;

public static class PreciseLocale
{
    public static string GetLanguage()
    {
        // The invariant culture is the C/POSIX locale, whose language is English.
        CultureInfo culture = CultureInfo.CurrentCulture;
        return culture.Equals(CultureInfo.InvariantCulture) ? "en" : culture.TwoLetterISOLanguageName;
    }

    public static string GetRegion()
    {
        string name = CultureInfo.CurrentCulture.Name;
        int dash = name.IndexOf('-');
        return dash < 0 ? "" : name.Substring(dash + 1);
    }
}
