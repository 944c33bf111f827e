/*
 * Integration tests that call each CCW service wrapper against the server that the shared
 * collection fixture starts: token request, estimate upload and read-back, validation,
 * configuration-set upload, user profile, missing-set lookup and quote. Every test builds its
 * request from ccw.Param(), so each test gets a fresh parameter object that points at the same
 * URLs file. Tests that chain calls copy the ConfigSetID returned by an upload into that object
 * before the read. The expected IDs, prices and log entries are what the server returns for the
 * three-line tree built by Switch.
 */
using System.Linq;
using BeldeTia.Services;
using Xunit;

namespace BeldeTia.Tests
{
    /// <summary>
    /// The collection name ties this class to CiscoServicesCollection. xUnit therefore creates one
    /// fixture, and so one server, for every class in the collection and does not run those classes
    /// in parallel.
    /// </summary>
    [Collection("CiscoServices")]
    public class CcwServicesTests
    {
        readonly CiscoServicesFixture ccw;

        public CcwServicesTests(CiscoServicesFixture ccw) { this.ccw = ccw; }

        /// <summary>
        /// Builds a chassis (curID 1, ParentID 0) with two children under it. Only the third part
        /// number varies, so a test can swap in an unknown part and keep the same tree shape.
        /// </summary>
        static ConfigItem[] Switch(string third = "PWR-C1-715WAC")
        {
            return new[]
            {
                new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T-A", Qty = 2, ProductType = ProductType.ATO },
                new ConfigItem { curID = 2, ParentID = 1, PartNumber = "C9300-NM-8X", Qty = 2, ProductType = ProductType.Included },
                new ConfigItem { curID = 3, ParentID = 1, PartNumber = third, Qty = 4, ProductType = ProductType.UserPicked },
            };
        }

        [Fact]
        public void TokenRequest_GetsAnAccessToken()
        {
            bool cancel;
            CommunicationError err;
            var p = ccw.Param();
            // The null and false arguments and the two out values are not inspected. The test
            // checks only that a token comes back and that the server's token table maps it, with
            // the Bearer prefix, to the signed-in user.
            string token = CCWEngineOAGI.TakeTokenEx(p, null, p.UserName, p.Password, false, false, null, null, out cancel, out err);

            Assert.False(string.IsNullOrEmpty(token));
            Assert.Equal("jdoe", ccw.Host.Tokens.UserOf("Bearer " + token));
        }

        [Fact]
        public void Estimate_OfSeveralItems_IsUploadedAndReadBackPriced()
        {
            var p = ccw.Param();
            var created = UploadServiceEstimateOAGI.Upload(p, Switch());
            Assert.StartsWith("EST", created.ConfigSetID);
            Assert.Null(created.ErrorMsg);

            // The read-back looks up the estimate by the ID on this parameter object, so this
            // assignment has to come before the read.
            p.ConfigSetID = created.ConfigSetID;
            var read = GetEstimateServiceOAGI.GetConfigSetResponse(p);
            Assert.Equal(new[] { "C9300-24T-A", "C9300-NM-8X", "PWR-C1-715WAC" }, read.Select(i => i.PartNumber));
            Assert.Equal(new[] { 7395.00m, 2795.00m, 1195.00m }, read.Select(i => i.Price));
            Assert.Equal(ConfigSetStatus.VALID, read.ConfigurationSetStatus);
        }

        [Fact]
        public void Estimate_Upload_WithoutSignIn_SendsNothing()
        {
            // The createEstimate entries in the server log are counted before and after the call.
            // With an empty password, Upload must return null and add no such entry.
            int before = ccw.Host.Log.Count(l => l.Contains("createEstimate"));
            Assert.Null(UploadServiceEstimateOAGI.Upload(ccw.Param(password: ""), Switch()));
            Assert.Equal(before, ccw.Host.Log.Count(l => l.Contains("createEstimate")));
        }

        [Fact]
        public void Validate_ReportsTheUnknownPartNumberAsAnError()
        {
            // Swapping in an unknown third part lets the other two lines act as a control: they
            // must still validate, and the call as a whole reports no Error.
            var result = ValidateConfigServiceOAGI.CallVCS(ccw.Param(), Switch("XX-NOT-A-PART"));

            Assert.Null(result.Error);
            var bad = result.ResponseList.Single(i => i.PartNumber == "XX-NOT-A-PART");
            Assert.False(bad.IsValid);
            Assert.Equal(MessageType.ERROR, bad.ConfigMessages.Single().MsgType);
            Assert.Contains("XX-NOT-A-PART", bad.ConfigMessages.Single().Message);
            Assert.All(result.ResponseList.Where(i => i != bad), i => Assert.True(i.IsValid));
            // ExtendedPrice is the unit price times Qty: 7395.00 × 2 = 14790.00. The 7395.00 is
            // the same unit price the estimate read-back gives for this chassis.
            Assert.Equal(14790.00m, result.ResponseList.Single(i => i.PartNumber == "C9300-24T-A").ExtendedPrice);
        }

        [Fact]
        public void ConfigurationSet_IsUploaded()
        {
            var r = UploadServiceOAGI.Upload(ccw.Param(), Switch());
            Assert.Null(r.CommunicationError);
            Assert.StartsWith("CS", r.ConfigSetID);
            // The access key the server returns is the set ID with an AK- prefix, which ties the
            // key to this upload.
            Assert.Equal("AK-" + r.ConfigSetID, r.AccessKey);
        }

        [Fact]
        public void UserProfile_GivesPriceListsAndBillToSite()
        {
            var profile = UserProfileOAGI.GetUserProfile(ccw.Param());
            Assert.Null(profile.Error);
            Assert.Equal("jdoe", profile.CCOID);
            Assert.Equal(new[] { "GLUS", "GLEMEA" }, profile.PriceLists.Select(pl => pl.ShortDescription));
            Assert.True(profile.PriceLists.Single(pl => pl.ShortDescription == "GLUS").IsDefault);
            Assert.Equal("US", profile.BillToSiteAddress.Location.CountryCode);
        }

        [Fact]
        public void ConfigurationSet_ThatDoesNotExist_GivesNullAndTheServiceError()
        {
            var p = ccw.Param();
            p.ConfigSetID = "CS-MISSING";
            string err = null;
            // GetConfigSet reports a missing set through the ref string rather than by throwing.
            // It returns null and fills err with the service's message.
            Assert.Null(OAGICCW.GetConfigSetOAGI.GetConfigSet(p, ref err));
            Assert.Contains("CS-MISSING does not exist", err);
        }

        [Fact]
        public void Quote_IsAcquiredWithItsLines()
        {
            var p = ccw.Param();
            p.ConfigSetID = UploadServiceEstimateOAGI.Upload(p, Switch()).ConfigSetID;
            var quote = GetQuoteServiceOAGI.GetConfigSetResponse(p);
            Assert.Equal(p.ConfigSetID, quote.ID);
            // The ParentID values 0, 1, 1 show that the quote keeps the chassis-and-children tree
            // that Switch uploaded.
            Assert.Equal(new[] { 0m, 1m, 1m }, quote.Select(i => i.ParentID));
            Assert.Equal(1195.00m, quote.Single(i => i.PartNumber == "PWR-C1-715WAC").Price);
        }
    }
}
