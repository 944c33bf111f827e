using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Host;
using Solbetia.WpfControls.Model.LocationsConfiguration;
using Solbetia.WpfControls.Model.ValidateConfiguration;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NreDXClrHelperEx.Tests
{
    /// <summary>
    /// The host's glue calls (065): the entries of the glue's Module1 that the host calls, on a project
    /// the host has open (Host ... call NreDXClrHelperEx.dll Module1 ...).
    /// </summary>
    public class GlueTests
    {
        private static readonly string Dir = Path.GetDirectoryName(typeof(GlueTests).Assembly.Location);
        private static readonly Type Glue = Assembly.Load("NreDXClrHelperEx").GetType("Module1", true);

        static GlueTests()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "glue-" + Guid.NewGuid().ToString("N")));
        }

        private static object Call(string name, params object[] args)
        {
            return Glue.GetMethods(BindingFlags.Static | BindingFlags.NonPublic)
                .Single(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(null, args);
        }

        /// <summary>What the host program prints when it calls the entry on the project.</summary>
        private static string Host(string project, params string[] call)
        {
            return HostCommand(project, new[] { "call", Glue.Assembly.Location, "Module1" }.Concat(call).ToArray());
        }

        private static string HostCommand(string project, params string[] command)
        {
            TextWriter console = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                Assert.Equal(0, Program.Main(new[] { Path.Combine(Dir, project) }.Concat(command).ToArray()));
            }
            finally
            {
                Console.SetOut(console);
            }
            return output.ToString();
        }

        /// <summary>
        /// Configure on a project with <CCW> (the Cisco services stand-in, memcached on 127.0.0.1:11211): the host
        /// signs in as it opens the project, and 062's engine builds the device's envelope from CORE through the
        /// cache up to its window (WPF: not under Mono); a graphics id with no device opens nothing.
        /// </summary>
        [Fact]
        public void TheHostOpensADevicesConfiguratorOverCoreAfterItsCcwSignIn()
        {
            using (var cisco = CiscoServices.StandInServer.Start())
            {
                CiscoServices.StandInServer.TrustCertificate();
                cisco.WriteCcwUrls(Dir);
                TextWriter console = Console.Out, error = Console.Error;
                var output = new StringWriter();
                Console.SetOut(output);
                Console.SetError(output);
                try
                {
                    Assert.Equal(2, Program.Main(new[] { Path.Combine(Dir, "Branch.xml"), "call", Glue.Assembly.Location, "Module1", "OpenDeviceConfiguration", "1", "false" }));
                }
                finally
                {
                    Console.SetOut(console);
                    Console.SetError(error);
                    CCWMediator.COREInvoker.RegisterCommunicatorCreator(null);
                }
                Assert.Contains("Signed in to CCW as jdoe; CORE cache: Solbetia.Cache.Cache", output.ToString());
                Assert.Contains("Could not load file or assembly 'PresentationFramework", output.ToString());
                Assert.Contains("POST /core/selections", cisco.Log);
            }
            Assert.Contains("returned False", Host("Campus.xml", "OpenDeviceConfiguration", "99", "false"));
        }

        /// <summary>With an empty CCW password the token service refuses, and the host says so: it is not signed in.</summary>
        [Fact]
        public void TheHostReportsARefusedCcwSignIn()
        {
            string project = Path.Combine(Path.GetTempPath(), "NoPassword-" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(project, File.ReadAllText(Path.Combine(Dir, "Branch.xml")).Replace("Password=\"secret\"", "Password=\"\""));
            using (var cisco = CiscoServices.StandInServer.Start())
            {
                CiscoServices.StandInServer.TrustCertificate();
                cisco.WriteCcwUrls(Dir);
                try
                {
                    string output = Host(project, "GetDefaultLocations");
                    Assert.Contains("CCW refused the sign-in of jdoe", output);
                    Assert.DoesNotContain("Signed in", output);
                }
                finally
                {
                    CCWMediator.COREInvoker.RegisterCommunicatorCreator(null);
                    File.Delete(project);
                }
            }
        }

        /// <summary>In aggregate mode a device's modules are validated only when the device itself passed.</summary>
        [Fact]
        public void DevicesAreValidatedAndModulesOnlyUnderAValidDevice()
        {
            Host("Campus.xml", "GetDefaultLocations");
            var core = new ValidateDevice("C9300-24T", 1, 0, 1, "Core 1", "Cisco", 1, "Building A");
            core.ConsolidateObjIds.Add(2);
            var server = new ValidateDevice("P19766-B21", 4, 0, 4, "Server 1", "HPE", 1, "Data Center");
            var devices = new List<ValidateDevice> { core, server };
            Assert.Equal(new Dictionary<int, bool> { { 1, true }, { 2, true }, { 4, true } }, Call("ValidateDevices", devices, true, true));

            Host("Campus.xml", "GetDefaultLocations");
            NativeHost.Project.GetDevice(1).ErrorPrevention.IsValid = false;
            Assert.Equal(new Dictionary<int, bool> { { 1, false }, { 4, true } }, Call("ValidateDevices", devices, true, true));
            Assert.Null(NativeHost.Project.GetDevice(2).FindAttribute("LastValidationTime"));
            Assert.NotNull(NativeHost.Project.GetDevice(4).FindAttribute("LastValidationTime"));
            Assert.Null(Call("ValidateDevices", new List<ValidateDevice>(), true, true));
        }

        /// <summary>A module selected on its own row and also under its device (aggregate mode) gets one result.</summary>
        [Fact]
        public void AModuleSelectedBesideItsDeviceIsValidated()
        {
            Host("Campus.xml", "GetDefaultLocations");
            var core = new ValidateDevice("C9300-24T", 1, 0, 1, "Core 1", "Cisco", 1, "Building A");
            core.ConsolidateObjIds.Add(2);
            var module = new ValidateDevice("C9300-NM-8X", 2, 0, 2, "Uplink module", "Cisco", 1, "Building A");
            Assert.Equal(new Dictionary<int, bool> { { 1, true }, { 2, true } }, Call("ValidateDevices", new List<ValidateDevice> { core, module }, true, true));
            Assert.NotNull(NativeHost.Project.GetDevice(2).FindAttribute("LastValidationTime"));
        }

        /// <summary>
        /// The host's counts of the project's devices (Host Campus.xml counts NreDXClrHelperEx.dll 88 11), read by
        /// the glue from the project's database: the devices of both vendors, Cisco's (two placed, one module in
        /// the switch) and vendor 11's (none), and the three placed devices; an empty list of vendors counts nothing.
        /// </summary>
        [Fact]
        public void TheGlueCountsTheProjectsDevicesInItsDatabase()
        {
            string counts = HostCommand("Campus.xml", "counts", Glue.Assembly.Location, "88", "11");
            Assert.Contains("Devices of vendors 88,11: 3", counts);
            Assert.Contains("All placed devices: 3", counts);
            Assert.Contains("Devices of vendors : 0", HostCommand("Campus.xml", "counts", Glue.Assembly.Location));
        }

        /// <summary>A host device list (MFC layout: head +4, tail +8, count +12; a node: next, previous, device).</summary>
        private static unsafe int* DeviceList(params int[] devices)
        {
            int* list = (int*)NativeHeap.Alloc(28);
            foreach (int device in devices)
            {
                int* node = (int*)NativeHeap.Alloc(16);
                node[1] = list[2];
                node[2] = device;
                if (list[2] != 0) *(int*)list[2] = (int)node; else list[1] = (int)node;
                list[2] = (int)node;
                list[3]++;
            }
            return list;
        }

        /// <summary>Appending a list of two devices to a list of one gives the three devices in order.</summary>
        [Fact]
        public unsafe void AppendingADeviceListAddsItsDevicesAtTheTail()
        {
            int a = (int)NativeHeap.Alloc(64), b = (int)NativeHeap.Alloc(64), c = (int)NativeHeap.Alloc(64);
            int* target = DeviceList(a), source = DeviceList(b, c);
            Type list = Glue.Assembly.GetType("ha", true).MakePointerType();
            Glue.GetMethod("AddTailList", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { list, list }, null)
                .Invoke(null, new object[] { (IntPtr)target, (IntPtr)source });
            var devices = new List<int>();
            for (int node = target[1]; node != 0; node = *(int*)node) devices.Add(((int*)node)[2]);
            Assert.Equal(new[] { a, b, c }, devices);
            Assert.Equal(3, target[3]);
            Assert.Equal(2, source[3]);
        }

        /// <summary>The host's map of report template flags takes the values the template's named cells give.</summary>
        [Fact]
        public unsafe void ReportTemplateFlagsAreReturnedInTheHostsMap()
        {
            string template = Path.Combine(Path.GetTempPath(), "Flags-" + Guid.NewGuid().ToString("N") + ".xlsx");
            using (var book = new ClosedXML.Excel.XLWorkbook())
            {
                book.AddWorksheet("Report").Cell("B2").Value = "Yes";
                book.DefinedNames.Add("ShowPrices", "Report!$B$2");
                book.SaveAs(template);
            }
            try
            {
                int* fileName = (int*)NativeHeap.Alloc(4), slot = (int*)NativeHeap.Alloc(4);
                *fileName = NativeHeap.NewString(template);
                *slot = NativeHeap.NewString("No");
                int* map = (int*)NativeHeap.Ptr(new Dictionary<string, IntPtr> { ["ShowPrices"] = (IntPtr)slot });
                map[0] = map[3] = 1;
                Assert.Equal(1, Call("GetReportTemplateFlags", IntPtr.Zero, (IntPtr)fileName, (IntPtr)map));
                Assert.Equal("Yes", new string(NativeHeap.Chars(*(int*)NativeHeap.Get<Dictionary<string, IntPtr>>(map)["ShowPrices"])));
            }
            finally
            {
                File.Delete(template);
            }
        }

        /// <summary>Without saved locations, branding or CCW data the one default location is in the United States.</summary>
        [Fact]
        public void ADefaultLocationIsAlwaysGiven()
        {
            var locations = (List<LocationData>)Call("GetDefaultLocations");
            Assert.Equal(LocationTypeOptions.Default, locations.Single().LocationType);
            Assert.Equal("US", locations.Single().Country.CountryCode);
        }
    }
}
