/*
 * Lookup of price alerts for a set of SKUs in a country, with the price list identified either by
 * numeric ID or by code.
 */
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Configurator;
using System.Collections.Generic;

namespace Solbetia.CCWCrossContractTranslatorBase
{
    public interface IPriceChangeAdapter
    {
        Dictionary<string, List<PriceAlert>> GetPriceAlerts(int plID, string countryCode, IEnumerable<string> skus);
        Dictionary<string, List<PriceAlert>> GetPriceAlerts(string plCode, string countryCode, IEnumerable<string> skus);
    }
}
