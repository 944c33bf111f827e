/*
 * Checks edge cases in how the discovery window's settings are stored. An SNMPv3 user whose
 * secrets contain equals signs must come back whole from its XML form. A settings file written as
 * plain XML must still load and must then be found encrypted with the settings password. Turning
 * telnet off on CiscoConfigTab before the page was shown must leave telnet unconfigured while the
 * config-download setting stays at "1".
 */
using System;
using System.IO;
using System.Xml.Serialization;
using EADAPI;
using Solbetia.Encryption;
using Xunit;

namespace EADGUI.Tests
{
    /// <summary>The auto-discovery window's settings as its pages and files keep them, on edge-case inputs.</summary>
    public class EADGUITests
    {
        [Fact]
        public void V3UserWithEqualsInItsSecrets_ReloadsThemWhole()
        {
            // The password holds one '=' and the phrase two; both must survive
            // GetXMLRepresentation and the XML constructor unchanged.
            var saved = new SNMPTab.V3UserParams("ndtest-v3", "SHA", "auth=1", "AES", "priv=2=3", 0, true);

            var loaded = new SNMPTab.V3UserParams(saved.GetXMLRepresentation());

            Assert.Equal("auth=1", loaded.StrPassword);
            Assert.Equal("priv=2=3", loaded.StrSecurityPhrase);
        }

        [Fact]
        public void PlainSettingsFile_IsLoadedAndRewrittenProtected()
        {
            string file = Path.Combine(Path.GetTempPath(), "eadgui-" + Guid.NewGuid().ToString("N") + ".xml");
            var plain = new NDConfiguration();
            plain.SetLocalParam(NetworkTab.SEED_ROUTER, "127.0.0.1,");
            // An empty data element stands for the CLI tables so the plain file has one to
            // serialize.
            plain.CliDataXElement = new System.Xml.Linq.XElement("data");
            using (var writer = new StreamWriter(file))
                new XmlSerializer(typeof(NDConfiguration)).Serialize(writer, plain);
            try
            {
                var config = new NDConfiguration();
                Assert.True(config.LoadConfiguration(file));
                Assert.Equal("127.0.0.1,", config.GetLocalParam(NetworkTab.SEED_ROUTER));

                // Decrypting with the settings password yields the seed, so after
                // LoadConfiguration the file is stored encrypted rather than plain.
                new FileInfo(file).Decrypt(out string text, EADEngine.GetSettingsFilePassword());
                Assert.Contains("127.0.0.1,", text);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TelnetCommandsRemovedBeforeTheCiscoPageWasOpened_StopTheConfigDownload()
        {
            using (var main = new Main(null))
            using (var tab = new CiscoConfigTab { MainForm = main })
            {
                main.Configuration.SetLocalParam(CiscoConfigTab.PULL_CISCO_CONFIG_FILES, "1");
                main.Configuration.SetLocalParam(CiscoConfigTab.PULL_CONFIG_FILES_TELNET, "1");

                // The page was never shown; it only has MainForm set before ConfigureTelnet(false)
                // runs.
                tab.ConfigureTelnet(false);

                Assert.False(tab.IsTelnetConfigured());
                Assert.Equal("1", main.Configuration.GetLocalParam(CiscoConfigTab.PULL_CISCO_CONFIG_FILES));
            }
        }
    }
}
