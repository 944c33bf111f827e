/*
 * The test class is itself the IPriceChangeAdapter given to FillAnaliticResponse, and both of its
 * GetPriceAlerts overloads return empty maps. A response with an ID, a root item and one child
 * item should give an order that lists both product names in the response's order.
 */
using System.Collections.Generic;
using System.Linq;
using BeldeTia;
using BeldeTia.Services;
using Solbetia.Foundation.CommunicationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Configurator;
using Xunit;

namespace Solbetia.CCWCrossContractTranslatorBase.Tests
{
    /// <summary>A CCW response that names no price list, turned into the analytic order with price alerts asked for.</summary>
    public class CcwConnectorPriceListTests : IPriceChangeAdapter
    {
        /// <summary>
        /// An empty map means no price alerts for any SKU, whichever overload the connector calls.
        /// </summary>
        public Dictionary<string, List<PriceAlert>> GetPriceAlerts(int plID, string countryCode, IEnumerable<string> skus) { return new Dictionary<string, List<PriceAlert>>(); }

        public Dictionary<string, List<PriceAlert>> GetPriceAlerts(string plCode, string countryCode, IEnumerable<string> skus) { return new Dictionary<string, List<PriceAlert>>(); }

        [Fact]
        public void AResponseWithoutAPriceListIsReadWithPriceAlertsAskedFor()
        {
            var resp = new GetConfigSetServiceResponse { ID = "EST-1" };
            resp.AddLast(new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T-A", Qty = 2, ProductType = ProductType.ATO });
            resp.AddLast(new ConfigItem { curID = 2, ParentID = 1, PartNumber = "C9300-NM-8X", Qty = 2, ProductType = ProductType.UserPicked });
            var order = new OrderAnalyticResponse();

            // The null second argument, together with a response that names no price list, is the
            // case under test.
            CCWConnectorBase.FillAnaliticResponse(this, null, order, resp);

            Assert.Equal(new[] { "C9300-24T-A", "C9300-NM-8X" }, order.OrderContent.Select(i => i.ProductName));
        }
    }
}
