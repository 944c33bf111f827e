/*
 * Checks that Service.CreateMVVMControl accepts a control description whose XML opens with a
 * declaration and a comment before the control element. The test loads the Campus host project,
 * opens it in the native host and takes its Core 1 device. It copies this test assembly into a
 * fresh temporary folder as the plug-in and has the service build the view. The rack model behind
 * the view's data context must then read the device's Owner attribute.
 */
using System;
using System.IO;
using Host;
using NreAPI;
using Xunit;

namespace RenviVio.Tests
{
    public class ServiceDescriptionTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(ServiceDescriptionTests).Assembly.Location);
        private const string Plugin = "RenviVio.Tests.dll";

        [Fact]
        public void CreateMVVMControl_ReadsADescriptionThatStartsWithAnXmlDeclaration()
        {
            HostProject project = HostProject.Load(Path.Combine(Dir, "Campus.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            Device core = Device.GetDevice(project.FindDevice("Core 1").Index);
            var pane = new HostPane { Title = "Properties" };
            string xml = "<?xml version='1.0' encoding='utf-8'?><!-- rack page -->"
                + "<control modelAssemblyPath='" + Plugin + "' modelClassName='RenviVio.Tests.IRackModel'"
                + " vmAssemblyPath='" + Plugin + "' vmClassName='RenviVio.Tests.RackViewModel'"
                + " viewAssemblyPath='" + Plugin + "' viewClassName='RenviVio.Tests.RackView' />";
            // A new GUID per run gives each test its own folder, so File.Copy never meets a
            // plug-in file left by an earlier run.
            string folder = Path.Combine(Path.GetTempPath(), "RenviVio.Tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            File.Copy(typeof(ServiceDescriptionTests).Assembly.Location, Path.Combine(folder, Plugin));

            var view = (RackView)Service.CreateMVVMControl(folder, xml, pane, core);

            Assert.Equal("Network team", ((RackViewModel)view.DataContext).Rack.Owner);
            Directory.Delete(folder, true);
        }
    }
}
