/*
 * Runs a modal dialog in which the user picks which project files to upload and adds auxiliary
 * files from disk, then hands the choices back as a SyncInfo. The model constructor sets up
 * controls by connector type, with ECM and CRM handled specially, and by configuration read from
 * the system XML. Project rows are added through AddFile, and saved auxiliary rows are loaded
 * through AddAuxiliaryFiles. Row indexes tie each project row to its DXFile and its description
 * options, so those maps must be filled in the same order as the rows. On OK the auxiliary grid is
 * validated and its rows and metadata are written back to a project attribute before the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

using Microsoft.Win32;

using Consts = RenveRix.common.Consts;
using Helper = RenveRix.common.Helper;
using ListColumnMetadata = RenveRix.common.ListColumnMetadata;
using xml = RenveRix.common.xml;

using QuaraVo.interfaces;
using DaldeTix;
using JalreTix;
using RenveRix.common;
using System.Diagnostics;

namespace QuaraVo.ui
{
    /// <summary>
    /// Implements IUploadFilesDialog by forwarding to the Form's own show, hide, close and dispose
    /// calls. All other state lives in the two grids and in the dictionaries below.
    /// </summary>
    public class FormUploadFiles : System.Windows.Forms.Form, IUploadFilesDialog
    {
        /// <summary>
        /// Taken from the open-repository checkbox only when OK is pressed. Before that it keeps
        /// its initial false unless the public setter changes it.
        /// </summary>
        bool _openCouldAfterUpload = false;
        private FilesUploadDialogModel _model;
        /// <summary>
        /// Column names of dataGridView1. The designer gives the columns these same Name strings,
        /// and code looks cells up both by these names and by the fixed indexes 0 to 4 in that
        /// order.
        /// </summary>
        internal class AttachmentColumnNames
        {
            internal const string ColumnUpload = "ColumnUpload";
            internal const string ColumnDescription = "ColumnFileDescription";
            internal const string ColumnFileType = "ColumnFileType";
            internal const string ColumnStorages = "ColumnStorages";
            internal const string ColumnMetadata = "ColumnMetadata";
        }
        /// <summary>
        /// Column names of dataGridViewAuxiliary, which must equal the designer's Name values
        /// because cells are found by them. The column order is FilePath, Browse, Description,
        /// storagesComboBox, Metadata, and the handlers also rely on it by index.
        /// </summary>
        internal class AuxiliaryColumnNames
        {
            internal static string Browse = "Browse";
            internal static string FilePath = "FilePath";
            internal static string Description = "Description";
            internal static string StoragesComboBox = "storagesComboBox";
            internal static string Meatadata = "Metadata";
        }

        /// <summary>
        /// Row-header menu for the auxiliary grid. Its Tag carries the row index from the last
        /// header click and is cleared after every delete attempt.
        /// </summary>
        ContextMenu _contextMenu = new ContextMenu();
        MenuItem _mi = null;
        /// <summary>
        /// Window title and caption for the browse message box. It stays "Synchronize" except for
        /// ECM, where the constructor puts the configured check-in text here.
        /// </summary>
        string _caption = "Synchronize";

        /// <summary>
        /// maps each row index to the respective source object
        /// </summary>
        Dictionary<int, xml.DxToSystem.DXFile> _gridRowsToDXFileMapper = new Dictionary<int, xml.DxToSystem.DXFile>();
        /// <summary>
        /// each source file has a set of metadata
        /// </summary>
        public Dictionary<xml.DxToSystem.DXFile, Dictionary<string, ProjectAttrToListColumnPair>> DXFilesMetadata = new Dictionary<xml.DxToSystem.DXFile, Dictionary<string, ProjectAttrToListColumnPair>>();
        /// <summary>
        /// Per-file comment for project files. AddFile seeds it from DXFile.Comment, and it is
        /// overwritten when the Properties dialog returns OK.
        /// </summary>
        public Dictionary<xml.DxToSystem.DXFile, string> DXFilesComments = new Dictionary<xml.DxToSystem.DXFile, string>();
        /// <summary>
        /// Auxiliary metadata keyed by the exact path string held in the grid. It is filled from
        /// the saved project attribute, replaced from the Properties dialog and written back by
        /// SaveAuxiliaryInfoInProject. A path spelled differently, such as with other letter case,
        /// is a separate key.
        /// </summary>
        public Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>> AuxiliaryFilesMetadata = new Dictionary<string, Dictionary<string, ProjectAttrToListColumnPair>>();
        /// <summary>
        /// Auxiliary comments under the same path keys. They are saved only for paths that also
        /// have an AuxiliaryFilesMetadata entry, because the comment element is written inside that
        /// branch.
        /// </summary>
        public Dictionary<string, string> AuxiliaryFilesComments = new Dictionary<string, string>();

        /// <summary>
        /// Caches filled on first read by the RegularAttibutes and CalcAttibutes properties.
        /// </summary>
        private List<string> _regularAttibutes = null;
        private List<string> _calcAttibutes = null;
        /// <summary>
        /// Once true, WarnForMissingMetadataInfo returns at once, so the check and its message run
        /// at most once per dialog instance.
        /// </summary>
        private bool _userWarnedForMissingMetadataInfo = false;

        /// <summary>
        /// Attribute group name with a leading dot forced. "Cloud" becomes ".Cloud", and ".Cloud"
        /// is returned unchanged.
        /// </summary>
        private string CloudGroupAttrName
        {
            get
            {
                if (_model.CloudGroupAttrName.StartsWith(".")) return _model.CloudGroupAttrName;
                else return "." + _model.CloudGroupAttrName;
            }
        }

        /// <summary>
        /// Counts auxiliary rows that have both a description and a path, skipping rows whose
        /// storage cell is visible but empty. FilesToUpload and SaveAuxiliaryInfoInProject use the
        /// same filter. Keep the three in step, or the count, the upload list and the saved XML
        /// will disagree.
        /// </summary>
        public int NumAuxiliaryFiles
        {
            get
            {
                int numAuxiliaryFiles = 0;
                foreach (DataGridViewRow r in dataGridViewAuxiliary.Rows)
                {
                    if (!Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.Description]) &&
                        !Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.FilePath]))
                    {
                        if (r.Cells[AuxiliaryColumnNames.StoragesComboBox].Visible)
                        {
                            if (Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.StoragesComboBox]))
                            {
                                continue;
                            }
                        }
                        numAuxiliaryFiles++;
                    }
                }
                return numAuxiliaryFiles;
            }
        }

        public bool OpenCloudAfterUpload
        {
            get
            {
                return _openCouldAfterUpload;
            }
            set
            {
                _openCouldAfterUpload = value;
            }
        }

        /// <summary>
        /// Display name of the chosen check-in type. It is an empty string when the version combo
        /// has no selection, as happens when versions are hidden or when no configured type matched
        /// the policy.
        /// </summary>
        public string VersionType
        {
            get
            {
                string versionType = "";
                if (comboBoxVersionOptions.SelectedItem != null)
                    versionType = comboBoxVersionOptions.SelectedItem.ToString();
                return versionType;
            }
        }

        /// <summary>
        /// Attribute names of the project, read from the project once and then reused by the
        /// metadata warning and both Properties dialogs.
        /// </summary>
        private List<string> RegularAttibutes
        {
            get
            {
                if (_regularAttibutes == null)
                {
                    _regularAttibutes = _model._context.Project.GetProjectAttributes();
                }
                return _regularAttibutes;
            }
        }

        private List<string> CalcAttibutes
        {
            get
            {
                if (_calcAttibutes == null)
                {
                    _calcAttibutes = _model._context.Project.GetCalculatedAttributes();
                }
                return _calcAttibutes;
            }
        }

        /// <summary>
        /// Counts project rows whose upload cell text parses as boolean true. Empty cells, and
        /// values that bool.TryParse rejects, count as not selected.
        /// </summary>
        public int NumSelectedFiles
        {
            get
            {
                int numSelectedFiles = 0;
                foreach (DataGridViewRow r in dataGridView1.Rows)
                {
                    bool isSelected = false;
                    if (!Helper.Instance.IsCellEmpty(r.Cells["ColumnUpload"] as DataGridViewCheckBoxCell))
                        bool.TryParse((r.Cells["ColumnUpload"] as DataGridViewCheckBoxCell).Value.ToString(), out isSelected);
                    if (isSelected)
                        numSelectedFiles++;
                }

                return numSelectedFiles;
            }
        }

        /// <summary>
        /// Maps each checked project row's DXFile to the text in its storage cell. Returns null
        /// when the model has no valid storages, so callers must treat null as "no storage choice".
        /// The row index is the key into _gridRowsToDXFileMapper.
        /// </summary>
        public Dictionary<xml.DxToSystem.DXFile, string> AttachmentGridUserSelectedStorage
        {
            get
            {
                if (_model.ValidStoragesForSpecificObject.Count == 0)
                    return null;
                else
                {
                    Dictionary<xml.DxToSystem.DXFile, string> filesToStoragesMapping = new Dictionary<xml.DxToSystem.DXFile, string>();

                    foreach (DataGridViewRow r in dataGridView1.Rows)
                    {
                        int rowIndex = r.Index;
                        bool isSelected = false;
                        if (!Helper.Instance.IsCellEmpty(r.Cells["ColumnUpload"] as DataGridViewCheckBoxCell))
                            bool.TryParse((r.Cells["ColumnUpload"] as DataGridViewCheckBoxCell).Value.ToString(), out isSelected);
                        if (!isSelected)
                        {
                            continue;
                        }
                        Dictionary<int, ComboItem> rowToItemMapper = _rowToComboItems[rowIndex];
                        xml.DxToSystem.DXFile file = _gridRowsToDXFileMapper[rowIndex];
                        filesToStoragesMapping.Add(file, r.Cells["ColumnStorages"].Value.ToString());
                    }

                    return filesToStoragesMapping;
                }
            }
        }

        /// <summary>
        /// Builds a new map on each read. Each checked project row adds its DXFile with the
        /// template of the chosen description option. Each auxiliary row that passes the same
        /// filter as NumAuxiliaryFiles adds a SyncInfo.AuxiliaryFile with its path.
        /// </summary>
        public Dictionary<object, string> FilesToUpload
        {
            get
            {
                Dictionary<object, string> filesToUpload = new Dictionary<object, string>();

                foreach (DataGridViewRow r in dataGridView1.Rows)
                {
                    int rowIndex = r.Index;
                    bool isSelected = false;
                    if (!Helper.Instance.IsCellEmpty(r.Cells["ColumnUpload"] as DataGridViewCheckBoxCell))
                        bool.TryParse((r.Cells["ColumnUpload"] as DataGridViewCheckBoxCell).Value.ToString(), out isSelected);
                    if (!isSelected)
                    {
                        continue;
                    }
                    Dictionary<int, ComboItem> rowToItemMapper = _rowToComboItems[rowIndex];
                    // The description cell's Tag holds the combo position as text: "0" from
                    // AddFile, then whatever SelectedIndexChanged stored. For Tag "1" the row's
                    // second ComboItem is used, and its FileName becomes the value.
                    int selectedOption = int.Parse(r.Cells["ColumnFileDescription"].Tag.ToString());
                    ComboItem selectedItem = rowToItemMapper[selectedOption];
                    xml.DxToSystem.DXFile file = _gridRowsToDXFileMapper[rowIndex];
                    filesToUpload.Add(file, selectedItem.FileName);
                }

                foreach (DataGridViewRow r in dataGridViewAuxiliary.Rows)
                {
                    bool isStorageColumnVisible = r.Cells[AuxiliaryColumnNames.StoragesComboBox].Visible;
                    if (!Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.Description]) &&
                        !Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.FilePath]))
                    {
                        string storageName = "";
                        // The storage name is read only when the storage column is shown. A hidden
                        // column, as for ECM or when the model hides storages, leaves it empty.
                        if (isStorageColumnVisible)
                        {
                            if (Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.StoragesComboBox]))
                            {
                                continue;
                            }
                            storageName = r.Cells[AuxiliaryColumnNames.StoragesComboBox].Value.ToString();
                        }

                        // Each auxiliary row gets a new AuxiliaryFile object as its key, and its
                        // upload value is the path itself.
                        SyncInfo.AuxiliaryFile auxiliaryFile = new SyncInfo.AuxiliaryFile(
                            r.Cells[AuxiliaryColumnNames.FilePath].Value.ToString(),
                            r.Cells[AuxiliaryColumnNames.Description].Value.ToString(),
                            storageName);
                        filesToUpload.Add(auxiliaryFile, auxiliaryFile.Path);
                    }
                }

                return filesToUpload;
            }
        }

        /// <summary>
        /// maps each row index to the options of its file description combo
        /// </summary>
        private Dictionary<int, Dictionary<int, ComboItem>> _rowToComboItems = new Dictionary<int, Dictionary<int, ComboItem>>();
        /// <summary>
        /// One entry of a row's description combo, holding the option's template (returned as
        /// FileName), description and type. In _rowToComboItems the inner keys are the combo
        /// positions, in the order AddFile adds them.
        /// </summary>
        internal class ComboItem
        {
            private string _fileName = "";
            private string _fileDescription = "";
            private string _fileType = "";

            internal ComboItem(string fileName, string fileDesc, string fileType)
            {
                _fileName = fileName;
                _fileDescription = fileDesc;
                _fileType = fileType;
            }
            public string FileName
            {
                get
                {
                    return _fileName;
                }
            }
            public string FileDescription
            {
                get
                {
                    return _fileDescription;
                }
            }
            public string FileType
            {
                get
                {
                    return _fileType;
                }
            }
        }

        /// <summary>
        /// Builds neither the controls nor any model state. Only the constructor that takes a model
        /// prepares the dialog for use.
        /// </summary>
        public FormUploadFiles()
        {

        }
        /// <summary>
        /// Builds a new ECMXml from the system XML path on every read, so each use reads the
        /// check-in label again.
        /// </summary>
        private string CheckInText
        {
            get
            {
                xml.ECMXml ecmXml = new xml.ECMXml(_model._context.SystemXmlPath);
                return ecmXml.CheckInText;
            }
        }
        /// <summary>
        /// Sets the form up from the model. Version options are shown only for ECM when the
        /// configuration does not hide them. The CRM connector hides them, and the auxiliary grid
        /// takes the 45 freed pixels.
        /// </summary>
        public FormUploadFiles(FilesUploadDialogModel model)
        {
            _model = model;
            InitializeComponent();

            // Starts as true so that every connector other than ECM keeps the version group
            // hidden. Only ECM consults the HideVersions setting.
            bool hideVersions = true;
            if (_model.ConnectorType == Consts.ConnectorType.ECM)
            {
                xml.ECMXml ecmXml2 = new xml.ECMXml(model._context.SystemXmlPath);
                hideVersions = ecmXml2.HideVersions;
            }
            if ((_model.ConnectorType == Consts.ConnectorType.CRM) | hideVersions)
            {
                groupBoxVersion.Visible = false;

                dataGridViewAuxiliary.Height += 45;
            }
            else
            {
                // When versions are shown but there are no check-in types, the group stays visible
                // but disabled, and VersionType stays empty.
                if (_model.CheckInTypes == null || _model.CheckInTypes.Count == 0)
                {
                    groupBoxVersion.Enabled = false;
                }
                else
                {
                    groupBoxVersion.Enabled = true;
                    foreach (Consts.CheckInType checkInType in _model.CheckInTypes)
                    {
                        comboBoxVersionOptions.Items.Add(checkInType.DisplayName);
                        // The policy is matched by internal name while the combo holds display
                        // names, and the match's display name is preselected. If no type matches,
                        // nothing is selected.
                        xml.ECMXml ecmXml3 = new xml.ECMXml(_model._context.SystemXmlPath);
                        if (checkInType.InternalName == ecmXml3.CheckInTypePolicy.InternalName)
                            comboBoxVersionOptions.SelectedItem = checkInType.DisplayName;
                    }
                }
            }

            // Hides the open-after-sync checkbox when the base configuration asks for it. The
            // checkbox is still set to checked further down, so OK stores true even when it is
            // hidden.
            xml.BaseXml baseXml = new xml.BaseXml(_model._context.SystemXmlPath);

            if (baseXml.HideOpenAfterSynchCheckBox)
            {
                this.checkBoxOpenRepository.Hide();
            }

            if (_model.ConnectorType == Consts.ConnectorType.ECM)
            {
                _caption = this.CheckInText;
            }

            this.Text = _caption;

            // Turns sorting off on every column, which overrides the designer's Automatic sort on
            // the description column. Row order must not change, or row indexes would stop
            // matching _gridRowsToDXFileMapper and _rowToComboItems. The metadata column is hidden
            // for CRM, and the storage column is hidden for ECM or when storages are not shown.
            foreach (DataGridViewColumn dg in dataGridView1.Columns)
            {
                dg.SortMode = DataGridViewColumnSortMode.NotSortable;

                if (dg.Name == AttachmentColumnNames.ColumnUpload)
                    dg.Width = 50;

                if (dg.Name == "ColumnMetadata")
                {
                    if (_model.ConnectorType == Consts.ConnectorType.CRM)
                        dg.Visible = false;
                    else
                        dg.Width = 70;
                }

                if (dg.Name == AttachmentColumnNames.ColumnStorages)
                {
                    if (_model.ConnectorType == Consts.ConnectorType.ECM || !_model.ShowStoragesColumn)
                        dg.Visible = false;
                }

                // Gives the upload checkbox column TrueValue 1 and FalseValue 0. AddFile assigns
                // this FalseValue to rows that start unchecked.
                if (dg.Index == 0)
                {
                    (dg as DataGridViewCheckBoxColumn).TrueValue = 1;
                    (dg as DataGridViewCheckBoxColumn).FalseValue = 0;
                }
            }
            // Mirrors the project grid. The storage column is hidden for ECM or without storages.
            // The metadata column is hidden for CRM and shown at 70 pixels for ECM, and other
            // connectors keep the designer setting.
            foreach (DataGridViewColumn dg in this.dataGridViewAuxiliary.Columns)
            {
                if (dg.Name == AuxiliaryColumnNames.StoragesComboBox)
                {
                    if (_model.ConnectorType == Consts.ConnectorType.ECM || !_model.ShowStoragesColumn)
                        dg.Visible = false;
                }

                if (dg.Name == AuxiliaryColumnNames.Meatadata)
                {
                    if (_model.ConnectorType == Consts.ConnectorType.CRM)
                        dg.Visible = false;

                    if (_model.ConnectorType == Consts.ConnectorType.ECM)
                    {
                        dg.Visible = true;
                        dg.Width = 70;
                    }
                }
            }

            // Removes the "__c" marker from the resource text, then formats it with the cloud
            // system name as argument 0 and an action word as argument 1. The action word is
            // "synchronization" for CRM and the lower-cased check-in text otherwise.
            string text = Helper.Instance.GetResourceKey("OPEN_CLOUD_AFTER_UPLOAD");
            text = text.Replace("__c", ""); //we do not have context
            if (_model.ConnectorType == Consts.ConnectorType.CRM)
            { checkBoxOpenRepository.Text = string.Format(text, _model.CloudSystemName, "synchronization"); }
            else
            { checkBoxOpenRepository.Text = string.Format(text, _model.CloudSystemName, this.CheckInText.ToLower()); }

            checkBoxOpenRepository.Checked = true;

            // Loads the storage names into the project grid's storage column before any AddFile
            // call. AddFile looks up each file's mapped storage in ColumnStorages.Items.
            InitAttachmentsStoragesCombo(_model.ValidStoragesForSpecificObject);

            _mi = new MenuItem("Delete Row", new EventHandler(DeleteRowContextMenu));
            _contextMenu.MenuItems.Add(_mi);

            if (_model.ConnectorType == Consts.ConnectorType.CRM)
            {
                buttonOK.Text = "Synchronize";
            }
            else
            {
                buttonOK.Text = this.CheckInText;
            }


            // Without auxiliary files the label and grid are hidden, the buttons and checkbox move
            // up 180 pixels, and the form height is set to 260.
            if (!_model.CanUploadAuxiliaryFiles)
            {
                this.labelAuxiliary.Visible = false;
                this.dataGridViewAuxiliary.Visible = false;

                this.buttonCancel.Location = new Point(buttonCancel.Location.X, buttonCancel.Location.Y - 180);
                this.buttonOK.Location = new Point(buttonOK.Location.X, buttonOK.Location.Y - 180);
                this.checkBoxOpenRepository.Location = new Point(checkBoxOpenRepository.Location.X, checkBoxOpenRepository.Location.Y - 180);
                this.Height = 260;
            }

            // InitMetadataSynchInfo may move the project grid up 60 pixels. The column widths are
            // applied last so that they override the widths set earlier in this constructor.
            InitMetadataSynchInfo();

            InitGridColumnsWidth();
        }

        /// <summary>
        /// Fixed pixel widths for both grids. Because this runs last, it replaces the 50 and 70
        /// that the constructor set on the upload and metadata columns.
        /// </summary>
        private void InitGridColumnsWidth()
        {
            #region upload
            dataGridView1.Columns["ColumnUpload"].Width = 40;
            dataGridView1.Columns["ColumnFileType"].Width = 168;
            dataGridView1.Columns["ColumnFileDescription"].Width = 139;
            dataGridView1.Columns["ColumnStorages"].Width = 145;
            dataGridView1.Columns["ColumnMetadata"].Width = 68;
            #endregion

            #region auxiliary
            dataGridViewAuxiliary.Columns["Browse"].Width = 40;
            dataGridViewAuxiliary.Columns["FilePath"].Width = 142;
            dataGridViewAuxiliary.Columns["Description"].Width = 143;
            dataGridViewAuxiliary.Columns["storagesComboBox"].Width = 145;
            dataGridViewAuxiliary.Columns["Metadata"].Width = 68;
            #endregion
        }

        /// <summary>
        /// When the user may choose a sync direction, fills three options and selects the first.
        /// Otherwise it hides the sync controls and the price book, moves the project label and
        /// grid up 60 pixels, and makes the grid 60 pixels taller.
        /// </summary>
        private void InitMetadataSynchInfo()
        {
            if (_model.AllowUserSelectMetadataSynchDirection)
            {
                comboBoxMetadataSyncDirection.Items.Clear();
                comboBoxMetadataSyncDirection.Items.Add("Complete");
                comboBoxMetadataSyncDirection.Items.Add("From " + _model._context.Application.Name + " to " + _model.CloudSystemName);
                comboBoxMetadataSyncDirection.Items.Add("From " + _model.CloudSystemName + " to " + _model._context.Application.Name);
                // Setting SelectedIndex raises comboBoxMetadataSyncDirection_SelectedIndexChanged
                // at once. That calls SetCheckBoxSynchLineItems before the remembered choice is
                // read from configuration below. The second call at the end then applies the
                // configured value.
                comboBoxMetadataSyncDirection.SelectedIndex = 0;

                //init line items synch

                xml.CRMXml crmXml = new xml.CRMXml(_model._context.SystemXmlPath);
                // The starting value of the remembered user choice: checked for Optional and
                // unchecked for Default.
                if (crmXml.IsBaseObjectContainLineItems(_model.BaseObjectName))
                {
                    if (crmXml.LineItemsSyncMode == Consts.ShowMode.Optional)
                        _lastCheckBoxSynchLineItemsThatUserChecked = true;
                    if (crmXml.LineItemsSyncMode == Consts.ShowMode.Default)
                        _lastCheckBoxSynchLineItemsThatUserChecked = false;
                }

                SetCheckBoxSynchLineItems();
            }
            else
            {
                this.labelMetadataSync.Visible = false;
                this.labelSynchAttributes.Visible = false;
                this.comboBoxMetadataSyncDirection.Visible = false;
                this.checkBoxSynchLineItems.Visible = false;
                EnablePriceBookCombo(false);

                //move up
                this.labelPleaseSelectDesignXpertFilesToUpload.Location = new Point(labelPleaseSelectDesignXpertFilesToUpload.Location.X, labelPleaseSelectDesignXpertFilesToUpload.Location.Y - 60);
                this.dataGridView1.Location = new Point(dataGridView1.Location.X, dataGridView1.Location.Y - 60);
                this.dataGridView1.Height += 60;
            }
        }

        /// <summary>
        /// Applies the configured line-item mode for CRM only. Mandatory forces the box checked
        /// and disabled. Optional and Default restore the user's last choice. Objects without
        /// line items get the box off and the price book hidden.
        /// </summary>
        private void SetCheckBoxSynchLineItems()
        {
            // Only CRM is handled. For other connectors the line-item checkbox is left as it is.
            if (_model.ConnectorType == Consts.ConnectorType.CRM)
            {
                xml.CRMXml crmXml = new xml.CRMXml(_model._context.SystemXmlPath);

                if (crmXml.IsBaseObjectContainLineItems(_model.BaseObjectName))
                {
                    // Optional and Default both restore the remembered choice and differ only in
                    // the starting value set in InitMetadataSynchInfo. Any other mode leaves
                    // Checked and Enabled unchanged but still shows the price book.
                    bool check = _lastCheckBoxSynchLineItemsThatUserChecked;

                    switch (crmXml.LineItemsSyncMode)
                    {
                        case Consts.ShowMode.Optional:
                            {
                                checkBoxSynchLineItems.Checked = check;
                                checkBoxSynchLineItems.Enabled = true;

                                break;
                            }
                        case Consts.ShowMode.Mandatory:
                            {
                                checkBoxSynchLineItems.Checked = true;
                                checkBoxSynchLineItems.Enabled = false;

                                break;
                            }
                        case Consts.ShowMode.Default:
                            {
                                checkBoxSynchLineItems.Checked = check;
                                checkBoxSynchLineItems.Enabled = true;

                                break;
                            }
                    }
                    // Setting Checked above may raise checkBoxSynchLineItems_CheckedChanged, which
                    // can hide the price book. This call runs after it, and EnablePriceBookCombo
                    // still hides the combo when there is no current price book.
                    EnablePriceBookCombo(true);
                }
                else
                {
                    checkBoxSynchLineItems.Enabled = false;
                    checkBoxSynchLineItems.Checked = false;
                    EnablePriceBookCombo(false);
                }
            }
        }

        /// <summary>
        /// Hides the price book label and combo when disabled or when the model has no current
        /// price book. Otherwise it clears the combo, refills it from AvailablePriceBooks and
        /// selects CurrentPriceBook.
        /// </summary>
        private void EnablePriceBookCombo(bool enable)
        {
            if (!enable || string.IsNullOrEmpty(_model.CurrentPriceBook))
            {
                this.labelPriceBook.Visible = false;
                this.comboBoxPriceBook.Visible = false;
            }
            else
            {
                this.labelPriceBook.Visible = true;
                this.comboBoxPriceBook.Visible = true;
                this.comboBoxPriceBook.Items.Clear();
                foreach (string s in _model.AvailablePriceBooks)
                {
                    this.comboBoxPriceBook.Items.Add(s);
                }
                this.comboBoxPriceBook.SelectedItem = _model.CurrentPriceBook;
            }
        }

        /// <summary>
        /// Project attribute that holds the saved auxiliary rows, built from the cloud system name:
        /// "Repo" gives ".RepoAuxiliaryInfo". It is read with an empty group name and written under
        /// CloudGroupAttrName.
        /// </summary>
        private string AuxiliaryInfoAttribute
        {
            get
            {
                return "." + _model.CloudSystemName + "AuxiliaryInfo";
            }
        }

        /// <summary>
        /// Reads the saved auxiliary XML into AuxiliaryFilesMetadata and AuxiliaryFilesComments.
        /// Each metadata item becomes a column-to-ProjectAttrToListColumnPair entry. A type text of
        /// CalcAttribute or RegularAttribute maps to that enum value, and any other text maps to
        /// Static. Entries already present for a path are kept, and parse errors are logged rather
        /// than thrown.
        /// </summary>
        private void InitAuxiliaryMetadata()
        {
            try
            {
                if (_model._context.Project == null) return;

                string xml = _model._context.Project.GetAttributeValue("", AuxiliaryInfoAttribute);

                if (string.IsNullOrEmpty(xml))
                    return;

                XmlDocument doc = new XmlDocument();
                doc.LoadXml(xml);
                XmlNodeList fileNodes = doc.DocumentElement.GetElementsByTagName("file");
                if (fileNodes == null) return;
                foreach (XmlNode fileNode in fileNodes)
                {
                    XmlNode metadataNode = fileNode.SelectSingleNode("metadata");
                    if (metadataNode == null) return;
                    XmlNodeList metaDataItems = metadataNode.SelectNodes("item");
                    if (metaDataItems == null) return;

                    string filePath = fileNode.Attributes["path"].Value;
                    Dictionary<string, ProjectAttrToListColumnPair> metaData = new Dictionary<string, ProjectAttrToListColumnPair>();
                    for (int i = 0; i < metaDataItems.Count; i++)
                    {
                        XmlNode item = metaDataItems[i];
                        // Each item passes through UpgradeXmlNodeMetadata before it is read. After
                        // that it must have a type attribute plus destination and source children.
                        Helper.Instance.UpgradeXmlNodeMetadata(ref item);
                        string type = item.Attributes["type"].Value;
                        string column = item.SelectSingleNode("destination").InnerText;
                        string value = item.SelectSingleNode("source").InnerText;

                        ListColumnMetadata.MetadataSourceType myType =
                            ListColumnMetadata.MetadataSourceType.Static;
                        if (type == ListColumnMetadata.MetadataSourceType.CalcAttribute.ToString())
                            myType = ListColumnMetadata.MetadataSourceType.CalcAttribute;
                        else if (type == ListColumnMetadata.MetadataSourceType.RegularAttribute.ToString())
                            myType = ListColumnMetadata.MetadataSourceType.RegularAttribute;
                        // A repeated destination column within one file makes Add throw. The catch
                        // below logs it, and loading stops there.
                        metaData.Add(column, new ProjectAttrToListColumnPair(column, myType, value));

                    }
                    if (!AuxiliaryFilesMetadata.ContainsKey(filePath))
                        AuxiliaryFilesMetadata.Add(filePath, metaData);

                    if (fileNode.SelectSingleNode("comment") != null)
                    {
                        string comment = fileNode.SelectSingleNode("comment").InnerText;
                        if (!AuxiliaryFilesComments.ContainsKey(filePath))
                            AuxiliaryFilesComments.Add(filePath, comment);
                    }
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
        }

        /// <summary>
        /// Removes the auxiliary row whose index the header click stored in the menu Tag. Failures
        /// are swallowed, and the Tag is cleared either way so a stale index is not reused.
        /// </summary>
        private void DeleteRowContextMenu(object sender, EventArgs e)
        {
            try
            {
                if (_contextMenu.Tag == null || String.IsNullOrEmpty(_contextMenu.Tag.ToString()))
                    return;

                this.dataGridViewAuxiliary.Rows.RemoveAt(Convert.ToInt32(_contextMenu.Tag));
            }
            catch (Exception) { }
            finally
            {
                _contextMenu.Tag = null;
            }
        }

        /// <summary>
        /// Refills the project grid's storage column with the given names, each with its first
        /// letter upper-cased. AddFile checks the mapped storages against these upper-cased items.
        /// </summary>
        private void InitAttachmentsStoragesCombo(List<string> storages)
        {
            if (this.ColumnStorages == null)
                ColumnStorages = new DataGridViewComboBoxColumn();

            this.ColumnStorages.Items.Clear();
            foreach (string storage in storages)
            {
                ColumnStorages.Items.Add(Helper.Instance.MakeFirstLetterUpper(storage));
            }
        }

        /// <summary>
        /// Loads the storage names into the auxiliary storage column and adjusts row 0, which is
        /// the grid's new-row placeholder. It then adds one row per saved file element. The items
        /// must be loaded before ChangeStorageCellTypeToTextBox runs, because that method decides
        /// by the item count.
        /// </summary>
        private void InitAuxiliaryGrid(List<string> storages)
        {
            if (this.storagesComboBox == null)
                storagesComboBox = new DataGridViewComboBoxColumn();

            this.storagesComboBox.Items.Clear();
            foreach (string storage in storages)
            {
                this.storagesComboBox.Items.Add(Helper.Instance.MakeFirstLetterUpper(storage));
            }
            ChangeStorageCellTypeToTextBox(0);


            try
            {
                string xml = _model._context.Project.GetAttributeValue("", AuxiliaryInfoAttribute);
                if (!string.IsNullOrEmpty(xml))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(xml);
                    XmlNodeList fileNodes = doc.DocumentElement.GetElementsByTagName("file");
                    foreach (XmlNode fileNode in fileNodes)
                    {
                        // Each file element needs path, desc and storage attributes. If one is
                        // missing, the read throws, the error is logged, and later rows are not
                        // loaded.
                        string path = fileNode.Attributes["path"].InnerText;
                        string desc = fileNode.Attributes["desc"].InnerText;
                        string storage = fileNode.Attributes["storage"].InnerText;
                        // Rows.Add raises RowsAdded, so ChangeStorageCellTypeToTextBox has already
                        // run for this row before its values are set.
                        int newRowIndex = this.dataGridViewAuxiliary.Rows.Add();
                        dataGridViewAuxiliary.Rows[newRowIndex].Cells[AuxiliaryColumnNames.FilePath].Value = path;
                        dataGridViewAuxiliary.Rows[newRowIndex].Cells[AuxiliaryColumnNames.Description].Value = desc;
                        // The saved storage is matched against the raw storage names, but the cell
                        // shows it with its first letter upper-cased. A name that is not in the
                        // list leaves the storage cell empty.
                        if (storages.Contains(storage))
                        {
                            // On synch, if only one storage available it should be hard coded to available storage
                            // On ECM, keep the empty combobox cell with possibilities to select.
                            if (_model.ValidStoragesForSpecificObject.Count == 1)
                            {
                                dataGridViewAuxiliary.Rows[newRowIndex].Cells[AuxiliaryColumnNames.StoragesComboBox] = new DataGridViewTextBoxCell();
                                dataGridViewAuxiliary.Rows[newRowIndex].Cells[AuxiliaryColumnNames.StoragesComboBox].ReadOnly = true;
                                dataGridViewAuxiliary.Rows[newRowIndex].Cells[AuxiliaryColumnNames.StoragesComboBox].Style.SelectionBackColor = Color.White;
                                dataGridViewAuxiliary.Rows[newRowIndex].Cells[AuxiliaryColumnNames.StoragesComboBox].Style.SelectionForeColor = Color.Black;
                            }
                            dataGridViewAuxiliary.Rows[newRowIndex].Cells[AuxiliaryColumnNames.StoragesComboBox].Value = Helper.Instance.MakeFirstLetterUpper(storage);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
        }

        /// <summary>
        /// Rows the user types in and rows added in code both go through the same storage-cell
        /// adjustment, through these two handlers.
        /// </summary>
        private void dataGridViewAuxiliary_UserAddedRow(object sender, System.Windows.Forms.DataGridViewRowEventArgs e)
        {
            ChangeStorageCellTypeToTextBox(e.Row.Index);
        }

        private void dataGridViewAuxiliary_RowsAdded(object sender, System.Windows.Forms.DataGridViewRowsAddedEventArgs e)
        {
            ChangeStorageCellTypeToTextBox(e.RowIndex);
        }

        /// <summary>
        /// Check the storage column and determine if it's in edit (onSynch, if only one storage available cell should be textbox, readonly)
        /// </summary>
        private void ChangeStorageCellTypeToTextBox(int rowIndex)
        {
            // Acts only when the column holds exactly one storage, and only on a cell that is
            // still a combo. Cells that are already text cells are left alone, so repeated calls
            // for the same row do nothing more. The text cell takes the first valid storage name.
            if (this.storagesComboBox.Items != null && this.storagesComboBox.Items.Count == 1)
            {
                if (dataGridViewAuxiliary.Rows[rowIndex].Cells[AuxiliaryColumnNames.StoragesComboBox] is DataGridViewComboBoxCell)
                {
                    dataGridViewAuxiliary.Rows[rowIndex].Cells[AuxiliaryColumnNames.StoragesComboBox] = new DataGridViewTextBoxCell();
                    dataGridViewAuxiliary.Rows[rowIndex].Cells[AuxiliaryColumnNames.StoragesComboBox].ReadOnly = true;
                    dataGridViewAuxiliary.Rows[rowIndex].Cells[AuxiliaryColumnNames.StoragesComboBox].Style.SelectionBackColor = Color.White;
                    dataGridViewAuxiliary.Rows[rowIndex].Cells[AuxiliaryColumnNames.StoragesComboBox].Style.SelectionForeColor = Color.Black;

                    System.Collections.Generic.List<string>.Enumerator storages = _model.ValidStoragesForSpecificObject.GetEnumerator();

                    string storagename = "";
                    if (storages.MoveNext()) storagename = storages.Current.ToString();
                    dataGridViewAuxiliary.Rows[rowIndex].Cells[AuxiliaryColumnNames.StoragesComboBox].Value = storagename;
                }
            }
        }

        public void AddConfigSetFile(xml.DxToSystem.DXFile dxFile, string xml)
        {
            FilesToUpload.Add(dxFile, xml);
        }

        /// <summary>
        /// Loads the saved auxiliary rows, reloads the project grid's storage column, then reads
        /// the saved metadata and comments. Each call appends the saved rows to the grid again.
        /// </summary>
        public void AddAuxiliaryFiles()
        {
            InitAuxiliaryGrid(_model.ValidStoragesForSpecificObject);
            InitAttachmentsStoragesCombo(_model.ValidStoragesForSpecificObject);

            InitAuxiliaryMetadata();
        }

        /// <summary>
        /// Appends one project row for dxFile. The file needs at least one option, because the
        /// first option supplies the default description and its template is used to look up the
        /// type shown. The mapping key is the current map count, which equals the new row's index
        /// as long as rows enter only here; this grid forbids user adds and deletes.
        /// </summary>
        public void AddFile(xml.DxToSystem.DXFile dxFile, bool isSelected = true)
        {
            _gridRowsToDXFileMapper.Add(_gridRowsToDXFileMapper.Count, dxFile);

            DataGridViewRow row = new DataGridViewRow();
            Dictionary<int, ComboItem> itemMapper = new Dictionary<int, ComboItem>();

            DataGridViewCheckBoxCell cell0 = new DataGridViewCheckBoxCell();
            cell0.Value = true;
            row.Cells.Add(cell0);

            DataGridViewComboBoxCell cell1 = new DataGridViewComboBoxCell();
            string defaultFileRelativePath = null;
            string defaultFileDescription = null;
            foreach (xml.DxToSystem.DXFile.Option option in dxFile.Options.Values)
            {
                int index = cell1.Items.Add(option.Description);
                if (defaultFileRelativePath == null)
                {
                    defaultFileRelativePath = option.Template;
                }
                if (defaultFileDescription == null)
                {
                    defaultFileDescription = option.Description;
                }

                // The inner key equals the position returned by Items.Add, because both start at 0
                // and grow together.
                itemMapper.Add(itemMapper.Count, new ComboItem(option.Template, option.Description, option.Type));
            }

            DataGridViewTextBoxCell cell2 = new DataGridViewTextBoxCell();
            // The options collection is indexed by the first option's template. A "ConfigSets"
            // type is shown as "ConfigSet", and InitMetadata turns it back before matching.
            cell2.Value = dxFile.Options[defaultFileRelativePath].Type;
            if (cell2.Value.ToString() == "ConfigSets")
                cell2.Value = "ConfigSet";
            row.Cells.Add(cell2);

            // Cells are added in column order: upload, type, then description.
            row.Cells.Add(cell1);

            // Rows.Add returns the index used as the key into _rowToComboItems, and it equals the
            // _gridRowsToDXFileMapper key added at the top.
            int ind = dataGridView1.Rows.Add(row);

            _rowToComboItems.Add(ind, itemMapper);

            // For ECM, a file whose first option is of the project file type is always forced like
            // a mandatory row: it is read-only and drawn with the fixed checkbox.
            bool isCalranexProjectNode = false;
            if (_model.ConnectorType == Consts.ConnectorType.ECM)
            {
                if (dxFile.GetOption(0).Type == xml.BaseXml.ProjectFileTypeName) isCalranexProjectNode = true;
            }

            // Forced rows keep the true value set above and turn gray. They also get the
            // "hideCheckbox" Tag, which dataGridView1_Paint uses to draw a disabled checked box
            // over the cell.
            if (dxFile.ShowMode == Consts.ShowMode.Mandatory || isCalranexProjectNode)
            {
                row.Cells["ColumnUpload"].ReadOnly = true;
                row.Cells["ColumnUpload"].Style.ForeColor = Color.Gray;
                dataGridView1.Rows[ind].Tag = "hideCheckbox";
            }
            else if (dxFile.ShowMode == Consts.ShowMode.Optional)
            {
                row.Cells["ColumnUpload"].ReadOnly = false;
                (row.Cells["ColumnUpload"] as DataGridViewCheckBoxCell).Selected = true;
            }
            else if (dxFile.ShowMode == Consts.ShowMode.Default)
            {
                row.Cells["ColumnUpload"].ReadOnly = false;
                (row.Cells["ColumnUpload"] as DataGridViewCheckBoxCell).Selected = false;
                // Default rows start unchecked. The cell value is set to the column's FalseValue
                // instead of false, so it matches the 1/0 values set on column 0 in the
                // constructor.
                DataGridViewCheckBoxCell hackT = (DataGridViewCheckBoxCell)dataGridView1.Rows[ind].Cells[0];
                hackT.Value = hackT.FalseValue;
            }

            // A single option makes the description read-only. With one combo item the drop-down
            // button is hidden as well.
            if (dxFile.Options.Count == 1)
            {
                row.Cells["ColumnFileDescription"].ReadOnly = true;
            }

            if ((row.Cells["ColumnFileDescription"] as DataGridViewComboBoxCell).Items.Count == 1)
            {
                (row.Cells["ColumnFileDescription"] as DataGridViewComboBoxCell).DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            }

            row.Cells["ColumnFileType"].ReadOnly = true;
            row.Cells["ColumnFileDescription"].Value = defaultFileDescription;
            row.Cells["ColumnFileDescription"].ToolTipText = defaultFileRelativePath;
            // Tag "0" marks option 0 as chosen. SelectedIndexChanged updates it, and FilesToUpload
            // reads it.
            row.Cells["ColumnFileDescription"].Tag = "0";


            // When storages exist, the file's mapped storage is used if it appears among the
            // column items, and otherwise the model default is used. A non-empty result is then
            // given an upper-case first letter to match the items.
            if (_model.ValidStoragesForSpecificObject.Count > 0)
            {
                if (ColumnStorages.Items.Contains(dxFile.Mapping.Storage))
                    row.Cells[AttachmentColumnNames.ColumnStorages].Value = dxFile.Mapping.Storage;
                else
                    row.Cells[AttachmentColumnNames.ColumnStorages].Value = _model.DefaultStorage;

                if (row.Cells[AttachmentColumnNames.ColumnStorages].Value != null &&
                    row.Cells[AttachmentColumnNames.ColumnStorages].Value.ToString().Length > 0)
                {
                    string storageName = row.Cells[AttachmentColumnNames.ColumnStorages].Value.ToString();
                    row.Cells[AttachmentColumnNames.ColumnStorages].Value = Helper.Instance.MakeFirstLetterUpper(storageName);
                }
            }

            // InitMetadata needs the row to be in the grid and the DXFile map entry to exist, and
            // both are in place here. The comment is seeded only once per DXFile.
            InitMetadata(row);
            if (!this.DXFilesComments.ContainsKey(dxFile))
                this.DXFilesComments.Add(dxFile, dxFile.Comment);
        }

        /// <summary>
        /// Leaves header cells and the storage column (index 3) alone. All other cells get a white
        /// selection color so the grid shows no highlight. Rows whose upload cell is editable also
        /// get a white background, which clears any earlier color.
        /// </summary>
        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (!(e.ColumnIndex >= 0 && e.RowIndex >= 0) || e.ColumnIndex == 3) return;

            if (dataGridView1.Rows[e.RowIndex].Cells["ColumnUpload"].ReadOnly)
            {
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionBackColor = System.Drawing.Color.White;
            }
            else
            {
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = System.Drawing.Color.White;
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionBackColor = System.Drawing.Color.White;
            }
        }

        /// <summary>
        /// Draws a disabled checked box over the upload cell of each row tagged "hideCheckbox",
        /// offset 7 pixels from the cell's center. A row outside the view has an empty display
        /// rectangle, so its point lands near the top edge and the Y &lt; 10 test skips it.
        /// </summary>
        private void dataGridView1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                if (dataGridView1.Rows[i].Tag == "hideCheckbox")
                {
                    Rectangle rectangle = dataGridView1.GetCellDisplayRectangle(0, i, true);
                    Point pt = new Point(rectangle.X + dataGridView1.Rows[i].Cells[0].Size.Width / 2 - 7,
                        rectangle.Y + dataGridView1.Rows[i].Cells[0].Size.Height / 2 - 7);

                    if (pt.Y < 10) continue;

                    CheckBoxRenderer.DrawCheckBox(e.Graphics, pt,
                        rectangle, "", null,
                        false, System.Windows.Forms.VisualStyles.CheckBoxState.CheckedDisabled);
                }
            }
        }

        private void dataGridView1_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
        {
        }

        /// <summary>
        /// Casts every editing control shown by this grid to ComboBox. The only editable cells that
        /// use one are the description and storage combos, because the type column is read-only.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ((ComboBox)e.Control).SelectedIndexChanged += new EventHandler(this.SelectedIndexChanged);
        }

        /// <summary>
        /// Keeps a row in step with its chosen description. The combo position picks the row's
        /// ComboItem; its type fills the type cell, its template becomes the tooltip, and the
        /// position is stored in the Tag. Changes in the storage combo (column 3) are ignored.
        /// </summary>
        private void SelectedIndexChanged(object sender, EventArgs e)
        {
            //if column==storage do nothing
            if (dataGridView1.CurrentCell.ColumnIndex == 3) return;

            Dictionary<int, ComboItem> combos = _rowToComboItems[dataGridView1.CurrentRow.Index];
            ComboItem comboItem = combos[(sender as ComboBox).SelectedIndex];

            dataGridView1.CurrentRow.Cells["ColumnFileType"].Value = comboItem.FileType;
            dataGridView1.CurrentRow.Cells["ColumnFileDescription"].ToolTipText = comboItem.FileName;
            dataGridView1.CurrentRow.Cells["ColumnFileDescription"].Tag = (sender as ComboBox).SelectedIndex.ToString();
        }

        /// <summary>
        /// The order of steps matters. If validation fails, the dialog stays open and nothing is
        /// saved. The missing-metadata warning comes before saving, and the auxiliary XML is
        /// written to the project before DialogResult closes the modal dialog.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!ValidateDataGridViewAuxiliary()) return;

            WarnForMissingMetadataInfo();

            SaveAuxiliaryInfoInProject();
            ElterixLogger.Instance.DefaultLogger.WriteInfo("User press on OK button");
            _openCouldAfterUpload = this.checkBoxOpenRepository.Checked;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Writes the auxiliary rows that pass the NumAuxiliaryFiles filter as an auxFiles XML
        /// document. InitAuxiliaryGrid and InitAuxiliaryMetadata read it back the next time the
        /// dialog opens. Attribute values are escaped, while metadata names and values go into
        /// CDATA sections unescaped. The project is saved right after the attribute is set.
        /// </summary>
        private void SaveAuxiliaryInfoInProject()
        {
            StringBuilder xml = new StringBuilder();
            xml.Append("<auxFiles>");
            foreach (DataGridViewRow r in this.dataGridViewAuxiliary.Rows)
            {
                bool isStorageColumnVisible = r.Cells[AuxiliaryColumnNames.StoragesComboBox].Visible;
                if (!Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.Description]) &&
                    !Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.FilePath]))
                {
                    if (isStorageColumnVisible)
                    {
                        if (Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.StoragesComboBox]))
                        {
                            continue;
                        }
                    }

                    string storageName = "";
                    string filePath = r.Cells[AuxiliaryColumnNames.FilePath].Value.ToString();
                    string fileDesc = r.Cells[AuxiliaryColumnNames.Description].Value.ToString();
                    // Storage is written only for CRM. For other connectors the attribute is
                    // saved as an empty string.
                    if (_model.ConnectorType == Consts.ConnectorType.CRM)
                        storageName = r.Cells[AuxiliaryColumnNames.StoragesComboBox].Value.ToString();

                    // Example: the path C:\a&b.txt is written as path = 'C:\a&amp;b.txt'.
                    // SecurityElement.Escape also escapes apostrophes, so the single-quoted values
                    // stay well formed.
                    xml.Append("<file path = '" + System.Security.SecurityElement.Escape(filePath) +
                        "' desc='" + System.Security.SecurityElement.Escape(fileDesc) +
                        "' storage='" + System.Security.SecurityElement.Escape(storageName) + "'>");
                    if (AuxiliaryFilesMetadata.ContainsKey(filePath))
                    {
                        xml.Append("<metadata>");
                        Dictionary<string, ProjectAttrToListColumnPair> metaData = AuxiliaryFilesMetadata[filePath];
                        foreach (string col in metaData.Keys)
                        {
                            ProjectAttrToListColumnPair par = metaData[col];

                            string colName = par.ColumnDisplayName;
                            string value = par.Value;
                            string type = par.SourceType.ToString();

                            string item = "<item type='" + type + "'><destination><![CDATA[" + colName + "]]></destination><source><![CDATA[" + value + "]]></source></item>";
                            xml.Append(item);
                        }

                        string comment = "";
                        if (AuxiliaryFilesComments.ContainsKey(filePath)) comment = AuxiliaryFilesComments[filePath];
                        xml.Append("</metadata>");
                        xml.Append("<comment>" + System.Security.SecurityElement.Escape(comment) + "</comment>");

                    }
                    xml.Append("</file>");
                }
            }
            xml.Append("</auxFiles>");

            _model._context.Project.SetAttributeValue(CloudGroupAttrName, AuxiliaryInfoAttribute, xml.ToString());
            _model._context.Project.SaveProject();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteInfo("User press on Cancel button");
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// F1 and the title-bar help button open the "Synchronize" help topic for CRM only. Other
        /// connectors get no help.
        /// </summary>
        private void FormUploadFiles_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            if (_model.ConnectorType == Consts.ConnectorType.CRM)
            {
                HelpManager.RunHelp("Synchronize");
            }
        }

        private void FormUploadFiles_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            if (_model.ConnectorType == Consts.ConnectorType.CRM)
            {
                HelpManager.RunHelp("Synchronize");
            }
        }

        /// <summary>
        /// Runs its checks in this order and stops at the first group that fails. Every row with a
        /// path but no description is marked, and one message is shown. A path that does not exist
        /// marks only the first such row. A complete row whose visible storage cell is empty marks
        /// only the first such row. Clicking or entering a marked cell clears its color.
        /// </summary>
        private bool ValidateDataGridViewAuxiliary()
        {
            bool valid = true;

            //auxiliary file has file path, but descriotion empty
            foreach (DataGridViewRow r in this.dataGridViewAuxiliary.Rows)
            {
                if (!Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.FilePath]) &&
                    Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.Description]))
                {
                    valid = false;
                    r.Cells[AuxiliaryColumnNames.Description].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                }
            }

            if (!valid)
            {
                MessageBox.Show(this, "A value must be entered for the \"File Description\" column.", "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (!valid) return valid;

            //not existing file
            foreach (DataGridViewRow r in this.dataGridViewAuxiliary.Rows)
            {
                if (!Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.FilePath]))
                {
                    if (!File.Exists(r.Cells[AuxiliaryColumnNames.FilePath].Value.ToString()))
                    {
                        r.Cells[AuxiliaryColumnNames.FilePath].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                        string msg = "Auxiliary source file not found: '{0}'.\nVerify that the file exists and that you can access it.";
                        MessageBox.Show(this, string.Format(msg, r.Cells[AuxiliaryColumnNames.FilePath].Value.ToString()),
                            "Auxiliary File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }
            }
            if (!valid) return valid;

            //auxiliary file has no cloudFolder
            foreach (DataGridViewRow r in this.dataGridViewAuxiliary.Rows)
            {
                if (!r.Cells[AuxiliaryColumnNames.StoragesComboBox].Visible)
                {
                    continue;
                }
                else if (!Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.FilePath])
                    && !Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.Description])
                    && Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.StoragesComboBox]))
                {
                    r.Cells[AuxiliaryColumnNames.StoragesComboBox].Style.BackColor = Helper.Instance.InvalidGridCellBackgroundColor;
                    MessageBox.Show(this, "A value must be selected from the \"Repository\" dropdown list.", "Missing Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            }

            //check for duplicate between file paths
            Dictionary<string, string> paths = new Dictionary<string, string>();
            // Compares path strings exactly, and shows a message for each repeat.
            foreach (DataGridViewRow r in this.dataGridViewAuxiliary.Rows)
            {
                if (!Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.FilePath]))
                {
                    if (paths.ContainsKey(r.Cells[AuxiliaryColumnNames.FilePath].Value.ToString()))
                    {
                        MessageBox.Show(this, "File " + r.Cells[AuxiliaryColumnNames.FilePath].Value.ToString() +
                            " already selected.", "Duplicate Information", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        paths.Add(r.Cells[AuxiliaryColumnNames.FilePath].Value.ToString(),
                            r.Cells[AuxiliaryColumnNames.FilePath].Value.ToString());
                    }
                }
            }

            return valid;
        }

        /// <summary>
        /// In the auxiliary grid's designer order, column 1 is Browse and column 4 is Metadata.
        /// </summary>
        private void dataGridViewAuxiliary_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                OnAuxiliaryBrowse(sender, e);
            }
            else if (e.ColumnIndex == 4)
            {
                OnAuxiliaryProperties(sender, e);
            }
        }

        /// <summary>
        /// Cell 0 is the FilePath column, and without a path there is no metadata key, so the user
        /// is asked to pick a file first. Otherwise the path's metadata (an empty dictionary when
        /// none is stored) and its comment go to FormFileMetadata. On OK both are replaced with the
        /// dialog's results, and the dialog is disposed in every case.
        /// </summary>
        private void OnAuxiliaryProperties(object sender, DataGridViewCellEventArgs e)
        {
            if (dataGridViewAuxiliary.Rows[e.RowIndex].Cells[0] == null ||
                (dataGridViewAuxiliary.Rows[e.RowIndex].Cells[0].Value == null))
            {
                MessageBox.Show(this, "You must select a file first.", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                FormFileMetadata formFileMetadata = null;
                try
                {
                    WarnForMissingMetadataInfo();

                    Dictionary<string, ProjectAttrToListColumnPair> metaData = new Dictionary<string, ProjectAttrToListColumnPair>();
                    string filePath = dataGridViewAuxiliary.Rows[e.RowIndex].Cells[0].Value.ToString();
                    if (AuxiliaryFilesMetadata.ContainsKey(filePath))
                        metaData = AuxiliaryFilesMetadata[filePath];

                    string comment = "";
                    if (AuxiliaryFilesComments.ContainsKey(filePath))
                        comment = AuxiliaryFilesComments[filePath];

                    string errorMessage = "";
                    Consts.ReturnCode returnCode = Consts.ReturnCode.Success;

                    formFileMetadata = new FormFileMetadata();
                    formFileMetadata.Initialize(metaData,
                        _model.ListFieldsMetadata, Convert.ToInt64(_model._context.Project.ProjectId), RegularAttibutes, CalcAttibutes,
                        comment, false, out errorMessage, ref returnCode);
                    DialogResult dr = formFileMetadata.ShowDialog();
                    if (dr == DialogResult.OK)
                    {
                        AuxiliaryFilesMetadata[filePath] = formFileMetadata.RowMetadata;
                        AuxiliaryFilesComments[filePath] = formFileMetadata.Comment;
                    }
                }
                finally
                {
                    if (formFileMetadata != null)
                    {
                        formFileMetadata.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Lets the user pick several files, starting in the application's bin folder. Paths
        /// already in the grid are compared in lower case, so C:\A.txt and c:\a.txt count as the
        /// same file, and the repeat is reported instead of added. New rows pass through RowsAdded,
        /// and their path cell background is reset to white.
        /// </summary>
        private void OnAuxiliaryBrowse(object sender, DataGridViewCellEventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.InitialDirectory = _model._context.BinPath;
            ofd.Multiselect = true;

            Dictionary<string, string> existing = new Dictionary<string, string>();
            foreach (DataGridViewRow r in this.dataGridViewAuxiliary.Rows)
            {
                if (!Helper.Instance.IsCellEmpty(r.Cells[AuxiliaryColumnNames.FilePath]))
                    existing.Add(r.Cells[AuxiliaryColumnNames.FilePath].Value.ToString().ToLower(),
                        r.Cells[AuxiliaryColumnNames.FilePath].Value.ToString().ToLower());
            }

            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                string[] fileNames = ofd.FileNames;
                foreach (string filepath in fileNames)
                {
                    if (existing.ContainsKey(filepath.ToLower()))
                    {
                        MessageBox.Show(this, "File " + filepath + " already selected.", this._caption,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        int newRowIndex = this.dataGridViewAuxiliary.Rows.Add();
                        dataGridViewAuxiliary.Rows[newRowIndex].Cells[AuxiliaryColumnNames.FilePath].Value = filepath;
                        dataGridViewAuxiliary.Rows[newRowIndex].Cells[AuxiliaryColumnNames.FilePath].Style.BackColor = Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// Entering the description cell (2) or the storage cell (3) clears the invalid-color mark
        /// that validation may have set.
        /// </summary>
        private void dataGridViewAuxiliary_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            if ((e.RowIndex >= 0) && ((e.ColumnIndex == 2) || (e.ColumnIndex == 3)))
            {
                dataGridViewAuxiliary.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// ECM only. This finds the metadata template for a project file by matching the row's type
        /// and description against the configured files. The first match wins and the result is
        /// cached in DXFilesMetadata, so it is built once per file. If nothing matches, no entry is
        /// added.
        /// </summary>
        private void InitMetadata(DataGridViewRow row)
        {
            if (_model.ConnectorType != Consts.ConnectorType.ECM) return;

            bool found = false;
            Dictionary<string, ProjectAttrToListColumnPair> metaData = null;

            xml.DxToSystem.DXFile dxFile = _gridRowsToDXFileMapper[row.Index];
            if (DXFilesMetadata.ContainsKey(dxFile))
                metaData = DXFilesMetadata[dxFile];
            else
            {
                metaData = new Dictionary<string, ProjectAttrToListColumnPair>();

                //type: Model or Estimate, From the drop-down
                string type = row.Cells["ColumnFileType".ToString()].Value.ToString();
                //file name: From the drop-down
                string fileName = row.Cells["ColumnFileDescription".ToString()].Value.ToString();

                string filename = "";

                xml.ECMXml xml = new xml.ECMXml(_model._context.SystemXmlPath);
                // The grid shows "ConfigSet" while the configuration uses "ConfigSets", so the
                // type is converted back before comparing.
                if (type.ToString() == "ConfigSet") type = "ConfigSets";
                foreach (xml.DxToSystem.DXFile dx in xml.DxToECM.DxFiles)
                {
                    if (found) break;
                    foreach (xml.DxToSystem.DXFile.Option o in dx.Options.Values)
                    {
                        if (found) break;
                        if (o.Type == type &&
                            o.Description == fileName)
                        {
                            //we are looking for the path
                            filename = o.OutputReportName;
                            if (String.IsNullOrEmpty(filename))
                            {
                                if (o.Type == Consts.Xml.Calc.ConfigSets.ToString())
                                { 
                                    string cname = _model._context.Project.ProjectName;
                                    filename = cname + "." + Consts.Files.CiscoConfigSetsHtml;
                                }
                            }

                            // Helper.Instance.InitMetadata combines the model's list fields with
                            // the matched file's configured metadata. The cache entry is keyed by
                            // the row's DXFile, not by the matched configuration entry.
                            metaData = Helper.Instance.InitMetadata(_model.ListFieldsMetadata, dx.Metadata);
                            DXFilesMetadata.Add(dxFile, metaData);

                            found = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Column 4 is ColumnMetadata. It is handled only for ECM, where InitMetadata has already
        /// put an entry for the file into DXFilesMetadata.
        /// </summary>
        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex != 4)
                return;

            if (e.RowIndex < 0)
                return;

            if (_model.ConnectorType != Consts.ConnectorType.ECM)
            {
                return;
            }

            FormFileMetadata formFileMetadata = null;
            try
            {
                WarnForMissingMetadataInfo();


                // A stored comment wins when it is non-empty. Otherwise the file's own Comment is
                // used.
                xml.DxToSystem.DXFile dxFile = _gridRowsToDXFileMapper[e.RowIndex];
                string comment = "";
                if (DXFilesComments.ContainsKey(dxFile) && !String.IsNullOrEmpty(DXFilesComments[dxFile]))
                    comment = DXFilesComments[dxFile];
                else
                    comment = dxFile.Comment;

                string errorMessage = "";
                Consts.ReturnCode returnCode = Consts.ReturnCode.Success;
                formFileMetadata = new FormFileMetadata();
                // Reads the file's entry from DXFilesMetadata directly. On OK the metadata and
                // comment are replaced with what the dialog returns, and the dialog is disposed in
                // every case.
                formFileMetadata.Initialize(DXFilesMetadata[dxFile], _model.ListFieldsMetadata,
                    long.Parse(_model._context.Project.ProjectId), RegularAttibutes, CalcAttibutes,
                    comment, false, out errorMessage, ref returnCode);
                DialogResult dr = formFileMetadata.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    DXFilesMetadata[dxFile] = formFileMetadata.RowMetadata;
                    DXFilesComments[dxFile] = formFileMetadata.Comment;
                }
            }
            finally
            {
                if (formFileMetadata != null)
                {
                    formFileMetadata.Dispose();
                }
            }
        }


        /// <summary>
        /// Checks configured and saved metadata against the project's attributes and the cloud list
        /// fields, logs the result and, if configured, shows one warning. CRM is skipped. Sorted
        /// dictionaries drop repeats and list names alphabetically. The done flag is set whatever
        /// the outcome, so whichever of OK and the two Properties handlers calls first decides when
        /// the check runs.
        /// </summary>
        private void WarnForMissingMetadataInfo()
        {
            if (_model.ConnectorType == Consts.ConnectorType.CRM)
                return;

            //if user already encountered with this problem
            if (_userWarnedForMissingMetadataInfo)
                return;

            SortedDictionary<string, string> missingAttributes = new SortedDictionary<string, string>();
            SortedDictionary<string, string> missingColumns = new SortedDictionary<string, string>();

            xml.ECMXml ecmXml = new xml.ECMXml(_model._context.SystemXmlPath);
            // Configuration side: each ECM file's metadata source is checked against the
            // calculated or the regular attribute list, chosen by its type text, and its
            // destination is checked against ListFieldsMetadata.
            foreach (xml.DxToSystem.DXFile dxFile in ecmXml.DxToECM.DxFiles)
            {
                foreach (xml.DxToSystem.DXFile.MetadataInfo metd in dxFile.Metadata)
                {
                    if (metd.Type == ListColumnMetadata.MetadataSourceType.CalcAttribute.ToString())
                    {
                        if (!CalcAttibutes.Contains(metd.Source))
                        {
                            if (!missingAttributes.ContainsKey(metd.Source))
                                missingAttributes.Add(metd.Source, metd.Source);
                        }
                    }
                    else if (metd.Type == ListColumnMetadata.MetadataSourceType.RegularAttribute.ToString())
                    {
                        if (!RegularAttibutes.Contains(metd.Source))
                        {
                            if (!missingAttributes.ContainsKey(metd.Source))
                                missingAttributes.Add(metd.Source, metd.Source);
                        }
                    }

                    if (!_model.ListFieldsMetadata.ContainsKey(metd.Destination))
                    {
                        if (!missingAttributes.ContainsKey(metd.Destination))
                            missingAttributes.Add(metd.Destination, metd.Destination);
                    }
                }
            }

            // Saved auxiliary side: each pair's column must exist in ListFieldsMetadata, and its
            // value must be a known attribute of its source type. Static values are not checked.
            foreach (string filePath in AuxiliaryFilesMetadata.Keys)
            {
                Dictionary<string, ProjectAttrToListColumnPair> dic = AuxiliaryFilesMetadata[filePath];
                foreach (ProjectAttrToListColumnPair pair in dic.Values)
                {
                    if (!_model.ListFieldsMetadata.ContainsKey(pair.ColumnDisplayName))
                    {
                        if (!missingColumns.ContainsKey(pair.ColumnDisplayName))
                            missingColumns.Add(pair.ColumnDisplayName, pair.ColumnDisplayName);
                    }

                    if (pair.SourceType == ListColumnMetadata.MetadataSourceType.CalcAttribute)
                    {
                        if (!CalcAttibutes.Contains(pair.Value))
                        {
                            if (!missingAttributes.ContainsKey(pair.Value))
                                missingAttributes.Add(pair.Value, pair.Value);
                        }

                    }
                    else if (pair.SourceType == ListColumnMetadata.MetadataSourceType.RegularAttribute)
                    {
                        if (!RegularAttibutes.Contains(pair.Value))
                        {
                            if (!missingAttributes.ContainsKey(pair.Value))
                                missingAttributes.Add(pair.Value, pair.Value);
                        }
                    }
                }
            }

            StringBuilder sb = new StringBuilder();
            if (missingAttributes.Count > 0)
            {
                sb.AppendLine("Found missing DesignXpert attributes:");
                foreach (string s in missingAttributes.Keys)
                    sb.AppendLine(s);
            }
            if (missingColumns.Count > 0)
            {
                sb.AppendLine("Found missing Columns in " + _model.CloudSystemName);
                foreach (string s in missingColumns.Keys)
                    sb.AppendLine(s);
            }

            // The log entry is written even when both lists are empty, in which case the builder
            // is empty.
            ElterixLogger.Instance.DefaultLogger.WriteInfo(sb);

            if (missingAttributes.Count > 0 || missingColumns.Count > 0)
            {
                if (ecmXml.WarnOnMissingAttributes)
                {
                    string message = string.Format(Helper.Instance.GetResourceKey("MISSING_METADATA_INFO"),
                        _model.CloudSystemName);
                    MessageBox.Show(this, message,
                        "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    ElterixLogger.Instance.DefaultLogger.WriteInfo("Found missing attributes but WarnOnMissingAttribute is false");
                }
            }
            _userWarnedForMissingMetadataInfo = true;
        }

        /// <summary>
        /// A click on the row header (column -1) of a filled row stores its index in the menu Tag
        /// and opens the delete menu at the cursor, and the placeholder new row is ignored. A click
        /// on any other cell clears that cell's invalid-color mark.
        /// </summary>
        private void dataGridViewAuxiliary_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex == -1)
            {
                if (dataGridViewAuxiliary.Rows[e.RowIndex].IsNewRow) return;
                _contextMenu.Tag = e.RowIndex;
                System.Drawing.Point pt = Cursor.Position;
                _contextMenu.Show(dataGridViewAuxiliary, (sender as DataGridView).PointToClient(Cursor.Position));
            }
            else
            {
                dataGridViewAuxiliary.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor = Color.White;
            }
        }

        /// <summary>
        /// Choosing the cloud-to-application direction turns line items off and hides the price
        /// book. Any other choice reapplies the configured line-item state, then shows the price
        /// book if a current price book exists. Because these changes come from this handler,
        /// checkBoxSynchLineItems_CheckedChanged does not record them as the user's choice.
        /// </summary>
        private void comboBoxMetadataSyncDirection_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender != null)
            {
                if ((sender as ComboBox).Text == "From " + _model.CloudSystemName + " to " + _model._context.Application.Name)
                {
                    this.checkBoxSynchLineItems.Enabled = false;
                    this.checkBoxSynchLineItems.Checked = false;
                    EnablePriceBookCombo(false);
                }
                else
                {
                    SetCheckBoxSynchLineItems();
                    EnablePriceBookCombo(true);

                }
            }
        }

        /// <summary>
        /// Builds a snapshot of the dialog for the caller, with the selection lists rebuilt from
        /// the grids on each read. The metadata and comment dictionaries are the form's own
        /// objects, assigned by reference.
        /// </summary>
        public SyncInfo SyncInfo
        {
            get
            {
                SyncInfo synchInfo = new SyncInfo();
                synchInfo.AttachmentGridUserSelectedStorage = this.AttachmentGridUserSelectedStorage;
                synchInfo.AuxiliaryFilesComments = this.AuxiliaryFilesComments;
                synchInfo.AuxiliaryFilesMetadata = this.AuxiliaryFilesMetadata;
                synchInfo.FilesToUpload = this.FilesToUpload;
                synchInfo.NumAuxiliaryFiles = this.NumAuxiliaryFiles;
                synchInfo.NumSelectedFiles = this.NumSelectedFiles;
                synchInfo.ProjectFilesComments = this.DXFilesComments;
                synchInfo.ProjectFilesMetadata = this.DXFilesMetadata;
                synchInfo.VersionType = this.VersionType;
                synchInfo.SynchronizeLineItems = checkBoxSynchLineItems.Checked;

                synchInfo.NativeLineItemsPriceBook = "";
                if (comboBoxPriceBook.Items.Count > 0)
                {
                    synchInfo.NativeLineItemsPriceBook = comboBoxPriceBook.SelectedItem.ToString();
                }

                // Text equal to the Complete enum name gives Complete. The application-to-cloud
                // text, compared ignoring case, gives Project2System, and any other text gives
                // System2Project. With no selection, as when the direction controls are hidden,
                // the SyncInfo default is kept.
                if (comboBoxMetadataSyncDirection != null && comboBoxMetadataSyncDirection.SelectedItem != null)
                {
                    if (comboBoxMetadataSyncDirection.SelectedItem.ToString() == Consts.MetadataSynchDirection.Complete.ToString())
                        synchInfo.MetadataSyncDirection = Consts.MetadataSynchDirection.Complete;
                    else
                    {
                        string mainCopyDxToCustom = "From " + _model._context.Application.Name + " to " + _model.CloudSystemName;
                        if (comboBoxMetadataSyncDirection.SelectedItem.ToString().ToLower() == mainCopyDxToCustom.ToLower())
                            synchInfo.MetadataSyncDirection = Consts.MetadataSynchDirection.Project2System;
                        else
                            synchInfo.MetadataSyncDirection = Consts.MetadataSynchDirection.System2Project;
                    }
                }

                return synchInfo;
            }
        }

        /// <summary>
        /// The user's last line-item choice, which SetCheckBoxSynchLineItems restores for the
        /// Optional and Default modes.
        /// </summary>
        private bool _lastCheckBoxSynchLineItemsThatUserChecked { get; set; }

        /// <summary>
        /// Changes made while comboBoxMetadataSyncDirection_SelectedIndexChanged is on the call
        /// stack are not recorded. The test matches that method's full name in
        /// Environment.StackTrace, so renaming the method or the namespace changes which changes
        /// count as the user's. The price book follows the box either way.
        /// </summary>
        private void checkBoxSynchLineItems_CheckedChanged(object sender, EventArgs e)
        {
            //if event would rise from comboBoxMetadataSyncDirection_SelectedIndexChanged set check status and return
            //do not update the _lastCheckBoxSynchLineItemsThatUserChecked because it need to be updated only for user selection
            if (System.Environment.StackTrace.Contains("QuaraVo.ui.FormUploadFiles.comboBoxMetadataSyncDirection_SelectedIndexChanged"))
            { }
            else
                _lastCheckBoxSynchLineItemsThatUserChecked = ((CheckBox)sender).Checked;

            if (((CheckBox)sender).Checked)
                EnablePriceBookCombo(true);
            else
                EnablePriceBookCombo(false);
        }

        #region IUploadFilesDialog Members

        /// <summary>
        /// Explicit interface member, so IUploadFilesDialog.Hide maps to the Form's own Hide.
        /// </summary>
        void IUploadFilesDialog.Hide()
        {
            this.Hide();
        }
        /// <summary>
        /// Shows the form modally over the given owner window. The result is also available
        /// afterwards through TheDialogResult.
        /// </summary>
        public DialogResult ShowTheDialog(IWin32Window w)
        {
            return this.ShowDialog(w);
        }
        public void CloseDialog()
        {
            this.Close();
        }
        public DialogResult TheDialogResult
        {
            get
            {
                return this.DialogResult;
            }
        }
        public void DisposeDialog()
        {
            this.Dispose();
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer container, released in Dispose. The grids and other controls below are created
        /// by InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Project files grid. Its column order is upload, type, description, storage, metadata,
        /// and the handlers refer to columns 3 and 4 by index.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Label labelPleaseSelectDesignXpertFilesToUpload;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox checkBoxOpenRepository;
        /// <summary>
        /// Auxiliary files grid. Users may add rows, and rows can be removed through the row-header
        /// context menu.
        /// </summary>
        private System.Windows.Forms.DataGridView dataGridViewAuxiliary;
        private System.Windows.Forms.Label labelAuxiliary;
        private System.Windows.Forms.DataGridViewTextBoxColumn FilePath;
        private System.Windows.Forms.DataGridViewButtonColumn Browse;
        private System.Windows.Forms.DataGridViewTextBoxColumn Description;
        private System.Windows.Forms.DataGridViewComboBoxColumn storagesComboBox;
        private System.Windows.Forms.DataGridViewButtonColumn Metadata;
        private System.Windows.Forms.GroupBox groupBoxVersion;
        private System.Windows.Forms.ComboBox comboBoxVersionOptions;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.Label labelMetadataSync;
        private System.Windows.Forms.ComboBox comboBoxMetadataSyncDirection;
        private System.Windows.Forms.Label labelSynchAttributes;
        private System.Windows.Forms.CheckBox checkBoxSynchLineItems;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnUpload;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnFileType;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnFileDescription;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnStorages;
        private System.Windows.Forms.DataGridViewButtonColumn ColumnMetadata;
        private System.Windows.Forms.Label labelPriceBook;
        private System.Windows.Forms.ComboBox comboBoxPriceBook;

        /// <summary>
        /// Standard designer dispose: on explicit disposal it releases the components container,
        /// then lets the Form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The model constructor shifts some of these base positions: the project
        /// label and grid may move up 60 pixels, the buttons and checkbox up 180, and the auxiliary
        /// grid may grow by 45. The order in each grid's Columns.AddRange sets the column indexes
        /// the event handlers use.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnUpload = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnFileType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnFileDescription = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnStorages = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnMetadata = new System.Windows.Forms.DataGridViewButtonColumn();
            this.labelPleaseSelectDesignXpertFilesToUpload = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.checkBoxOpenRepository = new System.Windows.Forms.CheckBox();
            this.dataGridViewAuxiliary = new System.Windows.Forms.DataGridView();
            this.FilePath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Browse = new System.Windows.Forms.DataGridViewButtonColumn();
            this.Description = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.storagesComboBox = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Metadata = new System.Windows.Forms.DataGridViewButtonColumn();
            this.labelAuxiliary = new System.Windows.Forms.Label();
            this.groupBoxVersion = new System.Windows.Forms.GroupBox();
            this.comboBoxVersionOptions = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.labelMetadataSync = new System.Windows.Forms.Label();
            this.comboBoxMetadataSyncDirection = new System.Windows.Forms.ComboBox();
            this.labelSynchAttributes = new System.Windows.Forms.Label();
            this.checkBoxSynchLineItems = new System.Windows.Forms.CheckBox();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.labelPriceBook = new System.Windows.Forms.Label();
            this.comboBoxPriceBook = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAuxiliary)).BeginInit();
            this.groupBoxVersion.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeColumns = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView1.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnUpload,
            this.ColumnFileType,
            this.ColumnFileDescription,
            this.ColumnStorages,
            this.ColumnMetadata});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridView1.Location = new System.Drawing.Point(9, 90);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridView1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.Size = new System.Drawing.Size(500, 102);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            this.dataGridView1.Paint += new System.Windows.Forms.PaintEventHandler(this.dataGridView1_Paint);
            // 
            // ColumnUpload
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.NullValue = false;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.Color.Black;
            this.ColumnUpload.DefaultCellStyle = dataGridViewCellStyle4;
            this.ColumnUpload.FillWeight = 40.60915F;
            this.ColumnUpload.HeaderText = "";
            this.ColumnUpload.Name = "ColumnUpload";
            this.ColumnUpload.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnFileType
            // 
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.Color.Black;
            this.ColumnFileType.DefaultCellStyle = dataGridViewCellStyle5;
            this.ColumnFileType.FillWeight = 132.029F;
            this.ColumnFileType.HeaderText = "File Type";
            this.ColumnFileType.Name = "ColumnFileType";
            this.ColumnFileType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnFileDescription
            // 
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.Color.Black;
            this.ColumnFileDescription.DefaultCellStyle = dataGridViewCellStyle6;
            this.ColumnFileDescription.FillWeight = 130.1817F;
            this.ColumnFileDescription.HeaderText = "File Description";
            this.ColumnFileDescription.Name = "ColumnFileDescription";
            this.ColumnFileDescription.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ColumnFileDescription.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnStorages
            // 
            this.ColumnStorages.FillWeight = 97.18023F;
            this.ColumnStorages.HeaderText = "Repository";
            this.ColumnStorages.Name = "ColumnStorages";
            // 
            // ColumnMetadata
            // 
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.NullValue = "Properties";
            this.ColumnMetadata.DefaultCellStyle = dataGridViewCellStyle7;
            this.ColumnMetadata.HeaderText = "";
            this.ColumnMetadata.Name = "ColumnMetadata";
            // 
            // labelPleaseSelectDesignXpertFilesToUpload
            // 
            this.labelPleaseSelectDesignXpertFilesToUpload.AutoSize = true;
            this.labelPleaseSelectDesignXpertFilesToUpload.ForeColor = System.Drawing.Color.Navy;
            this.labelPleaseSelectDesignXpertFilesToUpload.Location = new System.Drawing.Point(6, 72);
            this.labelPleaseSelectDesignXpertFilesToUpload.Name = "labelPleaseSelectDesignXpertFilesToUpload";
            this.labelPleaseSelectDesignXpertFilesToUpload.Size = new System.Drawing.Size(202, 13);
            this.labelPleaseSelectDesignXpertFilesToUpload.TabIndex = 1;
            this.labelPleaseSelectDesignXpertFilesToUpload.Text = "Please select DesignXpert files to upload:";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(350, 383);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "Synchronize";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(431, 383);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // checkBoxOpenRepository
            // 
            this.checkBoxOpenRepository.AutoSize = true;
            this.checkBoxOpenRepository.Location = new System.Drawing.Point(9, 387);
            this.checkBoxOpenRepository.Name = "checkBoxOpenRepository";
            this.checkBoxOpenRepository.Size = new System.Drawing.Size(80, 17);
            this.checkBoxOpenRepository.TabIndex = 4;
            this.checkBoxOpenRepository.Text = "checkBox1";
            this.checkBoxOpenRepository.UseVisualStyleBackColor = true;
            // 
            // dataGridViewAuxiliary
            // 
            this.dataGridViewAuxiliary.AllowUserToResizeColumns = false;
            this.dataGridViewAuxiliary.AllowUserToResizeRows = false;
            this.dataGridViewAuxiliary.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewAuxiliary.BackgroundColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewAuxiliary.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dataGridViewAuxiliary.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAuxiliary.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FilePath,
            this.Browse,
            this.Description,
            this.storagesComboBox,
            this.Metadata});
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle9.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle9.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle9.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle9.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle9.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewAuxiliary.DefaultCellStyle = dataGridViewCellStyle9;
            this.dataGridViewAuxiliary.Location = new System.Drawing.Point(9, 215);
            this.dataGridViewAuxiliary.Name = "dataGridViewAuxiliary";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle10.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle10.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle10.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle10.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle10.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle10.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewAuxiliary.RowHeadersDefaultCellStyle = dataGridViewCellStyle10;
            this.dataGridViewAuxiliary.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridViewAuxiliary.Size = new System.Drawing.Size(497, 111);
            this.dataGridViewAuxiliary.TabIndex = 6;
            this.dataGridViewAuxiliary.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewAuxiliary_CellContentClick);
            this.dataGridViewAuxiliary.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewAuxiliary_CellEnter);
            this.dataGridViewAuxiliary.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewAuxiliary_CellMouseClick);
            this.dataGridViewAuxiliary.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewAuxiliary_RowsAdded);
            this.dataGridViewAuxiliary.UserAddedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.dataGridViewAuxiliary_UserAddedRow);
            // 
            // FilePath
            // 
            this.FilePath.FillWeight = 134.7716F;
            this.FilePath.HeaderText = "File Path";
            this.FilePath.Name = "FilePath";
            this.FilePath.ReadOnly = true;
            // 
            // Browse
            // 
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle11.NullValue = "...";
            this.Browse.DefaultCellStyle = dataGridViewCellStyle11;
            this.Browse.FillWeight = 30.45686F;
            this.Browse.HeaderText = "";
            this.Browse.Name = "Browse";
            this.Browse.Text = "";
            this.Browse.ToolTipText = "Browse...";
            // 
            // Description
            // 
            this.Description.FillWeight = 134.7716F;
            this.Description.HeaderText = "File Description";
            this.Description.Name = "Description";
            // 
            // storagesComboBox
            // 
            this.storagesComboBox.FillWeight = 99.99999F;
            this.storagesComboBox.HeaderText = "Repository";
            this.storagesComboBox.Name = "storagesComboBox";
            // 
            // Metadata
            // 
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.NullValue = "Properties";
            this.Metadata.DefaultCellStyle = dataGridViewCellStyle12;
            this.Metadata.HeaderText = "";
            this.Metadata.Name = "Metadata";
            // 
            // labelAuxiliary
            // 
            this.labelAuxiliary.AutoSize = true;
            this.labelAuxiliary.ForeColor = System.Drawing.Color.Navy;
            this.labelAuxiliary.Location = new System.Drawing.Point(6, 196);
            this.labelAuxiliary.Name = "labelAuxiliary";
            this.labelAuxiliary.Size = new System.Drawing.Size(283, 13);
            this.labelAuxiliary.TabIndex = 7;
            this.labelAuxiliary.Text = "You may add auxiliary files to be included with your project:";
            // 
            // groupBoxVersion
            // 
            this.groupBoxVersion.Controls.Add(this.comboBoxVersionOptions);
            this.groupBoxVersion.Controls.Add(this.label3);
            this.groupBoxVersion.Location = new System.Drawing.Point(9, 332);
            this.groupBoxVersion.Name = "groupBoxVersion";
            this.groupBoxVersion.Size = new System.Drawing.Size(497, 49);
            this.groupBoxVersion.TabIndex = 8;
            this.groupBoxVersion.TabStop = false;
            this.groupBoxVersion.Text = "Versioning";
            // 
            // comboBoxVersionOptions
            // 
            this.comboBoxVersionOptions.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxVersionOptions.FormattingEnabled = true;
            this.comboBoxVersionOptions.Location = new System.Drawing.Point(85, 17);
            this.comboBoxVersionOptions.Name = "comboBoxVersionOptions";
            this.comboBoxVersionOptions.Size = new System.Drawing.Size(168, 21);
            this.comboBoxVersionOptions.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(72, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Version Type:";
            // 
            // labelMetadataSync
            // 
            this.labelMetadataSync.AutoSize = true;
            this.labelMetadataSync.ForeColor = System.Drawing.Color.Navy;
            this.labelMetadataSync.Location = new System.Drawing.Point(6, 9);
            this.labelMetadataSync.Name = "labelMetadataSync";
            this.labelMetadataSync.Size = new System.Drawing.Size(133, 13);
            this.labelMetadataSync.TabIndex = 9;
            this.labelMetadataSync.Text = "Metadata Synchronization:";
            // 
            // comboBoxMetadataSyncDirection
            // 
            this.comboBoxMetadataSyncDirection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMetadataSyncDirection.FormattingEnabled = true;
            this.comboBoxMetadataSyncDirection.Location = new System.Drawing.Point(144, 25);
            this.comboBoxMetadataSyncDirection.Name = "comboBoxMetadataSyncDirection";
            this.comboBoxMetadataSyncDirection.Size = new System.Drawing.Size(220, 21);
            this.comboBoxMetadataSyncDirection.TabIndex = 10;
            this.comboBoxMetadataSyncDirection.SelectedIndexChanged += new System.EventHandler(this.comboBoxMetadataSyncDirection_SelectedIndexChanged);
            // 
            // labelSynchAttributes
            // 
            this.labelSynchAttributes.AutoSize = true;
            this.labelSynchAttributes.Location = new System.Drawing.Point(6, 28);
            this.labelSynchAttributes.Name = "labelSynchAttributes";
            this.labelSynchAttributes.Size = new System.Drawing.Size(115, 13);
            this.labelSynchAttributes.TabIndex = 11;
            this.labelSynchAttributes.Text = "Synchronize Attributes:";
            // 
            // checkBoxSynchLineItems
            // 
            this.checkBoxSynchLineItems.AutoSize = true;
            this.checkBoxSynchLineItems.Location = new System.Drawing.Point(10, 50);
            this.checkBoxSynchLineItems.Name = "checkBoxSynchLineItems";
            this.checkBoxSynchLineItems.Size = new System.Drawing.Size(138, 17);
            this.checkBoxSynchLineItems.TabIndex = 12;
            this.checkBoxSynchLineItems.Text = "Synchronize Line Items.";
            this.checkBoxSynchLineItems.UseVisualStyleBackColor = true;
            this.checkBoxSynchLineItems.CheckedChanged += new System.EventHandler(this.checkBoxSynchLineItems_CheckedChanged);
            // 
            // dataGridViewCheckBoxColumn1
            // 
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.NullValue = false;
            dataGridViewCellStyle13.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle13.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewCheckBoxColumn1.DefaultCellStyle = dataGridViewCellStyle13;
            this.dataGridViewCheckBoxColumn1.FillWeight = 40.60915F;
            this.dataGridViewCheckBoxColumn1.HeaderText = "Upload";
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewCheckBoxColumn1.Width = 40;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle14.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle14.SelectionForeColor = System.Drawing.Color.Black;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle14;
            this.dataGridViewTextBoxColumn1.FillWeight = 132.029F;
            this.dataGridViewTextBoxColumn1.HeaderText = "File Type";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.Width = 132;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.FillWeight = 134.7716F;
            this.dataGridViewTextBoxColumn2.HeaderText = "File Path";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 122;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.FillWeight = 134.7716F;
            this.dataGridViewTextBoxColumn3.HeaderText = "File Description";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 122;
            // 
            // labelPriceBook
            // 
            this.labelPriceBook.AutoSize = true;
            this.labelPriceBook.Location = new System.Drawing.Point(369, 51);
            this.labelPriceBook.Name = "labelPriceBook";
            this.labelPriceBook.Size = new System.Drawing.Size(65, 13);
            this.labelPriceBook.TabIndex = 13;
            this.labelPriceBook.Text = "(Price Book)";
            // 
            // comboBoxPriceBook
            // 
            this.comboBoxPriceBook.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPriceBook.FormattingEnabled = true;
            this.comboBoxPriceBook.Location = new System.Drawing.Point(144, 48);
            this.comboBoxPriceBook.Name = "comboBoxPriceBook";
            this.comboBoxPriceBook.Size = new System.Drawing.Size(220, 21);
            this.comboBoxPriceBook.TabIndex = 14;
            // 
            // FormUploadFiles
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(521, 414);
            this.Controls.Add(this.comboBoxPriceBook);
            this.Controls.Add(this.labelPriceBook);
            this.Controls.Add(this.checkBoxSynchLineItems);
            this.Controls.Add(this.labelSynchAttributes);
            this.Controls.Add(this.comboBoxMetadataSyncDirection);
            this.Controls.Add(this.labelMetadataSync);
            this.Controls.Add(this.groupBoxVersion);
            this.Controls.Add(this.labelAuxiliary);
            this.Controls.Add(this.dataGridViewAuxiliary);
            this.Controls.Add(this.checkBoxOpenRepository);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelPleaseSelectDesignXpertFilesToUpload);
            this.Controls.Add(this.dataGridView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormUploadFiles";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Synchronize";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FormUploadFiles_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FormUploadFiles_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewAuxiliary)).EndInit();
            this.groupBoxVersion.ResumeLayout(false);
            this.groupBoxVersion.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
