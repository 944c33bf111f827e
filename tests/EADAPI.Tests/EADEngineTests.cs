/*
 * These tests share EADEngine.CurrentEngine, a registry key under the current user and the log
 * folder, so test parallelization is turned off for the assembly. Each test instance gets a GUID
 * id that prefixes its discovery files and its log files. Dispose closes the engine's open file,
 * deletes the config values, removes the temp folder and deletes the logs carrying that id.
 */
using System;
using System.IO;
using System.Threading;
using EADAPI;
using Host;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EADAPI.Tests
{
    /// <summary>The EAD engine over the host stand-in's auto-discovery engine.</summary>
    public class EADEngineTests : IDisposable
    {
        /// <summary>
        /// Written under Registry.CurrentUser, so no machine-wide key is needed.
        /// </summary>
        private const string ConfigKey = @"SOFTWARE\Solbetia\Solbetia DesignXpert\Auto Discovery";
        /// <summary>
        /// Where the engine writes its logs; Dispose deletes the files that start with this test's
        /// id.
        /// </summary>
        private static readonly string Logs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia", "ND", "log");
        private readonly string id = "ead-" + Guid.NewGuid().ToString("N");
        private readonly string dir;

        public EADEngineTests()
        {
            dir = Path.Combine(Path.GetTempPath(), id);
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // Closes the shared engine's file before the folder holding it is deleted.
            EADEngine.CurrentEngine.CloseEADFile();
            EADEngine.DeleteConfigParams();
            Directory.Delete(dir, true);
            if (Directory.Exists(Logs))
                foreach (string log in Directory.GetFiles(Logs, id + "*")) File.Delete(log);
        }

        /// <summary>
        /// Configuration comes from the registry (as the host's call reads it: Host ... call
        /// EADAPI.dll EADAPI.EADEngine GetConfigParam ...), defaults stand for what is not set, and
        /// the discovery file names the NDR path.
        /// </summary>
        [Fact]
        public void ConfigurationAndPathsComeFromTheRegistryAndTheOpenFile()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(ConfigKey))
            {
                key.SetValue("EnableNetAuthentication", "1");
                key.SetValue("SettingsFilePassword", "s3ttings");
            }
            string campus = Path.Combine(Path.GetDirectoryName(typeof(EADEngineTests).Assembly.Location), "Campus.xml");
            // The host's command line with "call" loads EADAPI, invokes GetConfigParam with the
            // key and its default, and returns exit code 0.
            Assert.Equal(0, Program.Main(new[] { campus, "call", typeof(EADEngine).Assembly.Location, "EADAPI.EADEngine", "GetConfigParam", "EnableNetAuthentication", "0" }));
            Assert.Equal("1", EADEngine.GetConfigParam("EnableNetAuthentication", "0"));
            // A value that is not set returns the default passed in.
            Assert.Equal("10000", EADEngine.GetConfigParam("BufferLogThreshold", "10000"));
            Assert.Equal("s3ttings", EADEngine.GetSettingsFilePassword());
            Assert.Equal("", EADEngine.GetNdrPassword());
            // The application directory is the base directory without its trailing separator.
            Assert.Equal(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar), EADEngine.GetAppDir());

            EADEngine ead = EADEngine.CurrentEngine;
            // The path stays empty until a discovery file is opened.
            Assert.Equal("", ead.GetNDRPath());
            string file = Path.Combine(dir, id + "-Site.ndr");
            string error = "";
            Assert.True(ead.OpenEADFile(file, true, ref error));
            Assert.Equal(file, ead.GetNDRPath());
            Assert.True(ead.IsFileOpen);

            EADEngine.DeleteConfigParams();
            // Once DeleteConfigParams has run, the value set above is gone and the default comes
            // back.
            Assert.Equal("0", EADEngine.GetConfigParam("EnableNetAuthentication", "0"));
        }

        [Fact]
        public void WhatIsSetIsKeptInTheDiscoveryFile()
        {
            EADEngine ead = EADEngine.CurrentEngine;
            string file = Path.Combine(dir, id + "-Campus.ndr"), error = "";
            // With the create flag false, a missing file is not opened and the error says "Cannot
            // open".
            Assert.False(ead.OpenEADFile(file, false, ref error));
            Assert.Contains("Cannot open", error);

            Assert.True(ead.OpenEADFile(file, true, ref error));
            ead.SetImportParam("ImportAfterRunAuto", "1");
            ead.SetNDAttrVal("CompletionStatus", "Paused");
            ead.CloseEADFile();
            Assert.False(ead.IsFileOpen);
            string status = "none";
            // With the file closed the call returns false and leaves status as it was.
            Assert.False(ead.GetNDAttrVal("CompletionStatus", ref status));
            Assert.Equal("none", status);

            Assert.True(ead.OpenEADFile(file, false, ref error));
            Assert.True(ead.GetNDAttrVal("CompletionStatus", ref status));
            Assert.Equal("Paused", status);
            // Reopening the file reads back the attribute and the import parameter set before
            // closing.
            Assert.Equal("1", ead.GetImportParam("ImportAfterRunAuto", ""));
            // ResetADConfig clears the import parameters, so the default "" comes back.
            ead.ResetADConfig();
            Assert.Equal("", ead.GetImportParam("ImportAfterRunAuto", ""));
        }

        [Fact]
        public void ARunNeedsAFileAndEndsThroughTheQuitEventSayingTheEngineIsMissing()
        {
            EADEngine ead = EADEngine.CurrentEngine;
            // Starting without an open file fails.
            Assert.False(ead.StartEAD(false));

            string error = "";
            Assert.True(ead.OpenEADFile(Path.Combine(dir, id + "-Run.ndr"), true, ref error));
            var ended = new ManualResetEventSlim();
            EADQuitEventArgs quit = null;
            ead.EADQuitEvent += (s, e) => { quit = e; ended.Set(); };
            Assert.True(ead.StartEAD(false));
            // Waits up to 10 seconds for the quit event raised at the end of the run.
            Assert.True(ended.Wait(10000));
            // Clears the handler, so it does not stay on the shared engine after this test.
            ead.EADQuitEvent = null;

            Assert.True(quit.Abort);
            Assert.Contains("not part of this build", quit.Message);
            Assert.False(ead.IsADRunning());
            // The error log is named after the discovery file, with "_errlog.txt", and kept in the
            // log folder.
            Assert.Contains("not part of this build", File.ReadAllText(Path.Combine(Logs, id + "-Run_errlog.txt")));
        }

        [Fact]
        public void SubnetsAndRangesAreChecked()
        {
            string err = "", ask = "", warn = "";
            Assert.Equal("10.1.2.0", IPUtils.IsSubnetValid("10.1.2.77", "255.255.255.0", ref err, ref ask, ref warn));
            Assert.Equal("", err);
            Assert.Contains("Use the subnet 10.1.2.0", ask);
            Assert.Equal("", warn);

            // The ref strings keep earlier text, so ask is cleared before the next call.
            ask = "";
            Assert.Equal("10.0.0.0", IPUtils.IsSubnetValid("10.0.0.0", "255.0.0.0", ref err, ref ask, ref warn));
            Assert.Equal("", ask);
            Assert.Contains("16777216 addresses", warn);

            // The mask's one bits are not contiguous, so it is rejected.
            IPUtils.IsSubnetValid("10.0.0.0", "255.0.255.0", ref err, ref ask, ref warn);
            Assert.Contains("mask 255.0.255.0 is not valid", err);

            Assert.True(IPUtils.IsOverlapSubnet("10.1.0.0/255.255.0.0", "10.1.2.0", "255.255.255.0", ref err));
            Assert.Contains("overlaps the subnet 10.1.0.0/255.255.0.0", err);
            Assert.False(IPUtils.IsOverlapSubnet("10.1.0.0/255.255.0.0", "10.2.0.0", "255.255.0.0", ref err));

            // A bracket range must run upward, and 256 is out of range for an octet.
            Assert.True(IPUtils.IsAdvancedRangeValid("10.[1-30].10.*", ref err));
            Assert.False(IPUtils.IsAdvancedRangeValid("10.[30-1].10.*", ref err));
            Assert.False(IPUtils.IsAdvancedRangeValid("10.256.10.1", ref err));
        }
    }
}
