using System;
using System.IO;
using System.Linq;
using BeldeTia;
using BeldeTia.Services;
using CCWMediator;
using CiscoServices;
using Forms.ConfiguratorCCWManager.UnResolvedDevices.Model;
using Forms.UploadManager.ConflictResolution.Model;
using Host;
using LibraryWrapper.ConfiguratorCCWWrapper;
using LibraryWrapper.ImportConfigurationWrapper;
using LibraryWrapper.UploadManager;
using NreAPI;
using Solbetia.CCWDataManager;
using Xunit;
using ConflictViewModel = Forms.UploadManager.ConflictResolution.ViewModelEntityStatus.ViewModel;
using UnResolvedViewModel = Forms.ConfiguratorCCWManager.UnResolvedDevices.ViewModel.ViewModel;

namespace LibraryWrapper.Tests
{
    /// <summary>The conflict dialog as Show runs it, without showing the window: prepared, used, closed.</summary>
    class ConflictDialog : ConflictResolutionWrapper
    {
        public ConflictViewModel Open() { PreShowDialog(); return (ConflictViewModel)MainControl.DataContext; }
        public void Closed() { if (IsGetDialogResultOk) PostShowDialogOnOk(); }
    }

    class UnResolvedDialog : UnResolvedDevicesWrapper
    {
        public UnResolvedViewModel Open() { PreShowDialog(); return (UnResolvedViewModel)MainControl.DataContext; }
    }

    /// <summary>The user's application-data folder (where the CCW settings file is kept), once for all tests.</summary>
    public class AppDataFolder : IDisposable
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LibraryWrapper.Tests-" + Guid.NewGuid().ToString("N"));

        public AppDataFolder()
        {
            Directory.CreateDirectory(Path);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path);
        }

        public void Dispose()
        {
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// The CCW dialogs the host opens through these wrappers, over a host project and the Cisco services stand-in.
    /// </summary>
    public class LibraryWrapperTests : IDisposable, IClassFixture<AppDataFolder>
    {
        readonly StandInServer cisco = StandInServer.Start();
        readonly string folder;
        readonly ConfigSetRequestParam param;
        readonly HostProject project;

        public LibraryWrapperTests(AppDataFolder appData)
        {
            folder = Path.Combine(appData.Path, "ccw-" + Guid.NewGuid().ToString("N"));
            StandInServer.TrustCertificate();
            param = new ConfigSetRequestParam
            {
                UserName = "jdoe",
                Password = "secret",
                CountryCode = "US",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(cisco.WriteCcwUrls(folder)) { ForceUSEExternalVCS = true },
                PriceListInfo = new PriceListInfo { PLID = 1109 },
            };
            project = HostProject.Load(Path.Combine(Path.GetDirectoryName(typeof(LibraryWrapperTests).Assembly.Location), "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
        }

        public void Dispose()
        {
            cisco.Stop();
        }

        Device DeviceNamed(string name) => Device.GetDevice(project.FindDevice(name).Index);

        IntemidiateState State(params string[] ccoDevices)
        {
            var devices = new[] { "Access 1", "Edge", "Spare SFP" }.Select(DeviceNamed).ToList();
            var state = new IntemidiateState { InputParam = new UploadServiceInputParam { DeviceList = devices } };
            foreach (Device d in devices)
                state[d.Index] = ccoDevices.Contains(d.GetPropertyValue("Name")) ? UploadEntityState.CCO : UploadEntityState.CCW;
            return state;
        }

        [Fact]
        public void ImportFromCCW_FetchesTheEstimateAndKeepsItsNotes()
        {
            string id = UploadServiceEstimateOAGI.Upload(param, new[]
            {
                new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T", Qty = 1, ProductType = ProductType.ATO, Note = "lobby" },
                new ConfigItem { curID = 2, ParentID = 1, PartNumber = "C9300-NM-8X", Qty = 1, ProductType = ProductType.UserPicked },
                new ConfigItem { curID = 3, ParentID = 0, PartNumber = "ISR4331/K9", Qty = 2, ProductType = ProductType.ATO },
            }).ConfigSetID;

            var wrapper = new ImportCiscoConfigSetXMLWrapper { ConfigSetRequest = param };
            wrapper.ImportFromCCW(true, id);

            Assert.True(wrapper.ImportStatus);
            Assert.Equal(new[] { "C9300-24T", "C9300-NM-8X", "ISR4331/K9" }, wrapper.GetConfigSetResponse.Select(i => i.PartNumber));
            Assert.Equal("lobby", wrapper.GetConfigSetResponse.First().Note);
            Assert.Equal("1", CCWXmlManager.GetInstance().GetCCWDataValue("importNote"));
        }

        [Fact]
        public void ImportFromCCW_WithoutAnId_AsksNothing()
        {
            var wrapper = new ImportCiscoConfigSetXMLWrapper { ConfigSetRequest = param };
            wrapper.ImportFromCCW(true, "");

            Assert.False(wrapper.ImportStatus);
            Assert.Null(wrapper.GetConfigSetResponse);
            Assert.DoesNotContain(cisco.Log, l => l.Contains("estimate"));
        }

        [Fact]
        public void ConflictResolution_ShowsTheDevicesCcwCannotTakeAndWritesTheChoicesBackOnOk()
        {
            IntemidiateState state = State("Edge", "Spare SFP");
            var dialog = new ConflictDialog { IntemidiateState = state };
            ConflictViewModel vm = dialog.Open();

            Assert.Equal("2 of 5 Devices cannot be uploaded to CCW", vm.SummeryMessage);
            Assert.Equal(new[] { "ISR4331/K9", "GLC-TE" }, vm.Entities.Select(e => e.CatalogNumber));
            Assert.Equal(new[] { "Upload to Legacy", "Skip" }, vm.Entities[0].ActionPossible);

            vm.Entities[0].Action = "Skip";
            vm.UpdateCommand.Execute(null);
            dialog.Closed();

            Assert.True(dialog.IsGetDialogResultOk);
            Assert.Equal(UploadEntityState.SKIP, state[DeviceNamed("Edge").Index]);
            Assert.Equal(UploadEntityState.CCO, state[DeviceNamed("Spare SFP").Index]);
            Assert.Equal(UploadEntityState.CCW, state[DeviceNamed("Access 1").Index]);

            vm.FilterEntitiesAction();
            Assert.Equal(5, vm.Entities.Count);
            Assert.Equal("    C9300-NM-8X", vm.Entities[1].CatalogNumber);
        }

        [Fact]
        public void UnResolvedDevices_ListsEachDeviceWithItsConversionStatus()
        {
            var dialog = new UnResolvedDialog { IntemidiateState = State("Edge") };
            UnResolvedViewModel vm = dialog.Open();

            Assert.Equal(new[] { "C9300-24T Converted", "ISR4331/K9 Not Converted", "GLC-TE Converted" },
                vm.Entities.Select(e => e.CatalogNumber + " " + e.UploadStatus));
            Assert.Equal("WAN", vm.Entities[1].CustomGroup);
        }
    }
}
