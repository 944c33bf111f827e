/*
 * Reads an advisor device's scope from a host project into model objects and writes a change back.
 * It also checks the close exchange between the host's sink and the advisor relay. The constructor
 * copies Advisor.xml into a fresh temp folder, loads it with AdvisorLibrary.txt and opens it in
 * NativeHost, and Dispose removes the folder. Synchronizer builds a DXAdvisorSynchronizer over the
 * scope of the device named Advisor, set to read sites and SKUs.
 */
using System;
using System.IO;
using System.Linq;
using ELTERIX.Advisors.Foundation.Model;
using ELTERIX.Advisors.Foundation.Synchronizer;
using ELTERIX.Advisors.Foundation.Synchronizer.Factory;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter;
using Host;
using Xunit;

namespace ELTERIX.Advisors.Foundation.Synchronizer.Tests
{
    /// <summary>
    /// The advisor synchroniser over a host-stand-in project: an advisor device whose scope holds
    /// two products and a site.
    /// </summary>
    public class SynchronizerTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(SynchronizerTests).Assembly.Location);
        private readonly string folder = Path.Combine(Path.GetTempPath(), "advisor-" + Guid.NewGuid().ToString("N"));
        private readonly HostProject project;

        public SynchronizerTests()
        {
            Directory.CreateDirectory(folder);
            string copy = Path.Combine(folder, "Advisor.xml");
            File.Copy(Path.Combine(Dir, "Advisor.xml"), copy);
            project = HostProject.Load(copy, DeviceLibrary.Load(Path.Combine(Dir, "AdvisorLibrary.txt")));
            NativeHost.Open(project);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private DXAdvisorSynchronizer Synchronizer()
        {
            // The advisor is found by name in the host project and handed to NreAPI by its index.
            NreAPI.Device advisor = NreAPI.Device.GetDevice(project.FindDevice("Advisor").Index);
            var synchronizer = new DXAdvisorSynchronizer(new DeviceAdapterFactory(advisor).CreateScope());
            synchronizer.BaseObjectType = BaseSynchronizer.BaseObjectTypes.SiteAndSKUs;
            // The advisor names the model type of each device it is asked about; the sites folder is none.
            synchronizer.IdentifySynchronizableObject += (s, e) =>
            {
                string name = ((DeviceAdapter)e.SynchronizableObject).Name;
                e.BaseObjectType = name == "HQ" ? typeof(Model.Site) : typeof(Model.SKU);
                if (name == "SITES") e.Cancel = true;
            };
            return synchronizer;
        }

        [Fact]
        public void TheScopeIsReadIntoTheModelAndAChangeGoesBackToTheDevice()
        {
            // A device renamed in the host is read under its new name.
            project.FindDevice("Core 1").Name = "Core A";
            // The synchronizer is built after the rename, so GetObjects reads the device's new
            // name.
            DXAdvisorSynchronizer synchronizer = Synchronizer();
            var objects = synchronizer.GetObjects();
            var skus = objects.OfType<Model.SKU>().ToList();
            // Only the two SKUs are listed, Core A before Edge; HQ is read as a Site and so falls
            // outside OfType<Model.SKU>.
            Assert.Equal(new[] { "Core A", "Edge" }, skus.Select(s => s.Name));
            Assert.Equal("C9300-24T", skus[0].CatalogNumber);
            Assert.Equal(5200.0, skus[0].Price);
            // Core A holds exactly one component of its own.
            Assert.Single(skus[0].Components);

            skus[1].Quantity = 3;
            // Both the new quantity and the dirty flag are set before UpdateObjects is called.
            skus[1].IsDirty = true;
            Assert.True(synchronizer.UpdateObjects(objects));
            HostDevice edge = project.FindDevice("Edge");
            Assert.Equal(3.0, Convert.ToDouble(edge.GetProperty(HostProperty.QuantityId)));
            // The price is looked up by catalog number; 3100.0 is the value expected for
            // ISR4331/K9.
            Assert.Equal(3100.0, synchronizer.GetSKUPriceByCatalogNumber("ISR4331/K9"));
        }

        [Fact]
        public void TheHostsCloseButtonAsksTheAdvisorWhetherToSave()
        {
            // The sink is bound to the advisor device by its host index, and the relay reaches its
            // root device through it.
            var sink = new GARNOVEXAdvisorHostNet.DXCommunicateSink(project.FindDevice("Advisor").Index);
            var relay = new ELTERIX.Advisors.Foundation.Synchronizer.DXSynchronizeWithAdvisor.AdvisorSyncDX(sink);
            Assert.Equal("Advisor", relay.RootDevice.Name);
            // With no subscriber the host closes without saving.
            Assert.False(sink.RequestClose().SaveData);
            // Once HandleClose answers the close event, the host's request reports SaveData true
            // and the sink records a close with save.
            relay.closeButtonClick += (s, e) => relay.HandleClose(e);
            Assert.True(sink.RequestClose().SaveData);
            Assert.True(sink.ClosedWithSave);
        }
    }
}
