/*
 * Checks how the CLI collector file is read into CliCommand objects and how sysObjectId criteria
 * match. A command that appears in several collections becomes one CliCommand with one criteria
 * entry per collection, and a file that fails to parse makes the reader return false and add
 * nothing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CSAWrapper.Cli;
using Xunit;

namespace CSAWrapper.Tests
{
    public class CliFilesReaderTests
    {
        /// <summary>
        /// Both collections ask for show version, the first in privileged mode with a sysObjectId
        /// wrapped in spaces, the second without criteria; show inventory appears once.
        /// </summary>
        const string Collector = @"<data xmlns=""http://www.cisco.com/collector""><report><collection>
  <criteria><osType>IOS</osType><sysObjectIds><sysObjectId> 1.3.6.1.4.1.9.1.1 </sysObjectId></sysObjectIds></criteria>
  <CLIs><CLI><command>show version</command><mode>privileged</mode></CLI><CLI><command>show inventory</command></CLI></CLIs>
</collection><collection>
  <CLIs><CLI><command>show version</command></CLI></CLIs>
</collection></report></data>";

        [Fact]
        public void ReadsTheCollectorCommandsAndMergesRepeatsIntoOneCommand()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, Collector);
            var commands = new List<CliCommand>();

            Assert.True(CliFilesReader.ReadCdsCommandsFromFile(file, ref commands));

            Assert.Equal(new[] { "show version", "show inventory" }, commands.Select(c => c.Command));
            var version = commands[0];
            Assert.True(version.IsPrivileged);
            Assert.Equal("@CDS_CLI_show version", version.AttributeName);
            // One criteria entry per collection; the match below without spaces shows the id is
            // trimmed, and the collection without criteria yields an entry with a default vendor.
            Assert.Equal(2, version.FeaturesCriteria.Count);
            Assert.True(version.FeaturesCriteria[0].IsMatchSysOidsCriteria("1.3.6.1.4.1.9.1.1"));
            Assert.Equal("CISCO", version.FeaturesCriteria[1].Vendor);
            Assert.False(commands[1].IsPrivileged);
        }

        [Fact]
        public void AnOidWithoutWildcardMatchesOnlyUpToADot()
        {
            // A listed id matches itself or a longer id that goes on after a dot: ...9.1.1 does
            // not match ...9.1.12, but ...11 matches ...11.2.3.7.11.51.
            var criteria = new CliFeatureCriteria("CDS", null, null, new List<string> { "1.3.6.1.4.1.9.1.1", "1.3.6.1.4.1.11" });
            Assert.False(criteria.IsMatchSysOidsCriteria("1.3.6.1.4.1.9.1.12"));
            Assert.True(criteria.IsMatchSysOidsCriteria("1.3.6.1.4.1.11.2.3.7.11.51"));
        }

        [Fact]
        public void ABrokenFileIsReportedAsUnread()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "<data");
            var commands = new List<CliCommand>();
            Assert.False(CliFilesReader.ReadCdsCommandsFromFile(file, ref commands));
            Assert.Empty(commands);
        }
    }
}
