/*
 * Edits the Telnet/SSH settings: retry count, timeout, protocol order, whether devices are queried
 * over Telnet/SSH, and a list of logins. LoadConfiguration reads all of these from the local
 * parameters of MainForm.Configuration, and SaveConfiguration writes them back. Logins are kept in
 * _loginSettingsList, which backs LoginSettingsListBox, and are stored as three comma-joined,
 * escaped strings that LoadLoginSettings splits back by position. The protocol order exists only
 * as the item order and check marks of a two-row CheckedListBox, turned into one of four stored
 * strings. Switching the query option adds or removes entries in the shared CliCommandList and
 * sets CliCommandListChanged; the commands button opens a dialog on that list and puts back a copy
 * when the dialog is not confirmed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using NDOD;

namespace EADGUI
{
    public partial class TelnetSSHTab : ADTabPageControl
    {
        public const string TELNET = "Telnet";
        public const string SSH = "SSH";
        /// <summary>
        /// Keys under which SaveConfiguration writes and LoadConfiguration reads local parameters.
        /// IsTelnetSSHLoginExists and IsQueryAllDevicesUsingTelnetSSH also read some of them
        /// directly while the tab is not loaded.
        /// </summary>
        public const string TELNET_RETRY = "TelnetRetry";
        public const string TELNET_TIMEOUT = "TelnetTimeout";
        public const string TELNET_USERNAME = "TelnetUsername";
        public const string TELNET_PASSWORD = "TelnetPassword";
        public const string TELNET_ENABLE_PASSWORD = "TelnetEnablePassword";
        public const string PULL_TELNET = "PullTelnet";
        public const string TELNET_ALL_IP_DEVICES = "TelnetAllIpDevices";
        public const string PROTOCOL_ORDER = "ProtocolOrder";
        /// <summary>
        /// The four values stored under PROTOCOL_ORDER. GetProtocolsOrder builds one from the check
        /// list, and SetProtocolsOrder turns it back into rows: for example SSH_FIRST gives SSH
        /// then Telnet, both checked.
        /// </summary>
        public const string TELNET_ONLY = "Telnet Only";
        public const string SSH_ONLY = "SSH Only";
        public const string TELNET_FIRST = "Telnet First";
        public const string SSH_FIRST = "SSH First";
        /// <summary>
        /// AddTelnetButton_Click stores this username when the Username box is empty. Display shows
        /// it as "[No User]", and LoginSettingsListBox_SelectedIndexChanged turns it back into an
        /// empty box.
        /// </summary>
        public const string NO_USER_INTERNAL_NAME = "NoUser";

        /// <summary>
        /// One login row holding username, password and enable password, shown in
        /// LoginSettingsListBox through Display.
        /// </summary>
        private class LoginSettings
        {
            public LoginSettings(string userName, string password, string enPassword)
            {
                UserName = userName;
                Password = password;
                EnPassword = enPassword;                
            }

            /// <summary>
            /// Bound as the ListBox DisplayMember. For example, UserName "NoUser" with EnPassword
            /// "x" shows "[No User] (privileged)", while "admin" with an empty enable password
            /// shows just "admin".
            /// </summary>
            public string Display => (UserName == NO_USER_INTERNAL_NAME ? "[No User]" : UserName) + 
                                     (!string.IsNullOrEmpty(EnPassword) ? " (privileged)" : "");

            public string UserName { get; set; }

            public string Password { get; set; }

            public string EnPassword { get; set; }

            /// <summary>
            /// Two logins are equal only when all three strings match, so AddTelnetButton_Click
            /// accepts the same user and password again if the enable password differs.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj) || GetType() != obj.GetType()) return false;
                LoginSettings other = (LoginSettings)obj;
                return UserName == other.UserName && Password == other.Password && EnPassword == other.EnPassword;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
        }

        /// <summary>
        /// Holds LoginSettings objects in the order they are shown and saved. It is the ListBox
        /// DataSource, so every change to it is followed by BindingContext[...].Refresh() to update
        /// the display.
        /// </summary>
        private readonly ArrayList _loginSettingsList;

        public TelnetSSHTab()
        {
            _loginSettingsList = new ArrayList();
            InitializeComponent();
            CliCommandListChanged = false;
        }

        /// <summary>
        /// Set by UpdateCommandsButton and passed negated to CustomizeCliCommandsDialog. It is
        /// false only when the query option is off and the Cisco configuration tab reports CDS or
        /// Telnet as configured.
        /// </summary>
        private bool _customizeCliCommands = true;
        /// <summary>
        /// Shared command list. preQueriesCheckBox_CheckedChanged adds or removes entries, and
        /// customizeCommands_Click passes it to the dialog or replaces it with a backup copy.
        /// </summary>
        public BindingList<CliCommand> CliCommandList { get; set; }

        /// <summary>
        /// Set to true after the checkbox handler changes the command list or the dialog returns
        /// OK; within this class only the constructor sets it to false.
        /// </summary>
        public bool CliCommandListChanged { get; set; }

        protected override void LoadConfiguration()
        {
            // With no MainForm or no local parameters, the controls keep their designer defaults
            // (4 retries, 3000 ms timeout) and the protocol list gets no items.
            if(MainForm == null || !MainForm.Configuration.HasLocalParameters()) return;
            var ndConfig = MainForm.Configuration;

            // NumericUpDown rejects a value outside its range with ArgumentOutOfRangeException;
            // the designer sets that range to 0–5 for retries and 500–20000 for the timeout.
            retriesNumericUpDown.Value = ElterixConvert.ToInt32(ndConfig.GetLocalParam(TELNET_RETRY, ""), 10);

            timeoutNumericUpDown.Value = ElterixConvert.ToInt32(ndConfig.GetLocalParam(TELNET_TIMEOUT, ""), 10);

            // Rows are added only here, and only for the four known strings; any other stored
            // value leaves the list without items.
            SetProtocolsOrder(ndConfig.GetLocalParam(PROTOCOL_ORDER, ""));

            // Setting Checked raises CheckedChanged, whose handler changes CliCommandList only
            // when TabLoaded is true. The button state set on the next line is recomputed by
            // UpdateCommandsButton at the end.
            preQueriesCheckBox.Checked = ndConfig.GetLocalParam(PULL_TELNET, "") == "1";
            customizeCommands.Enabled = preQueriesCheckBox.Checked;
            // Runs after the query flag is restored, because EnableTelnetAllIpDevices combines its
            // argument with that flag using AND.
            EnableTelnetAllIpDevices(SettingsDlg.ScanOptionsTabControl.IsUsePing());
            telnetAllIpDevicesCheckBox.Checked = ndConfig.GetLocalParam(TELNET_ALL_IP_DEVICES, "") == "1";
            // The three strings are parallel lists with one field per login, as written by
            // GetLoginSettings.
            string userName = ndConfig.GetLocalParam(TELNET_USERNAME, "");
            string password = ndConfig.GetLocalParam(TELNET_PASSWORD, "");
            string enablePassword = ndConfig.GetLocalParam(TELNET_ENABLE_PASSWORD, "");
            LoadLoginSettings(userName, password, enablePassword);
            // Enables the delete and move buttons to match the selection that LoadLoginSettings
            // left on its last loaded row.
            UpdateLoginSettingsButtons();

            UpdateCommandsButton();
        }

        public override void SaveConfiguration()
        {
            // Without a MainForm nothing is written.
            if(MainForm == null) return;

            var ndConfig = MainForm.Configuration;

            // Decimal values are saved with ToString, for example "3000", and read back by
            // LoadConfiguration through ElterixConvert.ToInt32.
            ndConfig.SetLocalParam(TELNET_RETRY, retriesNumericUpDown.Value.ToString());
            ndConfig.SetLocalParam(TELNET_TIMEOUT, timeoutNumericUpDown.Value.ToString());
            // GetProtocolsOrder reads rows 0 and 1, so the protocol list must already hold both
            // rows.
            ndConfig.SetLocalParam(PROTOCOL_ORDER, GetProtocolsOrder());
            ndConfig.SetLocalParam(PULL_TELNET, preQueriesCheckBox.Checked ? "1" : "0");
            ndConfig.SetLocalParam(TELNET_ALL_IP_DEVICES, telnetAllIpDevicesCheckBox.Checked ? "1" : "0");
            GetLoginSettings(out string userName, out string password, out string enablePassword);
            ndConfig.SetLocalParam(TELNET_USERNAME, userName);
            ndConfig.SetLocalParam(TELNET_PASSWORD, password);
            ndConfig.SetLocalParam(TELNET_ENABLE_PASSWORD, enablePassword);
        }

        /// <summary>
        /// Each field gets a trailing comma, so the three strings line up by position. Two logins
        /// give names like "admin,NoUser,", and LoadLoginSettings splits them on ',' again. A "\"
        /// or "," inside a field is written with a "\" before it (see Escape).
        /// </summary>
        private void GetLoginSettings(out string username, out string password, out string enablePassword)
        {
            StringBuilder usernames = new StringBuilder();
            StringBuilder passwords = new StringBuilder();
            StringBuilder enPasswords = new StringBuilder();

            // Example: the logins (admin, pw, "") and (NoUser, p2, en) give "admin,NoUser,",
            // "pw,p2," and ",en,". An empty list gives three empty strings.
            for (int i = 0; i < _loginSettingsList.Count; i++)
            {
                if (_loginSettingsList[i] is LoginSettings settings)
                {
                    usernames.Append(Escape(settings.UserName) + ",");
                    passwords.Append(Escape(settings.Password) + ",");
                    enPasswords.Append(Escape(settings.EnPassword) + ",");
                }
            }

            username = usernames.ToString();
            password = passwords.ToString();
            enablePassword = enPasswords.ToString();
        }

        private void LoadLoginSettings(string userNames, string passwords, string enPasswords)
        {
            // Adds to _loginSettingsList without clearing it first. Splitting "admin,NoUser,"
            // gives "admin", "NoUser" and a trailing "", and an empty stored string gives a single
            // "".
            string[] u = SplitEscaped(userNames);
            string[] p = SplitEscaped(passwords);
            string[] enP = SplitEscaped(enPasswords);

            // Walks only as far as both the username and password arrays reach. A row with an
            // empty password is skipped, which drops the trailing empty field and any login
            // without a password, matching AddTelnetButton_Click, which refuses such a login.
            for (int i = 0; i < u.Length && i < p.Length; i++)
            {
                if (!string.IsNullOrEmpty(p[i]))
                {

                    string enPassword = "";
                    string password = "";

                    if (i < p.Length)
                    {
                        password = p[i];
                    }

                    // When the enable-password array is shorter, the remaining logins get an empty
                    // enable password.
                    if (i < enP.Length)
                    {
                        enPassword = enP[i];
                    }

                    LoginSettings loginObject = new LoginSettings(u[i], password, enPassword);

                    _loginSettingsList.Add(loginObject);
                    if (_loginSettingsList.Count > 0)
                    {

                        // The binding is repeated after each added login, and the selection ends
                        // on the last loaded row.
                        LoginSettingsListBox.DataSource = _loginSettingsList;
                        LoginSettingsListBox.DisplayMember = "Display";
                        BindingContext[_loginSettingsList].Refresh();

                        //select last item
                        LoginSettingsListBox.SelectedIndex = (LoginSettingsListBox.Items.Count - 1);
                    }
                }
            }
        }

        /// <summary>
        /// Escapes "\" and "," inside a field, so that a comma in a name or password does not split
        /// it when the list is read again. SplitEscaped splits on the other commas and reverses it.
        /// </summary>
        private static string Escape(string field)
        {
            // Backslashes are doubled before commas are escaped, so the backslash added before a
            // comma is not doubled itself: "a,b\" becomes "a\,b\\".
            return field.Replace("\\", "\\\\").Replace(",", "\\,");
        }

        private static string[] SplitEscaped(string fields)
        {
            // The lookbehind splits only at a comma preceded by an even number of backslashes,
            // zero included; then each "\\" or "\," inside a piece is reduced to one character.
            // Example: "a\,b,c\\," splits into "a\,b", "c\\" and "", which become "a,b", "c\" and
            // "". The groups are non-capturing; a capturing group would make Regex.Split insert
            // the captured text into the result.
            return Regex.Split(fields, @"(?<=(?<!\\)(?:\\\\)*),").Select(f => Regex.Replace(f, @"\\([\\,])", "$1")).ToArray();
        }

        private void SetProtocolsOrder(string strProtocolsOrder)
        {
            // Row order gives the protocol order, and the check marks give which protocols are
            // used.
            switch (strProtocolsOrder)
            {
                case TELNET_ONLY:
                    protocolsCheckedListBox.Items.Add(TELNET, true);
                    protocolsCheckedListBox.Items.Add(SSH, false);
                    break;
                case SSH_ONLY:
                    protocolsCheckedListBox.Items.Add(SSH, true);
                    protocolsCheckedListBox.Items.Add(TELNET, false);
                    break;
                case TELNET_FIRST:
                    protocolsCheckedListBox.Items.Add(TELNET, true);
                    protocolsCheckedListBox.Items.Add(SSH, true);
                    break;
                case SSH_FIRST:
                    protocolsCheckedListBox.Items.Add(SSH, true);
                    protocolsCheckedListBox.Items.Add(TELNET, true);
                    break;
            }
        }

        /// <summary>
        /// When both rows are checked, whichever protocol is on top decides between TELNET_FIRST
        /// and SSH_FIRST. A single checked row gives TELNET_ONLY or SSH_ONLY whatever its position.
        /// With neither row checked the result is empty, which the ItemCheck handler keeps the user
        /// from reaching.
        /// </summary>
        private string GetProtocolsOrder()
        {
            string strProtocolsOrder = string.Empty;

            bool bfirstItemChecked = false;
            bool bsecondItemChecked = false;

            // In both branches bfirstItemChecked ends up meaning Telnet and bsecondItemChecked
            // meaning SSH; only the row indexes they are read from swap.
            if (protocolsCheckedListBox.Items[0].ToString().Equals(TELNET))
            {
                bfirstItemChecked = (protocolsCheckedListBox.GetItemCheckState(0) == CheckState.Checked);
                bsecondItemChecked = (protocolsCheckedListBox.GetItemCheckState(1) == CheckState.Checked);
                if (bfirstItemChecked && bsecondItemChecked)
                {
                    strProtocolsOrder = TELNET_FIRST;
                }
                else if (bfirstItemChecked && !bsecondItemChecked)
                {
                    strProtocolsOrder = TELNET_ONLY;
                }
                else if (!bfirstItemChecked && bsecondItemChecked)
                {
                    strProtocolsOrder = SSH_ONLY;
                }
            }
            else
            {
                // Example: rows [SSH checked, Telnet unchecked] give Telnet false and SSH true,
                // which returns SSH_ONLY.
                bfirstItemChecked = (protocolsCheckedListBox.GetItemCheckState(1) == CheckState.Checked);
                bsecondItemChecked = (protocolsCheckedListBox.GetItemCheckState(0) == CheckState.Checked);
                if (bfirstItemChecked && bsecondItemChecked)
                {
                    strProtocolsOrder = SSH_FIRST;
                }
                else if (bfirstItemChecked && !bsecondItemChecked)
                {
                    strProtocolsOrder = TELNET_ONLY;
                }
                else if (!bfirstItemChecked && bsecondItemChecked)
                {
                    strProtocolsOrder = SSH_ONLY;
                }
            }
            return strProtocolsOrder;
        }

        /// <summary>
        /// Swaps the selected protocol with the row above it. The check marks are read after the
        /// items are swapped and are then exchanged separately.
        /// </summary>
        private void upSettingsButton_Click(object sender, EventArgs e)
        {
            int itemIndex = protocolsCheckedListBox.SelectedIndex;

            if (itemIndex == -1)
            {
                return;
            }
            if (itemIndex == 0)
            {
                return;
            }
            object item = protocolsCheckedListBox.Items[itemIndex - 1];
            protocolsCheckedListBox.Items[itemIndex - 1] = protocolsCheckedListBox.Items[itemIndex];
            protocolsCheckedListBox.Items[itemIndex] = item;
            bool prevRowChecked = protocolsCheckedListBox.GetItemChecked(itemIndex - 1);
            bool rowChecked = protocolsCheckedListBox.GetItemChecked(itemIndex);
            // The order of the two SetItemChecked calls matters, because each call raises
            // ItemCheck, which refuses to uncheck a row while the other row is unchecked. Checking
            // first keeps one row checked at every step: with rowChecked true and prevRowChecked
            // false, row itemIndex-1 becomes checked first, so row itemIndex can then be unchecked
            // without the warning.
            if (rowChecked)
            {
                protocolsCheckedListBox.SetItemChecked(itemIndex - 1, rowChecked);
                protocolsCheckedListBox.SetItemChecked(itemIndex, prevRowChecked);
            }
            else
            {
                protocolsCheckedListBox.SetItemChecked(itemIndex, prevRowChecked);
                protocolsCheckedListBox.SetItemChecked(itemIndex - 1, rowChecked);
            }
            // Keeps the moved protocol selected, so repeated clicks keep moving it.
            protocolsCheckedListBox.SelectedIndex = itemIndex - 1;
        }

        /// <summary>
        /// Mirror of upSettingsButton_Click that moves the selected row down one place; the same
        /// rule decides the order of the two SetItemChecked calls.
        /// </summary>
        private void downSettingsButton_Click(object sender, EventArgs e)
        {
            int itemIndex = protocolsCheckedListBox.SelectedIndex;

            if (itemIndex == -1)
            {
                return;
            }
            if (itemIndex == (protocolsCheckedListBox.Items.Count - 1))
            {
                return;
            }
            object item = protocolsCheckedListBox.Items[itemIndex + 1];
            protocolsCheckedListBox.Items[itemIndex + 1] = protocolsCheckedListBox.Items[itemIndex];
            protocolsCheckedListBox.Items[itemIndex] = item;
            bool nextRowChecked = protocolsCheckedListBox.GetItemChecked(itemIndex + 1);
            bool rowChecked = protocolsCheckedListBox.GetItemChecked(itemIndex);
            if (rowChecked)
            {
                protocolsCheckedListBox.SetItemChecked(itemIndex + 1, rowChecked);
                protocolsCheckedListBox.SetItemChecked(itemIndex, nextRowChecked);
            }
            else
            {
                protocolsCheckedListBox.SetItemChecked(itemIndex, nextRowChecked);
                protocolsCheckedListBox.SetItemChecked(itemIndex + 1, rowChecked);
            }
            protocolsCheckedListBox.SelectedIndex = itemIndex + 1;

        }

        /// <summary>
        /// ItemCheck fires before the state changes, so e.NewValue can still be overridden.
        /// Unchecking a row while the other row is unchecked shows a warning and keeps the row
        /// checked, so at least one protocol stays chosen. Only rows 0 and 1 are examined.
        /// </summary>
        private void protocolsCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (protocolsCheckedListBox.Items.Count > 1)
            {
                bool bOtherItemChecked = false;
                if (e.Index == 0)
                {
                    bOtherItemChecked = (protocolsCheckedListBox.GetItemCheckState(1) == CheckState.Checked);
                }
                else
                {
                    bOtherItemChecked = (protocolsCheckedListBox.GetItemCheckState(0) == CheckState.Checked);
                }
                if ((!bOtherItemChecked) && (e.NewValue == CheckState.Unchecked))
                {
                    MessageBox.Show(String.Format(Resources.IDS_BOTH_PROTOCOLS_CANNOT_BE_UNCHECKED, Environment.NewLine),
                                    String.Format(Resources.IDS_AD_CAPTION), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    e.NewValue = CheckState.Checked;
                }
            }

        }

        /// <summary>
        /// Answers from the in-memory list when the tab is loaded, and from the stored strings
        /// otherwise. With bConfigFiles true an enable password is also required. In the list, the
        /// password and enable password must belong to the same login; the stored form only needs a
        /// non-empty password string and any non-empty enable-password field.
        /// </summary>
        public bool IsTelnetSSHLoginExists(bool bConfigFiles)
        {
            if (TabLoaded)
            {
                foreach (var item in _loginSettingsList)
                {
                    if (!((LoginSettings)item).Password.Equals(string.Empty))
                        if (!bConfigFiles || !((LoginSettings)item).EnPassword.Equals(string.Empty))
                            return true;
                }
            }
            else
            {
                bool bLoginExists = MainForm.Configuration.GetLocalParam(TELNET_PASSWORD, "") != "";
                if (!bLoginExists)
                    return false;
                if (!bConfigFiles)
                    return bLoginExists;
                // A plain comma split is enough here because only emptiness is tested. An escaped
                // non-empty field always leaves at least one non-empty piece, for example "\,"
                // splits into "\" and "".
                var logins = MainForm.Configuration.GetLocalParam(TELNET_ENABLE_PASSWORD, "").Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                bool res = false;
                foreach (var item in logins)
                    if (!string.IsNullOrEmpty(item))
                    {
                        res = true;
                        break;
                    }
                return res;
            }
            return false;
        }

        public bool IsQueryAllDevicesUsingTelnetSSH()
        {
            // Stored as "1" or "0" by SaveConfiguration; once the tab is loaded, the live checkbox
            // is used instead.
            return TabLoaded? preQueriesCheckBox.Checked : 
                ElterixConvert.ToInt32(MainForm.Configuration.GetLocalParam(PULL_TELNET, ""), 10) != 0;
        }
        public override bool IsTabDataValid(ref string strErrorMsg, ref bool bCanSwitchTab)
        {
            // bResult is never changed, so this returns true. When queries are on and no login has
            // a password, it only fills strErrorMsg and sets bCanSwitchTab.
            bool bResult = true;

            if (preQueriesCheckBox.Checked)
            {
                if (!IsTelnetSSHLoginExists(false))
                {
                    strErrorMsg = String.Format(Resources.IDS_TELNET_LOGIN_QUERIES, Environment.NewLine);
                    bCanSwitchTab = true;
                }
            }
            return bResult;
        }

        #region AddTelnetButton_Click

        private void AddTelnetButton_Click(object sender, EventArgs e)
        {
            // Repeats the rule that keeps the Add button disabled while the password box is empty.
            if (String.IsNullOrEmpty(passwordTelnetTextBox.Text))
            {
                return;
            }

            string user = userTelnetTextBox.Text;
            if (String.IsNullOrEmpty(userTelnetTextBox.Text))
            {
                userTelnetTextBox.Text = "";
                // An empty username is stored as NO_USER_INTERNAL_NAME, so two logins without a
                // name compare equal by name in the duplicate check below.
                user = NO_USER_INTERNAL_NAME;
            }
            var newLoginSetting = new LoginSettings(user, passwordTelnetTextBox.Text, enablePassTextBox.Text);
            // A login whose three strings all match an existing row is refused with an error, and
            // nothing is added.
            for (int i = 0; i < _loginSettingsList.Count; i++)
            {
                if (newLoginSetting.Equals(_loginSettingsList[i]))
                {
                    MessageBox.Show(string.Format(Resources.IDS_ENTRY_EXIST, newLoginSetting.Display), Resources.IDS_AD_CAPTION, 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // ArrayList.Add returns the new index, which is used to select the new row. The
            // ListBox is bound when the list has just gained its first item; later additions only
            // need the Refresh.
            int index = _loginSettingsList.Add(newLoginSetting);
            if (_loginSettingsList.Count == 1)
            {
                LoginSettingsListBox.DataSource = _loginSettingsList;
                LoginSettingsListBox.DisplayMember = "Display";
            }
            BindingContext[_loginSettingsList].Refresh();
            LoginSettingsListBox.SelectedIndex = index;
        }
        #endregion


        private void passwordTelnetTextBox_TextChanged(object sender, EventArgs e)
        {
            // This handler also fires when LoginSettingsListBox_SelectedIndexChanged copies a
            // stored password into the box.
            AddTelnetButton.Enabled = !String.IsNullOrEmpty(passwordTelnetTextBox.Text);
        }

        private void LoginSettingsDeleteButton_Click(object sender, EventArgs e)
        {
            // The button is enabled only while a row is selected. After removal, the row above is
            // selected, or row 0 when the first row was removed: deleting row 2 of 4 selects row
            // 1.
            int selectedIndex = LoginSettingsListBox.SelectedIndex;
            _loginSettingsList.RemoveAt(selectedIndex);
            BindingContext[_loginSettingsList].Refresh();

            if (LoginSettingsListBox.Items.Count > 0)
            {
                if (selectedIndex > 0)
                {
                    LoginSettingsListBox.SelectedIndex = selectedIndex - 1;
                }
                else
                {
                    LoginSettingsListBox.SelectedIndex = 0;
                }
            }
            UpdateLoginSettingsButtons();
        }

        private void LoginSettingsUpButton_Click(object sender, EventArgs e)
        {
            // Swaps the selected login with the one above it in the backing list, which is also
            // the saved order, then moves the selection so the same login stays selected. Index 0
            // and -1 do nothing.
            int index = LoginSettingsListBox.SelectedIndex;

            if (index > 0)
            {
                object activeCriteria = _loginSettingsList[index - 1];
                _loginSettingsList[index - 1] = _loginSettingsList[index];
                _loginSettingsList[index] = activeCriteria;

                BindingContext[_loginSettingsList].Refresh();
                LoginSettingsListBox.SelectedIndex = index - 1;
            }
        }

        private void LoginSettingsDownButton_Click(object sender, EventArgs e)
        {
            // Mirror of the up move; the last row and -1 do nothing.
            int index = LoginSettingsListBox.SelectedIndex;

            if (index != -1 && index < LoginSettingsListBox.Items.Count - 1)
            {
                object activeCriteria = _loginSettingsList[index + 1];
                _loginSettingsList[index + 1] = _loginSettingsList[index];
                _loginSettingsList[index] = activeCriteria;
                BindingContext[_loginSettingsList].Refresh();
                LoginSettingsListBox.SelectedIndex = index + 1;
            }
        }

        private void LoginSettingsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // An index outside the list, such as -1 when nothing is selected, only updates the
            // buttons. Otherwise the login is copied into the edit boxes, with
            // NO_USER_INTERNAL_NAME shown as an empty username.
            int selectedIndex = LoginSettingsListBox.SelectedIndex;
            if (selectedIndex < 0 || selectedIndex >= _loginSettingsList.Count)
            {
                UpdateLoginSettingsButtons();
                return;
            }
            var item = (LoginSettings)_loginSettingsList[selectedIndex];
            userTelnetTextBox.Text = item.UserName == NO_USER_INTERNAL_NAME ? "" : item.UserName;
            passwordTelnetTextBox.Text = item.Password;
            enablePassTextBox.Text = item.EnPassword;
            UpdateLoginSettingsButtons();
        }

        private void UpdateLoginSettingsButtons()
        {
            // Example: with three rows and row 2 selected, delete and up are enabled and down is
            // disabled; with no selection, all three are disabled.
            LoginSettingsDeleteButton.Enabled = (LoginSettingsListBox.SelectedIndex >= 0);
            LoginSettingsUpButton.Enabled = (LoginSettingsListBox.SelectedIndex >= 1);
            LoginSettingsDownButton.Enabled = (LoginSettingsListBox.SelectedIndex >= 0
                                        && LoginSettingsListBox.SelectedIndex < LoginSettingsListBox.Items.Count - 1);
        }

        private void preQueriesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Updates the all-IP option on every change; the command list is changed only when
            // TabLoaded is true.
            EnableTelnetAllIpDevices(SettingsDlg.ScanOptionsTabControl.IsUsePing());
            if (TabLoaded)
            {
                UpdateCommandsButton();
                if (preQueriesCheckBox.Checked)
                {
                    // Appends every command that CliXml returns; entries already in CliCommandList
                    // are kept as they are.
                    List<CliCommand> commands = CliXml.ReadAllCommands(false, false, false);
                    if (commands.Count > 0)
                    {
                        foreach (CliCommand command in commands)
                        {
                            CliCommandList.Add(command);
                        }
                    }
                }
                else if (SettingsDlg.CiscoConfigTabControl1.IsCdsConfigured() 
                    || SettingsDlg.CiscoConfigTabControl1.IsTelnetConfigured() 
                    || SettingsDlg.ScanOptionsTabControl.IsAdvancedPortSettingsChecked())
                {
                    // Turning the option off keeps the commands whose feature another setting
                    // still uses: CDS_FEATURE_NAME if CDS is configured, CONFIG_FEATURE_NAME if
                    // Telnet configuration is on, and LinkXpertCli_FEATURE_NAME if advanced port
                    // settings are checked. Every other command is removed. Example: with only CDS
                    // configured, only CDS_FEATURE_NAME commands remain.
                    List<CliCommand> commandsToRemove;
                    if (SettingsDlg.CiscoConfigTabControl1.IsCdsConfigured())
                    {
                        commandsToRemove = CliCommandList.Where(cmd => cmd.Feature.Name != CliXml.CDS_FEATURE_NAME).ToList();
                    }
                    else
                    {
                        commandsToRemove = CliCommandList.ToList();
                    }

                    if (SettingsDlg.CiscoConfigTabControl1.IsTelnetConfigured())
                    {
                        commandsToRemove = commandsToRemove.Where(cmd => cmd.Feature.Name != CliXml.CONFIG_FEATURE_NAME).ToList();
                    }

                    if (SettingsDlg.ScanOptionsTabControl.IsAdvancedPortSettingsChecked())
                    {
                        commandsToRemove = commandsToRemove.Where(cmd => cmd.Feature.Name != CliXml.LinkXpertCli_FEATURE_NAME).ToList();
                    }

                    foreach (CliCommand command in commandsToRemove)
                    {
                        CliCommandList.Remove(command);
                    }
                }
                else
                {
                    // No other setting uses commands, so the list is emptied.
                    CliCommandList.Clear();
                }
                // Set whenever commands were added or removed while TabLoaded is true.
                CliCommandListChanged = true;
            }
        }

        public void UpdateCommandsButton()
        {
            // There are three outcomes. With the option on, the button shows the customize label,
            // is enabled, and _customizeCliCommands is true. With the option off but CDS or Telnet
            // configured on the Cisco configuration tab, it shows the view label, is enabled, and
            // _customizeCliCommands is false. Otherwise it is disabled with the customize label.
            string label = Resources.IDS_BUTTON_CUSTOMIZE_COMMANDS;
            _customizeCliCommands = true;

            if (preQueriesCheckBox.Checked)
            {
                customizeCommands.Enabled = true;
            }
            else if(SettingsDlg.CiscoConfigTabControl1.IsCdsConfigured() || SettingsDlg.CiscoConfigTabControl1.IsTelnetConfigured())
            {
                label = Resources.IDS_BUTTON_VIEW_COMMANDS;
                customizeCommands.Enabled = true;
                _customizeCliCommands = false;
            }
            else
            {
                customizeCommands.Enabled = false;
            }
            customizeCommands.Text = label;
        }

        public void EnableTelnetAllIpDevices(bool enable)
        {
            // The checkbox is enabled only when the caller passes true and the query option is on.
            // Disabling it also clears it, so a later SaveConfiguration stores "0". The designer
            // keeps this checkbox hidden, but its state is still saved.
            enable = enable && preQueriesCheckBox.Checked;
            telnetAllIpDevicesCheckBox.Enabled = enable;
            if (!enable)
            {
                telnetAllIpDevicesCheckBox.Checked = false;
            }
        }

        private void customizeCommands_Click(object sender, EventArgs e)
        {
            // Makes a backup before opening the dialog. Each distinct feature is copied once, and
            // each command is copied together with the copied feature that has the same Name.
            List<CliFeature> distinctFeatures = CliCommandList.Select(cmd => cmd.Feature).Distinct().ToList();
            List<CliFeature> featureClones = new List<CliFeature>();
            foreach (CliFeature feature in distinctFeatures)
            {
                featureClones.Add(new CliFeature(feature));
            }
            BindingList<CliCommand> oldCommandList = new BindingList<CliCommand>();
            foreach (CliCommand cmd in CliCommandList)
            {
                oldCommandList.Add(new CliCommand(cmd, featureClones.Where(f => f.Name == cmd.Feature.Name).First()));
            }
            CustomizeCliCommandsDialog dialog = new CustomizeCliCommandsDialog(CliCommandList, !_customizeCliCommands);

            // On OK, the CDS and Telnet settings of the Cisco configuration tab are switched on or
            // off depending on whether any command of those features is left in CliCommandList. On
            // any other result, the property is replaced by the backup made above.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                bool cdsConfigured = CliCommandList.Any(cmd => cmd.Feature.Name == CliXml.CDS_FEATURE_NAME);
                SettingsDlg.CiscoConfigTabControl1.ConfigureCds(cdsConfigured);
                bool telnetConfigured = CliCommandList.Any(cmd => cmd.Feature.Name == CliXml.CONFIG_FEATURE_NAME);
                SettingsDlg.CiscoConfigTabControl1.ConfigureTelnet(telnetConfigured);
                CliCommandListChanged = true;
            }
            else
            {
                CliCommandList = oldCommandList;
            }
        }
    }
}
