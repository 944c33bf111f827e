/*
 * Maps ISO currency codes to local currency symbols, using a table built once in the static
 * constructor from the regions of all specific cultures.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ZenraFen
{
    public class CurrencyCodeMapper
    {
        private static readonly Dictionary<string, string> SymbolsByCode;

        public static string GetSymbol(string code)
        {
            // Unknown, null or empty codes return an empty string instead of throwing, and lookups
            // are case-sensitive.
            return !string.IsNullOrEmpty(code) && SymbolsByCode.ContainsKey(code) ?
                SymbolsByCode[code] : string.Empty;
        }

        static CurrencyCodeMapper()
        {
            SymbolsByCode = new Dictionary<string, string>();

            IEnumerable<RegionInfo> regionInfo = CultureInfo.GetCultures(CultureTypes.SpecificCultures).Select(x => new RegionInfo(x.Name));
            // Several regions share one currency code, so only the first region enumerated sets
            // the symbol and later duplicates are skipped, which keeps Add from throwing.
            foreach (var region in regionInfo)
                if (!SymbolsByCode.ContainsKey(region.ISOCurrencySymbol))
                    SymbolsByCode.Add(region.ISOCurrencySymbol, region.CurrencySymbol);
        }
    }
}
