/*
 * Builds an SQLite items database through ODBC in a temp folder, holding a product, two items
 * attachable under it and their attach rules. It then opens the product through a
 * CCWConfigurationEnvelopService subclass whose extended item filter drops product id 2. The test
 * checks that no "Private Content" node appears in the resulting consolidated tree. The local
 * server and the folder are created for each test instance and removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data.Odbc;
using System.IO;
using System.Linq;
using BeldeTia;
using CiscoServices;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Xunit;

namespace Solbetia.Foundation.Configurator.EnvelopProviders.Tests
{
    /// <summary>
    /// The configuration service the factory builds for an envelope service with external items:
    /// a private-content product in an SQLite items database reached through ODBC.
    /// </summary>
    public class ServiceFactoryTests : IDisposable
    {
        readonly StandInServer cisco = StandInServer.Start();
        readonly string folder = Path.Combine(Path.GetTempPath(), "factory-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            cisco.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Overrides GetExtendedItemFilterEx to return itself, so its own AreProductIdsSupported
        /// acts as the extended item filter.
        /// </summary>
        class WithoutProduct2 : CCWConfigurationEnvelopService, IExtendedItemFilterEx
        {
            public WithoutProduct2(IEnvelopServiceParamProvider paramProvider) : base(paramProvider) { }
            protected override IExtendedItemFilterEx GetExtendedItemFilterEx() { return this; }
            /// <summary>
            /// Passes every id except 2; of the attached ids 2 and 3 in the rules below, only 3
            /// gets through.
            /// </summary>
            public IEnumerable<int> AreProductIdsSupported(ConfigurationFilterInfo filter, IEnumerable<int> productIds) { return productIds.Where(id => id != 2); }
        }

        [Fact]
        public void TheExtendedItemFilterKeepsAnUnsupportedPrivateProductOutOfTheTree()
        {
            StandInServer.TrustCertificate();
            string urls = cisco.WriteCcwUrls(folder);
            // Needs an ODBC driver registered under the name SQLite3; the database file is created
            // in the test folder when the connection first opens.
            string connection = "Driver={SQLite3};Database=" + Path.Combine(folder, "items.db");
            using (var db = new OdbcConnection(connection))
            {
                db.Open();
                foreach (string sql in new[]
                {
                    "CREATE TABLE TBL_PRODUCTS (PRODUCT_ID INTEGER, PRODUCT_NAME TEXT, DESCRIPTION TEXT, VENDOR_ID INTEGER, PLATFORM_ID INTEGER, IS_SPARE INTEGER, CATALOG_NUM TEXT)",
                    "CREATE TABLE TBL_ATTACH_RULES (PARENT_ID INTEGER, CHILD_ID INTEGER, LOGIC_PARENT_ID INTEGER)",
                    "INSERT INTO TBL_PRODUCTS VALUES (1, 'C9300-24T', 'Switch', 88, 1, 0, 'C9300-24T'), (2, 'ACME-CARE', 'Acme care', 11, 7, 0, NULL), (3, 'ACME-LIC', 'Acme licence', 11, 1, 0, NULL)",
                    "INSERT INTO TBL_ATTACH_RULES VALUES (1, 2, 0), (1, 3, 2)",
                })
                {
                    using (var cmd = new OdbcCommand(sql, db))
                        cmd.ExecuteNonQuery();
                }
            }
            var service = new WithoutProduct2(new EnvelopServiceTests.Params(new ConfigSetRequestParam
            {
                UserName = "jdoe",
                Password = "secret",
                SystemUserName = "dxsystem",
                SystemPassword = "system-secret",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(urls),
            }) { ConnectionString = connection });

            var resp = service.GetInitialEnvelopeConfigurationByProductName(new ProductNameBasedRequest { ProductName = "C9300-24T", PriceListID = 1109 });

            Assert.DoesNotContain("Private Content", resp.Envelop.ConsolidatedTree.Descendants().Select(i => i.Name));
        }
    }
}
