/*
 * Each test runs one named job of HostJobs in a separate host process and compares the text that
 * the job returns. The constructor copies Office.xml into a fresh temporary folder, and since
 * xUnit makes one instance per test, jobs that change the project never see each other's changes.
 * Dispose deletes that folder. The assembly-level attribute turns off parallel test runs for the
 * whole assembly.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SoldaLin.Tests
{
    /// <summary>
    /// The desktop windows of 080, each opened by the host program (its own verbs: panes in its frame,
    /// the glue's port and link entries with the native arguments it makes, `call` keeping a modeless
    /// window up) on a fresh copy of the Office project, and worked as the user works them (HostJobs);
    /// each test reads what the job returned (what the host keeps afterwards).
    /// </summary>
    public class DesktopJobsTests : IDisposable
    {
        /// <summary>
        /// Used as the host process's working directory, so the relative "Host.exe" and
        /// "SoldaLin.Tests.dll" arguments resolve there.
        /// </summary>
        private static readonly string Dir = Path.GetDirectoryName(typeof(DesktopJobsTests).Assembly.Location);
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so each instance's folder name is
        /// unique.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "soldalin-tests-" + Guid.NewGuid().ToString("N"));
        private readonly Jobs jobs;

        public DesktopJobsTests()
        {
            Directory.CreateDirectory(folder);
            // Only the copy is opened by the job; the Office.xml next to the assembly stays
            // unchanged for the other tests.
            File.Copy(Path.Combine(Dir, "Office.xml"), Path.Combine(folder, "Office.xml"));
            jobs = new Jobs(folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        /// <summary>Runs a job of HostJobs in the host program (Host project object ...) and gives what it returned.</summary>
        private class Jobs
        {
            private readonly string folder;

            public Jobs(string folder)
            {
                this.folder = folder;
            }

            /// <summary>
            /// Starts Host.exe under mono with the project copy, the object verb, this assembly,
            /// the HostJobs type and the job name. Every argument is wrapped in double quotes so
            /// paths containing spaces stay one argument.
            /// </summary>
            private string Run(string job)
            {
                var info = new ProcessStartInfo("mono", string.Join(" ", new[] { "Host.exe", Path.Combine(folder, "Office.xml"), "object", "SoldaLin.Tests.dll", "SoldaLin.Tests.HostJobs", job }.Select(a => "\"" + a + "\"")))
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    WorkingDirectory = Dir
                };
                // The mono runtime's IO mapping setting, set only for this child process.
                info.EnvironmentVariables["MONO_IOMAP"] = "all";
                using (Process p = Process.Start(info))
                {
                    // All output is read before WaitForExit, because waiting first could block
                    // once the child fills the output pipe.
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    string prefix = "HostJobs." + job + " returned ";
                    // A trailing carriage return is trimmed so CRLF output still matches, and the
                    // last matching line wins. For example, "HostJobs.FindNothing returned Find
                    // enabled: False, results: 0" yields "Find enabled: False, results: 0".
                    string returned = output.Split('\n').Select(l => l.TrimEnd('\r')).LastOrDefault(l => l.StartsWith(prefix));
                    // A non-zero exit or a missing return line fails the test with the whole
                    // output as its message, so Substring below never sees null.
                    Assert.True(p.ExitCode == 0 && returned != null, output);
                    return returned.Substring(prefix.Length);
                }
            }

            /// <summary>
            /// Each wrapper's string is both the job argument and part of the prefix searched for
            /// in the output.
            /// </summary>
            public string FindInLibrary() { return Run("FindInLibrary"); }
            public string FindInProject() { return Run("FindInProject"); }
            public string FindNothing() { return Run("FindNothing"); }
            public string ConfigurePort() { return Run("ConfigurePort"); }
            public string ConfigurePortWithBadAddress() { return Run("ConfigurePortWithBadAddress"); }
            public string AggregatePorts() { return Run("AggregatePorts"); }
            public string ConfigureLink() { return Run("ConfigureLink"); }
            public string LayerProperties() { return Run("LayerProperties"); }
            public string RenameLayer() { return Run("RenameLayer"); }
            public string HideLayerInSortedGrid() { return Run("HideLayerInSortedGrid"); }
            public string AssignLayer() { return Run("AssignLayer"); }
            public string FormatShape() { return Run("FormatShape"); }
            public string ProtocolFilterHidesCopper() { return Run("ProtocolFilterHidesCopper"); }
            public string SetDiscount() { return Run("SetDiscount"); }
            public string TechSupport() { return Run("TechSupport"); }
            public string TechSupportWithoutSubject() { return Run("TechSupportWithoutSubject"); }
            public string CiscoLogin() { return Run("CiscoLogin"); }
            public string CiscoLoginWithoutPassword() { return Run("CiscoLoginWithoutPassword"); }
            public string ApplyServices() { return Run("ApplyServices"); }
            public string ValidateAll() { return Run("ValidateAll"); }
        }

        [Fact]
        public void FindInLibraryListsTheMatchingProducts()
        {
            // One job runs two library searches: the single router match, then two switches with
            // their prices. The status text and selection are reported after each.
            Assert.Equal("ISR4331/K9 ISR 4331 router: toolStripLibResults \"Devices Found in Library: 1\", selected: ISR4331/K9; 2 found: C9300-24T 5200, C9300-48T 8400; toolStripLibResults \"Devices Found in Library: 2\", selected: C9300-24T", jobs.FindInLibrary());
        }

        [Fact]
        public void FindInProjectFindsAndSelectsTheDevice()
        {
            Assert.Equal("project results: C9300-24T Core 1; selected: Core 1; opened again, Vendor False", jobs.FindInProject());
        }

        [Fact]
        public void AnEmptySearchFindsNothing()
        {
            Assert.Equal("Find enabled: False, results: 0", jobs.FindNothing());
        }

        [Fact]
        public void APortGetsAVlanAndItsAddresses()
        {
            Assert.Equal("Core 1/Gi1/0/3: switched False, VLANs 20, IPv4 10.1.20.1/24, IPv6 2001:db8:20::1/64", jobs.ConfigurePort());
        }

        [Fact]
        public void AWrongAddressIsRefusedAndNotKept()
        {
            // Only checks that nothing follows "IPv4" before the comma, meaning the rejected
            // address was not kept on the port.
            Assert.Contains("IPv4 ,", jobs.ConfigurePortWithBadAddress());
        }

        [Fact]
        public void TwoPortsAreAggregatedIntoOneGroup()
        {
            // EndsWith ignores whatever the job reports before the two aggregated ports.
            Assert.EndsWith("Access 1/Gi1/0/1: switched True, group Port-channel1; Access 1/Gi1/0/3: switched True, group Port-channel1", jobs.AggregatePorts());
        }

        [Fact]
        public void ALinkIsNamedAndBothEndsJoinTheVlan()
        {
            Assert.Equal("link \"WAN uplink\" Copper: Core 1 Gi1/0/1 VLANs 20, Edge Gi0/0/0 VLANs 20", jobs.ConfigureLink());
        }

        [Fact]
        public void ALayerIsMadeNotPrintable()
        {
            Assert.Equal("dialog OK, layers: Cabling (0 objects, visible)", jobs.LayerProperties());
        }

        [Fact]
        public void ALayerIsRenamed()
        {
            Assert.Equal("dialog OK, layers: Wiring (0 objects, visible, printed); messages: ", jobs.RenameLayer());
        }

        [Fact]
        public void AHiddenLayerOfASortedGridIsNoLongerActive()
        {
            // The hidden layer is reported without "visible" and without "active", and the other
            // layer keeps both flags off "active" too.
            Assert.Equal("dialog OK, layers: Wiring (0 objects, printed); Access (0 objects, visible, printed)", jobs.HideLayerInSortedGrid());
        }

        [Fact]
        public void TheSelectedDeviceIsAssignedToALayer()
        {
            Assert.Equal("dialog OK, layers: Cabling (1 objects, visible, printed, active)", jobs.AssignLayer());
        }

        [Fact]
        public void TheShapeFormatIsApplied()
        {
            Assert.Equal("Core 1 line width LineWidth_3", jobs.FormatShape());
        }

        [Fact]
        public void TheProtocolFilterHidesAProtocol()
        {
            Assert.Equal("listed: Copper, Fiber; now: Copper hidden; Fiber shown editable", jobs.ProtocolFilterHidesCopper());
        }

        [Fact]
        public void ADiscountIsWrittenToTheOutputXml()
        {
            // The discount of 15 is reported on the project's hardware and again on every item.
            Assert.Equal("project hardware 15; items: C9300-NM-8X=15, C9300-24T=15, ISR4331/K9=15, P19766-B21=15", jobs.SetDiscount());
        }

        [Fact]
        public void TheSupportRequestIsCollectedUntilTheLockedZip()
        {
            // Only the job's final message is checked, the one about the zip file not existing.
            Assert.EndsWith("The zip file to send does not exist.", jobs.TechSupport());
        }

        [Fact]
        public void ASupportRequestWithoutSubjectIsRefused()
        {
            Assert.Equal("messages: Technical Support: Subject cannot be blank.", jobs.TechSupportWithoutSubject());
        }

        [Fact]
        public void TheCiscoSignInLoadsTheServicePrograms()
        {
            // StartsWith allows more programs to follow the three listed.
            Assert.StartsWith("apply enabled; signed in: True; programs: <USE DEFAULTS>, Partner Support Service, Smart Net Total Care", jobs.CiscoLogin());
        }

        [Fact]
        public void ASignInWithoutPasswordCannotBeApplied()
        {
            Assert.Equal("apply disabled; signed in: False; programs: ", jobs.CiscoLoginWithoutPassword());
        }

        [Fact]
        public void AServiceLevelIsAppliedToEveryDevice()
        {
            Assert.Equal("Core 1=CISCO_SERVICE_LEVEL_SNT, Access 1=CISCO_SERVICE_LEVEL_SNT, Edge=CISCO_SERVICE_LEVEL_SNT, Server 1=CISCO_SERVICE_LEVEL_SNT", jobs.ApplyServices());
        }

        [Fact]
        public void EveryDeviceIsValidated()
        {
            Assert.Equal("Core 1 Valid, Access 1 Valid, Edge Valid, Server 1 Valid", jobs.ValidateAll());
        }
    }
}
