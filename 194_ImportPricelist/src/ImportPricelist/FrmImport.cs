/*
 * Dialog that imports a price list into the database file given at construction, either a vendor
 * list from an XML file or a customized list from an Excel workbook, chosen with two radio
 * buttons. The vendor radio button decides the mode everywhere: the browse filter, the allowed
 * extensions, which example opens, and whether OK hands the file to XmlWrapper or to ExcelWrapper.
 * OK first validates the path, then runs the import, and closes the form with DialogResult.OK only
 * on success, exposing ImportedExcelFile for the caller. Example file paths are resolved once in
 * the constructor from an install folder read from the registry.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Microsoft.Win32;
using JalreTix;
using JalreTix.Analytics;
using ZenraFen;

namespace ImportPricelist
{
    /// <summary>
    /// Import from local PL file
    /// </summary>
    public class FrmImport : Form
    {
        #region Fields

        /// <summary>
        /// Sheet index handed to OpenFileVisible when the example workbook is shown; only the Excel
        /// branch of the example button uses it.
        /// </summary>
        private const int _activeSheetIndex = 2;

        private string _exampleXmlFilePath;

        private string _exampleExcelFilePath;

        /// <summary>
        /// Wrapper for the example workbook, created once in the constructor and released in
        /// Dispose, so repeated Example clicks reuse the same instance.
        /// </summary>
        private ExcelWrapper _exampleFileWrapper;

        /// <summary>
        /// Database file passed to every wrapper the form creates.
        /// </summary>
        private string _mdbFilePath;

        /// <summary>
        /// Currency handed only to the Excel wrappers; the XML import does not receive it.
        /// </summary>
        private string _mainCurrency;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton radioButtonVendorPl;
        private System.Windows.Forms.RadioButton radioButtonCustomizedPl;
        private System.Windows.Forms.GroupBox groupBoxPath;
        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.TextBox textBoxPath;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.GroupBox groupBoxCustomizedPl;
        private System.Windows.Forms.RadioButton radioButtonCleanExistingPl;
        private System.Windows.Forms.RadioButton radioButtonMergePlData;
        private System.Windows.Forms.Button buttonExample;
        private System.Windows.Forms.Label labelProgress;

        #endregion Fields

        #region Construction/Destruction

        public FrmImport(string mdbFilePath, string mainCurrency)
        {
            _mdbFilePath = mdbFilePath;
            _mainCurrency = mainCurrency;
            
            // BinPath reads the registry on each access, so these two lines query it twice; it
            // reads no controls, which is why it can run before InitializeComponent.
            _exampleXmlFilePath = Path.Combine(BinPath, ImportResource.IMPORT_EXAMPLE_FILE_NAME_XML);
            _exampleExcelFilePath = Path.Combine(BinPath, ImportResource.IMPORT_EXAMPLE_FILE_NAME_EXCEL);

            // The example wrapper is built even when the example file does not exist; existence is
            // checked only when Example is clicked.
            _exampleFileWrapper = new ExcelWrapper(_exampleExcelFilePath, _mdbFilePath, mainCurrency);

            // Controls exist only after this call, so XmlImportMode, FileFilter and anything else
            // that reads the radio buttons must not run earlier.
            InitializeComponent();
        }
        #endregion Construction/Destruction

        #region Event Handlers

        /// <summary>
        /// Form HelpRequested, F1 key
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="hlpevent"></param>
        private void FrmImport_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            RunHelp();
        }

        /// <summary>
        /// Help 
        /// </summary>
        private void RunHelp()
        {
            DaldeTix.HelpManager.RunHelp("Import Price List");
        }

        /// <summary>
        /// Form Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmImport_Load(object sender, EventArgs e)
        {
            // The vendor radio button starts checked, so the clean/merge group begins disabled;
            // SetButtonsState then disables OK because the path box is empty.
            groupBoxCustomizedPl.Enabled = radioButtonCustomizedPl.Checked;
            SetButtonsState();
        }

        /// <summary>
        /// Enables the customized options and resets the path on every radiobutton selection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void radioButtonVendorPl_CheckedChanged(object sender, EventArgs e)
        {
            // Only the vendor button is wired to this handler, but both radio buttons sit in the
            // same container, so checking either one changes the vendor button's state and fires
            // it.
            ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format(ImportResource.RADIO_BUTTON_SELECTION_MADE, radioButtonCustomizedPl.Checked));

            groupBoxCustomizedPl.Enabled = radioButtonCustomizedPl.Checked;
            // Clearing the path raises TextChanged, which disables OK, so a path chosen under one
            // mode is never submitted under the other mode's extension rules.
            textBoxPath.Text = string.Empty;
        }

        /// <summary>
        /// Shows the example regarding the selected import type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonExample_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(ImportResource.EXAMPLE_BUTTON_CLICKED);

            // In XML mode the example file is handed to the shell, which opens it maximized in the
            // program associated with its extension; in Excel mode the example wrapper opens the
            // workbook visibly at the fixed sheet index.
            if (XmlImportMode)
            {
                if (File.Exists(_exampleXmlFilePath))
                {
                    ProcessStartInfo importInfo = new ProcessStartInfo();
                    importInfo.WindowStyle = ProcessWindowStyle.Maximized;
                    importInfo.FileName = _exampleXmlFilePath;
                    Process.Start(importInfo);
                }
                else
                {
                    MessageBox.Show(ImportResource.IMPORT_FILE_MISSING_MSG, "Import Price List", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                if (File.Exists(_exampleExcelFilePath))
                {
                    // A false return means the workbook could not be shown; only that case gets
                    // the open-failed message, which is distinct from the missing-file message.
                    if (!_exampleFileWrapper.OpenFileVisible(_activeSheetIndex))
                    {
                        MessageBox.Show(ImportResource.OPEN_FILE_FAILED_MSG, "Import Price List", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    MessageBox.Show(ImportResource.IMPORT_FILE_MISSING_MSG, "Import Price List", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Cancel the import 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug(ImportResource.CANCEL_BUTTON_CLICKED);
            // Dispose runs the override below, which also releases the example wrapper; unlike
            // CloseForm, this path does not set DialogResult to OK.
            Dispose();
        }

        /// <summary>
        /// On textbox text change update the state of the ok button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxPath_TextChanged(object sender, EventArgs e)
        {
            SetButtonsState();
        }

        /// <summary>
        /// Open file browse to get or set the import filepath
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            string path;
            // The filter follows the current mode; on a confirmed choice the path goes into the
            // text box, whose TextChanged handler then enables OK.
            bool browseResult = DXUtils.OpenFileBrowser(out path, FileFilter, null, 1);
            if (browseResult)
            {
                textBoxPath.Text = path;
                ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format(ImportResource.BROWSE_BUTTON_CLICKED, path));
            }
        }

        /// <summary>
        /// Imported Excel file used to open the Excel file in main form after new vendor import
        /// </summary>
        public String ImportedExcelFile { get; private set; }

        /// <summary>
        /// Imports the selected file depending on the chosen import type
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // The usage event is recorded before validation, so it is counted even when the path
            // is then rejected.
            if (UsageTracker.Instance.IsUsageTrackerEnabled())
            {
                UsageTracker.Instance.TrackEvent("Pricing", "Import price list");
            }

            string filePath = textBoxPath.Text;
            // SetButtonsState only ensures the box is not empty, so existence and extension are
            // checked here at click time.
            if (!ValidateFilePath(filePath))
            {
                MessageBox.Show(ImportResource.INVALID_FILE_PATH, "Import Price List", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Starts as Failed so that a branch which assigns no result reports failure.
            EImportResult import = EImportResult.Failed;

            // In the Excel branch the clean radio button chooses clean-versus-merge, and
            // ImportedExcelFileName is read inside the using block, before the wrapper is
            // disposed.
            if (XmlImportMode)
            {
                // Import user selected Vendor Xml file
                XmlWrapper xmlWrapper = new XmlWrapper(_mdbFilePath);
                // addNewPl is filled in by ImportUserXmlFile; ImportedExcelFile is set to the XML
                // path only when it comes back true, and otherwise keeps whatever value it already
                // held.
                bool addNewPl = false;
                import = xmlWrapper.ImportUserXmlFile(filePath, false, ref addNewPl);
                if (addNewPl)
                {
                    // If user checked add new vendor PL then set imported excel for main form to refresh.
                    ImportedExcelFile = filePath;
                }
            }
            else
            {
                // Import for Excel files
                using (ExcelWrapper importFileWrapper = new ExcelWrapper(filePath, _mdbFilePath, _mainCurrency))
                {
                    import = importFileWrapper.ImportExcelFile(radioButtonCleanExistingPl.Checked) ? EImportResult.Success : EImportResult.Failed;;
                    // Get excel for main form use.
                    ImportedExcelFile = importFileWrapper.ImportedExcelFileName;
                }
            }

            // Success closes the dialog and Failed keeps it open with an error; any other
            // EImportResult the XML import returns leaves the form open without a message. The
            // Excel branch produces only Success or Failed.
            if (import == EImportResult.Success)
            {
                MessageBox.Show(ImportResource.IMPORT_RESULT_SUCCESS, "Import Price List", MessageBoxButtons.OK, MessageBoxIcon.Information);
                CloseForm();
            }
            else if (import == EImportResult.Failed)
            {
                MessageBox.Show(ImportResource.IMPORT_RESULT_FAIL, "Import Price List", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Closes the import form after successfull import
        /// </summary>
        private void CloseForm()
        {
            // The form is closed only after a successful import, so the user can correct the path
            // and retry after a failure. OK tells the caller that the import was completed.
            DialogResult = DialogResult.OK;
            // Disposing the dialog also releases the example wrapper through the override below.
            Dispose(true);
        }

        /// <summary>
        /// Validate file path to be not empty, be an existing file and using correct extension depending on import type
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        private bool ValidateFilePath(string filePath)
        {
            // Extensions are compared as Path.GetExtension returns them, with the leading dot, and
            // List.Contains matches case-sensitively, so an extension whose letter case differs
            // from the resource string is rejected.
            List<string> fileExtensions;

            if (!XmlImportMode)
            {
                fileExtensions = new List<string> {ImportResource.FILE_EXTENSTIO_EXCEL2003, ImportResource.FILE_EXTENSTIO_EXCEL2007};
            }
            else
            {
                fileExtensions = new List<string> {ImportResource.FILE_EXTENSION_XML};
            }

            // A null or empty path fails first; a path of only spaces passes this check but then
            // fails File.Exists.
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            if (!File.Exists(filePath))
            {
                return false;
            }

            string fileExtension = Path.GetExtension(filePath);
            if (!fileExtensions.Contains(fileExtension))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets the desired state of the controls
        /// </summary>
        private void SetButtonsState()
        {
            // Only emptiness is tested here; whether the text names a usable file is left to
            // ValidateFilePath when OK is clicked.
            if (string.IsNullOrEmpty(textBoxPath.Text))
            {
                // if textbox empty control to false -> buttonOk
                // To avoid ok clicks before file selection and different error messages
                buttonOk.Enabled = false;
            }
            else
            {
                buttonOk.Enabled = true;
            }
        }

        /// <summary>
        /// Help open by the help button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmImport_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            RunHelp();
        }
        #endregion Event Handlers

        #region Properties

        /// <summary>
        /// Returns installation bin path
        /// </summary>
        private string BinPath
        {
            get
            {
                RegistryKey regKey = null;
                string registryKey = ImportResource.ELTERIX_PATH_REGISTRY_KEY;
                try
                {
                    // Opened read-only under HKLM; if the key is absent, OpenSubKey returns null
                    // and the next line throws, as it also does when the Path value is missing,
                    // and that exception leaves the getter and the constructor.
                    regKey = Registry.LocalMachine.OpenSubKey(registryKey, false);
                    return regKey.GetValue("Path").ToString();
                }
                finally
                {
                    // The finally block closes the key on both the return path and the exception
                    // path.
                    if (regKey != null)
                    {
                        regKey.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Returns the file filter depending on the import type user chose
        /// </summary>
        private string FileFilter
        {
            get { return XmlImportMode ? ImportResource.XML_BROWSE_FILTER : ImportResource.EXCEL_BROWSE_FILTER; }
        }

        /// <summary>
        /// Returns the file open mode depending on the import mode user chose
        /// </summary>
        private bool XmlImportMode
        {
            // The vendor (XML) radio button is the single source of the mode; the customized
            // button only serves as its complement.
            get { return radioButtonVendorPl.Checked; }
        }

        /// <summary>
        /// Depending on user selected import mode returns the specific example file path.
        /// </summary>
        private string ImportExampleFile
        {
            get { return XmlImportMode ? _exampleXmlFilePath : _exampleExcelFilePath; }
        }

        #endregion Properties

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing is true, but the example
            // wrapper is released whatever the flag.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (_exampleFileWrapper != null)
            {
                _exampleFileWrapper.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioButtonVendorPl = new System.Windows.Forms.RadioButton();
            this.radioButtonCustomizedPl = new System.Windows.Forms.RadioButton();
            this.groupBoxPath = new System.Windows.Forms.GroupBox();
            this.buttonBrowse = new System.Windows.Forms.Button();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.groupBoxCustomizedPl = new System.Windows.Forms.GroupBox();
            this.radioButtonCleanExistingPl = new System.Windows.Forms.RadioButton();
            this.radioButtonMergePlData = new System.Windows.Forms.RadioButton();
            this.buttonExample = new System.Windows.Forms.Button();
            this.labelProgress = new System.Windows.Forms.Label();
            this.groupBoxPath.SuspendLayout();
            this.groupBoxCustomizedPl.SuspendLayout();
            this.SuspendLayout();
            // 
            // radioButtonVendorPl
            // 
            this.radioButtonVendorPl.AutoSize = true;
            this.radioButtonVendorPl.Checked = true;
            this.radioButtonVendorPl.Location = new System.Drawing.Point(12, 12);
            this.radioButtonVendorPl.Name = "radioButtonVendorPl";
            this.radioButtonVendorPl.Size = new System.Drawing.Size(132, 17);
            this.radioButtonVendorPl.TabIndex = 0;
            this.radioButtonVendorPl.TabStop = true;
            this.radioButtonVendorPl.Text = "Vendor Price List (.xml)";
            this.radioButtonVendorPl.UseVisualStyleBackColor = true;
            this.radioButtonVendorPl.CheckedChanged += new System.EventHandler(this.radioButtonVendorPl_CheckedChanged);
            // 
            // radioButtonCustomizedPl
            // 
            this.radioButtonCustomizedPl.AutoSize = true;
            this.radioButtonCustomizedPl.Location = new System.Drawing.Point(12, 35);
            this.radioButtonCustomizedPl.Name = "radioButtonCustomizedPl";
            this.radioButtonCustomizedPl.Size = new System.Drawing.Size(175, 17);
            this.radioButtonCustomizedPl.TabIndex = 1;
            this.radioButtonCustomizedPl.Text = "Customized Price List (.xls, .xlsx)";
            this.radioButtonCustomizedPl.UseVisualStyleBackColor = true;
            // 
            // groupBoxPath
            // 
            this.groupBoxPath.Controls.Add(this.buttonBrowse);
            this.groupBoxPath.Controls.Add(this.textBoxPath);
            this.groupBoxPath.Location = new System.Drawing.Point(12, 58);
            this.groupBoxPath.Name = "groupBoxPath";
            this.groupBoxPath.Size = new System.Drawing.Size(414, 54);
            this.groupBoxPath.TabIndex = 2;
            this.groupBoxPath.TabStop = false;
            this.groupBoxPath.Text = "Price List Path";
            // 
            // buttonBrowse
            // 
            this.buttonBrowse.Location = new System.Drawing.Point(333, 19);
            this.buttonBrowse.Name = "buttonBrowse";
            this.buttonBrowse.Size = new System.Drawing.Size(75, 23);
            this.buttonBrowse.TabIndex = 1;
            this.buttonBrowse.Text = "Browse...";
            this.buttonBrowse.UseVisualStyleBackColor = true;
            this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // textBoxPath
            // 
            this.textBoxPath.Location = new System.Drawing.Point(6, 21);
            this.textBoxPath.Name = "textBoxPath";
            this.textBoxPath.Size = new System.Drawing.Size(294, 20);
            this.textBoxPath.TabIndex = 0;
            this.textBoxPath.TextChanged += new System.EventHandler(this.textBoxPath_TextChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(351, 195);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(270, 195);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 3;
            this.buttonOk.Text = "OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // groupBoxCustomizedPl
            // 
            this.groupBoxCustomizedPl.Controls.Add(this.radioButtonCleanExistingPl);
            this.groupBoxCustomizedPl.Controls.Add(this.radioButtonMergePlData);
            this.groupBoxCustomizedPl.Location = new System.Drawing.Point(12, 118);
            this.groupBoxCustomizedPl.Name = "groupBoxCustomizedPl";
            this.groupBoxCustomizedPl.Size = new System.Drawing.Size(414, 71);
            this.groupBoxCustomizedPl.TabIndex = 4;
            this.groupBoxCustomizedPl.TabStop = false;
            this.groupBoxCustomizedPl.Text = "Customized Price List";
            // 
            // radioButtonCleanExistingPl
            // 
            this.radioButtonCleanExistingPl.AutoSize = true;
            this.radioButtonCleanExistingPl.Location = new System.Drawing.Point(6, 45);
            this.radioButtonCleanExistingPl.Name = "radioButtonCleanExistingPl";
            this.radioButtonCleanExistingPl.Size = new System.Drawing.Size(379, 17);
            this.radioButtonCleanExistingPl.TabIndex = 3;
            this.radioButtonCleanExistingPl.Text = "Clean the existing Customized Price List before importing the new Price List.";
            this.radioButtonCleanExistingPl.UseVisualStyleBackColor = true;
            // 
            // radioButtonMergePlData
            // 
            this.radioButtonMergePlData.AutoSize = true;
            this.radioButtonMergePlData.Checked = true;
            this.radioButtonMergePlData.Location = new System.Drawing.Point(6, 22);
            this.radioButtonMergePlData.Name = "radioButtonMergePlData";
            this.radioButtonMergePlData.Size = new System.Drawing.Size(312, 17);
            this.radioButtonMergePlData.TabIndex = 2;
            this.radioButtonMergePlData.TabStop = true;
            this.radioButtonMergePlData.Text = "Merge new price data with the existing Customized Price List.";
            this.radioButtonMergePlData.UseVisualStyleBackColor = true;
            // 
            // buttonExample
            // 
            this.buttonExample.Location = new System.Drawing.Point(12, 195);
            this.buttonExample.Name = "buttonExample";
            this.buttonExample.Size = new System.Drawing.Size(75, 23);
            this.buttonExample.TabIndex = 1;
            this.buttonExample.Text = "Example...";
            this.buttonExample.UseVisualStyleBackColor = true;
            this.buttonExample.Click += new System.EventHandler(this.buttonExample_Click);
            // 
            // labelProgress
            // 
            this.labelProgress.AutoSize = true;
            this.labelProgress.Location = new System.Drawing.Point(18, 235);
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Size = new System.Drawing.Size(0, 13);
            this.labelProgress.TabIndex = 5;
            // 
            // FrmImport
            // 
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(438, 226);
            this.Controls.Add(this.labelProgress);
            this.Controls.Add(this.groupBoxCustomizedPl);
            this.Controls.Add(this.buttonExample);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.groupBoxPath);
            this.Controls.Add(this.radioButtonCustomizedPl);
            this.Controls.Add(this.radioButtonVendorPl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmImport";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Price List";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.FrmImport_HelpButtonClicked);
            this.Load += new System.EventHandler(this.FrmImport_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.FrmImport_HelpRequested);
            this.groupBoxPath.ResumeLayout(false);
            this.groupBoxPath.PerformLayout();
            this.groupBoxCustomizedPl.ResumeLayout(false);
            this.groupBoxCustomizedPl.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
