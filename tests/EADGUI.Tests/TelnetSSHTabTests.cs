/*
 * Round-trips Telnet/SSH logins between two settings pages. Logins are added on one page, its
 * login fields are read out and loaded into a second page, and the second page's first entry must
 * show the original text. Private members are reached through reflection.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace EADGUI.Tests
{
    /// <summary>The Telnet/SSH settings page: its logins as they are saved and shown again.</summary>
    public class TelnetSSHTabTests
    {
        /// <summary>
        /// Returns the argument array itself, not the method's result, because Invoke writes
        /// by-reference values back into it; this is how the test reads GetLoginSettings' three
        /// outputs.
        /// </summary>
        private static object Call(TelnetSSHTab tab, string method, params object[] args)
        {
            typeof(TelnetSSHTab).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tab, args);
            return args;
        }

        private static TextBox Box(TelnetSSHTab tab, string name)
        {
            return (TextBox)typeof(TelnetSSHTab).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tab);
        }

        [Fact]
        public void LoginsWithCommasInTheirNamesAndPasswords_ReloadAsEntered()
        {
            using (var saved = new TelnetSSHTab())
            using (var loaded = new TelnetSSHTab())
            {
                // The first login has commas in all three fields and a trailing backslash in the
                // password; the second login has only a password, and both must come back as two
                // entries.
                foreach (string[] login in new[] { new[] { "ad,min", "pa,ss\\", "en,1" }, new[] { "", "x", "" } })
                {
                    Box(saved, "userTelnetTextBox").Text = login[0];
                    Box(saved, "passwordTelnetTextBox").Text = login[1];
                    Box(saved, "enablePassTextBox").Text = login[2];
                    Call(saved, "AddTelnetButton_Click", null, EventArgs.Empty);
                }
                object[] fields = (object[])Call(saved, "GetLoginSettings", null, null, null);

                Call(loaded, "LoadLoginSettings", fields);
                ListBox list = (ListBox)typeof(TelnetSSHTab).GetField("LoginSettingsListBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(loaded);
                // Selecting the first entry is what fills the three text boxes that the last
                // assertion reads.
                list.SelectedIndex = 0;

                Assert.Equal(2, list.Items.Count);
                Assert.Equal(new[] { "ad,min", "pa,ss\\", "en,1" },
                    new[] { Box(loaded, "userTelnetTextBox").Text, Box(loaded, "passwordTelnetTextBox").Text, Box(loaded, "enablePassTextBox").Text });
            }
        }
    }
}
