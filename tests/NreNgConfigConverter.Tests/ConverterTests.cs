/*
 * Each test opens a CcwSession on Branch.xml, finds a device's index by name, and asks Converter
 * for that device's envelope from the configuration service; the session is disposed at the end of
 * the test.
 */
using System.Linq;
using Host;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using NREConfigurationServiceBase.Tests;
using Xunit;

namespace NreNgConfigConverter.Tests
{
    /// <summary>
    /// The converter between the host's devices and the configuration service's envelopes, as the
    /// host runs it after CCW sign-in: the service over CORE (the Cisco services stand-in).
    /// </summary>
    public class ConverterTests
    {
        [Fact]
        public void AHostDevicesEnvelope_IsChangedCheckedAndSyncedBackToTheDevice()
        {
            using (var ccw = new CcwSession("Branch.xml"))
            {
                int index = ccw.Index("Access 1");
                IConfigurationService service = Converter.GetConfigurationService();

                ConfigurationEnvelop env = Converter.GetIntialEnvelopByIndex(index, service);
                // The initial envelope lists every option with its quantity, including zero for
                // options that have not been taken.
                Assert.Equal(new[] { "C9300-NM-8X x1", "PWR-C1-715WAC x0", "STACK-T1-50CM x0" }, env.Options.Select(o => o.ProductName + " x" + o.Qty));
                env = service.Attach(env, env.Options.Single(o => o.ProductName == "PWR-C1-715WAC").OriginalItem, 1);
                // The envelope each call returns is the one passed to the next call. Attaching one
                // unit and then asking for 3 yields only a validation message about the maximum of
                // 2; setting 2 clears it.
                env = service.SetQuantityForOption(env, env.Options.Single(o => o.ProductName == "PWR-C1-715WAC").OriginalItem, 3);
                Assert.Equal("Quantity 3 of PWR-C1-715WAC exceeds the maximum of 2 for C9300-24T.", env.ValidationMessages.Single().Message);
                env = service.SetQuantityForOption(env, env.Options.Single(o => o.ProductName == "PWR-C1-715WAC").OriginalItem, 2);
                env = service.Validate(env);
                Assert.Empty(env.ValidationMessages);
                // After a clean validation, the token carries IsValid as the string "1".
                Assert.Equal("1", env.Token.GetValue("IsValid"));

                // Syncing writes the envelope back to the host device. The device's sons then
                // carry the chosen quantities, and options left at zero do not appear.
                Assert.True(Converter.SyncByIndex(index, env));
                Assert.Equal(new[] { "C9300-NM-8X x1", "PWR-C1-715WAC x2" }, ccw.Project.FindDevice("Access 1").Sons
                    .Select(d => d.Entry.CatalogNumber + " x" + d.GetProperty(HostProperty.QuantityId)));
                Assert.Equal(10385.00m, env.TotalPrice);
            }
        }

        [Fact]
        public void ADeviceCoreDoesNotKnow_OpensNoEnvelope()
        {
            using (var ccw = new CcwSession("Branch.xml"))
            {
                IConfigurationService service = Converter.GetConfigurationService();

                Assert.Null(Converter.GetIntialEnvelopByIndex(ccw.Index("Server 1"), service));
                // For a device the service does not know, no envelope is returned, and the session
                // log shows that no selection request was sent.
                Assert.DoesNotContain("POST /core/selections", ccw.Cisco.Log);
            }
        }
    }
}
