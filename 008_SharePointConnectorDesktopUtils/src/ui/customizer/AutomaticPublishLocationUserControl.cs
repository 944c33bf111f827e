/*
 * Settings panel where the user picks a SharePoint document library and a check-in version type,
 * adds project attributes and builds an upload path. UpdateControl fills the panel from saved
 * GeneralSettingsData, while LoadLibraryList and Refresh fetch the library list from the server
 * through DocLibHelper. Each of these replaces _librariesDataSource, which is the list used to map
 * a selected title back to its SharePointListInfo. Picking a library runs
 * comboBoxLibraries_SelectedIndexChanged, which enables the dependent controls and rebuilds the
 * version list in InitVersionTypeCombo. Validate should pass before GetDataFromScreen writes the
 * choices back into the settings data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuaraVo.ui.customizer;
using RenveRix.common;
using JalreTix;
using SharePointConnector;
using static SharePointConnector.DocLibHelper;
using Consts = RenveRix.common.Consts;
using ReturnCode = RenveRix.common.Consts.ReturnCode;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
    public partial class AutomaticPublishLocationUserControl : UserControl
    {
        #region member properties
        /// <summary>
        /// System XML path, used only to get the FormCustomizer instance that draws the section
        /// label lines.
        /// </summary>
        string _sysXmlPath = null;
        /// <summary>
        /// Library list that the combo's titles were built from; lookups by LibraryTitle map the
        /// selected text back to its entry.
        /// </summary>
        List<SharePointListInfo> _librariesDataSource = null;
        /// <summary>
        /// Owning screen; its NumericUpDownStorageSize is enabled and disabled together with this
        /// panel's library-dependent controls.
        /// </summary>
        GeneralSettingsScreen _generalSettingsScreen;
        /// <summary>
        /// Supplies the user credentials for every library query made by this panel.
        /// </summary>
        private SharePointECMImpl _manager;

        #endregion

        #region Construction
        /// <summary>
        /// Only stores its arguments; the combos stay empty until UpdateControl or LoadLibraryList
        /// runs.
        /// </summary>
        public AutomaticPublishLocationUserControl(string systemXmlPath,
            GeneralSettingsScreen generalSettingsScreen,
            SharePointECMImpl manager)
        {
            InitializeComponent();
            _sysXmlPath = systemXmlPath;
            _generalSettingsScreen = generalSettingsScreen;
            _manager = manager;
        }
        #endregion

        #region Override methods
        /// <summary>
        /// On every repaint, FormCustomizer draws its label line for the two section headings.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, this.labelDesignXpertAttributes);
            FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, this.labelUploadPathBuilder);
        }
        #endregion

        #region public methods
        /// <summary>
        /// Loads saved settings into the panel. data is passed by ref because, when the saved
        /// default library is no longer offered, DefaultLibrary is blanked in the caller's data.
        /// Assigning DataSource can raise SelectedIndexChanged before the explicit selection below
        /// is made.
        /// </summary>
        public void UpdateControl(ref GeneralSettingsData data)
        {
            var metadata = new List<string>();
            _librariesDataSource = data.AutomaticPathCreationData.AvailableLibraries;
            foreach (var item in _librariesDataSource)
            {
                metadata.Add(item.LibraryTitle);
            }
            this.comboBoxLibraries.DataSource = metadata;

            string selectedLibrary = data.AutomaticPathCreationData.DefaultLibrary;
            // The saved library counts only if a library with exactly that title is in the
            // available list.
            if (_librariesDataSource.Exists(s => s.LibraryTitle == selectedLibrary))
            {
                var selectedList = _librariesDataSource.Find(s => s.LibraryTitle == selectedLibrary);
                comboBoxLibraries.SelectedItem = data.AutomaticPathCreationData.DefaultLibrary;
                // InitVersionTypeCombo compares its argument with display names, so the
                // DisplayName is set again below to make sure the saved type ends up selected.
                // This is skipped when the library has no versioning, because the combo is then
                // disabled.
                this.InitVersionTypeCombo(selectedList, data.AutomaticPathCreationData.SelectedCheckInType.ToString());
                if (this.comboBoxVersionsType.Enabled)
                {
                    this.comboBoxVersionsType.SelectedItem = data.AutomaticPathCreationData.SelectedCheckInType.DisplayName;
                }
            }
            else
            {
                // No matching library: selection is cleared, the warning is shown and the
                // dependent controls are disabled.
                this.comboBoxLibraries.SelectedIndex = -1;
                data.AutomaticPathCreationData.DefaultLibrary = "";
                DocumentLibraryState(false);
            }
            // Runs in both branches, so the builder can receive an empty library name.
            uploadPathBuilderUserControl1.Initialize(
                SharePointInfra.SafeFileName,
                data.AutomaticPathCreationData.PathItems,
                CustomizerDataManager.DesignXpertAttributes,
                data.SharePointSiteUrl,
                data.AutomaticPathCreationData.DefaultLibrary);
            this.checkBoxAddMissingAttributes.Checked = data.AddMissingAttributes;
        }

        /// <summary>
        /// Builds the version choices from the library's versioning mode. For MajorAndMinor the
        /// choices are Overwrite, Major and Minor; for other versioned modes they are Overwrite and
        /// Major. NoVersion only disables the combo and leaves its old items in place. If the
        /// requested type is not offered, Major is chosen; for example, a saved Minor falls back to
        /// Major on a major-only library.
        /// </summary>
        private void InitVersionTypeCombo(SharePointListInfo selectedList, string selectedCheckInType)
        {
            if (selectedList.VersionType == VersionType.NoVersion)
            {
                ElterixLogger.Instance.DefaultLogger.WriteInfo("Versions is not enabled for SharePoint list '" + selectedList.ListName + "'");
                this.comboBoxVersionsType.Enabled = false;
            }
            else
            {
                var metadata = new List<string>();
                metadata.Add(Consts.CheckInTypes.Overwrite.DisplayName);
                metadata.Add(Consts.CheckInTypes.Major.DisplayName);
                if (selectedList.VersionType == VersionType.MajorAndMinor)
                {
                    metadata.Add(Consts.CheckInTypes.Minor.DisplayName); ;
                }
                this.comboBoxVersionsType.DataSource = metadata;
                // selectedCheckInType must be a display name to match, because the list holds
                // display names.
                if (!string.IsNullOrEmpty(selectedCheckInType) && metadata.Contains(selectedCheckInType.ToString()))
                {
                    this.comboBoxVersionsType.SelectedItem = selectedCheckInType.ToString();
                }
                else
                {
                    // default. major
                    this.comboBoxVersionsType.SelectedItem = Consts.CheckInTypes.Major.DisplayName;
                }
            }
        }

        /// <summary>
        /// Function to enable and disable objects as they contigency
        /// on the selection of the Document Library above it
        /// </summary>
        /// <param name="selected"></param>
        private void DocumentLibraryState(bool selected)
        {
            // Every control that needs a library follows one flag, and the warning label shows
            // exactly when they are disabled. Callers that enable them run InitVersionTypeCombo
            // afterwards, which may disable the version combo again.
            comboBoxVersionsType.Enabled = selected;
            _generalSettingsScreen.NumericUpDownStorageSize.Enabled = selected;
            textBoxNewAttribute.Enabled = selected;
            uploadPathBuilderUserControl1.Enabled = selected;
            labelWarnToSelectLibrary.Visible = !selected;
            // The refresh button on the main customizer form follows the same flag.
            FormCustomizer.EnableRefreshButton(selected);
        }

        /// <summary>
        /// Validate the form
        /// </summary>
        /// <returns></returns>
        public bool Validate()
        {
            // Returns false, with a warning, when no library is selected; otherwise the result
            // comes from the upload path builder's own check.
            bool retVal = true;

            //******start general settings*******
            if (string.IsNullOrEmpty(this.SelectedLibrary))
            {
                MessageBox.Show(this,
                      Helper.Instance.GetResourceKey("DEFAULT_LIBRARY_MISSING"),
                      "Missing Information",
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Warning);
                // Shows the warning again in case a previous selection had hidden it.
                labelWarnToSelectLibrary.Visible = true;
                retVal = false;
                return retVal;
            }
            // The path builder handles its own messages, so a false result here is returned
            // without adding any.
            if (!uploadPathBuilderUserControl1.Validate())
            {
                return false;
            }
            //***** end general settings ***********
            return retVal;
        }

        /// <summary>
        /// Reloads libraries from the server and keeps the current selection if that title still
        /// exists; otherwise it clears and disables like LoadLibraryList. Returns true in every
        /// case. When the query yields null, the combo keeps its old items.
        /// </summary>
        public bool Refresh()
        {
            //***** general settings ***********
            string selectedLibrary = this.SelectedLibrary;
            string metadataError = "";
            ReturnCode metadataRc = ReturnCode.Success;
            _librariesDataSource = DocLibHelper.GetAllDocumentLibraries(_manager.UserCredentials,
                CustomizerDataManager.CurrentSharePointURL,
                out metadataError, ref metadataRc);
            if (_librariesDataSource != null)
            {
                var metadata = new List<string>();
                foreach (var item in _librariesDataSource)
                {
                    metadata.Add(item.LibraryTitle);
                }
                this.comboBoxLibraries.DataSource = metadata;
                if (metadata.Contains(selectedLibrary))
                {
                    this.comboBoxLibraries.SelectedItem = selectedLibrary.ToString();
                }
                else
                {
                    // The library has gone from the server, so both selections are cleared and the
                    // dependent controls are disabled.
                    this.comboBoxLibraries.SelectedIndex = -1;
                    this.comboBoxVersionsType.SelectedIndex = -1;
                    this.DocumentLibraryState(false);
                }

            }

            return true;
        }

        /// <summary>
        /// Title of the selected library, or an empty string when nothing is selected; Validate and
        /// CustomizerDataManager.GetSelectedListMetadata rely on the empty-string case.
        /// </summary>
        public string SelectedLibrary
        {
            get
            {
                if (comboBoxLibraries.SelectedItem != null)
                {
                    return comboBoxLibraries.SelectedItem.ToString();
                }
                return "";
            }
        }
        #endregion

        #region events
        /// <summary>
        /// Reacts when the user or code picks a library: it enables the dependent controls, tells
        /// the path builder about the site and library, and rebuilds the version list.
        /// </summary>
        private void comboBoxLibraries_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores changes made while GeneralSettingsScreen.DocumentLibraryState is on the call
            // stack, detected by searching the stack trace text. Renaming that method would
            // silently disable this guard.
            if (System.Environment.StackTrace.Contains("GeneralSettingsScreen.DocumentLibraryState"))
            {
                return;
            }
            // A cleared selection (index -1) does nothing here, so the code paths that clear it
            // call DocumentLibraryState(false) themselves.
            if (((ComboBox)sender).SelectedIndex != -1 &&
                !string.IsNullOrEmpty(((ComboBox)sender).SelectedItem.ToString()))
            {
                DocumentLibraryState(true);
                uploadPathBuilderUserControl1.OnInfoChanged(CustomizerDataManager.CurrentSharePointURL,
                    ((ComboBox)sender).SelectedItem.ToString());

                var selectedList = _librariesDataSource.Find(s => s.LibraryTitle == ((ComboBox)sender).SelectedItem.ToString());
                // The current version choice is passed on so it is kept when the new library
                // offers it. For example, Minor is kept when switching between two MajorAndMinor
                // libraries and becomes Major otherwise.
                string selectedCheckInType = "";
                if (comboBoxVersionsType.SelectedItem != null)
                {
                    selectedCheckInType = comboBoxVersionsType.SelectedItem.ToString();
                }
                this.InitVersionTypeCombo(selectedList, selectedCheckInType);
                // The attachments screen is refreshed after every real library change.
                FormCustomizer.AttachmentsScreen.Refresh();
            }
        }

        /// <summary>
        /// Adds a typed attribute name to the shared attribute list. Empty text is ignored, and a
        /// name that is already a key (compared case-sensitively by the sorted list) is refused
        /// with a warning.
        /// </summary>
        private void buttonAddAttribute_Click(object sender, EventArgs e)
        {
            string attr = this.textBoxNewAttribute.Text;
            if (!string.IsNullOrEmpty(attr))
            {
                if (CustomizerDataManager.DesignXpertAttributes.ContainsKey(this.textBoxNewAttribute.Text))
                {
                    MessageBox.Show(this,
                    "DesignXpert attribute '" + attr + "' already exists.",
                        "Duplicate Information",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning);
                    return;
                }
                // The attribute is added to the shared list used by every screen, queued in
                // DesignXpertAttributeToAdd and offered in the path builder; the text box is not
                // cleared.
                CustomizerDataManager.DesignXpertAttributes.Add(attr, attr);
                CustomizerDataManager.DesignXpertAttributeToAdd.Add(attr);
                uploadPathBuilderUserControl1.AddAttribute(attr);
                MessageBox.Show(this,
                    "DesignXpert attribute '" + attr + "' was successfully added.",
                    "Message",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
        }

        #region publics methods

        /// <summary>
        /// Loads all the ECM Lists
        /// </summary>
        public void LoadLibraryList()
        {
            // Fetches the libraries and deliberately leaves none selected, disabling the dependent
            // controls; unlike Refresh, it does not restore a previous selection.
            string metadataError = "";
            ReturnCode metadataRc = ReturnCode.Success;
            _librariesDataSource = DocLibHelper.GetAllDocumentLibraries(_manager.UserCredentials,
                CustomizerDataManager.CurrentSharePointURL,
                out metadataError, ref metadataRc);
            if (_librariesDataSource != null)
            {
                var metadata = new List<string>();
                foreach (var item in _librariesDataSource)
                {
                    metadata.Add(item.LibraryTitle);
                }
                this.comboBoxLibraries.DataSource = metadata;
                this.comboBoxLibraries.SelectedIndex = -1;
                this.comboBoxVersionsType.SelectedIndex = -1;
                this.DocumentLibraryState(false);
            }
        }

        /// <summary>
        /// Gets the data from the General Settings screen
        /// </summary>
        /// <param name="data"></param>
        public void GetDataFromScreen(ref GeneralSettingsData data)
        {
            // Creates AutomaticPathCreationData on first use so the assignments below have a
            // target.
            if (data.AutomaticPathCreationData == null)
            {
                data.AutomaticPathCreationData = new AutomaticPathCreationData();
            }
            data.AutomaticPathCreationData.AvailableLibraries = this._librariesDataSource;
            // Reads SelectedItem without a null check, so a library must be selected; Validate
            // enforces that.
            data.AutomaticPathCreationData.DefaultLibrary = comboBoxLibraries.SelectedItem.ToString();
            // Maps display text back to a check-in type: Major and Minor map to themselves, any
            // other selected text maps to Overwrite, and no selection maps to Major.
            if (comboBoxVersionsType.SelectedItem != null)
            {
                if (comboBoxVersionsType.SelectedItem.ToString() == Consts.CheckInTypes.Major.DisplayName)
                {
                    data.AutomaticPathCreationData.SelectedCheckInType = Consts.CheckInTypes.Major;
                }
                else if(comboBoxVersionsType.SelectedItem.ToString() == Consts.CheckInTypes.Minor.DisplayName)
                {
                    data.AutomaticPathCreationData.SelectedCheckInType = Consts.CheckInTypes.Minor;
                }
                else
                {
                    data.AutomaticPathCreationData.SelectedCheckInType = Consts.CheckInTypes.Overwrite;
                }
                
            }
            else
            {
                data.AutomaticPathCreationData.SelectedCheckInType = Consts.CheckInTypes.Major;
            } 
            // The upload path result and the builder's XML are both taken from the builder.
            data.AutomaticPathCreationData.UploadPath = uploadPathBuilderUserControl1.UploadPathResult;
            data.AutomaticPathCreationData.FileUploadItemsXml = uploadPathBuilderUserControl1.ToXml();
            data.AddMissingAttributes = checkBoxAddMissingAttributes.Checked;
        }
        #endregion
        #endregion
    }
}
