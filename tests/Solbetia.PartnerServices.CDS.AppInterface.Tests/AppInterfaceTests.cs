/*
 * A class fixture starts the CDS server from CdsStandIn once for all tests in AppInterfaceTests,
 * on its default port with fixed credentials. It also makes the test folder the working folder, so
 * CDSConfiguration reads the config shipped there. Each test builds the application interface from
 * the module and class that config names, then calls it over the running server.
 * ProfiledTransaction creates, uploads and processes a new three-device transaction per call.
 * Parallel runs are off for the whole assembly, since the fixture changes the process-wide working
 * folder and the server takes one fixed port.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CdsServer;
using Solbetia.PartnerServices.CDS.DTO;
using Solbetia.PartnerServices.CDS.IAppInterface;
using Solbetia.PartnerServices.CDS.Utils;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Solbetia.PartnerServices.CDS.AppInterface.Tests
{
    /// <summary>The CDS stand-in on the port of the shipped config, and the test folder as working folder.</summary>
    public class CdsFixture : IDisposable
    {
        /// <summary>
        /// The server accepts these credentials, and the tests' Login objects reuse them.
        /// </summary>
        public const string User = "partner", Password = "s3cret";
        public readonly CdsStandIn Cds;

        public CdsFixture()
        {
            // CDSConfiguration looks for its config in the working folder, as
            // CDSConfigurationTests shows. Setting the folder here means Create finds the shipped
            // one.
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(CdsFixture).Assembly.Location);
            Cds = CdsStandIn.Start(CdsStandIn.DefaultPort, User, Password);
            // With zero processing time, a transaction reports Complete right after
            // StartProcessing, which GetsTheTransactionsDevicesWithTheirReports relies on.
            Cds.Services.Inventory.ProcessingTime = TimeSpan.Zero;
            // Runs before any test makes an HTTPS call to the server.
            HttpsHost.TrustCertificate();
        }

        /// <summary>A profiled transaction of three devices, uploaded as the engine's transport upload carries them.</summary>
        public string ProfiledTransaction()
        {
            // Every call creates a new transaction under registration REG-1, so tests never share
            // a transaction id.
            Transaction t = Cds.Services.Inventory.Create(User, "REG-1", "Campus", "Network Assessment", false);
            // sw1 and rt1 carry serial numbers and an SNMP sysDescr (OID 1.3.6.1.2.1.1.1) value.
            // sw2 has only a part number, which is why its hardware report is later null.
            Cds.Services.Inventory.Upload(t, XElement.Parse(@"<Inventory>
  <Device><PartyDeviceId>sw1</PartyDeviceId><PartNumber>WS-C3750G-24TS-S</PartNumber><SerialNumber>FOC1111</SerialNumber>
    <SNMP><Table><Column><OID>1.3.6.1.2.1.1.1</OID><Value index='0'>Cisco IOS Software, C3750 Software, Version 12.2(55)SE5, RELEASE SOFTWARE</Value></Column></Table></SNMP></Device>
  <Device><PartyDeviceId>rt1</PartyDeviceId><PartNumber>CISCO2811</PartNumber><SerialNumber>FTX2222</SerialNumber>
    <SNMP><Table><Column><OID>1.3.6.1.2.1.1.1</OID><Value index='0'>Cisco IOS Software, 2800 Software, Version 15.1(4)M4, RELEASE SOFTWARE</Value></Column></Table></SNMP></Device>
  <Device><PartyDeviceId>sw2</PartyDeviceId><PartNumber>WS-C3850-24T-S</PartNumber></Device>
</Inventory>"));
            Cds.Services.Inventory.StartProcessing(t);
            return t.Id;
        }

        /// <summary>
        /// Stops the server once all tests in the class have run.
        /// </summary>
        public void Dispose() { Cds.Dispose(); }
    }

    public class AppInterfaceTests : IClassFixture<CdsFixture>
    {
        readonly CdsFixture f;
        readonly Login login = new Login { Username = CdsFixture.User, Password = CdsFixture.Password };
        public AppInterfaceTests(CdsFixture fixture) { f = fixture; }

        /// <summary>The application interface as the engine makes it: the module and class the CDS config names.</summary>
        static ICDSAppInterface Create()
        {
            // Module may be relative. GetFullPath resolves it against the working folder the
            // fixture set.
            CDSConfiguration.ModuleConfig m = CDSConfiguration.Instance.AppInterface;
            return AppInterfaceCreator.CreateCDSAppInterface(Path.GetFullPath(m.Module), m.Class);
        }

        [Fact]
        public void GetsTheTransactionsDevicesWithTheirReports()
        {
            string id = f.ProfiledTransaction();
            ICDSAppInterface cds = Create();
            Assert.Equal(TransactionStatus.Complete, cds.GetTransactionStatus(login, id));
            // Keyed by device id; ToDictionary would throw if two returned devices shared an id.
            var devices = cds.GetTransaction(login, id, new[] { "sw1", "rt1", "sw2" }).ToDictionary(d => d.Id);

            Assert.Equal("FOC1111", devices["sw1"].SerialNumber);
            Assert.Equal("1201", devices["sw1"].Hardware.Single().HWEoXId);
            Assert.Equal("EOL5743", devices["sw1"].HardwareInfo.Number);
            Assert.Equal("WS-C3750X-24T-S", devices["sw1"].HardwareInfo.MigrationPId.Single().PID);
            Assert.Equal("EOL7624", devices["rt1"].HardwareInfo.Number);
            // sw2 was uploaded with only a part number and gets no hardware EoX report.
            Assert.Null(devices["sw2"].HardwareInfo);
            Assert.Equal(new[] { "42", "57" }, devices["sw1"].Psirt.Select(p => p.Id));
            Assert.Equal("63744", devices["sw1"].FN.Single().Id);
            Assert.Equal("EOL9021", devices["rt1"].SoftwareInfo.Number);
        }

        class MedianetDevice : IMedianetDevice
        {
            public string DeviceId { get; set; }
            public FocusArea FocusArea { get; set; }
            public PlaceInNetwork PlaceInNetwork { get; set; }
        }

        [Fact]
        public void AssessesIpv6AndMedianet()
        {
            string id = f.ProfiledTransaction();
            ICDSAppInterface cds = Create();
            // The submit must succeed before the IPv6 status reads Available and GetIPv6Info can
            // be called.
            Assert.True(cds.SubmitIPv6Request(login, id));
            Assert.Equal(Status.Available, cds.GetStatus(login, id).IPv6Status);
            ICDSIPv6Info ipv6 = cds.GetIPv6Info(login, id);
            // Each of the three devices falls into exactly one list: capable, needs upgrade, or
            // needs further analysis.
            Assert.Equal(new[] { "rt1" }, ipv6.IPv6Capable);
            Assert.Equal(new[] { "sw1" }, ipv6.IPv6ReqUpgrade);
            Assert.Equal(new[] { "sw2" }, ipv6.IPv6FurtherAnalysis);

            // Only sw1 and rt1 are submitted, each with a focus area and place in network.
            Assert.True(cds.SubmitMedianetRequest(login, id, new[] {
                new MedianetDevice { DeviceId = "sw1", FocusArea = FocusArea.Visibility, PlaceInNetwork = PlaceInNetwork.Campus },
                new MedianetDevice { DeviceId = "rt1", FocusArea = FocusArea.QOS, PlaceInNetwork = PlaceInNetwork.Branch } }));
            var medianet = cds.GetMedianetInfo(login, id).ToDictionary(m => m.DeviceId);
            Assert.False(medianet["sw1"].MedianetEnabled);
            Assert.True(medianet["rt1"].MedianetEnabled);
            // The requested focus area and place in network come back as strings for rt1.
            Assert.Equal(new[] { "QOS" }, medianet["rt1"].FocusArea);
            Assert.Equal("Branch", medianet["rt1"].Pin);
        }

        [Fact]
        public void FindsAndRegistersACustomerEntitledByNetAuth()
        {
            ICDSAppInterface cds = Create();
            // Single asserts that the search matches exactly one customer.
            var found = cds.FindCustomers(login, new SearchCustomerInfo { Name = "Northwind", Country = "UNITED STATES" }).Single();
            Assert.Equal("Seattle", found.City);
            // The registration reuses the found customer's fields, with the fixture's user as
            // primary contact, and returns the new registration id.
            string reg = cds.RegisterCustomer(login, new RegisterInfoObj
            {
                Name = found.Name, CountryName = found.Country, StateName = found.State, UserClassificationCode = "VERTICAL_MARKET",
                UserClassificationName = found.VerticalMarket, EnableEmailNotification = true,
                Contacts = new[] { new UserContact { ContactType = "Partner", Id = CdsFixture.User, IdType = "CCO ID", IsPrimary = true, FirstName = "Ann", LastName = "Lee" } }
            });
            Assert.True(cds.IsUserAuthorizedByNetAuth(login, reg));
            // The fixture's transactions use REG-1, and the user is not authorised for it through
            // NetAuth.
            Assert.False(cds.IsUserAuthorizedByNetAuth(login, "REG-1"));
        }

        [Fact]
        public void AWrongPasswordIsRefused()
        {
            string id = f.ProfiledTransaction();
            var wrong = new Login { Username = CdsFixture.User, Password = "wrong" };
            // Any exception type counts; the test only checks that the bad password makes the call
            // fail.
            Assert.ThrowsAny<Exception>(() => Create().GetTransactionStatus(wrong, id));
        }
    }
}
