using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Solbetia.Configuration.Tests
{
    public class ReportsModelTests
    {
        [Fact]
        public void Save_ReportsFailureWhenTheSettingsCannotBeWritten()
        {
            string home = Path.Combine(Path.GetTempPath(), "Solbetia.Configuration.Tests-" + Guid.NewGuid().ToString("N"));
            // A file where Mono's registry keeps the Report Protection key, so writing that key fails.
            string keys = Path.Combine(home, ".mono", "registry", "CurrentUser", "software", "solbetia", "solbetia designxpert");
            Directory.CreateDirectory(keys);
            File.WriteAllText(Path.Combine(keys, "report protection"), "");
            File.WriteAllText(Path.Combine(home, "Office.xml"), "<Project Name=\"Office\" />");
            try
            {
                var info = new ProcessStartInfo("mono", "Host.exe \"" + Path.Combine(home, "Office.xml") + "\" object Solbetia.Configuration.dll Solbetia.Configuration.Models.ReportsModel Load Save")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    WorkingDirectory = Path.GetDirectoryName(typeof(ReportsModelTests).Assembly.Location)
                };
                info.EnvironmentVariables["HOME"] = home;
                info.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
                using (Process p = Process.Start(info))
                {
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    Assert.Contains("ReportsModel.Save returned False", output);
                }
            }
            finally
            {
                Directory.Delete(home, true);
            }
        }
    }
}
