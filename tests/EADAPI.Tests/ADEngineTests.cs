/*
 * Calls ADEngine's private static ToDiscoveryConfiguration through reflection and checks that
 * Telnet logins with backslash-escaped commas reach the discovery configuration unsplit.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using EADAPI;
using NDEngine.General;
using Xunit;

namespace EADAPI.Tests
{
    /// <summary>The stand-in engine's reading of the run settings EADGUI hands it.</summary>
    public class ADEngineTests
    {
        [Fact]
        public void TelnetLoginsWithEscapedCommas_ReachTheDiscoveryWhole()
        {
            var settings = new Dictionary<string, string>
            {
                { "SeedRouter", "127.0.0.1," }, { "nHops", "1," }, { "ProtocolOrder", "Telnet Only" },
                { "TelnetUsername", "ad\\,min,NoUser," }, { "TelnetPassword", "pa\\,ss\\\\,x," }, { "TelnetEnablePassword", "en\\,1,," },
            };
            MethodInfo read = typeof(EADEngine).Assembly.GetType("ADEngine").GetMethod("ToDiscoveryConfiguration", BindingFlags.NonPublic | BindingFlags.Static);

            var logins = ((DiscoveryConfiguration)read.Invoke(null, new object[] { settings })).CliCredentials;

            // Fields gives users ad,min, NoUser and an empty user, and passwords pa,ss\, x and an
            // empty password, because the comma after the doubled backslash is not escaped. NoUser
            // becomes an empty user, and the third login is skipped since its password is empty.
            Assert.Equal(new[] { "ad,min pa,ss\\ en,1", " x " }, logins.Select(c => c.User + " " + c.GetPassword() + " " + c.GetEnablePassword()));
        }
    }
}
