/*
 * Builds the CCW services logic over the host's active DX context and checks the device rows it
 * yields, and the credential check that comes before any service call. Each test opens its own
 * CcwSession on Office.xml, and Init must succeed before LoadApplyServicesItems is used.
 */
using System.Linq;
using CCWDXHelper;
using CcwServices.ViewModels;
using Host;
using NREConfigurationServiceBase.Tests;
using Xunit;

namespace CcwServices.Tests
{
    /// <summary>
    /// The CCW services window's work without the window (WPF does not run under Mono): what
    /// MainWindow.InitCcwServices sets up over the host's DX logic, and the device rows it shows.
    /// </summary>
    public class CcwServicesTests
    {
        [Fact]
        public void TheSelectedDevices_AreShownWithTheirComponentsAndServicePrograms()
        {
            using (var ccw = new CcwSession("Office.xml"))
            {
                var services = new ApplyServicesInvoker(HostDXLogicContext.Active());
                string error = null;
                Assert.True(services.Init(ref error));
                Assert.Contains("Smart Net Total Care", services.GetPrograms());

                // Each row is built the way the window builds it, with its part number, source
                // item and apply state; the component rows come from the item passed to the
                // constructor.
                var rows = services.LoadApplyServicesItems(null)
                    .Select(item => new DeviceEntityViewModel(item) { PartNumber = item.PartNumber, Source = item, ApplyState = item.ActionStatus }).ToList();

                Assert.Equal(new[] { "C9300-24T", "ISR4331/K9" }, rows.Select(r => r.PartNumber));
                var module = rows[0].ChildrenCollection.Single();
                Assert.Equal("C9300-NM-8X", module.PartNumber);
                // Formatted with N2 in the current culture, so the expected text uses the same
                // separators as the view model's price text.
                Assert.Equal(2795.00m.ToString("N2"), module.UnitListPrice);
                Assert.Equal(new[] { "ISR4331/K9" }, rows.Where(r => r.NameContainsText("isr")).Select(r => r.PartNumber));
            }
        }

        [Fact]
        public void WithoutCiscoCredentials_TheWindowIsNotOpened()
        {
            using (var ccw = new CcwSession("Office.xml"))
            {
                // Clearing the password in the default request parameters must make Init refuse
                // before any service-level request is sent, as the log check shows.
                BribeTia.ParamsExplorer.GetDefaultConfigSetRequestParam().Password = null;
                var services = new ApplyServicesInvoker(HostDXLogicContext.Active());
                string error = null;

                Assert.False(services.Init(ref error));
                Assert.StartsWith("Please note CCW services require user credentials", error);
                Assert.DoesNotContain("POST /ccw/config/getServiceLevelDetails", ccw.Cisco.Log);
            }
        }
    }
}
