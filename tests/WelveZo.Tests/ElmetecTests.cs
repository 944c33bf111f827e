using System.Linq;
using Host;
using WelveZo;
using Xunit;

namespace WelveZo.Tests
{
    public class ElmetecTests
    {
        private static readonly string Project = System.IO.Path.Combine(
            System.IO.Path.GetDirectoryName(typeof(ElmetecTests).Assembly.Location), "Chassis.xml");

        /// <summary>
        /// Enhanced mode lists the chassis and its first-level parts only: the module's transceiver gets
        /// no row, and the power supply after the module still does.
        /// </summary>
        [Fact]
        public void EnhancedModeShowsTheFirstLevelPartsAfterAPartWithPartsInIt()
        {
            HostProject project = HostProject.Load(Project, DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            HostMainWindow.Open(project);
            var source = new ElmetecDataSource { EnhancedMode = true };

            Assert.True(source.Bind(project.FindDevice("Chassis").Index, true));

            Assert.Equal(new[] { "Chassis", "Module", "Power supply" },
                Enumerable.Range(0, source.Rows.Count).Select(i => (string)source.Rows[i].GetCellValue(0)));
        }
    }
}
