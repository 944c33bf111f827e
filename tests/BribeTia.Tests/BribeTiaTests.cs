/*
 * Tests of importing a CCW estimate into the host project, syncing it back, and keeping
 * per-project location sets. For each test, the constructor starts a new server, writes a temp
 * URLs folder and loads Office.xml. It also registers one online CORE communicator and pushes the
 * parameters into the engine through ParamsExplorer. Estimate then reads its parameters back from
 * the engine rather than from the field. The class is unsafe because SyncProjectLogicBody takes a
 * pointer to the device map.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BeldeTia;
using BeldeTia.Contract;
using BeldeTia.Services;
using CCWMediator;
using CiscoServices;
using Host;
using NreAPI;
using Xunit;

namespace BribeTia.Tests
{
    /// <summary>
    /// The import of CCW estimates into the host's project, over the Cisco services stand-in: the
    /// host has signed in (its CCW parameters and CORE communicator are in the engine) and hands
    /// BribeTia the estimate it read, split into its configurations.
    /// </summary>
    public unsafe class BribeTiaTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so the server is already running
        /// when its URLs are written below.
        /// </summary>
        readonly StandInServer cisco = StandInServer.Start();
        readonly string folder = Path.Combine(Path.GetTempPath(), "BribeTia.Tests-" + Guid.NewGuid().ToString("N"));
        readonly ConfigSetRequestParam param;
        readonly HostProject project;

        public BribeTiaTests()
        {
            StandInServer.TrustCertificate();
            param = new ConfigSetRequestParam
            {
                UserName = "jdoe",
                Password = "secret",
                CountryCode = "US",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(cisco.WriteCcwUrls(folder)) { ForceUSEExternalVCS = true },
                PriceListInfo = new PriceListInfo { PLID = 1109 },
            };
            project = HostProject.Load(Path.Combine(Path.GetDirectoryName(typeof(BribeTiaTests).Assembly.Location), "Office.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
            // The creator returns this same communicator instance on every call, and the engine is
            // given it too, so all paths in a test share one session.
            var core = COREInvoker.GetOnlineUserCommunicator(param);
            COREInvoker.RegisterCommunicatorCreator(() => core);
            ParamsExplorer.SetCCWParamsToEngine(param, core);
        }

        public void Dispose()
        {
            // Registering null in place of the creator undoes the registration made in the
            // constructor, before the server behind that communicator stops.
            COREInvoker.RegisterCommunicatorCreator(null);
            cisco.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>An estimate of a configured switch, a router and a part CCW does not know, as CCW gives it back.</summary>
        GetConfigSetServiceResponse Estimate()
        {
            // Reads the parameters that the constructor put into the engine, so the estimate goes
            // to the same server as the same user.
            var p = ParamsExplorer.GetDefaultConfigSetRequestParam();
            // Three root lines (curID 1, 4 and 5): a switch with two user-picked children, a
            // router and an unknown part. Later imports therefore see three configurations.
            p.ConfigSetID = UploadServiceEstimateOAGI.Upload(p, new[]
            {
                new ConfigItem { curID = 1, ParentID = 0, PartNumber = "C9300-24T", Qty = 1, ProductType = ProductType.ATO },
                new ConfigItem { curID = 2, ParentID = 1, PartNumber = "C9300-NM-8X", Qty = 1, ProductType = ProductType.UserPicked },
                new ConfigItem { curID = 3, ParentID = 1, PartNumber = "PWR-C1-715WAC", Qty = 2, ProductType = ProductType.UserPicked },
                new ConfigItem { curID = 4, ParentID = 0, PartNumber = "ISR4331/K9", Qty = 1, ProductType = ProductType.ATO },
                new ConfigItem { curID = 5, ParentID = 0, PartNumber = "XX-NOT-A-PART", Qty = 1, ProductType = ProductType.ATO },
            }).ConfigSetID;
            var response = GetEstimateServiceOAGI.GetConfigSetResponse(p);
            // ConfigSetID is cleared once the read is done, so the parameter object does not keep
            // this estimate's ID afterwards.
            p.ConfigSetID = null;
            return response;
        }

        [Fact]
        public void Import_PlacesADeviceForEachConfigurationAndNamesTheOnesItCannotLoad()
        {
            var response = Estimate();
            var placed = new List<int>();
            var unloaded = new List<string>();

            // SplitPayLoad cuts the response into one item list per configuration. The callback
            // receives each placed native device, and part numbers that cannot be loaded are added
            // to unloaded instead of failing the call.
            bool ok = CommunicatorHelper.ParseToNreDevices(pDev => placed.Add(new Device(pDev).Index), response, ConfigCheckServiceOAGI.SplitPayLoad(response), unloaded);

            Assert.True(ok);
            // Three configurations went in and two devices came out: the unknown part is reported
            // by name rather than placed.
            Assert.Equal(new[] { "C9300-24T", "ISR4331/K9" }, placed.Select(i => project.GetDevice(i).Entry.CatalogNumber));
            Assert.Equal(new[] { "XX-NOT-A-PART" }, unloaded);
            HostDevice sw = project.GetDevice(placed[0]);
            Assert.Equal(new[] { "C9300-NM-8X", "PWR-C1-715WAC" }, sw.Sons.Select(s => s.Entry.CatalogNumber));
            // The imported switch carries the set ID, and under the estimate line attribute it
            // carries "1", the curID of its root line.
            Assert.Equal(response.ID, sw.FindAttribute("CCW Config Set ID").Value);
            Assert.Equal("1", sw.FindAttribute(NreAPIConstants.NRE_CCW_ESTIMATE_LINE_ID).Value);
        }

        [Fact]
        public void Import_OfAnAnswerWithAnError_PlacesNothing()
        {
            // A response that carries only ErrorMessage must make the import return false without
            // calling the callback or adding any device.
            var response = new GetConfigSetServiceResponse { ErrorMessage = "Estimate EST1 was not found." };
            var placed = new List<int>();

            Assert.False(CommunicatorHelper.ParseToNreDevices(pDev => placed.Add(1), response, new List<IEnumerable<ConfigItem>>(), new List<string>()));
            Assert.Empty(placed);
            Assert.Empty(project.Devices);
        }

        [Fact]
        public void SyncProject_UpdatesTheImportedDeviceAndReturnsTheNewConfigurations()
        {
            var response = Estimate();
            var placed = new List<Device>();
            var lists = ConfigCheckServiceOAGI.SplitPayLoad(response).ToList();
            // Only the first configuration, the switch, is imported, and then its set ID attribute
            // is removed. The sync therefore has one known device to update and two configurations
            // it has not seen.
            CommunicatorHelper.ParseToNreDevices(pDev => placed.Add(new Device(pDev)), response, lists.Take(1), new List<string>());
            placed[0].RemoveAttribute("CCW Config Set ID");
            // The map reaches the sync as a pointer to a struct holding a GCHandle to a dictionary
            // keyed by estimate line ID. The handle keeps the dictionary reachable during the call
            // and is freed right after it.
            var idToDevice = GCHandle.Alloc(new Dictionary<string, Device> { { "1", placed[0] } });
            var map = new IdToNreDeviceMap { Handle = GCHandle.ToIntPtr(idToDevice) };
            Dictionary<CCWLocation, IEnumerable<IEnumerable<ConfigItem>>> newItems = null;
            Dictionary<CCWLocation, List<int>> toMove = null;
            int steps = 0;

            // The step callback is counted, and the test expects three calls for this estimate
            // with three root configurations.
            CommunicatorHelper.SyncProjectLogicBody(response, ConfigCheckServiceOAGI.SplitPayLoadPerLocation(response), (int)OrderInfoType.ESTIMATE,
                ref newItems, ref toMove, &map, () => steps++, null, null);
            idToDevice.Free();

            Assert.Equal(3, steps);
            // Configurations with no device in the map come back in newItems, grouped by location.
            // Here those are the router and the unknown part.
            Assert.Equal(new[] { "ISR4331/K9", "XX-NOT-A-PART" }, newItems.Values.SelectMany(l => l).Select(l => l.GetRootItem().PartNumber));
            // The sync writes the set ID back onto the mapped device whose attribute was removed
            // above.
            Assert.Equal(response.ID, project.GetDevice(placed[0].Index).FindAttribute("CCW Config Set ID").Value);
        }

        [Fact]
        public void ProjectLocations_AreMergedByTypeOrReplaced()
        {
            var install = new CCWLocation { CountryCode = "US", LocationType = CCWLocationType.InstallType };
            var billTo = new CCWLocation { CountryCode = "US", LocationType = CCWLocationType.Billing };
            // Passing true replaces the set for project 1. Passing false on the next call adds the
            // Billing location beside the InstallType one, which gives a count of two.
            ParamsExplorer.UpdateLocationSetForProject(1, new CCWLocationSet { Locations = new List<CCWLocation> { install } }, true);
            ParamsExplorer.UpdateLocationSetForProject(1, new CCWLocationSet { Locations = new List<CCWLocation> { billTo } }, false);
            Assert.Equal(2, ParamsExplorer.GetLocationSetForProject(1).Locations.Count);

            var germany = new CCWLocation { CountryCode = "DE", LocationType = CCWLocationType.InstallType };
            // While a location method is set, its location appears in the list that
            // GetLocationSetForProject returns. The method is reset to null afterward, so later
            // calls see only the stored set.
            ParamsExplorer.SetCCWLocationMethod(() => germany);
            Assert.Equal(new[] { "US", "DE" }, ParamsExplorer.GetLocationSetForProject(1).Locations.Select(l => l.CountryCode));
            ParamsExplorer.SetCCWLocationMethod(null);

            // Replacing with true leaves only the new location and drops both US entries.
            ParamsExplorer.UpdateLocationSetForProject(1, new CCWLocationSet { Locations = new List<CCWLocation> { germany } }, true);
            Assert.Equal(new[] { germany }, ParamsExplorer.GetLocationSetForProject(1).Locations);
        }
    }
}
