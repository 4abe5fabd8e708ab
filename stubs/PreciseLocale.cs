// Stand-in for the PreciseLocale plug-in (the device's locale): read from the system culture.
using System.Globalization;

public static class PreciseLocale
{
    // Full locale, "en_US" style ("" for the invariant culture).
    public static string GetLanguage()
    {
        return CultureInfo.CurrentCulture.Name.Replace('-', '_');
    }

    // Language only, "en" style.
    public static string GetLanguageID()
    {
        return CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    }
}
