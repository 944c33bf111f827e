/*
 * Exercises the CCW dialog wrappers without showing their windows. Subclasses call PreShowDialog
 * and take the view model from MainControl.DataContext, and message boxes are answered by
 * MessageShownBy. A new StandInServer is started for each test instance and stopped in Dispose.
 * The constructor trusts the server's certificate, writes its URLs into a per-test folder, builds
 * the request parameters, loads Branch.xml as the host project and opens it in NativeHost. The
 * import and share tests first upload items to the server and then use the returned ID. The
 * conflict and unresolved-device tests build an IntemidiateState over three named devices.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BeldeTia;
using BeldeTia.Services;
using CCWMediator;
using CiscoServices;
using Forms.Common.Model;
using Forms.ConfiguratorCCWManager.UnResolvedDevices.Model;
using Forms.UploadManager.ConflictResolution.Model;
using Forms.UploadManager.ShareConfigSet.Model;
using Forms.UploadManager.ShareConfigSet.ViewModel;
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
        /// <summary>
        /// PreShowDialog prepares the control, and its DataContext is the dialog's view model.
        /// </summary>
        public ConflictViewModel Open() { PreShowDialog(); return (ConflictViewModel)MainControl.DataContext; }
        /// <summary>
        /// Only an OK result writes the user's choices back into the state; any other result leaves
        /// it untouched.
        /// </summary>
        public void Closed() { if (IsGetDialogResultOk) PostShowDialogOnOk(); }
    }

    class UnResolvedDialog : UnResolvedDevicesWrapper
    {
        public UnResolvedViewModel Open() { PreShowDialog(); return (UnResolvedViewModel)MainControl.DataContext; }
    }

    /// <summary>The share dialog as Show runs it, without showing the window.</summary>
    class ShareDialog : ShareConfigSetWrapper
    {
        public ShareDialog(CCWUploadSystemType type) : base(type) { }
        public ShareConfigSetViewModel Open() { PreShowDialog(); return (ShareConfigSetViewModel)MainControl.DataContext; }
    }

    /// <summary>The user's application-data folder (where the CCW settings file is kept), once for all tests.</summary>
    public class AppDataFolder : IDisposable
    {
        /// <summary>
        /// A GUID in the name keeps runs from sharing a folder.
        /// </summary>
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "LibraryWrapper.Tests-" + Guid.NewGuid().ToString("N"));

        public AppDataFolder()
        {
            Directory.CreateDirectory(Path);
            // Set once for the whole class, so every test's settings file falls under this folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path);
        }

        public void Dispose()
        {
            // A delete that fails with an IOException is ignored rather than failing the run.
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// The CCW dialogs the host opens through these wrappers, over a host project and the Cisco services stand-in.
    /// </summary>
    public class LibraryWrapperTests : IDisposable, IClassFixture<AppDataFolder>
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so each test gets its own server, whose
        /// recorded shares start empty.
        /// </summary>
        readonly StandInServer cisco = StandInServer.Start();
        readonly string folder;
        readonly ConfigSetRequestParam param;
        readonly HostProject project;

        public LibraryWrapperTests(AppDataFolder appData)
        {
            // Each test gets its own folder under the shared application-data folder.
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
            // Branch.xml is read from beside the test assembly.
            project = HostProject.Load(Path.Combine(Path.GetDirectoryName(typeof(LibraryWrapperTests).Assembly.Location), "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
        }

        public void Dispose()
        {
            cisco.Stop();
        }

        /// <summary>Runs the action and answers the message box it shows (Mono's, read from its form); returns its text.</summary>
        static string MessageShownBy(Action action)
        {
            // A WinForms timer ticks every 100 ms while the message box's modal loop pumps
            // messages, so it can close a box that the action is blocked on.
            string text = null;
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // The box is found by its type name, and its text is read from a non-public field
                // through reflection.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                if (box == null) return;
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            };
            timer.Start();
            action();
            timer.Stop();
            // Null when the action showed no message box.
            return text;
        }

        /// <summary>Opens the share dialog for the ID as the host does, lists the recipients and presses Update.</summary>
        string Share(CCWUploadSystemType type, string id, params ShareConfigSetEntityStatus[] recipients)
        {
            var dialog = new ShareDialog(type) { ConfigSetID = id, ConfigSetRequest = param };
            // Recipients must be set before Open, because PreShowDialog builds the view model from
            // them.
            dialog.Init(recipients.ToList());
            ShareConfigSetViewModel vm = dialog.Open();
            return MessageShownBy(() => vm.UpdateCommand.Execute(null));
        }

        /// <summary>
        /// One top-level item (ParentID 0), uploaded both as a configuration set and as an
        /// estimate.
        /// </summary>
        static readonly ConfigItem[] Switch = { new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T", Qty = 1, ProductType = ProductType.ATO } };

        Device DeviceNamed(string name) => Device.GetDevice(project.FindDevice(name).Index);

        /// <summary>
        /// Marks each of the three devices CCO if its Name is passed, else CCW. For example,
        /// State("Edge") gives Access 1 CCW, Edge CCO and Spare SFP CCW.
        /// </summary>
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
            // The upload returns the new estimate's ID, which the import then fetches.
            string id = UploadServiceEstimateOAGI.Upload(param, new[]
            {
                new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T", Qty = 1, ProductType = ProductType.ATO, Note = "lobby" },
                new ConfigItem { curID = 2, ParentID = 1, PartNumber = "C9300-NM-8X", Qty = 1, ProductType = ProductType.UserPicked },
                new ConfigItem { curID = 3, ParentID = 0, PartNumber = "ISR4331/K9", Qty = 2, ProductType = ProductType.ATO },
            }).ConfigSetID;

            var wrapper = new ImportCiscoConfigSetXMLWrapper { ConfigSetRequest = param };
            wrapper.ImportFromCCW(true, id);

            Assert.True(wrapper.ImportStatus);
            // Items come back in upload order, a child item included, and the first item keeps its
            // note.
            Assert.Equal(new[] { "C9300-24T", "C9300-NM-8X", "ISR4331/K9" }, wrapper.GetConfigSetResponse.Select(i => i.PartNumber));
            Assert.Equal("lobby", wrapper.GetConfigSetResponse.First().Note);
            Assert.Equal("1", CCWXmlManager.GetInstance().GetCCWDataValue("importNote"));
        }

        [Fact]
        public void ImportFromCCW_WithoutAnId_AsksNothing()
        {
            var wrapper = new ImportCiscoConfigSetXMLWrapper { ConfigSetRequest = param };
            // With an empty ID, ImportStatus stays false, and the server log shows no estimate
            // request.
            wrapper.ImportFromCCW(true, "");

            Assert.False(wrapper.ImportStatus);
            Assert.Null(wrapper.GetConfigSetResponse);
            Assert.DoesNotContain(cisco.Log, l => l.Contains("estimate"));
        }

        [Fact]
        public void Share_SendsTheRecipientsOfAConfigurationSetAndOfAnEstimate()
        {
            string configSet = UploadServiceOAGI.Upload(param, Switch).ConfigSetID;
            string estimate = UploadServiceEstimateOAGI.Upload(param, Switch).ConfigSetID;

            Assert.Equal("Share ConfigSet Success", Share(CCWUploadSystemType.CONFIG_SET_TYPE, configSet,
                new ShareConfigSetEntityStatus(EntityType.EMAIL, "ann@example.com"), new ShareConfigSetEntityStatus(EntityType.CISCO_ID, "bob"),
                new ShareConfigSetEntityStatus(EntityType.CISCO_ID, "")));
            // The recipient with an empty ID is not sent; the other two are sent in list order,
            // with configuration-set prefixes.
            Assert.Equal(new[] { "ShareEmail:ann@example.com", "ShareCCOId:bob" }, cisco.SharedWith[configSet]);

            // The padded " bob " is sent as "bob"; READ_WRITE shows as RW, and a recipient left at
            // the default shows as RO.
            var writer = new ShareConfigSetEntityStatus(EntityType.CISCO_ID, " bob ") { AccessTypeData = AccessTypeEntity.READ_WRITE };
            Assert.Equal("Share CCW Estimate Success", Share(CCWUploadSystemType.ESTIMATE_TYPE, estimate,
                writer, new ShareConfigSetEntityStatus(EntityType.EMAIL, "ann@example.com")));
            Assert.Equal(new[] { "ccoid:bob RW", "emailid:ann@example.com RO" }, cisco.SharedWith[estimate]);
        }

        [Fact]
        public void Share_OfAnUnknownId_IsReportedAsAnError()
        {
            var ann = new ShareConfigSetEntityStatus(EntityType.EMAIL, "ann@example.com");
            // The server's error text for an unknown ID is what the message box shows, and nothing
            // gets shared.
            Assert.Equal("Configuration set CS404 does not exist", Share(CCWUploadSystemType.CONFIG_SET_TYPE, "CS404", ann));
            Assert.Equal("Estimate EST404 was not found.", Share(CCWUploadSystemType.ESTIMATE_TYPE, "EST404", ann));
            Assert.Empty(cisco.SharedWith);
        }

        [Fact]
        public void ConflictResolution_ShowsTheDevicesCcwCannotTakeAndWritesTheChoicesBackOnOk()
        {
            // Edge and Spare SFP are marked CCO, and Access 1 stays CCW.
            IntemidiateState state = State("Edge", "Spare SFP");
            var dialog = new ConflictDialog { IntemidiateState = state };
            ConflictViewModel vm = dialog.Open();

            Assert.Equal("2 of 5 Devices cannot be uploaded to CCW", vm.SummeryMessage);
            Assert.Equal(new[] { "ISR4331/K9", "GLC-TE" }, vm.Entities.Select(e => e.CatalogNumber));
            // The first listed entity can be uploaded to Legacy or skipped.
            Assert.Equal(new[] { "Upload to Legacy", "Skip" }, vm.Entities[0].ActionPossible);

            // Choosing Skip on the first entity (Edge's) and pressing Update returns OK, so Closed
            // writes the choices back.
            vm.Entities[0].Action = "Skip";
            vm.UpdateCommand.Execute(null);
            dialog.Closed();

            Assert.True(dialog.IsGetDialogResultOk);
            Assert.Equal(UploadEntityState.SKIP, state[DeviceNamed("Edge").Index]);
            // Spare SFP's entity was not changed, so it stays CCO, and Access 1 was never listed.
            Assert.Equal(UploadEntityState.CCO, state[DeviceNamed("Spare SFP").Index]);
            Assert.Equal(UploadEntityState.CCW, state[DeviceNamed("Access 1").Index]);

            // After filtering, all five entities are listed, and a child part number is indented
            // with four spaces under its parent.
            vm.FilterEntitiesAction();
            Assert.Equal(5, vm.Entities.Count);
            Assert.Equal("    C9300-NM-8X", vm.Entities[1].CatalogNumber);
        }

        [Fact]
        public void UnResolvedDevices_ListsEachDeviceWithItsConversionStatus()
        {
            var dialog = new UnResolvedDialog { IntemidiateState = State("Edge") };
            UnResolvedViewModel vm = dialog.Open();

            // Only the device marked CCO shows Not Converted; the others are listed as Converted,
            // in device order.
            Assert.Equal(new[] { "C9300-24T Converted", "ISR4331/K9 Not Converted", "GLC-TE Converted" },
                vm.Entities.Select(e => e.CatalogNumber + " " + e.UploadStatus));
            Assert.Equal("WAN", vm.Entities[1].CustomGroup);
        }
    }
}
