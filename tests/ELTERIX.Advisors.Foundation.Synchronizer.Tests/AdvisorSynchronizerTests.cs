/*
 * Checks that a fractional quantity on a host device reaches the advisor model as its whole part.
 * The constructor copies Advisor.xml into a fresh temp folder, loads it with AdvisorLibrary.txt
 * and opens it in NativeHost, so each test edits its own copy. Dispose deletes that folder.
 */
using System;
using System.IO;
using System.Linq;
using ELTERIX.Advisors.Foundation.Synchronizer.Factory;
using ELTERIX.Advisors.Foundation.Synchronizer.SynchronizableObject.DXDeviceAdapter;
using Host;
using Xunit;

namespace ELTERIX.Advisors.Foundation.Synchronizer.Tests
{
    public class AdvisorSynchronizerTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(AdvisorSynchronizerTests).Assembly.Location);
        private readonly string folder = Path.Combine(Path.GetTempPath(), "advisor-" + Guid.NewGuid().ToString("N"));
        private readonly HostProject project;

        public AdvisorSynchronizerTests()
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

        [Fact]
        public void AFractionalQuantityIsReadAsItsWholePart()
        {
            // 2.5 is set straight on the host property before the synchronizer is built, so
            // GetObjects reads the fractional value.
            project.FindDevice("Edge").SetProperty(HostProperty.QuantityId, 2.5);
            NreAPI.Device advisor = NreAPI.Device.GetDevice(project.FindDevice("Advisor").Index);
            var synchronizer = new DXAdvisorSynchronizer(new DeviceAdapterFactory(advisor).CreateScope());
            synchronizer.BaseObjectType = BaseSynchronizer.BaseObjectTypes.SiteAndSKUs;
            // HQ maps to a Site, every other device to an SKU, and the SITES folder is cancelled.
            synchronizer.IdentifySynchronizableObject += (s, e) =>
            {
                string name = ((DeviceAdapter)e.SynchronizableObject).Name;
                e.BaseObjectType = name == "HQ" ? typeof(Model.Site) : typeof(Model.SKU);
                if (name == "SITES") e.Cancel = true;
            };

            // Single fails if the scope yields no SKU named Edge or more than one.
            Model.SKU edge = synchronizer.GetObjects().OfType<Model.SKU>().Single(s => s.Name == "Edge");

            // The model's quantity is unsigned: 2.5 on the host comes back as 2u.
            Assert.Equal(2u, edge.Quantity);
        }
    }
}
