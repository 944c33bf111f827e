using System;
using System.IO;
using Host;
using NreAPI;
using Xunit;

namespace RenviVio.Tests
{
    /// <summary>
    /// The host's calls into RenviVio.Service: a view made over a plug-in folder, and a model, view model and
    /// view made from an XML description and wired together over a device of the host stand-in. The plug-in
    /// folder is a temporary folder holding this assembly (Mono hands back the loaded copy); paths are joined
    /// with backslashes as the host gives them (the tests run with MONO_IOMAP=all).
    /// </summary>
    public class ServiceTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(ServiceTests).Assembly.Location);
        private const string Plugin = "RenviVio.Tests.dll";

        private static string PluginFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "RenviVio.Tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(typeof(ServiceTests).Assembly.Location, Path.Combine(folder, Plugin));
            return folder;
        }

        [Fact]
        public void CreateMVVMControl_WiresModelViewModelAndViewOverTheDevice()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Campus.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            Device core = Device.GetDevice(project.FindDevice("Core 1").Index);
            var pane = new HostPane { Title = "Properties" };
            string xml = "<control modelAssemblyPath='" + Plugin + "' modelClassName='RenviVio.Tests.IRackModel'"
                + " vmAssemblyPath='" + Plugin + "' vmClassName='RenviVio.Tests.RackViewModel'"
                + " viewAssemblyPath='" + Plugin + "' viewClassName='RenviVio.Tests.RackView' />";

            string folder = PluginFolder();

            var view = (RackView)Service.CreateMVVMControl(folder, xml, pane, core);

            var vm = (RackViewModel)view.DataContext;
            Assert.Same(pane, view.Pane);
            Assert.Same(pane, vm.Pane);
            Assert.Equal("Network team", vm.Rack.Owner);
            Assert.Equal(41, vm.FreeUnits);
            vm.Rack.RackUnits = 2;
            Assert.Equal("2", project.FindDevice("Core 1").FindAttribute("Rack units").Value.ToString());

            Assert.Null(Service.CreateMVVMControl(folder, xml.Replace("RackViewModel", "NoSuchViewModel"), pane, core));
            Directory.Delete(folder, true);
        }

        [Fact]
        public void CreateMEFControl_ComposesTheTypeFromThePluginFolder()
        {
            var pane = new HostPane { Title = "Rack" };
            string folder = PluginFolder();

            var view = (RackView)Service.CreateMEFControl(folder + "\\" + Plugin, "RenviVio.Tests.RackView", pane);

            Assert.Same(pane, view.Pane);
            Assert.Null(view.DataContext);
            Assert.Null(Service.CreateMEFControl(folder + "\\" + Plugin, "RenviVio.Tests.NoSuchView", pane));
            Directory.Delete(folder, true);
        }
    }
}
