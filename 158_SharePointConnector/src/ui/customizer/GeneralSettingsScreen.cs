/*
 * Step one of the customizer: the user logs in to a SharePoint site, picks a default document
 * library and its check-in version type, sets a maximum file size, adds DesignXpert attributes and
 * builds an upload path. ExchangeData moves settings onto the screen through UpdateScreen or reads
 * them back through GetDataFromScreen. The login button verifies the new site, reloads the library
 * list and clears the selection, and DocumentLibraryState keeps the dependent controls disabled
 * until a library is chosen. Choosing a library re-enables them and rebuilds the version combo
 * from that library's versioning mode, looked up in _librariesDataSource.
 */
using QuaraVo.Objects;
using QuaraVo.ui.customizer;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.xml;
using JalreTix;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SharePointConnector.ui.customizer
{
  public partial class GeneralSettingsScreen : ScreenBaseUserControl, CustomizerBase.IUserControl
  {
    /// <summary>
    /// Libraries last loaded; the library combo shows their ListName values, and the selection
    /// handler looks a picked name up here to get its VersionType.
    /// </summary>
    private List<DocLibHelper.SharePointListInfo> _librariesDataSource;
    /// <summary>
    /// Filled through ref by a successful VerifyLogin and set to null after a failed one;
    /// GetDataFromScreen prefers its site over the XML target URL.
    /// </summary>
    private LoginResult _loginResult;
    private SharePointECMImpl _manager;
    /// <summary>
    /// Stays empty with the parameterless constructor; it is passed to FormCustomizer.GetInstance
    /// and SharePointXml.
    /// </summary>
    private string _sysXmlPath = "";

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
    /// <summary>
    /// InitializeComponent creates the numeric control, so its limits are set afterwards: whole
    /// megabytes from 1 to 100.
    /// </summary>
    private void Init()
    {
      Initialize("General Settings", "(Step 1 of 3)");
      InitializeComponent();
      this.numericUpDownStorageSize.Maximum = 100;
      this.numericUpDownStorageSize.Minimum = 1;
      this.numericUpDownStorageSize.DecimalPlaces = 0;
      this.numericUpDownStorageSize.Increment = 1;
    }
    /// <summary>
    /// After the base painting, a line is drawn beside each of the four section headings.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, this.labelSharePointSite);
      FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, this.labelDefaultDocumentLibrary);
      FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, this.labelDesignXpertAttributes);
      FormCustomizer.GetInstance(_sysXmlPath).DrawLabelLine(e.Graphics, this.labelUploadPathBuilder);
    }
    /// <summary>
    /// True pushes data onto the screen, and false reads the screen into data; ref lets
    /// GetDataFromScreen replace a null argument.
    /// </summary>
    public void ExchangeData(ref GeneralSettingsData data, bool direction)
    {
      if (direction)
        UpdateScreen(ref data);
      else
        GetDataFromScreen(ref data);
    }
    public void GetDataFromScreen(ref GeneralSettingsData data)
    {
      if (data == null)
      {
        data = new GeneralSettingsData();
      }
      // Uses the logged-in site when a login succeeded on this screen; otherwise uses the target
      // URL stored in the system XML.
      if (_loginResult != null && !string.IsNullOrEmpty(_loginResult.SharePointSite))
      {
        data.SharePointSiteUrl = _loginResult.SharePointSite;
      }
      else
      {
        data.SharePointSiteUrl = new SharePointXml(_sysXmlPath).TargetUrl;
      }

      // This assumes a library is selected, because with none SelectedItem is null; Validate
      // checks this first.
      data.DefaultLibrary = this.comboBoxLibraries.SelectedItem.ToString();
      // Matches by display text, so any other non-null entry (the Overwrite item) maps to
      // Overwrite, and an empty or unset combo falls back to Major.
      if (this.comboBoxVersionsType.SelectedItem != null)
      {
        if (this.comboBoxVersionsType.SelectedItem.ToString() == CheckInTypes.Major.DisplayName)
        {
          data.SelectedCheckInType = CheckInTypes.Major;
        }
        else if (this.comboBoxVersionsType.SelectedItem.ToString() == CheckInTypes.Minor.DisplayName)
        {
          data.SelectedCheckInType = CheckInTypes.Minor;
        }
        else
        {
          data.SelectedCheckInType = CheckInTypes.Overwrite;
        }
      }
      else
      {
        data.SelectedCheckInType = CheckInTypes.Major;
      }

      data.UploadPath = this.uploadPathBuilderUserControl1.UploadPathResult;
      // With no decimal places and a 1 to 100 range, the decimal value prints as a whole number
      // such as "25", which int.Parse accepts.
      data.MaxFileSize = int.Parse(this.numericUpDownStorageSize.Value.ToString());
      data.FileUploadItemsXml = this.uploadPathBuilderUserControl1.ToXml();
    }
    private void UpdateScreen(ref GeneralSettingsData data)
    {
      this.textBoxSharePointSiteURL.Text = data.SharePointSiteUrl;

      List<string> libraries = new List<string>();
      // Keeps the caller's list so later selections can find each library's versioning mode.
      _librariesDataSource = data.AvailableLibraries;
      foreach (DocLibHelper.SharePointListInfo list in _librariesDataSource)
      {
        libraries.Add(list.ListName);
      }
      this.comboBoxLibraries.DataSource = libraries;

      //Select the default library      
      string defaultLibrary = data.DefaultLibrary;

      // When the saved default still exists, it is selected and the version combo rebuilt; the
      // saved type's display name is applied only if the combo stayed enabled, which it does not
      // for a library without versioning.
      if (_librariesDataSource.Exists(s => s.ListName == defaultLibrary))
      {
        DocLibHelper.SharePointListInfo selectedList = _librariesDataSource.Find(s => s.ListName == defaultLibrary);
        this.comboBoxLibraries.SelectedItem = data.DefaultLibrary;
        InitVersionTypeCombo(selectedList, data.SelectedCheckInType.ToString());
        if (this.comboBoxVersionsType.Enabled)
        {
          this.comboBoxVersionsType.SelectedItem = data.SelectedCheckInType.DisplayName;
        }
      }
      else
      {
        // When the saved library is gone, the selection is cleared, the default is blanked in data
        // itself, and the dependent controls are disabled with the red note shown.
        this.comboBoxLibraries.SelectedIndex = -1;

        data.DefaultLibrary = "";
        DocumentLibraryState(false);
      }

      // NumericUpDown rejects values outside 1 to 100, so a stored size outside that range throws
      // here.
      this.numericUpDownStorageSize.Value = data.MaxFileSize;
      // The builder receives the file-name sanitiser, saved path items, the shared attribute
      // dictionary, the site and the default library, which is empty if it was not found above.
      uploadPathBuilderUserControl1.Initialize(new UploadPathBuilderUserControl.HandleSafeFileNameDelegate(SharePointInfra.SafeFileName),
        data.PathItems, CustomizerDataManager.DesignXpertAttributes, data.SharePointSiteUrl, data.DefaultLibrary);
    }
    /// <summary>
    /// Stops at the first failure: a missing library shows a message and the red note, and then the
    /// upload path builder gets its own check.
    /// </summary>
    public bool Validate()
    {
      bool result = true;

      if (string.IsNullOrEmpty(SelectedLibrary))
      {
        MessageBox.Show(this, Helper.Instance.GetResourceKey("DEFAULT_LIBRARY_MISSING"), "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        this.labelWarnToSelectLibrary.Visible = true;
        result = false;
        return result;
      }
      if (!this.uploadPathBuilderUserControl1.Validate())
      {
        return false;
      }
      return result;
    }
    public bool Refresh()
    {
      string selectedLibrary = SelectedLibrary;
      string errorMessage = "";
      ReturnCode returnCode = ReturnCode.Success;
      

      // Reloads from the current site URL with the manager's credentials; errorMessage is not
      // used.
      _librariesDataSource = DocLibHelper.GetAllDocumentLibraries(_manager.UserCredentials,
        CustomizerDataManager.CurrentSharePointURL, out errorMessage, ref returnCode);

      // A null result leaves the combo as it was. Otherwise the previous library stays selected if
      // its name is still listed, or everything is cleared and disabled.
      if (_librariesDataSource != null)
      {
        List<string> libraries = new List<string>();
        foreach (DocLibHelper.SharePointListInfo list in _librariesDataSource)
        {
          libraries.Add(list.ListName);
        }
        this.comboBoxLibraries.DataSource = libraries;
        if (libraries.Contains(selectedLibrary))
        {
          this.comboBoxLibraries.SelectedItem = selectedLibrary.ToString();
        }
        else
        {
          this.comboBoxLibraries.SelectedIndex = -1;
          this.comboBoxVersionsType.SelectedIndex = -1;
          DocumentLibraryState(false);
        }
      }      
      return true;
    }
    /// <summary>
    /// Nothing is needed on show or save, so both report success.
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
    /// Empty text is ignored, and a name already present as a key is rejected. A new name goes into
    /// the shared dictionary as both key and value, into the pending-add list and into the path
    /// builder.
    /// </summary>
    private void buttonAddAttribute_Click(object sender, EventArgs e)
    {
      string newAttribute = this.textBoxNewAttribute.Text;
      if (!string.IsNullOrEmpty(newAttribute))
      {
        if (CustomizerDataManager.DesignXpertAttributes.ContainsKey(textBoxNewAttribute.Text))
        {
          MessageBox.Show(this, "DesignXpert attribute '" + newAttribute + "' already exists.", "Duplicate Information", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
          return;
        }
        CustomizerDataManager.DesignXpertAttributes.Add(newAttribute, newAttribute);
        CustomizerDataManager.DesignXpertAttributeToAdd.Add(newAttribute);       
        this.uploadPathBuilderUserControl1.AddAttribute(newAttribute);
        MessageBox.Show(this, "DesignXpert attribute '" + newAttribute + "' was successfully added.", "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
      }      
    }
    /// <summary>
    /// The warning label is the inverse of the other controls; the library combo and login button
    /// stay usable, so the user can always pick a library or change site.
    /// </summary>
    private void DocumentLibraryState(bool selected)
    {
      this.comboBoxVersionsType.Enabled = selected;
      this.numericUpDownStorageSize.Enabled = selected;
      this.textBoxNewAttribute.Enabled = selected;
      this.uploadPathBuilderUserControl1.Enabled = selected;
      this.labelWarnToSelectLibrary.Visible = !selected;
      FormCustomizer.EnableRefreshButton(selected);
    }
    private void buttonGoSharePointURL_Click(object sender, EventArgs e)
    {
      try
      {
        // The cursor is set before the early returns, and the finally block resets it on every
        // exit, including swallowed exceptions.
        Cursor.Current = Cursors.WaitCursor;
        string errorMessage = "";
        ReturnCode returnCode = ReturnCode.Success;
        if (string.IsNullOrEmpty(this.textBoxSharePointSiteURL.Text))
        {
          return;
        }
        // Compared after ToLower, so URLs that differ only in case count as the same site.
        if (CustomizerDataManager.CurrentSharePointURL.ToLower() == this.textBoxSharePointSiteURL.Text.ToLower())
        {
          MessageBox.Show(this, "You are already logged in to " + CustomizerDataManager.CurrentSharePointURL, "Message", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
          return;
        }
        string warningMessage = Helper.Instance.GetResourceKey("SHAREPOINT_CHANGE_SITE_WARNING");
        if (MessageBox.Show(this, warningMessage, "Warning",
          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
        {
          return;
        }

        if (_manager.VerifyLogin(FormCustomizerBase.Context, this.textBoxSharePointSiteURL.Text, ref this._loginResult, ref errorMessage, ref returnCode, false, false))
        {
          // A non-empty NewSystemURL from the login context replaces the typed URL, both in the
          // shared state and in the text box.
          if (!string.IsNullOrEmpty(FormCustomizerBase.Context.NewSystemURL))
          {
            CustomizerDataManager.CurrentSharePointURL = FormCustomizerBase.Context.NewSystemURL;
            this.textBoxSharePointSiteURL.Text = FormCustomizerBase.Context.NewSystemURL;
          }
          else
          {
            CustomizerDataManager.CurrentSharePointURL = this.textBoxSharePointSiteURL.Text;
          }

          _librariesDataSource = DocLibHelper.GetAllDocumentLibraries(_manager.UserCredentials, CustomizerDataManager.CurrentSharePointURL, out errorMessage, ref returnCode);
          if (_librariesDataSource != null)
          {
            List<string> libraries = new List<string>();
            foreach (DocLibHelper.SharePointListInfo list in _librariesDataSource)
            {
              libraries.Add(list.ListName);
            }
            this.comboBoxLibraries.DataSource = libraries;
            // The selection is cleared after rebinding, so the user must actively pick a library
            // on the new site.
            this.comboBoxLibraries.SelectedIndex = -1;
            this.comboBoxVersionsType.SelectedIndex = -1;
            DocumentLibraryState(false);
          }

          string finalMessage = "Login to SharePoint site '" + this.textBoxSharePointSiteURL.Text + "' was successful.\n" + "To continue, you must select a default Document Library.";
          MessageBox.Show(this, finalMessage, "Login to SharePoint", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        else
        {
          // On failure the login result is dropped, any error is reported, and the text box
          // reverts to the system XML's target URL.
          _loginResult = null;
          if (!string.IsNullOrEmpty(errorMessage))
            FormCustomizer.GetInstance(_sysXmlPath).HandleErrorException(new Exception(errorMessage));
          CRMXml oSystemXml = new CRMXml(FormCustomizerBase.Context.SystemXmlPath);
          this.textBoxSharePointSiteURL.Text = oSystemXml.TargetUrl;
          
        }

      }
      catch (Exception)
      {
      }
      finally
      {
        Cursor.Current = Cursors.Default;
      }
    }
    private void comboBoxLibraries_SelectedIndexChanged(object sender, EventArgs e)
    {
      //return if called from DocumentLibraryState
      if (System.Environment.StackTrace.Contains("GeneralSettingsScreen.DocumentLibraryState"))
      {
        return;
      }
      // Only a real, non-empty selection counts. The controls are enabled, the path builder is
      // told the site and library, and the version combo is rebuilt, keeping the current type if
      // the new library offers it; then the attachments screen refreshes.
      if ((sender as ComboBox).SelectedIndex != -1 && !string.IsNullOrEmpty((sender as ComboBox).SelectedItem.ToString()))
      {
        DocumentLibraryState(true);
        uploadPathBuilderUserControl1.OnInfoChanged(CustomizerDataManager.CurrentSharePointURL, (sender as ComboBox).SelectedItem.ToString());
        DocLibHelper.SharePointListInfo selectedList = _librariesDataSource.Find(s => s.ListName == (sender as ComboBox).SelectedItem.ToString());

        string checkInType = "";
        if (this.comboBoxVersionsType.SelectedItem != null)
        {
          checkInType = this.comboBoxVersionsType.SelectedItem.ToString();
        }
        InitVersionTypeCombo(selectedList, checkInType);
        FormCustomizer.AttachmentsScreen.Refresh();
      }
    }
    /// <summary>
    /// For an unversioned library the combo is disabled and keeps its old items. Otherwise it lists
    /// Overwrite and Major, plus Minor for MajorAndMinor. Enabling is left to DocumentLibraryState.
    /// </summary>
    private void InitVersionTypeCombo(DocLibHelper.SharePointListInfo selectedList, string selectedCheckInType)
    {
      if (selectedList.VersionType == DocLibHelper.VersionType.None)
      {
        ElterixLogger.Instance.DefaultLogger.WriteInfo("Versions is not enabled for SharePoint list '" + selectedList.ListName + "'");
        this.comboBoxVersionsType.Enabled = false;
        return;
      }

      List<string> versions = new List<string>();
      versions.Add(CheckInTypes.Overwrite.DisplayName);
      versions.Add(CheckInTypes.Major.DisplayName);
      if (selectedList.VersionType == DocLibHelper.VersionType.MajorAndMinor)
      {
        versions.Add(CheckInTypes.Minor.DisplayName);
      }
      this.comboBoxVersionsType.DataSource = versions;

      // A type the library doesn't offer falls back to Major: for example, a Major-only library
      // with "Minor" previously chosen ends on Major.
      if (!string.IsNullOrEmpty(selectedCheckInType) && versions.Contains(selectedCheckInType.ToString()))
      {
        this.comboBoxVersionsType.SelectedItem = selectedCheckInType.ToString();
      }
      else
      {
        this.comboBoxVersionsType.SelectedItem = CheckInTypes.Major.DisplayName;
      }
    }

    /// <summary>
    /// Returns "" when nothing is selected; Validate and Refresh both rely on this.
    /// </summary>
    public string SelectedLibrary
    {
      get 
      {
        if (this.comboBoxLibraries.SelectedItem != null)
        {
          return this.comboBoxLibraries.SelectedItem.ToString();
        }
        return "";
      }      
    }

  }
}
