/*
 * Applies service levels to the devices of a host project. Each fact copies a project file from
 * the test binaries folder into a temp folder and opens it through NativeHost. Start then starts
 * the service, registers hardware and software levels, and builds lookup tables with
 * FillHashTables. The facts request levels by description, apply them through the
 * DxServicesApplier, and read the result back from the tree items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DxAPI;
using Host;
using NNetApplyServices;
using NreAPI;
using Xunit;

namespace NNetApplyServices.Tests
{
    /// <summary>
    /// Service levels applied to the devices of a project the host opened (a copy in a temp folder),
    /// the way the services screen drives ApplyServices: the levels known, the tree of the project,
    /// the levels chosen by their names, then applied and read back from the devices.
    /// </summary>
    public class ApplyServicesTests : IDisposable
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(ApplyServicesTests).Assembly.Location);
        /// <summary>
        /// A per-instance temp folder, deleted with its project copy in Dispose.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "applyservices-" + Guid.NewGuid().ToString("N"));

        public ApplyServicesTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private void Open(string file)
        {
            string copy = Path.Combine(folder, file);
            // The project is loaded from a copy because applying levels changes its devices, so
            // the file beside the tests stays as shipped.
            File.Copy(Path.Combine(Dir, file), copy);
            NativeHost.Open(HostProject.Load(copy, DeviceLibrary.LoadDefault()));
        }

        private static ApplyServices Start()
        {
            // The static start must succeed before any instance is used.
            Assert.True(ApplyServices.StartApplyCalranexServices());
            ApplyServices svc = new ApplyServices { ServicesApplier = new DxServicesApplier() };
            svc.HWSerLevelList.Add(new ServiceLevel { Description = "8x5xNBD", Level = "SNT", ServiceID = "CISCO_HW_SNT" });
            svc.HWSerLevelList.Add(new ServiceLevel { Description = "24x7x4", Level = "S2P", ServiceID = "CISCO_HW_S2P" });
            svc.SWSerLevelList.Add(new ServiceLevel { Description = "Software support", Level = "SWSS", ServiceID = "CISCO_SW_SWSS" });
            // Runs after every level is added, since lookups such as Code2HWSL are built from
            // these lists. A level added later would be missing from them.
            svc.FillHashTables();
            return svc;
        }

        [Fact]
        public void LevelsChosenByNameAreAppliedToTheProjectsDevicesAndReadBack()
        {
            Open("Campus.xml");
            ApplyServices svc = Start();
            Assert.Same(svc, ApplyServices.ServiceManager);
            // The root's children are groups whose own children are the devices, so SelectMany
            // flattens two levels into the device list.
            ApplyServiceItem root = svc.GetRootItem(OperationScope.PROJECT, svc.HWSerLevelList, svc.SWSerLevelList, svc.CalranexDeviceList);
            List<ApplyServiceItem> items = root.Children.SelectMany(d => d.Children).ToList();
            Assert.Equal(new[] { "Core 1", "Edge", "Server 1" }, items.Select(i => i.Name));

            ServiceLevelInfo info = new ServiceLevelInfo { ServiceLength = "36" };
            // Levels are chosen by description: "24x7x4" matches the hardware level with code S2P,
            // and "None" is accepted for software.
            Assert.True(svc.UpdateServicesInfo(info, "24x7x4", "None"));
            Assert.True(svc.ServicesApplier.ApplyServices(items.Select(i => i.Device).ToList(), info));

            Assert.All(items, i => Assert.Equal("S2P", i.HwServiceLevel));
            // Code2HWSL maps the code back to its description, for example S2P to "24x7x4".
            Assert.Equal("24x7x4", svc.Code2HWSL[items[0].HwServiceLevel]);
            Assert.Equal("36", items[2].HwServiceLength);
            // "None" leaves the software level as the string "None" on the device.
            Assert.Equal("None", items[1].SwServiceLevel);
        }

        [Fact]
        public void AnUnknownLevelNameIsRefusedAndNoneLeavesALevelAsItIs()
        {
            Open("Empty.xml");
            ApplyServices svc = Start();
            // An empty project gives a root whose Children is null rather than an empty list.
            Assert.Null(svc.GetRootItem(OperationScope.PROJECT, svc.HWSerLevelList, svc.SWSerLevelList, svc.CalranexDeviceList).Children);

            ServiceLevelInfo info = new ServiceLevelInfo { HwServiceLevel = "SNT", SwServiceLevel = "SWSS" };
            // "8x5x4" matches no registered description, so the update is refused.
            Assert.False(svc.UpdateServicesInfo(info, "8x5x4", "None"));
            // "None" for both is accepted and leaves the levels already in info unchanged.
            Assert.True(svc.UpdateServicesInfo(info, "None", "None"));
            Assert.Equal("SNT", info.HwServiceLevel);
            Assert.Equal("SWSS", info.SwServiceLevel);
        }
    }
}
