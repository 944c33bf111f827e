/*
 * Drives the CDS engine end to end against the local service that CdsFixture starts. Each test
 * creates and uploads a transaction, mostly through f.Upload, then runs the engine's request cycle
 * with f.PollUntil until a status column reaches the wanted state, and only then reads, stores and
 * loads results into the device objects. Every test shares the fixture's one engine, transaction
 * table and opened project, and the static CDSEngine.RegSetting, so a test that changes the
 * project must reopen the original before it ends. Names and device prefixes differ per test so
 * each finds its own rows and devices.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace CDSAPI.Tests
{
    [Collection("CDS")]
    public class EngineTests
    {
        readonly CdsFixture f;
        public EngineTests(CdsFixture fixture) { f = fixture; }

        [Fact]
        public void CollectsAndUploadsThreeDevicesAndTheTransactionReachesComplete()
        {
            CDSTransaction t = f.Upload("Campus", CdsFixture.ThreeDevices("up"), false);
            var uploaded = f.Cds.Services.Inventory.Get(CdsFixture.User, t.TransactionId).Devices;
            // Devices come back in upload order, so part numbers and host names follow the order
            // of ThreeDevices; host names are the SysName attributes.
            Assert.Equal(new[] { "WS-C3750G-24TS-S", "CISCO2811", "WS-C3850-24T-S" }, uploaded.Select(d => d.PartNumber));
            Assert.Equal(new[] { "access-1", "edge-1", "core-1" }, uploaded.Select(d => d.HostName));
            // The expected version is the text after "Version " in the first device's sysDescr, up
            // to the comma.
            Assert.Equal("12.2(55)SE5", uploaded[0].SoftwareVersion);
            // PollUntil calls SendRequests up to 50 times, 200 ms apart, about ten seconds, well
            // above the service's 300 ms processing time; it returns the last status read, so a
            // timeout shows as a wrong value.
            Assert.Equal("COMPLETE", f.PollUntil(t.TransactionId, "Status", "COMPLETE"));
        }

        [Fact]
        public void WrongPasswordIsRefusedAndNoTransactionIsKept()
        {
            // The host's project holds the user's sign-in with a wrong password.
            string wrong = Path.Combine(Path.GetTempPath(), "cds-wrong-" + System.Guid.NewGuid().ToString("N") + ".xml");
            // A copy of the shared project with only the sign-in password changed, saved under a
            // unique temp path so Campus.xml itself is untouched.
            XDocument project = XDocument.Load(CdsFixture.Project);
            project.Root.Element("CDS").SetAttributeValue("Password", "wrong");
            project.Save(wrong);
            // Opening the copy makes the engine sign in with the wrong password; the finally block
            // reopens the original so the tests that follow in the shared collection sign in
            // again.
            CdsFixture.Open(wrong);
            try
            {
                // Counted before the attempt so the last assertion proves that a refused sign-in
                // adds no transaction row.
                int rows = f.Engine.DBManager.TransactionData.Rows.Count;
                var t = new CDSTransaction("Refused", "Refused.ndx") { RegId = "REG-1", ServiceType = "Network Assessment" };
                Assert.False(f.Engine.CreateTransaction(t));
                // The service refuses the sign-in with HTTP 401 (Mono leaves the status out of its message text).
                Assert.Contains("HTTP status", f.Engine.ErrorMessage);
                Assert.Equal(rows, f.Engine.DBManager.TransactionData.Rows.Count);
            }
            finally { CdsFixture.Open(CdsFixture.Project); File.Delete(wrong); }
        }

        [Fact]
        public void PullsEndOfLifeAdvisoriesAndFieldNoticesForTheDevicesThatHaveThem()
        {
            List<CDSDevice> devices = CdsFixture.ThreeDevices("rep");
            CDSTransaction t = f.Upload("Reports", devices, false);
            Assert.Equal("COMPLETE", f.PollUntil(t.TransactionId, "Status", "COMPLETE"));
            // The party ids are the names given by ThreeDevices, as the lookups of "rep-sw1" and
            // "rep-sw2" below show.
            string[] ids = devices.Select(d => d.PartyId).ToArray();
            // The response is stored first and then loaded into these same device objects, keyed
            // by party id; the assertions read the attributes that loading writes onto them.
            Assert.True(f.Engine.StoreTransactionResponce(t, ids), f.Engine.ErrorMessage);
            Assert.True(f.Engine.LoadTransactionResponse(t, ids, devices.ToDictionary(d => d.PartyId)));

            var hardware = new List<CDSDevice>();
            // Only devices with a hardware end-of-life bulletin are added, so the third device is
            // absent instead of listed with an empty value.
            Assert.True(f.Engine.GetSerializedHwEoxBulletins(hardware));
            Assert.Contains("EOL5743", hardware.Single(d => d.PartyId == "rep-sw1").GetLocalAttrVal("HwEox", "HwEox"));
            Assert.DoesNotContain(hardware, d => d.PartyId == "rep-sw2");
            Assert.Equal("WS-C3750X-24T-S", devices[0].GetLocalAttrVal("Misc", "Migration PID"));
            // Several advisories for one device are joined with a comma and a space; a device with
            // none gets no PSIRT group at all, not an empty one.
            Assert.Equal("P42, P57", devices[0].GetLocalAttrVal("PSIRT", "PSIRTs"));
            Assert.Equal("P57", devices[1].GetLocalAttrVal("PSIRT", "PSIRTs"));
            Assert.Null(devices[2].GetLocalAttrGroup("PSIRT"));
            // Software bulletins sit on the installed-software entry keyed by the version string
            // from sysDescr.
            Assert.Equal("EOL9021", devices[1].SoftwareInstalled["15.1(4)M4"].GetLocalAttrVal("SwEox", "Bulletin Number"));
            Assert.Equal("63744", devices[0].GetLocalAttrVal("FN", "Field Notices"));
        }

        [Fact]
        public void RequestsTheIpv6AssessmentAndMarksEachDevice()
        {
            List<CDSDevice> devices = CdsFixture.ThreeDevices("v6");
            // Passing true sets EnableIpv6 on the transaction, which is what makes the StatusIPv6
            // column advance.
            CDSTransaction t = f.Upload("IPv6", devices, true);
            // Once the transaction is complete the request manager asks for the IPv6 reports itself.
            Assert.Equal("COMPLETE", f.PollUntil(t.TransactionId, "StatusIPv6", "COMPLETE"));
            // The IPv6 data is loaded before the response is stored and loaded, and every device
            // is then expected to carry an IPv6Support value.
            f.Engine.LoadIPv6Data(t.TransactionId);
            string[] ids = devices.Select(d => d.PartyId).ToArray();
            Assert.True(f.Engine.StoreTransactionResponce(t, ids));
            Assert.True(f.Engine.LoadTransactionResponse(t, ids, devices.ToDictionary(d => d.PartyId)));
            Assert.Equal(new[] { "Requires Upgrade", "Supported", "Supported" }, devices.Select(d => d.GetLocalAttrVal("Misc", "IPv6Support")));
        }

        [Fact]
        public void ReprofilesThenDeletesATransaction()
        {
            CDSTransaction t = f.Upload("Reprofile", CdsFixture.ThreeDevices("rp"), false);
            Assert.Equal("COMPLETE", f.PollUntil(t.TransactionId, "Status", "COMPLETE"));
            // Reprofiling sends a completed transaction back into processing, so it is in process
            // at once and must be polled to COMPLETE a second time.
            Assert.True(f.Engine.ReprofileTransaction(t.TransactionId));
            Assert.True(f.Engine.IsTransactionInProcess(t.TransactionId));
            Assert.Equal("COMPLETE", f.PollUntil(t.TransactionId, "Status", "COMPLETE"));

            // After the purge the local status is the empty string and the service no longer knows
            // the transaction, so looking it up raises a SoapFault.
            Assert.True(f.Engine.PurgeTransaction(t.TransactionId, false, false));
            Assert.Equal("", f.Engine.GetTransactionStatus(t.TransactionId));
            Assert.Throws<CdsServer.SoapFault>(() => f.Cds.Services.Inventory.Get(CdsFixture.User, t.TransactionId));
        }

        [Fact]
        public void AnUploadWithoutDevicesEndsInError()
        {
            // No devices and no NumOfDevices are sent; completing the upload still succeeds
            // locally, and the service's processing is what turns the status to ERROR.
            var t = new CDSTransaction("Empty", "Empty.ndx") { RegId = "REG-1", ServiceType = "Network Assessment" };
            Assert.True(f.Engine.CreateTransaction(t));
            Assert.True(f.Engine.UploadComplete(t.TransactionId));
            Assert.Equal("ERROR", f.PollUntil(t.TransactionId, "Status", "ERROR"));
        }

        [Fact]
        public void RegistersACustomerFindsCustomersAndChecksNetAuth()
        {
            // RegSetting is static, so this replaces whatever an earlier test left and stays for
            // later tests; both contact lists start empty.
            CDSEngine.RegSetting = new CDSRegSetting(true, true, false, false, false, false, true, "Ann", "Lee", "Northwind Traders")
            {
                UserType = UserType.Partner, Country = "UNITED STATES", StateProvince = "WASHINGTON", City = "Seattle",
                VerticalMarket = "Retail", MarketSegment = "Enterprise", EmailAddress = "ann@northwind.example",
                CiscoContactDetails = new List<UserTypeRow>(),
                PartnerContactDetails = new List<UserTypeRow>()
            };
            string reply;
            // With no contact rows there is no CCO id, so registration fails and leaves the reason
            // in ErrorMessage.
            Assert.False(f.Engine.PerformRegistration(out reply));
            Assert.Equal("No CCO id was provided", f.Engine.ErrorMessage);

            // A partner contact whose id is the fixture's sign-in user supplies the CCO id; the
            // reply is then the new registration id.
            CDSEngine.RegSetting.PartnerContactDetails.Add(new UserTypeRow("Partner", CdsFixture.User, "Account Manager", "Ann", "Lee", "ann@northwind.example"));
            Assert.True(f.Engine.PerformRegistration(out reply), reply);
            Assert.StartsWith("REG", reply);
            // Brand-protected upload is allowed for the registration just made and refused for the
            // fixture's REG-1.
            var t = new CDSTransaction("Brand", "Brand.ndx") { RegId = reply, IsCiscoBrandProtectionProject = true };
            Assert.True(f.Engine.IsEntitledToUploadBrandProtectedInfo(t));
            t.RegId = "REG-1";
            Assert.False(f.Engine.IsEntitledToUploadBrandProtectedInfo(t));

            // A lower-case name fragment together with a country must narrow the search to exactly
            // one customer.
            var found = f.Engine.GetCustomerNames(new CustomerSearchDetails { PartyName = "northwind", Country = "CANADA" }).ToList();
            Assert.Equal("Northwind Logistics", found.Single().Name);
        }
    }
}
