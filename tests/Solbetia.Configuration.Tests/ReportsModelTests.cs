/*
 * Runs a settings model's Load and Save inside the host program under Mono, with HOME set to a
 * fresh temp folder where a plain file sits at the path of the key to be written. The test checks
 * for the printed line saying ReportsModel.Save returned False. The helper is shared with the
 * configuration model tests.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Solbetia.Configuration.Tests
{
    public class ReportsModelTests
    {
        /// <summary>
        /// Loads and saves the model in the host program, with a file where Mono's registry keeps the
        /// given key under the suite's key, so writing that key fails; gives what the host printed.
        /// </summary>
        internal static string LoadAndSaveWithKeyUnwritable(string key, string model)
        {
            string home = Path.Combine(Path.GetTempPath(), "Solbetia.Configuration.Tests-" + Guid.NewGuid().ToString("N"));
            string keys = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "solbetia", "solbetia designxpert");
            Directory.CreateDirectory(keys);
            // An empty file, not a folder, is placed at the key's path.
            File.WriteAllText(Path.Combine(keys, key), "");
            File.WriteAllText(Path.Combine(home, "Office.xml"), "<Project Name=\"Office\" />");
            try
            {
                // The host is asked to create the named model type from Solbetia.Configuration.dll
                // and call Load and then Save. Host.exe is resolved from the working directory,
                // which is the test assembly's folder.
                var info = new ProcessStartInfo("mono", "Host.exe \"" + Path.Combine(home, "Office.xml") + "\" object Solbetia.Configuration.dll Solbetia.Configuration.Models." + model + " Load Save")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    WorkingDirectory = Path.GetDirectoryName(typeof(ReportsModelTests).Assembly.Location)
                };
                info.EnvironmentVariables["HOME"] = home;
                // HOME and XDG_CONFIG_HOME both point at the temp folder, so the registry and
                // config that the child process uses live under it.
                info.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
                using (Process p = Process.Start(info))
                {
                    // Output is read to the end before WaitForExit, so a full pipe buffer cannot
                    // leave the child process blocked.
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    return output;
                }
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }

        [Fact]
        public void Save_ReportsFailureWhenTheSettingsCannotBeWritten()
        {
            Assert.Contains("ReportsModel.Save returned False", LoadAndSaveWithKeyUnwritable("report protection", "ReportsModel"));
        }
    }
}
