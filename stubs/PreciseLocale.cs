// Stand-in for the PreciseLocale plug-in: answers from the machine's culture (System.Globalization).
using System.Globalization;

public static class PreciseLocale
{
    static RegionInfo Region => RegionInfo.CurrentRegion;

    public static string GetLanguageID() => CultureInfo.CurrentCulture.Name.Replace('-', '_');
    public static string GetLanguage() => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
    public static string GetRegion() => Region.TwoLetterISORegionName;
    public static string GetCurrencyCode() => Region.ISOCurrencySymbol;
    public static string GetCurrencySymbol() => Region.CurrencySymbol;
}
