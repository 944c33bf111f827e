/*
 * Tests of applying and clearing service parts on the devices of Branch.xml through
 * ApplyServicesInvoker. The constructor loads the project, and each test signs in through
 * SignedIn. SignedIn registers a CORE communicator, pushes the parameters into the engine, and
 * only then builds and initialises the invoker on the active DX logic context. Applied services
 * appear as child devices whose catalog numbers start with CON-, and Services reads these back.
 */
using System;
using System.IO;
using System.Linq;
using BeldeTia;
using BeldeTia.Contract;
using BribeTia;
using CCWMediator;
using CiscoServices;
using Host;
using Xunit;

namespace CCWDXHelper.Tests
{
    /// <summary>
    /// Applying Cisco services to the host's devices as the CCW services window does: the host has
    /// signed in (its CCW parameters and CORE communicator are in the engine) and hands the invoker
    /// the context of the open project's DX logic; CCW is the Cisco services stand-in.
    /// </summary>
    public class ApplyServicesTests : IDisposable
    {
        readonly StandInServer cisco = StandInServer.Start();
        readonly string folder = Path.Combine(Path.GetTempPath(), "CCWDXHelper.Tests-" + Guid.NewGuid().ToString("N"));
        readonly HostProject project;

        public ApplyServicesTests()
        {
            StandInServer.TrustCertificate();
            project = HostProject.Load(Path.Combine(Path.GetDirectoryName(typeof(ApplyServicesTests).Assembly.Location), "Branch.xml"), DeviceLibrary.LoadDefault());
            NativeHost.Open(project);
        }

        public void Dispose()
        {
            COREInvoker.RegisterCommunicatorCreator(null);
            cisco.Stop();
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        ApplyServicesInvoker SignedIn(string user, ref string err)
        {
            var p = new ConfigSetRequestParam
            {
                UserName = user,
                Password = "secret",
                CountryCode = "US",
                ccw_ws_endpointAddress = new CCWEngineOAGI.CCW_WS_EndpointAddress(cisco.WriteCcwUrls(folder)) { ForceUSEExternalVCS = true },
                PriceListInfo = new PriceListInfo { PLID = NreAPI.Device.GetVendorPriceListID(88) },
            };
            var core = COREInvoker.GetOnlineUserCommunicator(p);
            COREInvoker.RegisterCommunicatorCreator(() => core);
            // The engine must hold these parameters before the invoker is built and initialised.
            // Init reports problems through err, and the invoker is returned even when err has
            // been set.
            ParamsExplorer.SetCCWParamsToEngine(p, core);
            var invoker = new ApplyServicesInvoker(HostDXLogicContext.Active());
            invoker.Init(ref err);
            return invoker;
        }

        string[] Services(string device)
        {
            // Only children whose catalog number starts with CON- count as services; the device's
            // hardware children are ignored.
            return project.FindDevice(device).Sons.Select(s => s.Entry.CatalogNumber).Where(c => c.StartsWith("CON-")).ToArray();
        }

        [Fact]
        public void TheChosenLevelIsAppliedToTheSelectedCiscoDevicesAndClearedAgain()
        {
            string err = null;
            var invoker = SignedIn("jdoe", ref err);

            // The items come from the project's current selection, which yields Access 1 and Edge,
            // and both get the same preferences.
            var applied = invoker.ApplyServices(ref err, invoker.LoadApplyServicesItems(""),
                new ServicePreferences { ServiceProgramDescription = "Smart Net Total Care", AdvHardwareReplacement = "24x7x4", DurationInMonth = 36 }).ToList();

            Assert.Equal(new[] { "Access 1", "Edge" }, applied.Select(i => i.GetNreDevice().DeviceName));
            Assert.All(applied, i => Assert.Equal(ApplyServicesItemActionStatus.SUCCEED, i.ActionStatus));
            Assert.Equal(new[] { "CON-SNTP-C930024T" }, Services("Access 1"));
            // The requested 36-month duration is stored as the text "36" on the service child
            // device.
            Assert.Equal("36", project.FindDevice("Edge").Sons.Single(s => s.Entry.CatalogNumber == "CON-SNTP-ISR4331K").FindAttribute("Service Duration Months").Value);

            // ToList enumerates the returned sequence, so the clearing has run before the asserts
            // look at the devices.
            invoker.ClearServices(applied).ToList();
            Assert.Empty(Services("Access 1"));
            Assert.Empty(Services("Edge"));
        }

        [Fact]
        public void EachDrawingGetsItsOwnCiscoDevices()
        {
            string err = null;
            var invoker = SignedIn("jdoe", ref err);

            // Floor 1 is listed twice, yet the result still has one entry per drawing, each
            // holding only that drawing's devices.
            var byDrawing = invoker.LoadApplyServicesItemsFromList(new[] { "Floor 1", "Floor 2", "Floor 1" });

            Assert.Equal(new[] { "Access 1", "Edge" }, byDrawing["Floor 1"].Select(i => i.GetNreDevice().DeviceName));
            Assert.Equal(new[] { "Access 2" }, byDrawing["Floor 2"].Select(i => i.GetNreDevice().DeviceName));
        }

        [Fact]
        public void WithoutCiscoCredentialsTheWindowDoesNotStart()
        {
            string err = null;
            // A null user name makes Init put the credentials message into err. The server log
            // shows that no service-level request was sent.
            SignedIn(null, ref err);

            Assert.StartsWith("Please note CCW services require user credentials", err);
            Assert.DoesNotContain(cisco.Log, l => l.Contains("getServiceLevelDetails"));
        }
    }
}
