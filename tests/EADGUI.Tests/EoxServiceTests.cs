using System.Linq;
using CdsServer;
using CiscoOnlineServices;
using Xunit;

namespace EADGUI.Tests
{
    /// <summary>The EoX service of the Cisco Online EoX Report: the CDS stand-in named by the program's settings.</summary>
    public class EoxServiceTests
    {
        [Fact]
        public void ThePartNumbersBulletinsAreFoundOneWithASlash()
        {
            using (CdsStandIn.Start(CdsStandIn.DefaultPort, "partner", "s3cret"))
            {
                HttpsHost.TrustCertificate();
                var eox = new CiscoEoxOnlineWebServices { Username = "partner", Password = "s3cret" };
                Assert.Equal(new[] { "ISR4331/K9 2023-05-08 ISR4431/K9", "CISCO2811 2011-11-01 CISCO2911/K9" },
                    eox.GetEoXProductInformation(new[] { "ISR4331/K9", "CISCO2811", "C9300-24T" }).Select(r => r.ProductId + " " + r.EndOfSaleDate + " " + r.MigrationProductId));
            }
        }
    }
}
