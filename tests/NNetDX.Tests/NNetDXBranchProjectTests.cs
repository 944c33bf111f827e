/*
 * Reuses the NNetDXTests fixture so the same library, settings and project setup apply, with the
 * Branch project open.
 */
using System;
using System.Data;
using System.Linq;
using Host;
using NNetDX.QueryBuilder;
using NNetDX.Validation;
using Xunit;

namespace NNetDX.Tests
{
    /// <summary>The host, library and settings of NNetDXTests, with the Branch project open.</summary>
    public class NNetDXBranchProjectTests : IDisposable
    {
        /// <summary>
        /// Constructing the fixture runs its static setup once per process, then opens Branch.xml
        /// and turns online pricing on. Dispose closes the host through it.
        /// </summary>
        private readonly NNetDXTests host = new NNetDXTests();

        public void Dispose()
        {
            host.Dispose();
        }

        [Fact]
        public void ALibraryOfOneVendorGivesThatVendor()
        {
            // Replaces the open project with one whose library holds a single vendor's entries.
            // The vendor list must follow the open project's library.
            NativeHost.Open(new HostProject("Cisco only", new DeviceLibrary(DeviceLibrary.LoadDefault().Entries.Where(e => e.Vendor == "Cisco"))));

            Assert.Equal(new[] { "Cisco" }, QueryManager.Instance.GetVendors().Values);
        }

        [Fact]
        public void InTheCollapsedViewAGroupOfValidDevicesIsValidAndDeselected()
        {
            IValidateAllModel model = new ValidateAllModel();
            DataTable expanded = null, groups = null;
            model.CreateDeviceDataTables(ref expanded, ref groups);
            model.FillDeviceDataTables(0, ref expanded, ref groups);
            // Picks the one collapsed row that groups two devices. Single throws if there is not
            // exactly one.
            DataRow servers = groups.AsEnumerable().Single(r => r.Field<int>("Count") == 2);

            Assert.True(model.Validate(false, true, groups));

            // The group validates, and the selection is cleared once it is valid.
            Assert.Equal(("Valid", (object)false), (servers["Validation Status"], servers["Selected"]));
        }
    }
}
