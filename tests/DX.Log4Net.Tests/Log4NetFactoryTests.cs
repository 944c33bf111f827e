using System;
using System.IO;
using System.Linq;
using DX.Log4Net.log4netLogger;
using Host;
using JalreTix;
using Xunit;

namespace DX.Log4Net.Tests
{
    public class Log4NetFactoryTests
    {
        /// <summary>
        /// Init registers the log4net back end with ElterixLogger and configures it from log4net.xml
        /// beside the DLL; lines of the suite and of the host (through the bridge's logger) land in
        /// the log file under the user's application-data folder.
        /// </summary>
        [Fact]
        public void Init_WritesLogLinesToTheFileUnderApplicationData()
        {
            string appData = Path.Combine(Path.GetTempPath(), "dxlog4net-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(appData);
            // Mono takes the application-data folder from XDG_CONFIG_HOME.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            Assert.Equal(appData, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

            Assert.True(Log4NetFactory.Init());
            ElterixLogger.Instance.DefaultLogger.WriteInfo("project opened with 3 devices");
            ElterixLogger.Instance.DefaultLogger.WriteError("validation failed", new InvalidOperationException("no price list"));
            NativeHost.Log("host: drawing saved");

            string logRoot = Path.Combine(appData, "Solbetia", "DesignXpert", "log");
            string file = Directory.GetFiles(logRoot, "DesignXpert.log", SearchOption.AllDirectories).Single();
            string text;
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                text = reader.ReadToEnd();
            Assert.Contains("INFO  Log4NetFactoryTests.Init_WritesLogLinesToTheFileUnderApplicationData project opened with 3 devices", text);
            Assert.Contains("ERROR", text);
            Assert.Contains("no price list", text);
            Assert.Contains("host: drawing saved", text);
            // The placeholder files made while configuring are gone.
            Assert.Empty(Directory.GetFiles(logRoot, "*.dummy.*", SearchOption.AllDirectories));
        }
    }
}
