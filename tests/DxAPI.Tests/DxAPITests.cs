/*
 * Each test copies a sample project from the test assembly's folder into its own temp folder,
 * loads it as a HostProject with the default device library, and opens it through NativeHost.
 * DxAPI entry points, both static Application methods and instance calls on Project, Drawing,
 * Shape and Device, then act on that open project. Effects are checked through the API, through
 * the HostProject object, or in the saved XML. Dispose deletes the temp folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DxAPI;
using Host;
using NreAPI;
using Xunit;

namespace DxAPI.Tests
{
    /// <summary>
    /// DxAPI over the host stand-in: a project opened as the host opens it (a copy in a temp folder),
    /// then read and changed through Application, Project, Drawing and Shape.
    /// </summary>
    public class DxAPITests : IDisposable
    {
        /// <summary>
        /// The folder of the test assembly, where the sample project files are found.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(DxAPITests).Assembly.Location);
        /// <summary>
        /// Unique for each test instance; created in the constructor and deleted in Dispose.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "dxapi-" + Guid.NewGuid().ToString("N"));

        public DxAPITests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            // A recursive delete, so saved projects and reports go with the folder.
            Directory.Delete(folder, true);
        }

        /// <summary>The host opens a copy of the project file.</summary>
        private HostProject Open(string file)
        {
            string copy = Path.Combine(folder, file);
            // The copy lets tests save and change the project without touching the sample file.
            File.Copy(Path.Combine(Dir, file), copy);
            HostProject project = HostProject.Load(copy, DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            return project;
        }

        private static List<DeviceShape> DeviceShapes(Drawing drawing)
        {
            // Keeps only device shapes from the foreground layer; link shapes are filtered out.
            return drawing.GetShapeList(Layer.DXAPI_LAYER_FOREGROUND).OfType<DeviceShape>().ToList();
        }

        [Fact]
        public void AProjectIsOpenedListedChangedAndSaved()
        {
            HostProject host = Open("Campus.xml");
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            Project project = app.ActiveProject;
            Assert.Equal("Campus", project.Name);

            List<Drawing> drawings = project.GetSubDrawings(false).Cast<Drawing>().ToList();
            Assert.Equal(new[] { "Building A", "Data Center" }, drawings.Select(d => d.GetName()));
            // The first drawing becomes the active drawing when the project is opened.
            Assert.Equal("Building A", app.ActiveDrawing.GetName());
            List<Shape> shapes = drawings[0].GetShapeList(Layer.DXAPI_LAYER_FOREGROUND);
            Assert.Equal(new[] { "DeviceShape", "DeviceShape", "LinkShape" }, shapes.Select(s => s.GetType().Name));
            Assert.Equal(new[] { "Core 1", "Edge" }, DeviceShapes(drawings[0]).Select(s => s.GetDevice().Name));
            // The third shape is the link, and its second end point is the Edge device.
            Assert.Equal("Edge", ((DeviceShape)((LinkShape)shapes[2]).GetEndPointShape2()).GetDevice().Name);

            int serverId = DeviceShapes(drawings[1])[0].DBID;
            // Replaces the device by its database id with catalog entry 1002, after which the
            // device reads catalog number ISR4331/K9.
            Assert.True(DxAPI.Application.ReplaceDevice(serverId, 1002));
            Assert.Equal("ISR4331/K9", DeviceShapes(drawings[1])[0].GetDevice().CatalogNum);
            Assert.True(app.SaveProject(project));

            XElement saved = XDocument.Load(host.FilePath).Root;
            // The saved file holds the replaced product, and the next check shows the device kept
            // its Name attribute.
            Assert.Equal(new[] { "C9300-24T", "ISR4331/K9", "ISR4331/K9" }, saved.Elements("Drawing").Elements("Device").Select(d => (string)d.Attribute("Product")));
            Assert.Equal("Server 1", (string)saved.Elements("Drawing").Last().Element("Device").Attribute("Name"));
        }

        [Fact]
        public void AnEmptyProjectHasNothingToListOrReplace()
        {
            Open("Empty.xml");
            DxAPI.Application app = DxAPI.Application.ActiveApplication;
            Assert.Null(app.ActiveDrawing);
            Assert.Equal(0, app.ActiveProject.GetSubDrawings(true).GetCount());
            // With no drawings there is no device to replace, and a missing project file opens as
            // null.
            Assert.False(DxAPI.Application.ReplaceDevice(1, 1002));
            Assert.Null(DxAPI.Application.OpenProjectEx(Path.Combine(folder, "NoSuchProject.xml")));
        }

        [Fact]
        public void AReportListsTheProjectsDevicesAndAMissingFolderIsReported()
        {
            Open("Campus.xml");
            string xml = "<file description=\"Customer Design Document\" suffix=\"XLS\" canCreate=\"1\" type=\"BOM\" templatePath=\"\" />";
            string output = null;
            string error = null;
            // The output name is the description plus the lower-cased suffix, written into the
            // given folder.
            Assert.True(DxAPI.Application.RunReport(xml, folder, ref output, 1, ref error));
            Assert.Equal(Path.Combine(folder, "Customer Design Document.xls"), output);
            // The rows are tab-separated: the first line is skipped and the second column holds
            // names, four of them here against three devices in the validation list.
            Assert.Equal(new[] { "Core 1", "Uplink module", "Edge", "Server 1" }, File.ReadAllLines(output).Skip(1).Select(l => l.Split('\t')[1]));

            Assert.False(DxAPI.Application.RunReport(xml, Path.Combine(folder, "missing"), ref output, 1, ref error));
            // A folder that does not exist makes the call return false with this error text.
            Assert.StartsWith("Report folder not found", error);
        }

        [Fact]
        public void FrozenPricesSurviveAPriceListReset()
        {
            HostProject host = Open("Campus.xml");
            Device core = Device.GetDevice(host.FindDevice("Core 1").Index);
            // In FREEZE_ALL mode, raising the library price to 6000 and resetting leaves the
            // device at its old 5200.
            Assert.True(DxAPI.Application.SetFreezePricesMode(FreezePricesMode.FREEZE_ALL));
            host.Library.Find("C9300-24T").Price = 6000.0;
            DxAPI.Application.ResetPriceList();
            Assert.Equal(5200.0, Convert.ToDouble(core.GetPropertyValue("Price")));
            DxAPI.Application.SetFreezePricesMode(FreezePricesMode.UNFREEZE);
            // After UNFREEZE the same reset picks up the new library price of 6000.
            DxAPI.Application.ResetPriceList();
            Assert.Equal(6000.0, Convert.ToDouble(core.GetPropertyValue("Price")));
        }

        [Fact]
        public void ServiceLevelsAreAppliedOverTheTreeOfTheProject()
        {
            Open("Campus.xml");
            List<ServiceLevel> hw = new List<ServiceLevel> { new ServiceLevel { Description = "8x5xNBD", Level = "SNT", ServiceID = "CISCO_SERVICE_LEVEL_SNT" } };
            using (DxServicesApplier applier = new DxServicesApplier())
            {
                // In PROJECT scope the root's children are drawings and their children are
                // devices.
                ApplyServiceItem root = applier.CreateTree((int)OperationScope.PROJECT, hw, new List<ServiceLevel>(), null);
                Assert.Equal(new[] { "Building A", "Data Center" }, root.Children.Select(c => c.Name));
                Assert.Equal(new[] { "Core 1", "Edge" }, root.Children[0].Children.Select(c => c.Name));
                // Devices from every drawing, flattened into one list.
                List<Device> devices = root.Children.SelectMany(c => c.Children).Select(c => c.Device).ToList();
                Assert.True(applier.ApplyServices(devices, new ServiceLevelInfo { HwServiceLevel = "SNT", ServiceLength = "12" }));
                Assert.Equal("SNT", root.Children[1].Children[0].HwServiceLevel);
                Assert.Equal("12", root.Children[1].Children[0].HwServiceLength);
                // The software level reads "None", since only a hardware level was applied.
                Assert.Equal("None", root.Children[1].Children[0].SwServiceLevel);
            }
        }

        [Fact]
        public void ANewLevelOfAllChildrenReachesTheirDrawing()
        {
            Open("Campus.xml");
            List<ServiceLevel> hw = new List<ServiceLevel>
            {
                new ServiceLevel { Description = "8x5xNBD", Level = "SNT", ServiceID = "CISCO_SERVICE_LEVEL_SNT" },
                new ServiceLevel { Description = "24x7x4", Level = "SNTP", ServiceID = "CISCO_SERVICE_LEVEL_SNTP" },
            };
            using (DxServicesApplier applier = new DxServicesApplier())
            {
                ApplyServiceItem building = applier.CreateTree((int)OperationScope.PROJECT, hw, new List<ServiceLevel>(), null).Children[0];
                List<Device> devices = building.Children.Select(c => c.Device).ToList();
                foreach (string level in new[] { "SNT", "SNTP" })
                {
                    Assert.True(applier.ApplyServices(devices, new ServiceLevelInfo { HwServiceLevel = level, ServiceLength = "12" }));
                    // Children are refreshed before the drawing item, whose HWSL is then read.
                    building.Children.ForEach(c => c.UpdateItemState());
                    building.UpdateItemState();
                    Assert.Equal(level, building.ItemState.HWSL);
                }
            }
        }

        [Fact]
        public void ValidateAllListsTheDevicesAndValidatesOne()
        {
            HostProject host = Open("Campus.xml");
            ValidateAllHelper helper = new ValidateAllHelper();
            // The three devices are listed with empty status before any validation.
            Assert.True(helper.CreateValidationItems(0));
            Assert.Equal(new[] { "Core 1", "Edge", "Server 1" }, helper.GetValidationItems().Select(i => i.Name));
            Assert.All(helper.GetValidationItems(), i => Assert.Equal("", i.ValidationStatus));

            Assert.Equal(ValidateAllHelper.ValidationResults.validSucceded, helper.ValidateDevice(Device.GetDevice(host.FindDevice("Edge").Index), true));
            // Marks Server 1 invalid through its error-prevention flag before validating it.
            host.FindDevice("Server 1").ErrorPrevention.IsValid = false;
            Assert.Equal(ValidateAllHelper.ValidationResults.validFailed, helper.ValidateDevice(Device.GetDevice(host.FindDevice("Server 1").Index), true));
            Assert.True(helper.ReCreateValidationItems());
            // After re-creating the list, only Edge, the device that passed validation, has status
            // text.
            Assert.Equal(new[] { false, true, false }, helper.GetValidationItems().Select(i => i.ValidationStatus.Length > 0));
        }

        [Fact]
        public void AFavoriteDeviceIsRemovedFromTheFavorites()
        {
            HostProject host = Open("Campus.xml");
            List<HostFavorite> favorites = HostMainFrame.Current.Favorites;
            // The favorites list belongs to the main frame and lives beyond this test, so it is
            // cleared first.
            favorites.Clear();
            favorites.Add(new HostFavorite { ProjectPath = host.FilePath, InstanceId = host.FindDevice("Edge").Index, DeviceName = "Edge" });
            favorites.Add(new HostFavorite { ProjectPath = host.FilePath, InstanceId = host.FindDevice("Core 1").Index, DeviceName = "Core 1" });
            // Removal matches the favorite by project path and instance id.
            new FavoritesDevice { ProjectPath = host.FilePath, InstanceId = host.FindDevice("Edge").Index }.RemoveFromFavorites();
            Assert.Equal(new[] { "Core 1" }, favorites.Select(f => f.DeviceName));
        }

        [Fact]
        public void QueryResultsLeaveOutTheVendorTheEngineExcludes()
        {
            Open("Campus.xml");
            // The rule engine excludes vendor id 12; FilterVendors then removes that key from the
            // dictionary it is passed.
            NativeHost.RuleEngine.ExcludeVendorId = 12;
            Dictionary<int, string> vendors = new Dictionary<int, string> { { 88, "Cisco" }, { 12, "HPE" } };
            QueryResultsHelper helper = new QueryResultsHelper();
            helper.FilterVendors(vendors);
            Assert.Equal(new[] { "Cisco" }, vendors.Values);
            Assert.False(helper.ShowEol());
        }
    }
}
