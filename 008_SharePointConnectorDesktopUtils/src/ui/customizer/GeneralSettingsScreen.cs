/*
 * Provides step 1 of 4 of the customizer wizard, where the user edits the SharePoint site URL, the
 * interactive check-in flag, a whole-number maximum file size from 1 to 100 and the publish
 * location mode. ExchangeData moves settings in either direction, through UpdateScreen into the
 * controls or GetDataFromScreen back out. The active publish-location sub-form is the single child
 * of panelPublishUserControl, and IsAutomaticMode reads the mode from that child rather than from
 * the combo box. The Login button verifies the typed URL through _manager and keeps the result in
 * _loginResult, which GetDataFromScreen prefers over the system XML's target URL.
 */
using QuaraVo.ui.customizer;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.xml;
using SharePointConnector;
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.XPath;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
    public class GeneralSettingsScreen : ScreenBaseUserControl, CustomizerBase.IUserControl
    {
        Button buttonGoSharePointURL;

        TextBox textBoxSharePointSiteURL;
        Label label1;
        Label labelSharePointSite;
        Label labelDefaultDocumentLibrary;
        Label label7;
        public NumericUpDown NumericUpDownStorageSize;
        Label label6;
        /// <summary>
        /// Set by the Login handler and cleared to null after a failed login; when it holds a site,
        /// GetDataFromScreen uses that site instead of the XML target URL.
        /// </summary>
        private LoginResult _loginResult;
        /// <summary>
        /// Stays empty when the parameterless constructor is used, yet it is still passed to
        /// FormCustomizer.GetInstance and to the sub-forms.
        /// </summary>
        private string _sysXmlPath = "";
        private CheckBox checkBoxInteractiveCheckIn;
        private Label label2;
        private ComboBox comboBoxPathCreationMode;
        Panel panelPublishUserControl;
        /// <summary>
        /// Stays null with the parameterless constructor; the Login handler and the switch to
        /// Automatic both dereference it.
        /// </summary>
        private SharePointECMImpl _manager = null;
        /// <summary>
        /// UpdateScreen and the mode handler set one of these two fields and null the other,
        /// matching the panel's child.
        /// </summary>
        public AutomaticPublishLocationUserControl AutomaticPublishLocationUserControl;
        public ManualPublishLocationUserControl ManualPublishLocationUserControl;
        

        public GeneralSettingsScreen()
        {
            Init();
        }

        public GeneralSettingsScreen(string sysXmlPath, SharePointECMImpl manager)
        {
            _sysXmlPath = sysXmlPath;
            _manager = manager;
            Init();
        }

        private void Init()
        {
            Initialize("General Settings", "(Step 1 of 4)");
            InitializeComponent();
            // Any later Value outside 1..100, such as the MaxFileSize assigned in UpdateScreen,
            // makes the NumericUpDown throw ArgumentOutOfRangeException.
            NumericUpDownStorageSize.Maximum = 100;
            NumericUpDownStorageSize.Minimum = 1;
            NumericUpDownStorageSize.DecimalPlaces = 0;
            NumericUpDownStorageSize.Increment = 1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Runs after the base painting so the lines drawn beside the two section headers sit
            // on top of it.
            FormCustomizer.GetInstance(_sysXmlPath)
                .DrawLabelLine(e.Graphics, labelSharePointSite);
            FormCustomizer.GetInstance(_sysXmlPath)
                .DrawLabelLine(e.Graphics, labelDefaultDocumentLibrary);
        }

        public void ExchangeData(ref GeneralSettingsData data, bool direction)
        {

            // true copies data into the controls; false reads the controls into data.
            if (direction)
            {
                UpdateScreen(ref data);
            }
            else
            {
                GetDataFromScreen(ref data);
            }
        }

        public void GetDataFromScreen(ref GeneralSettingsData data)
        {
            // Creating the object here hands a new instance back to the caller through the ref
            // parameter.
            if (data == null) { data = new GeneralSettingsData(); }

            data.InteractiveCheckIn = checkBoxInteractiveCheckIn.Checked;
            // A login made on this screen wins; otherwise the URL comes from the system XML at
            // _sysXmlPath, not from the text box.
            if ((_loginResult != null) && (!string.IsNullOrEmpty(_loginResult.SharePointSite)))
            {
                data.SharePointSiteUrl = _loginResult.SharePointSite;
            }
            else
            {
                ECMXml xml = new ECMXml(_sysXmlPath);
                data.SharePointSiteUrl = xml.TargetUrl;
            }
            // Converts the decimal Value through its text, for example 25 becomes "25" and then
            // 25.
            data.MaxFileSize = int.Parse(NumericUpDownStorageSize.Value.ToString());

            if (IsAutomaticMode())
            {
                AutomaticPublishLocationUserControl.GetDataFromScreen(ref data);
            }
            else
            {
                ManualPublishLocationUserControl.GetDataFromScreen(ref data);
            }

        }

        private void UpdateScreen(ref GeneralSettingsData data)
        {
            textBoxSharePointSiteURL.Text = data.SharePointSiteUrl;
            checkBoxInteractiveCheckIn.Checked = data.InteractiveCheckIn;
            // Emptying the panel first leaves the new sub-form as Controls[0], which is the child
            // IsAutomaticMode inspects.
            var controlCollection = panelPublishUserControl.Controls;
            foreach (Control panel in controlCollection)
            {
                controlCollection.Remove(panel);
            }
            // A null ManualPathCreationData selects Automatic mode. Setting the combo Text
            // afterwards selects the item and raises SelectedValueChanged, and the handler returns
            // early because the panel already matches.
            if(data.ManualPathCreationData == null)
            {
                ManualPublishLocationUserControl = null;
                AutomaticPublishLocationUserControl = new AutomaticPublishLocationUserControl(_sysXmlPath, this, _manager);
                AutomaticPublishLocationUserControl.UpdateControl(ref data);
                panelPublishUserControl.Controls.Add(AutomaticPublishLocationUserControl);
                comboBoxPathCreationMode.Text = "Automatic";
            }
            else
            {
                AutomaticPublishLocationUserControl = null;
                ManualPublishLocationUserControl = new ManualPublishLocationUserControl();
                ManualPublishLocationUserControl.UpdateControl(ref data);
                panelPublishUserControl.Controls.Add(ManualPublishLocationUserControl);
                comboBoxPathCreationMode.Text = "Manual";
            }
            NumericUpDownStorageSize.Value = data.MaxFileSize;

            
        }

        void InitializeComponent()
        {
            this.buttonGoSharePointURL = new System.Windows.Forms.Button();
            this.textBoxSharePointSiteURL = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSharePointSite = new System.Windows.Forms.Label();
            this.labelDefaultDocumentLibrary = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.NumericUpDownStorageSize = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.checkBoxInteractiveCheckIn = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.comboBoxPathCreationMode = new System.Windows.Forms.ComboBox();
            this.panelPublishUserControl = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownStorageSize)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonGoSharePointURL
            // 
            this.buttonGoSharePointURL.Location = new System.Drawing.Point(339, 42);
            this.buttonGoSharePointURL.Name = "buttonGoSharePointURL";
            this.buttonGoSharePointURL.Size = new System.Drawing.Size(50, 23);
            this.buttonGoSharePointURL.TabIndex = 2;
            this.buttonGoSharePointURL.Text = "Login";
            this.buttonGoSharePointURL.UseVisualStyleBackColor = true;
            this.buttonGoSharePointURL.Click += new System.EventHandler(this.buttonGoSharePointURL_Click);
            // 
            // textBoxSharePointSiteURL
            // 
            this.textBoxSharePointSiteURL.ForeColor = System.Drawing.Color.Navy;
            this.textBoxSharePointSiteURL.Location = new System.Drawing.Point(45, 44);
            this.textBoxSharePointSiteURL.Name = "textBoxSharePointSiteURL";
            this.textBoxSharePointSiteURL.Size = new System.Drawing.Size(288, 20);
            this.textBoxSharePointSiteURL.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 47);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "URL:";
            // 
            // labelSharePointSite
            // 
            this.labelSharePointSite.AutoSize = true;
            this.labelSharePointSite.ForeColor = System.Drawing.Color.Navy;
            this.labelSharePointSite.Location = new System.Drawing.Point(7, 24);
            this.labelSharePointSite.Name = "labelSharePointSite";
            this.labelSharePointSite.Size = new System.Drawing.Size(80, 13);
            this.labelSharePointSite.TabIndex = 26;
            this.labelSharePointSite.Text = "SharePoint Site";
            // 
            // labelDefaultDocumentLibrary
            // 
            this.labelDefaultDocumentLibrary.AutoSize = true;
            this.labelDefaultDocumentLibrary.ForeColor = System.Drawing.Color.Navy;
            this.labelDefaultDocumentLibrary.Location = new System.Drawing.Point(7, 115);
            this.labelDefaultDocumentLibrary.Name = "labelDefaultDocumentLibrary";
            this.labelDefaultDocumentLibrary.Size = new System.Drawing.Size(85, 13);
            this.labelDefaultDocumentLibrary.TabIndex = 27;
            this.labelDefaultDocumentLibrary.Text = "Publish Location";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(180, 88);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(26, 13);
            this.label7.TabIndex = 32;
            this.label7.Text = "MB.";
            // 
            // NumericUpDownStorageSize
            // 
            this.NumericUpDownStorageSize.Location = new System.Drawing.Point(116, 86);
            this.NumericUpDownStorageSize.Name = "NumericUpDownStorageSize";
            this.NumericUpDownStorageSize.Size = new System.Drawing.Size(60, 20);
            this.NumericUpDownStorageSize.TabIndex = 30;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(7, 88);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(67, 13);
            this.label6.TabIndex = 31;
            this.label6.Text = "Max file size:";
            // 
            // checkBoxInteractiveCheckIn
            // 
            this.checkBoxInteractiveCheckIn.AutoSize = true;
            this.checkBoxInteractiveCheckIn.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.checkBoxInteractiveCheckIn.Location = new System.Drawing.Point(7, 68);
            this.checkBoxInteractiveCheckIn.Name = "checkBoxInteractiveCheckIn";
            this.checkBoxInteractiveCheckIn.Size = new System.Drawing.Size(122, 17);
            this.checkBoxInteractiveCheckIn.TabIndex = 34;
            this.checkBoxInteractiveCheckIn.Text = "Interactive Check-In";
            this.checkBoxInteractiveCheckIn.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(7, 132);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 13);
            this.label2.TabIndex = 35;
            this.label2.Text = "Location mode";
            // 
            // comboBoxPathCreationMode
            // 
            this.comboBoxPathCreationMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPathCreationMode.FormattingEnabled = true;
            this.comboBoxPathCreationMode.Items.AddRange(new object[] {
            "Manual",
            "Automatic"});
            this.comboBoxPathCreationMode.Location = new System.Drawing.Point(114, 129);
            this.comboBoxPathCreationMode.Name = "comboBoxPathCreationMode";
            this.comboBoxPathCreationMode.Size = new System.Drawing.Size(168, 21);
            this.comboBoxPathCreationMode.TabIndex = 36;
            this.comboBoxPathCreationMode.SelectedValueChanged += new System.EventHandler(this.comboBoxPathCreationMode_SelectedValueChanged);
            // 
            // panelPublishUserControl
            // 
            this.panelPublishUserControl.Location = new System.Drawing.Point(5, 153);
            this.panelPublishUserControl.Name = "panelPublishUserControl";
            this.panelPublishUserControl.Size = new System.Drawing.Size(643, 293);
            this.panelPublishUserControl.TabIndex = 37;
            // 
            // GeneralSettingsScreen
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Controls.Add(this.panelPublishUserControl);
            this.Controls.Add(this.comboBoxPathCreationMode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBoxInteractiveCheckIn);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.NumericUpDownStorageSize);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.labelDefaultDocumentLibrary);
            this.Controls.Add(this.labelSharePointSite);
            this.Controls.Add(this.buttonGoSharePointURL);
            this.Controls.Add(this.textBoxSharePointSiteURL);
            this.Controls.Add(this.label1);
            this.Name = "GeneralSettingsScreen";
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.textBoxSharePointSiteURL, 0);
            this.Controls.SetChildIndex(this.buttonGoSharePointURL, 0);
            this.Controls.SetChildIndex(this.labelSharePointSite, 0);
            this.Controls.SetChildIndex(this.labelDefaultDocumentLibrary, 0);
            this.Controls.SetChildIndex(this.label6, 0);
            this.Controls.SetChildIndex(this.NumericUpDownStorageSize, 0);
            this.Controls.SetChildIndex(this.label7, 0);
            this.Controls.SetChildIndex(this.checkBoxInteractiveCheckIn, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.comboBoxPathCreationMode, 0);
            this.Controls.SetChildIndex(this.panelPublishUserControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.NumericUpDownStorageSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Swaps the sub-form when the user picks another mode. The early returns skip the work
        /// when the pick matches the current child, including the selection made by UpdateScreen.
        /// </summary>
        private void comboBoxPathCreationMode_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBox comboBox = (ComboBox)sender;
            if (comboBox.SelectedItem == null) { return; }
            if ((comboBox.SelectedItem.ToString() == "Automatic") && (IsAutomaticMode() == true)) { return; }
            if ((comboBox.SelectedItem.ToString() == "Manual") && (IsAutomaticMode() == false)) { return; }
            if (comboBox.SelectedItem.ToString() == "Automatic")
            {
                panelPublishUserControl.Controls.RemoveAt(0);
                AutomaticPublishLocationUserControl = new AutomaticPublishLocationUserControl(_sysXmlPath, this, _manager);
                // The new automatic sub-form is seeded from fresh data built from the manager's
                // credentials and the URL now in the text box, not from any previously loaded
                // settings.
                GeneralSettingsData data = new GeneralSettingsData();
                data.InitAutomaticPublishLocation(_manager._userCredentials, textBoxSharePointSiteURL.Text);
                AutomaticPublishLocationUserControl.UpdateControl(ref data);
               
                panelPublishUserControl.Controls.Add(AutomaticPublishLocationUserControl);
                ManualPublishLocationUserControl = null;
            }
            else
            {
                panelPublishUserControl.Controls.RemoveAt(0);
                AutomaticPublishLocationUserControl = null;
                // The manual sub-form starts with an empty landing page, which Validate then
                // rejects until one is entered.
                ManualPublishLocationUserControl = new ManualPublishLocationUserControl();
                panelPublishUserControl.Controls.Add(ManualPublishLocationUserControl);
            }
        }

        


        /// <summary>
        /// Automatic mode leaves the checks and their messages to its sub-form. Manual mode checks
        /// the landing page against the text box URL and shows the error here.
        /// </summary>
        public bool Validate()
        {
            if (IsAutomaticMode())
            {
                return AutomaticPublishLocationUserControl.Validate();
            }
            else
            {
                string errMsg = "";
                var isValid = ManualPublishLocationUserControl.Validate(textBoxSharePointSiteURL.Text, ref errMsg);
                if (!isValid)
                {
                    MessageBox.Show(this, errMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public bool Refresh()
        {
            // With no sub-form yet there is nothing to reload, so the call reports success.
            if (panelPublishUserControl.Controls.Count == 0)
            {
                return true;
            }
            if (IsAutomaticMode())
            {
                return AutomaticPublishLocationUserControl.Refresh();
            }
            else
            {
                return ManualPublishLocationUserControl.Refresh();
            }
        }

        /// <summary>
        /// Show and Save need no work on this screen and always report success.
        /// </summary>
        public bool Show()
        {
            return true;
        }

        public bool Save()
        {
            return true;
        }

        public bool ShowRefreshButton
        {
            get { return true; }
        }

        public bool RefreshOnLoad
        {
            get { return true; }
        }

        /// <summary>
        /// Login flow: normalise the URL, skip it if it is already the current site, ask for
        /// confirmation, verify, then update the shared current URL or restore the XML URL.
        /// </summary>
        private void buttonGoSharePointURL_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string errMsg = "";
                ReturnCode status = ReturnCode.Success;

                if (string.IsNullOrEmpty(textBoxSharePointSiteURL.Text))
                {
                    return;
                }

                // A case-insensitive match removes the personal-site page path, so a URL ending in
                // /_layouts/MySite.aspx is reduced to its site part.
                textBoxSharePointSiteURL.Text = Regex.Replace(textBoxSharePointSiteURL.Text,
                                                              "/_layouts/mysite.aspx",
                                                              string.Empty,
                                                              RegexOptions.IgnoreCase);

                // Compares without regard to case, so the same site typed in different case counts
                // as already logged in and no new login is tried.
                if (CustomizerDataManager.CurrentSharePointURL.ToLower()
                    == textBoxSharePointSiteURL.Text.ToLower())
                {
                    MessageBox.Show(this, "You are already logged in to " + CustomizerDataManager.CurrentSharePointURL,
                        "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    var message = Helper.Instance.GetResourceKey("SHAREPOINT_CHANGE_SITE_WARNING");
                    // Answering No keeps the current site; the finally block still restores the
                    // cursor.
                    if (MessageBox.Show(this,
                            message,
                            "Warning", 
                            MessageBoxButtons.YesNo, 
                            MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }

                // Fills _loginResult, errMsg and status through ref.
                var logged = _manager.VerifyLogin(FormCustomizerBase.Context
                                                , textBoxSharePointSiteURL.Text
                                                , ref _loginResult
                                                , ref errMsg
                                                , ref status, false, false);

                // NewSystemURL has just been set from the box, so below, its first branch applies
                // whenever that text is non-empty.
                FormCustomizerBase.Context.NewSystemURL = textBoxSharePointSiteURL.Text;
                if (logged)
                {
                    if (!string.IsNullOrEmpty(FormCustomizerBase.Context.NewSystemURL))
                    {
                        CustomizerDataManager.CurrentSharePointURL = FormCustomizerBase.Context.NewSystemURL;
                        textBoxSharePointSiteURL.Text = FormCustomizerBase.Context.NewSystemURL;
                    }
                    else
                    {
                        CustomizerDataManager.CurrentSharePointURL = textBoxSharePointSiteURL.Text;
                    }

                    // Only the automatic sub-form has a library list that depends on the site.
                    if (IsAutomaticMode())
                    {
                        this.AutomaticPublishLocationUserControl.LoadLibraryList();
                    }

                    string message = "Login to SharePoint site '" + textBoxSharePointSiteURL.Text + "' was successful.";
                    message += "\nTo continue, you must select a default Document Library.";
                    MessageBox.Show(this, message, "Login to SharePoint", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // Clearing the result makes GetDataFromScreen fall back to the XML URL, and
                    // the box is reset to the stored target URL.
                    _loginResult = null;
                    if (!string.IsNullOrEmpty(errMsg))
                    {
                        FormCustomizer.GetInstance(_sysXmlPath).HandleErrorException(new Exception(errMsg));
                    }
                    CRMXml xml = new CRMXml(FormCustomizerBase.Context.SystemXmlPath);
                    textBoxSharePointSiteURL.Text = xml.TargetUrl;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on every exit, including the early returns and caught exceptions.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// An empty panel counts as Automatic. Otherwise the first child's Name decides; the manual
        /// sub-form names itself "ManualPublishLocationUserControl", so it reads as Manual.
        /// </summary>
        public bool IsAutomaticMode()
        {
            if (panelPublishUserControl.Controls.Count == 0)
            {
                return true;
            }
            if (panelPublishUserControl.Controls[0].Name.StartsWith("Automatic"))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }

}
