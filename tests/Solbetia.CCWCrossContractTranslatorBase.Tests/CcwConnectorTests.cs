/*
 * Each test instance starts a StandInServer, writes its URLs into a temp folder and keeps the
 * resulting request parameters. The class returns these parameters as the
 * IConfigSetParamProviderBase the connector asks for. The first test uploads a three-item estimate
 * and reads it back through GetEstimateAnalytic using the returned ID. The second test asks
 * DownloadEstimateBuffer for an ID the server does not have. Dispose stops the server and removes
 * the folder.
 */
using System;
using System.IO;
using System.Linq;
using BeldeTia;
using BeldeTia.Services;
using CiscoServices;
using Solbetia.Foundation.CommunicationServiceContract;
using Xunit;

namespace Solbetia.CCWCrossContractTranslatorBase.Tests
{
    /// <summary>
    /// The CCW connector over the Cisco services stand-in: an estimate made of several items is
    /// read back as the configurator's analytic order, and a missing one as a buffer error.
    /// </summary>
    public class CcwConnectorTests : IDisposable, IConfigSetParamProviderBase
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the server is running when its
        /// URLs are written.
        /// </summary>
        readonly StandInServer cisco = StandInServer.Start();
        readonly string folder = Path.Combine(Path.GetTempPath(), "ccwbase-" + Guid.NewGuid().ToString("N"));
        readonly ConfigSetRequestParam settings;

        public CcwConnectorTests()
        {
            StandInServer.TrustCertificate();
            // The URLs written under the folder become the endpoint address for every connector
            // call in the test.
            settings = new ConfigSetRequestParam { ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(cisco.WriteCcwUrls(folder)) };
        }

        public ConfigSetRequestParam GetParams() { return settings; }

        public void Dispose()
        {
            cisco.Stop();
            // An IOException is swallowed so that a file still in use does not turn a finished
            // test into a failure.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        static UserCridentials User() { return new UserCridentials { UserName = "jdoe", Password = "secret" }; }

        [Fact]
        public void AnEstimateOfSeveralItemsIsReadBackAsTheAnalyticOrder()
        {
            var upload = HelperBase.GenerateConfigSetParam("jdoe", "secret", settings);
            upload.CountryCode = "US";
            upload.PriceListInfo = new PriceListInfo { PLID = 1109, ShortDescription = "GLUS", Currency = "USD" };
            // Upload returns the ConfigSetID, which is then used as the estimate ID for the
            // read-back.
            string id = UploadServiceEstimateOAGI.Upload(upload, new[]
            {
                new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T-A", Qty = 2, ProductType = ProductType.ATO },
                new ConfigItem { curID = 2, ParentID = 1, PartNumber = "C9300-NM-8X", Qty = 2, ProductType = ProductType.UserPicked },
                new ConfigItem { curID = 3, ParentID = 1, PartNumber = "PWR-C1-715WAC", Qty = 4, ProductType = ProductType.Included },
            }).ConfigSetID;

            var order = CCWConnectorBase.GetEstimateAnalytic(this,
                new RepositoryRequest { Cridentials = User(), Source = new EstimateIDRepositorySource { EstimateID = id } }, null, null, null);

            Assert.Equal(id, order.OrderID);
            Assert.Null(order.Error);
            Assert.Equal(new[] { "C9300-24T-A", "C9300-NM-8X", "PWR-C1-715WAC" }, order.OrderContent.Select(i => i.ProductName));
            Assert.Equal(new[] { 7395.00m, 2795.00m, 1195.00m }, order.OrderContent.Select(i => i.UnitPrice));
            // Quantities come back as uploaded (2, 2, 4), not divided by the parent's quantity as
            // in the core tree.
            Assert.Equal(new[] { 2, 2, 4 }, order.OrderContent.Select(i => i.Qty));
        }

        [Fact]
        public void AnEstimateCcwDoesNotHaveComesBackAsABufferError()
        {
            var buffer = CCWConnectorBase.DownloadEstimateBuffer(this,
                new CCWUploadRequest { ID = "EST-NO-SUCH", Cridentials = User() }, null, null);

            // An unknown estimate is reported in buffer.Error rather than thrown.
            Assert.Equal(CCWBufferErrorStatus.EntityNonAccessibleError, buffer.Error.Status);
            Assert.Equal("Estimate EST-NO-SUCH was not found.", buffer.Error.ErrMsg);
        }
    }
}
