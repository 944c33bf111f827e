using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace NreDXClrHelperEx.Tests
{
    /// <summary>
    /// Preferences: the host sets one through the glue (065 SetConfigurationData) and reads it through 193's
    /// XmlConfigurationManager, which seeds the user's copy from the defaults shipped beside the program.
    /// </summary>
    public class PreferencesTests
    {
        private readonly string appData = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

        /// <summary>What Host.exe, started beside the tests as the user starts it, prints for one call.</summary>
        private string Host(params string[] call)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            var info = new ProcessStartInfo("mono", string.Join(" ", new[] { "Host.exe", "Campus.xml", "call" }.Concat(call).Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = bin
            };
            info.EnvironmentVariables["XDG_CONFIG_HOME"] = appData;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
                return output;
            }
        }

        private string Read(string group, string node)
        {
            return Host("ZenraFen.dll", "ZenraFen.XmlConfigurationManager", "TryGetData", group, node, "");
        }

        [Fact]
        public void APreferenceSetThroughTheGlueReadsBack()
        {
            Assert.Contains("value = zip", Read("Configuration", "ArchiveAlgorithm"));
            Assert.Contains("returned 1", Host("NreDXClrHelperEx.dll", "Module1", "SetConfigurationData", "Configuration", "ArchiveAlgorithm", "7zip"));
            Assert.Contains("value = 7zip", Read("Configuration", "ArchiveAlgorithm"));
            Assert.Contains("<ArchiveAlgorithm>zip</ArchiveAlgorithm>", File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Db", "Files", "PREFERENCES", "DXConfiguration.xml")));
        }

        /// <summary>The GENERAL group always reads the shipped defaults, whatever the user's copy holds.</summary>
        [Fact]
        public void GeneralPreferencesKeepTheShippedDefaults()
        {
            Host("NreDXClrHelperEx.dll", "Module1", "SetConfigurationData", "GENERAL", "TurnOnDrawingCountryFlags", "false");
            Assert.Contains("<TurnOnDrawingCountryFlags>false</TurnOnDrawingCountryFlags>",
                File.ReadAllText(Path.Combine(appData, "Solbetia", "DesignXpert", "PREFERENCES", "DXConfiguration.xml")));
            Assert.Contains("value = true", Read("GENERAL", "TurnOnDrawingCountryFlags"));
        }
    }
}
