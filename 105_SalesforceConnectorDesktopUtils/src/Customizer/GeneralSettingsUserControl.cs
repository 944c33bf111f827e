/*
 * Runs the first step of the Salesforce connector customizer, where the user picks the
 * environment, landing page, maximum file size, interactive synchronization and the storage
 * repositories to use. Two sorted list boxes and two move buttons shift repository names between
 * "available" and "selected". Selecting an FTP or Amazon S3 entry in the selected list shows that
 * repository's own settings control inside PanelStorage. Changing the environment away from the
 * CRM's current target URL asks for confirmation, backs up the system XML, logs out, renames the
 * login file and runs a new login. If that login fails, the old login file is restored and
 * Validate asks for the login again before checking the landing page and each selected repository.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using SalesforceConnector;
using ZenviNo;
using System.IO;
using RenveRix.common;
using static RenveRix.common.Consts;
using static RenveRix.common.Consts.CustomizerBase;
using QuaraVo.ui.customizer;
using JalreTix;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    public partial class GeneralSettingsUserControl : ScreenBaseUserControl, IUserControl, IStorages
    {
        #region Properties

        /// <summary>
        /// Needs Init to have filled the combo box, because a null SelectedItem throws here. Any
        /// text other than the Sandbox name counts as Production.
        /// </summary>
        public SalesforceConsts.SfEnvironment SalesforceEnvironment
        {
            get
            {
                if (comboBoxSfEnvironment.SelectedItem.ToString() ==
                     SalesforceConsts.SfEnvironment.Sandbox.ToString())
                    return SalesforceConsts.SfEnvironment.Sandbox;

                return SalesforceConsts.SfEnvironment.Production;
            }
            set
            {
                // The tooltip shows the host the chosen environment points at, so it is rebuilt
                // with each assignment.
                comboBoxSfEnvironment.SelectedItem = value.ToString();
                toolTip1 = new System.Windows.Forms.ToolTip();
                if (comboBoxSfEnvironment.SelectedItem == SalesforceConsts.SfEnvironment.Sandbox.ToString())
                    toolTip1.SetToolTip(this.comboBoxSfEnvironment, "test.salesforce.com");
                else
                    toolTip1.SetToolTip(this.comboBoxSfEnvironment, "www.salesforce.com");
            }
        }



        public string LandingPage
        {
            get
            {
                return LandingWebPage.Text;
            }
            set
            {
                LandingWebPage.Text = value;
            }
        }

        /// <summary>
        /// Maps the highlighted row of the selected-repositories list back to a storage constant.
        /// It falls back to Salesforce when nothing is selected or when the row matches no other
        /// case, for example a Chatter row.
        /// </summary>
        public string Storage
        {
            get
            {
                if (ListBoxSelectedStorages.SelectedItem != null)
                {
                    if (ListBoxSelectedStorages.SelectedItem.ToString() ==
                        SalesforceConsts.Storages.AmazonS3.ToString())
                        return SalesforceConsts.Storages.AmazonS3;

                    // The literal "Salesforce" text is accepted here as well as the constant's own
                    // text.
                    if (ListBoxSelectedStorages.SelectedItem.ToString() ==
                        SalesforceConsts.Storages.Salesforce.ToString() ||
                        ListBoxSelectedStorages.SelectedItem.ToString() ==
                        "Salesforce")
                        return SalesforceConsts.Storages.Salesforce;

                    if (ListBoxSelectedStorages.SelectedItem.ToString() ==
                        SalesforceConsts.Storages.FTP.ToString())
                        return SalesforceConsts.Storages.FTP;
                }

                return SalesforceConsts.Storages.Salesforce;
            }
            set
            {
                ListBoxSelectedStorages.SelectedItem = value;
            }
        }

        /// <summary>
        /// Each entry's text is used as both key and value. Dictionary.Add throws if two rows have
        /// the same text.
        /// </summary>
        public Dictionary<string, string> SelectedStorages
        {
            get
            {
                Dictionary<string, string> storages =
                    new Dictionary<string, string>();

                foreach (object obj in ListBoxSelectedStorages.Items)
                {
                    storages.Add(obj.ToString(),
                                               obj.ToString());
                }

                return storages;
            }
        }

        public AmazonS3UserControl AmazonS3Storage
        {
            get
            {
                return _amazonS3;
            }
        }

        public FTPUserControl FTPStorage
        {
            get
            {
                return _ftp;
            }
        }

        /// <summary>
        /// The control allows only whole steps between 1 and 999 (set in the constructor), so the
        /// decimal converts to an int without loss. A setter value outside that range makes
        /// NumericUpDown throw ArgumentOutOfRangeException.
        /// </summary>
        public int MaxFileSize
        {
            get
            {
                return Convert.ToInt32(numericUpDownStorageSize.Value);
            }
            set
            {
                numericUpDownStorageSize.Value = value;
            }
        }

        public bool RefreshOnLoad
        {
            get { return false; }
        }

        public bool ShowRefreshButton
        {
            get { return false; }
        }

        public bool InteractiveSynchronization
        {
            get
            {
                return checkBoxInteractiveSynchronization.Checked;
            }
            set
            {
                checkBoxInteractiveSynchronization.Checked = value;
            }
        }

        #endregion

        #region private fileds

        private bool _showCommonUsed = true;

        /// <summary>
        /// Maps a storage name to its settings control in PanelStorage. The show and hide handlers
        /// look up entries here by the storage constant's text.
        /// </summary>
        private Dictionary<string, System.Windows.Forms.UserControl> _storages =
            new Dictionary<string, UserControl>();
        
        private FTPUserControl _ftp;

        private AmazonS3UserControl _amazonS3;

        private string _currentObject = "";

        /// <summary>
        /// Set to false when the login after an environment change fails or is cancelled, so that
        /// Validate runs the login dialog again before the step can be left.
        /// </summary>
        private bool _loginAfterEnvChanged = true;

        /// <summary>
        /// Cached in the constructor and passed to the storage controls and to each
        /// FormCustomizer.GetCustomizer lookup, so the context must already hold the path at
        /// construction time.
        /// </summary>
        private string _sysXmlPath = "";
        #endregion

        public GeneralSettingsUserControl()
        {
            
            InitializeComponent();

            // Sets the title and the step caption shown by the base control.
            base.Initialize("General Settings", "(Step 1 of 5)");
            
            // The range is set here rather than in the designer, so the designer's default bounds
            // do not apply at run time.
            numericUpDownStorageSize.Increment = 1;
            numericUpDownStorageSize.Minimum = 1;
            numericUpDownStorageSize.Maximum = 999;


            _sysXmlPath = FormCustomizerBase.Context.SystemXmlPath;
        }

        /// <summary>
        /// The order matters: the FTP and Amazon S3 controls must exist before InitStorages,
        /// because InitStoragePanel adds them to PanelStorage and to _storages, and a null control
        /// would throw in AddStorageUC.
        /// </summary>
        public void Init()
        {

            InitSfEnvironment();

            _ftp = new FTPUserControl(_sysXmlPath);
            _amazonS3 = new AmazonS3UserControl(_sysXmlPath);
            InitStorages();
        }

        private void InitSfEnvironment()
        {
            comboBoxSfEnvironment.Items.Add(SalesforceConsts.SfEnvironment.Production.ToString());
            comboBoxSfEnvironment.Items.Add(SalesforceConsts.SfEnvironment.Sandbox.ToString());

            // The combo box is sorted, so index 0 is the name that sorts first, which is
            // Production before Sandbox. Setting it raises SelectedIndexChanged.
            comboBoxSfEnvironment.SelectedIndex = 0;
        }

        private void InitStorages()
        {
            ListBoxAvailableStorages.Items.Add(SalesforceConsts.Storages.Salesforce);
            ListBoxAvailableStorages.Items.Add(SalesforceConsts.Storages.AmazonS3);
            ListBoxAvailableStorages.Items.Add(SalesforceConsts.Storages.FTP);
            // Every repository starts in the available list. Moving the mandatory Salesforce entry
            // across is left to the user or to the caller.
            ListBoxAvailableStorages.Items.Add(SalesforceConsts.Storages.Chatter);

            InitStoragePanel();
        }

        private void InitStoragePanel()
        {
            // Only FTP and Amazon S3 have settings controls. Salesforce and Chatter rows show no
            // panel.
            AddStorageUC(_ftp, SalesforceConsts.Storages.FTP);
            AddStorageUC(_amazonS3, SalesforceConsts.Storages.AmazonS3);
        }

        private void AddStorageUC(UserControl storageUC, string name)
        {
            // Each panel starts hidden and disabled. The selection handlers reveal at most one of
            // them at a time.
            storageUC.Enabled = storageUC.Visible = false;

            // Dictionary.Add throws if the same storage name is registered twice.
            _storages.Add(name.ToString(), storageUC);
            PanelStorage.Controls.Add(storageUC);
        }

        private void checkBoxShowCommonUsedOnly_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Hides every storage panel, then reveals the one whose name matches the sender combo
        /// box's selection. The sender must be a ComboBox with an item selected.
        /// </summary>
        private void comboBoxAvialStorages_SelectedIndexChanged(object sender, EventArgs e)
        {
            foreach (UserControl uc in _storages.Values)
            {
                uc.Enabled = uc.Visible = false;
            }

            if ((sender as ComboBox).SelectedItem.ToString() ==
                SalesforceConsts.Storages.AmazonS3.ToString())
            {
                _storages[SalesforceConsts.Storages.AmazonS3.ToString()].Visible =
                 _storages[SalesforceConsts.Storages.AmazonS3.ToString()].Enabled = true;
            }
            else if ((sender as ComboBox).SelectedItem.ToString() ==
                SalesforceConsts.Storages.FTP.ToString())
            {
                _storages[SalesforceConsts.Storages.FTP.ToString()].Visible =
                _storages[SalesforceConsts.Storages.FTP.ToString()].Enabled = true;
            }
        }

        private void comboBoxSfEnvironment_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Changes made while InitCustomizer() is on the call stack are loading existing
                // settings, not user choices, so no prompt or login happens then.
                if (Environment.StackTrace.Contains("InitCustomizer()"))
                {
                    return;
                }

                string _targetPath = FormCustomizerBase.Context.BinPath+"\\" + "Salesforce.comLogin.xml";
                bool sethandleenvchanged = false;
                SalesforceConsts.SfEnvironment sfEnv;
                // The chosen environment is compared with the CRM's current target URL. A change
                // needs handling only when they disagree, for example Sandbox chosen while the URL
                // does not contain the sandbox host.
                if ((sender as ComboBox).SelectedItem == SalesforceConsts.SfEnvironment.Sandbox.ToString())
                {
                    sfEnv = SalesforceConsts.SfEnvironment.Sandbox;
                    if ((FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).TargetUrl.ToLower().IndexOf("test.salesforce.com") < 0)
                        sethandleenvchanged = true;

                }
                else
                {
                    sfEnv = SalesforceConsts.SfEnvironment.Production;
                    if ((FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).TargetUrl.ToLower().IndexOf("test.salesforce.com") >= 0)
                        sethandleenvchanged = true;

                }

                if (sethandleenvchanged)
                {
                    string msg = Helper.Instance.GetResourceKey("CUSTOMIZER_ENVIRONMENT_CHANGE_ALERT");

                    if (MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), msg, "Change Environment Alert",
                     MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Declining restores the other item. That re-raises this handler, but the
                        // selection now agrees with the target URL, so no second prompt appears.
                        if (sfEnv == SalesforceConsts.SfEnvironment.Sandbox)
                            comboBoxSfEnvironment.SelectedItem = SalesforceConsts.SfEnvironment.Production.ToString();
                        else
                            comboBoxSfEnvironment.SelectedItem = SalesforceConsts.SfEnvironment.Sandbox.ToString();
                    }
                    else
                    {

                        try
                        {

                            DateTime dt = DateTime.Now;
                            // Backs up the system XML before anything changes. The suffix joins
                            // date and time fields without zero padding, so hour 9, minute 5 and
                            // second 7 give "957".
                            File.Copy(_sysXmlPath, _sysXmlPath + "_" + dt.Month.ToString() + dt.Day.ToString() + dt.Year.ToString() + "_" + dt.Hour.ToString() + dt.Minute.ToString() + dt.Second.ToString());
                            toolTip1 = new System.Windows.Forms.ToolTip();
                            Cursor.Current = Cursors.WaitCursor;

                            (FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).Logout();

                            if (sfEnv == SalesforceConsts.SfEnvironment.Sandbox)
                            {
                                toolTip1.SetToolTip(this.comboBoxSfEnvironment, "http://test.salesforce.com");
                                if (File.Exists(_targetPath + ".Production"))
                                    File.Delete(_targetPath + ".Production");
                                // The login file of the environment being left is renamed with
                                // that environment's suffix, and any older copy is deleted first
                                // because File.Move fails if the target exists.
                                File.Move(_targetPath, _targetPath + ".Production");
                            }
                            else
                            {
                                toolTip1.SetToolTip(this.comboBoxSfEnvironment, "http://www.salesforce.com");
                                if (File.Exists(_targetPath + ".Sandbox"))
                                    File.Delete(_targetPath + ".Sandbox");
                                File.Move(_targetPath, _targetPath + ".Sandbox");
                            }

                            // If the login fails or is cancelled, the newly written login file is
                            // deleted and the renamed one is moved back. The flag makes Validate
                            // retry the login.
                            if (!LoginAfterEnvChanged())
                            {
                                _loginAfterEnvChanged = false;
                                File.Delete(_targetPath);
                                if (sfEnv == SalesforceConsts.SfEnvironment.Sandbox)
                                {
                                    File.Move(_targetPath + ".Production", _targetPath);
                                }
                                else
                                {
                                    File.Move(_targetPath + ".Sandbox", _targetPath);
                                }
                            }
                            else
                            {
                                _loginAfterEnvChanged = true;

                                FormCustomizer.GetCustomizer(_sysXmlPath).HandleEnvironmentChanged();
                            }
                            // Runs after both the success branch and the rollback branch.
                            Helper.Instance.UpdateProtectedContent(_sysXmlPath);
                        }
                        finally
                        {
                            Cursor.Current = Cursors.Default;
                        }

                    }
                }
            }
            catch (Exception ex)
            {

                // Any failure is logged, turned into a readable message by the Salesforce core's
                // error handler (falling back to the exception text), shown to the user, and the
                // customizer window is then closed.
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);

                string msg = "";
                ReturnCode returnCode = ReturnCode.ErrorUnknown;
                (FormCustomizer.CRM.CRMUnderlineObject as SalesforceCore).HandleSalesforceError(ex, ref msg, ref returnCode, "");

                if (string.IsNullOrEmpty(msg))
                    msg = ex.Message;

                MessageBox.Show(Helper.Instance.ForgroundWindow, msg,
                    "Solbetia adapter for salesforce.com"
                    , MessageBoxButtons.OK,
                MessageBoxIcon.Error);

                FormCustomizer.GetCustomizer(_sysXmlPath).Close();
            }
        }

        /// <summary>
        /// Opens the login dialog for the URL of the currently selected environment. It returns
        /// true only when the dialog was not cancelled and the login succeeded.
        /// </summary>
        public bool LoginAfterEnvChanged()
        {
            string url = "";

            if (comboBoxSfEnvironment.SelectedItem.ToString() == SalesforceConsts.SfEnvironment.Production.ToString())
                url = SalesforceConsts.SfEnvironmentUrl.Production;
            else
                url = SalesforceConsts.SfEnvironmentUrl.Sandbox;

            SalesforceConnectorDesktopUtils.Login.LoginActivator la =
                        new SalesforceConnectorDesktopUtils.Login.LoginActivator(
                            new Login.FormLogin(),
                            FormCustomizerBase.Context,
                            FormCustomizer.CRM,
                            SalesforceCRMImpl.GetSFLoginXmlPath(FormCustomizerBase.Context.BinPath),
                            url,
                            FormCustomizerBase.Context.SystemXmlPath,
                             Login.LoginModel.LoginDialogMode.PerformLogin);
            if (la.ShowLoginDialog() != DialogResult.Cancel)
            {
                if (la.LoginSuccess)
                {

                    // On success, the TargetURL node of the system XML is rewritten to match the
                    // environment chosen in the dialog, which can differ from the combo box. The
                    // new credentials are also stored in the shared context.
                    XmlDocument doc = new XmlDocument();
                    doc.Load(FormCustomizerBase.Context.SystemXmlPath);
                    XmlNode node = doc.DocumentElement.SelectSingleNode("//TargetURL");
                    if (la.SelectedEnvironment.ToString() == SalesforceConsts.SfEnvironment.Production.ToString())
                        node.InnerText = SalesforceConsts.SfEnvironmentUrl.Production;
                    else
                        node.InnerText = SalesforceConsts.SfEnvironmentUrl.Sandbox;
                    doc.Save(FormCustomizerBase.Context.SystemXmlPath);

                    FormCustomizerBase.Context.Credentials.Username = la.UsernameTextbox;
                    FormCustomizerBase.Context.Credentials.Password = la.PasswordTextbox;
                    FormCustomizerBase.Context.Credentials.Token = la.TokenTextbox;
                    // This can raise the combo box's SelectedIndexChanged again. That handler
                    // prompts only if the selection disagrees with the CRM target URL.
                    comboBoxSfEnvironment.SelectedItem = la.SelectedEnvironment;

                    return true;
                }
                else
                {
                    return false;
                }
            }

            return false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Draws the separator line beside the Repositories caption on every paint.
            FormCustomizer.GetCustomizer(_sysXmlPath).DrawLabelLine(e.Graphics,
                labelStorage);
        }

        #region IUserControl Members


        public bool Show()
        {
            return true;
        }

        private bool ValidateLandingPage()
        {
            bool ret = true;

            if (string.IsNullOrEmpty(LandingWebPage.Text))
                return true;

            string url = LandingWebPage.Text;

            if ((url.ToLower().IndexOf("salesforce.com") < 0) && (url.ToLower().IndexOf("visual.force.com") < 0))
                return false;

            try
            {

                // The whole response body is read and discarded, so any network, HTTP or
                // URL-format exception is what makes the page invalid.
                HttpWebRequest http = (HttpWebRequest)WebRequest.Create(url);
                http.Method = "GET";
                WebResponse webResponse = http.GetResponse();


                StreamReader sr = new StreamReader(webResponse.GetResponseStream(), System.Text.Encoding.UTF8);
                String str = sr.ReadToEnd();
                sr.Close();

                webResponse.Close();

            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Found that Landing page is invalid. Error:" + ex.Message);

                ret = false;
            }

            return ret;

        }

        /// <summary>
        /// Nothing is written here. The settings stay in the controls and are read through the
        /// properties above.
        /// </summary>
        public bool Save()
        {
            return true;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: the pending re-login, then
        /// the landing page, then each selected FTP or Amazon S3 control, then that at least one
        /// repository is selected.
        /// </summary>
        public bool Validate()
        {
            if (!_loginAfterEnvChanged)
            {
                _loginAfterEnvChanged = LoginAfterEnvChanged();

                if (!_loginAfterEnvChanged)
                    return false;
            }

            if (!ValidateLandingPage())
            {
                string msg = "Please enter a valid URL.\nFor example \"https://na7.salesforce.com/006/o\".";

                MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), msg, "Landing Page Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The red background stays until LandingWebPage_TextChanged resets it on the next
                // edit.
                LandingWebPage.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;

                
                return false;
            }

            foreach (object obj in ListBoxSelectedStorages.Items)
            {
                if (obj.ToString() ==
                    SalesforceConsts.Storages.AmazonS3.ToString())
                {
                    if (!((IUserControl)_amazonS3).Validate())
                    {
                        int index = Helper.Instance.GetItemIndex(ListBoxSelectedStorages, SalesforceConsts.Storages.AmazonS3.ToString());

                        // Selecting the failing row raises SelectedIndexChanged, which shows that
                        // repository's panel so the user sees the invalid fields.
                        ListBoxSelectedStorages.SelectedIndex = index;                        

                        return false;
                    }
                }
                else if (obj.ToString() ==
                 SalesforceConsts.Storages.FTP.ToString())
                {
                    if (!((IUserControl)_ftp).Validate())
                    {
                        int index = Helper.Instance.GetItemIndex(ListBoxSelectedStorages, SalesforceConsts.Storages.FTP.ToString());

                        ListBoxSelectedStorages.SelectedIndex = index;


                        return false;
                    }
                }
            }

            // Checked after the loop, so an empty list skips the per-repository checks and fails
            // only here.
            if (ListBoxSelectedStorages.Items.Count==0)
            {
                string msg = "A repository must be selected.\nPlease add at least one repository to the Selected Repositories list.";

                MessageBox.Show(FormCustomizer.GetCustomizer(_sysXmlPath), msg, "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // moveButtonAdd_Click clears this highlight when an item is added.
                ListBoxSelectedStorages.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;


                return false;
            }

            return true;
        }

        /// <summary>
        /// Asks only the settings controls of repositories in the selected list to refresh. It
        /// always reports success.
        /// </summary>
        public bool Refresh()
        {
            foreach (object obj in ListBoxSelectedStorages.Items)
            {
                if (obj.ToString() ==
                    SalesforceConsts.Storages.AmazonS3.ToString())
                {
                    _amazonS3.Refresh();
                }
                else if (obj.ToString() ==
                 SalesforceConsts.Storages.FTP.ToString())
                {
                    _ftp.Refresh();
                }
            }

            return true;

        }

        #endregion

        /// <summary>
        /// Keeps only one list with a selection at a time. Clearing the other list raises its
        /// handler, which returns at once because its index is -1.
        /// </summary>
        private void listBoxAvailableStorages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ListBoxAvailableStorages.SelectedIndex < 0)
            {
                return;
            }

            foreach (UserControl uc in _storages.Values)
            {
                uc.Enabled = uc.Visible = false;

            }

            // Without this, the selected list would keep a highlighted row while its panel is
            // hidden.
            ListBoxSelectedStorages.SelectedIndex = -1;
        }

        /// <summary>
        /// Shows the settings panel for the highlighted repository and clears the available list's
        /// selection. That clearing raises the other handler, which hides all panels again only
        /// when the available list still has a selection.
        /// </summary>
        private void listBoxSelectedStorages_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ListBoxSelectedStorages.SelectedIndex < 0)
            {
                return;
            }

            ShowSelectedSorage(sender as ListBox);

            ListBoxAvailableStorages.SelectedIndex = -1;
        }

        /// <summary>
        /// Hides every panel and then shows at most one. The list must have a selected item, which
        /// the caller's index check ensures.
        /// </summary>
        private void ShowSelectedSorage(ListBox listBox)
        {
            foreach (UserControl uc in _storages.Values)
            {
                uc.Enabled = uc.Visible = false;

            }

            if (listBox.SelectedItem.ToString() ==
                SalesforceConsts.Storages.AmazonS3.ToString())
            {
                _storages[SalesforceConsts.Storages.AmazonS3.ToString()].Visible =
                 _storages[SalesforceConsts.Storages.AmazonS3.ToString()].Enabled = true;
            }
            else if (listBox.SelectedItem.ToString() ==
                SalesforceConsts.Storages.FTP.ToString())
            {
                _storages[SalesforceConsts.Storages.FTP.ToString()].Visible =
                _storages[SalesforceConsts.Storages.FTP.ToString()].Enabled = true;
            }
        }

        /// <summary>
        /// Moves the highlighted available entry to the selected list. Both lists are sorted, so
        /// the item is placed alphabetically.
        /// </summary>
        private void moveButtonAdd_Click(object sender, EventArgs e)
        {
            if (ListBoxAvailableStorages.SelectedIndex < 0)
            {
                return;
            }

            object item = ListBoxAvailableStorages.SelectedItem;

            ListBoxAvailableStorages.Items.Remove(item);
            ListBoxSelectedStorages.Items.Add(item);

            // Removes the highlight that Validate sets when no repository was selected.
            ListBoxSelectedStorages.BackColor = Color.White;

        }

        private void moveButtonRemove_Click(object sender, EventArgs e)
        {
            if (ListBoxSelectedStorages.SelectedIndex < 0)
            {
                return;
            }

            object selItem = ListBoxSelectedStorages.SelectedItem;

            // The Salesforce entry cannot be moved back, so the selected list keeps it once it has
            // been added.
            if (selItem != null && selItem.ToString() == SalesforceConsts.Storages.Salesforce.ToString())
            {
                string msg = "Salesforce.com is a mandatory repository and may not be removed.";

                MessageBox.Show(this, msg, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            ListBoxSelectedStorages.Items.Remove(selItem);
            ListBoxAvailableStorages.Items.Add(selItem);

            // The removed repository's panel may be showing, so all panels are hidden before the
            // selection moves.
            foreach (UserControl uc in _storages.Values)
            {
                uc.Enabled = uc.Visible = false;

            }



            // Selecting the first remaining row raises SelectedIndexChanged, which shows that
            // row's panel if it has one.
            if (ListBoxSelectedStorages.Items.Count > 0)
            {
                ListBoxSelectedStorages.SelectedIndex = 0;
            }
            else
            {
                ListBoxSelectedStorages.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Clears the red background that Validate sets on an invalid landing page.
        /// </summary>
        private void LandingWebPage_TextChanged(object sender, EventArgs e)
        {
            (sender as TextBox).BackColor = Color.White;

        }

    }




}
