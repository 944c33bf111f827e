using System.IO;
using System.Linq;
using Host;
using Xunit;

namespace ELTERIX.GARNOVEX.Foundation.ValidationRules.Tests
{
    /// <summary>The AsChassis expand rule as the host's rules engine runs it on the switches of Branch.xml.</summary>
    public class AsChassisRuleTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(AsChassisRuleTests).Assembly.Location);

        [Fact]
        public void ExpandDevices_RemovesEveryCardThatDiffersFromTheTriggerCard()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            HostDevice core = project.FindDevice("Core 1");
            foreach (string[] p in new[] { new[] { "VrRule3", "AsChassis" }, new[] { "VrParameters3", "CARD;CHASSIS;Description" }, new[] { "VrCategory", "CHASSIS" } })
                core.Properties.Add(new HostProperty(DeviceCatalog.FirstPropertyId + core.Properties.Count, p[0]) { Value = p[1] });

            // The last card on the chassis, Module 3, is the trigger; the two 8-port modules differ from it.
            int result;
            ManagedRules.Evaluate(Path.Combine(Dir, "ELTERIX.GARNOVEX.Foundation.ValidationRules.dll"), "ELTERIX.GARNOVEX.Foundation.ValidationRules.ExpandNRERule", core, out result);

            Assert.Equal(new[] { "Module 3" }, core.Sons.Select(s => s.Name));
        }
    }
}
