// Stand-in for the PreciseLocale plugin (the device's language and region as ISO codes),
// answered from the operating system's culture.
using System.Globalization;

public static class PreciseLocale
{
    public static string GetLanguage()
    {
        return CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    }

    public static string GetRegion()
    {
        string name = CultureInfo.CurrentCulture.Name;
        int dash = name.IndexOf('-');
        return dash < 0 ? "" : name.Substring(dash + 1);
    }
}
