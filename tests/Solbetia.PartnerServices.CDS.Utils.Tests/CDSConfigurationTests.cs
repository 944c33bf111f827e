/*
 * Writes a config into a fresh temp folder, makes that folder the working folder, reads
 * CDSConfiguration.Instance, and restores the old folder afterwards.
 */
using System;
using System.IO;
using Xunit;

namespace Solbetia.PartnerServices.CDS.Utils.Tests
{
    public class CDSConfigurationTests
    {
        [Fact]
        public void ReadsTheServiceUrlsAndModulesFromTheConfigInTheWorkingFolder()
        {
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
            // There are two EoXServiceUrl entries, and the assertion shows the first wins.
            // FNServiceUrl has no value and comes back null. CDSServiceAgent has no class and
            // leaves ServiceAgent null.
            File.WriteAllText(Path.Combine(dir, "Solbetia.PartnerServices.CDS.config"),
                @"<root><configuration IsDebugMode=""1"">
  <url key=""EoXServiceUrl"" value=""http://127.0.0.1:8080/eox"" />
  <url key=""EoXServiceUrl"" value=""http://127.0.0.1:8080/ignored"" />
  <url key=""FNServiceUrl"" />
  <assembly key=""CDSAppInterface"" module=""Solbetia.PartnerServices.CDS.AppInterface.dll"" class=""Solbetia.PartnerServices.CDS.AppInterface.AppInterface"" />
  <assembly key=""CDSServiceAgent"" module=""Agent.dll"" />
</configuration></root>");
            var cwd = Environment.CurrentDirectory;
            // The config is read from the working folder; the finally block restores it even when
            // an assertion fails.
            Environment.CurrentDirectory = dir;
            try
            {
                var config = CDSConfiguration.Instance;
                Assert.True(config.IsDebugMode);
                Assert.Equal("http://127.0.0.1:8080/eox", config.EoXServiceUrl);
                Assert.Null(config.FNServiceUrl);
                Assert.Equal("Solbetia.PartnerServices.CDS.AppInterface.dll", config.AppInterface.Module);
                Assert.Null(config.ServiceAgent);
            }
            finally { Environment.CurrentDirectory = cwd; }
        }
    }
}
