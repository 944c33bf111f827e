/*
 * A Windows Forms user control that lists reports loaded from an XML definition, runs the selected
 * one on demand, and shows or exports the result. The constructor filters the report list and
 * binds it to the combo box. Preview and Export both go through SetResultsGridDataTable, which
 * runs the query only when no cached table exists and then binds the result to the grid. One
 * report, chosen by name, also sends the first column of its query results to an online EoX
 * service and merges the returned product data into those rows, using credentials held in static
 * fields. Changing the selection or calling Init clears the cache and hides the grid, so the next
 * Preview or Export runs the query again.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NDDB;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinGrid.ExcelExport;
using CiscoOnlineServices;

namespace EADGUI
{
    public class NDReportsTab : UserControl
    {
        /// <summary>
        /// Static, so credentials set once through SetCiscoCredentials are shared by every
        /// instance. GetDataFromService refuses to call the service while either value is null.
        /// </summary>
        private static string _ciscoUsername;
        private static string _ciscoPassword;

        /// <summary>
        /// Per instance, so each tab keeps its own cached result table. It is reused
        /// by both Preview and Export until a selection change or Init clears it.
        /// </summary>
        private DataTable _activeDataTable;

        private System.ComponentModel.IContainer components;
        private Label reportsLabel;
        private Button btnExportToExcel;
        private ComboBox comboBoxReports;
        private Label label1;
        private GroupBox reportsGroupBox;
        private Panel panel1;
        private UltraGrid resultsGrid;
        private CheckBox checkBoxPreview;
        private ToolTip toolTipReports;
        private RichTextBox richTextBoxReportsDescription;
        private RichTextBox richTextBoxReportsDescriptionTitle;

        /// <summary>
        /// Static, so it reflects the most recently constructed tab. It is false when the XML fails
        /// to load or when no usable report remains after filtering.
        /// </summary>
        public static bool IsLoaded { get; private set; }

        public static void SetCiscoCredentials(string userName, string password)
        {
            _ciscoUsername = userName;
            _ciscoPassword = password;
        }

        /// <summary>
        /// enableExport only toggles the export button. Whether the report list was filled is
        /// reported through IsLoaded, not by an exception.
        /// </summary>
        public NDReportsTab(bool enableExport=true)
        {
            InitializeComponent();
            // Disable the export button when exporting is not allowed
            btnExportToExcel.Enabled = enableExport;

            // On failure the combo box stays empty, and both button handlers check for that
            // through Items.Count.
            if (!XmlNDReportsHelper.LoadFromXML()) //opens the reports xml. 
            {
                IsLoaded = false;
                return;
            }

            //remove reports that are missing a name or a query
            var reportsList = XmlNDReportsHelper.GetReportsList();
            // A report needs both a display name and a query to be runnable, so entries missing
            // either are dropped before binding.
            reportsList.RemoveAll(rep => string.IsNullOrEmpty(rep.ReportName) || string.IsNullOrEmpty(rep.Query));

            if (reportsList.Count == 0)
            {
                IsLoaded = false;
                return;
            }

            comboBoxReports.DataSource = reportsList;
            comboBoxReports.DisplayMember = XmlNDReportsHelper._reportNameTag;

            IsLoaded = true;
            // Init selects the first report and shows its description.
            Init();
        }

        /// <summary>
        /// This methods creates an excel file from the current query results
        /// if the data has not been loaded yet then first load and then export it.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExportToExcel_Click(object sender, EventArgs e)
        {
            var previousCursor = Cursor;
            Cursor = Cursors.WaitCursor;

            if (comboBoxReports.Items.Count == 0)
            {
                return;
            }

            // Passing false means a failed load leaves the Preview toggle as it is. The grid is
            // bound here even for export, because the exporter reads from the grid, not from the
            // table.
            SetResultsGridDataTable(false);

            if (_activeDataTable == null)
            {
                Cursor = previousCursor;
                return;
            }

            // The grid is bound but kept hidden unless Preview is already on, so exporting does
            // not reveal results the user has not asked to see.
            if (!checkBoxPreview.Checked)
            {
                resultsGrid.Hide();
            }

            var selectedReport = (ReportData)comboBoxReports.SelectedItem;
            // The path depends only on the report name, so a report named "Devices" always maps to
            // Devices.xlt in the temp folder.
            var filePath = Path.Combine(Path.GetTempPath(), selectedReport.ReportName + ".xlt");

            using (var excelExporter = new UltraGridExcelExporter())
            {
                var worksheet = excelExporter.Export(resultsGrid, filePath);
                if (worksheet != null)
                {
                    // Opens the exported file for the user. This happens only when the exporter
                    // returned a worksheet.
                    new Process { StartInfo = new ProcessStartInfo(filePath) }.Start();
                }
            }

            Cursor = previousCursor;
        }

        private void btnPreviewReport_Click(object sender, EventArgs e)
        {
            var previousCursor = Cursor;
            Cursor = Cursors.WaitCursor;

            if (comboBoxReports.Items.Count == 0)
            {
                return;
            }

            // Passing true makes a failed load force the Preview toggle on.
            SetResultsGridDataTable(true);

            resultsGrid.Show();
            // Clicking a button-style checkbox toggles it, so a second click would uncheck it.
            // Forcing true keeps the button pressed while the grid is shown.
            checkBoxPreview.Checked = true;

            Cursor = previousCursor;
        }

        /// <summary>
        /// Runs the query only when _activeDataTable is null; otherwise it rebinds the cached
        /// table. On failure it shows a message and returns without changing the grid's binding.
        /// </summary>
        private void SetResultsGridDataTable(bool setPreviewButton)
        {
            var selectedReport = (ReportData)comboBoxReports.SelectedItem;

            if (_activeDataTable == null)
            {
                // Run Query and set results on data grid.
                var errMsg = "Error occured during the report generation process.";
                // The report is matched by exact display name. Every other report runs its query
                // directly through DBAccess.
                if (selectedReport.ReportName == "Cisco Online EoX Report")
                {
                    // errMsg is passed by ref so the service path can replace the generic text
                    // with the missing-credentials message.
                    _activeDataTable = GetDataFromService(selectedReport, ref errMsg);
                }
                else
                {
                    _activeDataTable = DBAccess.Instance.RunQuery(selectedReport.Query);
                }

                if (_activeDataTable == null)
                {
                    if (setPreviewButton)
                    {
                        checkBoxPreview.Checked = true;
                    }

                    MessageBox.Show(errMsg, "Quick View Reports", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            resultsGrid.DataSource = _activeDataTable;
        }

        /// <summary>
        /// Returns null when credentials are missing, when the query returns null, or when any
        /// exception is thrown. Exceptions are only written to the console.
        /// </summary>
        private DataTable GetDataFromService(ReportData selectedReport, ref string errorMsg)
        {
            if (_ciscoUsername == null || _ciscoPassword == null)
            {
                errorMsg = "Missing Cisco credentials.\n" +
                           "Please fill your Cisco credentials.\n" +
                           "Go to: Options -> Vendor Specific -> Cisco.";
                return null;
            }

            try
            {
                var table = DBAccess.Instance.RunQuery(selectedReport.Query);
                if (table != null)
                {
                    // The first column of each row, read as a string, forms the lookup list. For
                    // example, rows whose first cells are "A" and "B" send ["A","B"].
                    var values = table.AsEnumerable().Select(row => row.Field<string>(0)).ToArray();
                    var eox = new CiscoEoxOnlineWebServices
                    {
                        Username = _ciscoUsername,
                        Password = _ciscoPassword
                    };
                    var eoxProductInfo = eox.GetEoXProductInformation(values);
                    var eoxTable = eox.ConvertEoXProductInfotoDataTable(eoxProductInfo);

                    // Both tables are keyed on their first column so that Merge matches rows by
                    // that value. Matching query rows gain the EoX columns, and unmatched service
                    // rows are added as new rows. Duplicate or null keys make setting the key
                    // throw, which the catch turns into a null result.
                    table.PrimaryKey = new[] { table.Columns[0] };
                    eoxTable.PrimaryKey = new[] { eoxTable.Columns[0] };

                    // Join the query results with the EoX information
                    table.Merge(eoxTable, false);
                    return table;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
            return null;
        }

        /// <summary>
        /// Gets the selected report on mouse hover, shows a tooltip with the report description. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void comboBoxReports_ShowDescriptionInToolTip(object sender, EventArgs e)
        {
            var selectedReport = (ReportData)comboBoxReports.SelectedItem;
            // The null-conditional means that, with nothing selected, the tooltip is cleared
            // instead of throwing.
            toolTipReports.SetToolTip(comboBoxReports, selectedReport?.Description);
        }
        /// <summary>
        /// Gets the selected report when clicking on a report name, show the report description. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void reportsSeclectionChanged(object sender, EventArgs e)
        {
            // Clearing first drops the cached table, so the next Preview or Export runs the newly
            // selected report instead of showing the old results.
            ClearReportsScreen();
            SetReportDescription();
        }

        /// <summary>
        /// Show the selected report description.
        /// </summary>
        private void SetReportDescription()
        {
            var selectedReport = (ReportData)comboBoxReports.SelectedItem;
            richTextBoxReportsDescription.Text = selectedReport.Description;
        }

        /// <summary>
        /// This method initializes the reports tab to its starting point
        /// </summary>
        public void Init()
        {
            ClearReportsScreen();
            if (comboBoxReports.Items.Count > 0)
            {
                // SelectedValueChanged fires only when the value actually changes. The direct
                // SetReportDescription call covers the case where index 0 was already selected.
                comboBoxReports.SelectedIndex = 0;
                SetReportDescription();
            }
        }
        private void ClearReportsScreen()
        {
            // The bound table is the same object as _activeDataTable. It is unbound before being
            // disposed, and the cache reference is then cleared below.
            if (resultsGrid.DataSource is DataTable dt)
            {
                resultsGrid.DataSource = null;
                dt.Dispose();
            }

            resultsGrid.Hide();
            _activeDataTable = null;
            checkBoxPreview.Checked = false;
        }

        /// <summary>
        /// Reapplies the grid styling set in InitializeComponent and also sets AllowUpdate to
        /// False, which makes the grid read-only.
        /// </summary>
        public void InitializeAppearance()
        {
            resultsGrid.BlockAreaSelection = false;
            resultsGrid.BlockMouseDown = false;

            Infragistics.Win.Appearance axax = new Infragistics.Win.Appearance();
            axax.BackColor = Color.FromArgb(244, 243, 238);

            resultsGrid.DisplayLayout.GroupByBox.Appearance = axax;
            resultsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            resultsGrid.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            resultsGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
            resultsGrid.DisplayLayout.Override.RowFilterAction = RowFilterAction.HideFilteredOutRows;

            resultsGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            resultsGrid.Dock = DockStyle.Fill;

            resultsGrid.DisplayLayout.Override.RowAppearance.ForeColor = Color.FromArgb(51, 51, 153);
            resultsGrid.DisplayLayout.Override.RowAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            resultsGrid.DisplayLayout.Override.RowAlternateAppearance.BackColor = Color.LightGray;
            resultsGrid.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
            resultsGrid.DisplayLayout.Override.HeaderAppearance.ForeColor = Color.White;
            resultsGrid.DisplayLayout.Override.HeaderAppearance.BackColor = Color.FromArgb(51, 51, 153);
            resultsGrid.DisplayLayout.Override.HeaderAppearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            resultsGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.Standard;
            resultsGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

            resultsGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
            resultsGrid.DisplayLayout.Override.AllowColSizing = AllowColSizing.Free;

            resultsGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            resultsGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            
            resultsGrid.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            resultsGrid.Location = new Point(0, 0);
            resultsGrid.Name = "resultsGrid";
            resultsGrid.Size = new Size(887, 278);
            resultsGrid.TabIndex = 1;
            resultsGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
        }

        /// <summary>
        /// components owns the tooltip, so disposing it here releases the tooltip along with the
        /// control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout code. Besides positioning the controls, it wires the Export click,
        /// the Preview checkbox click, and the combo box's SelectedValueChanged and MouseHover
        /// events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            UltraGridBand ultraGridBand1 = new UltraGridBand("", -1);
            Infragistics.Win.Appearance bandHeaderAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance groupByBoxAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance headerAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance rowAlternateAppearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance rowAppearance = new Infragistics.Win.Appearance();
            reportsLabel = new Label();
            btnExportToExcel = new Button();
            comboBoxReports = new ComboBox();
            label1 = new Label();
            reportsGroupBox = new GroupBox();
            checkBoxPreview = new CheckBox();
            panel1 = new Panel();
            resultsGrid = new UltraGrid();
            toolTipReports = new ToolTip(components);
            richTextBoxReportsDescriptionTitle = new RichTextBox();
            richTextBoxReportsDescription = new RichTextBox();
            reportsGroupBox.SuspendLayout();
            panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)resultsGrid).BeginInit();
            SuspendLayout();
            // 
            // reportsLabel
            // 
            reportsLabel.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            reportsLabel.ForeColor = Color.FromArgb(0, 53, 106);
            reportsLabel.Location = new Point(21, 12);
            reportsLabel.Name = "reportsLabel";
            reportsLabel.Size = new Size(244, 20);
            reportsLabel.TabIndex = 2;
            reportsLabel.Text = "Solbetia Discovery Reports";
            // 
            // btnExportToExcel
            // 
            btnExportToExcel.Location = new Point(189, 60);
            btnExportToExcel.Name = "btnExportToExcel";
            btnExportToExcel.Size = new Size(96, 23);
            btnExportToExcel.TabIndex = 3;
            btnExportToExcel.Text = "Export to Excel";
            btnExportToExcel.UseVisualStyleBackColor = true;
            btnExportToExcel.Click += new EventHandler(btnExportToExcel_Click);
            // 
            // comboBoxReports
            // 
            comboBoxReports.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxReports.FormattingEnabled = true;
            comboBoxReports.Location = new Point(123, 21);
            comboBoxReports.Name = "comboBoxReports";
            comboBoxReports.Size = new Size(162, 21);
            comboBoxReports.TabIndex = 4;
            comboBoxReports.SelectedValueChanged += new EventHandler(reportsSeclectionChanged);
            comboBoxReports.MouseHover += new EventHandler(comboBoxReports_ShowDescriptionInToolTip);
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(33, 26);
            label1.Name = "label1";
            label1.Size = new Size(72, 13);
            label1.TabIndex = 5;
            label1.Text = "Select Report";
            // 
            // reportsGroupBox
            // 
            reportsGroupBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            reportsGroupBox.Controls.Add(richTextBoxReportsDescription);
            reportsGroupBox.Controls.Add(richTextBoxReportsDescriptionTitle);
            reportsGroupBox.Controls.Add(checkBoxPreview);
            reportsGroupBox.Controls.Add(label1);
            reportsGroupBox.Controls.Add(comboBoxReports);
            reportsGroupBox.Controls.Add(btnExportToExcel);
            reportsGroupBox.Location = new Point(25, 50);
            reportsGroupBox.Name = "reportsGroupBox";
            reportsGroupBox.Size = new Size(887, 93);
            reportsGroupBox.TabIndex = 8;
            reportsGroupBox.TabStop = false;
            reportsGroupBox.Text = "Report Options";
            // 
            // checkBoxPreview
            // 
            checkBoxPreview.Appearance = System.Windows.Forms.Appearance.Button;
            checkBoxPreview.Location = new Point(123, 60);
            checkBoxPreview.Name = "checkBoxPreview";
            checkBoxPreview.Size = new Size(60, 23);
            checkBoxPreview.TabIndex = 7;
            checkBoxPreview.Text = "Preview";
            checkBoxPreview.TextAlign = ContentAlignment.MiddleCenter;
            checkBoxPreview.UseVisualStyleBackColor = true;
            checkBoxPreview.Click += new EventHandler(btnPreviewReport_Click);
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel1.Controls.Add(resultsGrid);
            panel1.Location = new Point(25, 149);
            panel1.Name = "panel1";
            panel1.Size = new Size(887, 249);
            panel1.TabIndex = 9;
            // 
            // resultsGrid
            // 
            resultsGrid.BlockAreaSelection = false;
            resultsGrid.BlockMouseDown = false;
            resultsGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            bandHeaderAppearance.BorderColor = Color.FromArgb(51, 51, 153);
            ultraGridBand1.Header.Appearance = bandHeaderAppearance;
            resultsGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            groupByBoxAppearance.BackColor = Color.FromArgb(244, 243, 238);
            resultsGrid.DisplayLayout.GroupByBox.Appearance = groupByBoxAppearance;
            resultsGrid.DisplayLayout.Override.AllowColSizing = AllowColSizing.Free;
            resultsGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            resultsGrid.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            resultsGrid.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
            headerAppearance.BackColor = Color.FromArgb(51, 51, 153);
            headerAppearance.BackColor2 = Color.FromArgb(51, 51, 153);
            headerAppearance.FontData.BoldAsString = "True";
            headerAppearance.ForeColor = Color.White;
            resultsGrid.DisplayLayout.Override.HeaderAppearance = headerAppearance;
            rowAlternateAppearance.BackColor = Color.LightGray;
            resultsGrid.DisplayLayout.Override.RowAlternateAppearance = rowAlternateAppearance;
            rowAppearance.FontData.BoldAsString = "True";
            rowAppearance.ForeColor = Color.FromArgb(51, 51, 153);
            resultsGrid.DisplayLayout.Override.RowAppearance = rowAppearance;
            resultsGrid.DisplayLayout.Override.RowFilterAction = RowFilterAction.HideFilteredOutRows;
            resultsGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
            resultsGrid.DisplayLayout.Override.WrapHeaderText = Infragistics.Win.DefaultableBoolean.True;
            resultsGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
            resultsGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            resultsGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            resultsGrid.Dock = DockStyle.Fill;
            resultsGrid.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            resultsGrid.Location = new Point(0, 0);
            resultsGrid.Margin = new Padding(3, 3, 100, 3);
            resultsGrid.Name = "resultsGrid";
            resultsGrid.Size = new Size(885, 247);
            resultsGrid.TabIndex = 1;
            // 
            // richTextBoxReportsDescriptionTitle
            // 
            richTextBoxReportsDescriptionTitle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            richTextBoxReportsDescriptionTitle.BackColor = Color.FromArgb(244, 243, 238);
            richTextBoxReportsDescriptionTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            richTextBoxReportsDescriptionTitle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            richTextBoxReportsDescriptionTitle.Location = new Point(338, 19);
            richTextBoxReportsDescriptionTitle.Name = "richTextBoxReportsDescriptionTitle";
            richTextBoxReportsDescriptionTitle.ReadOnly = true;
            richTextBoxReportsDescriptionTitle.Size = new Size(532, 20);
            richTextBoxReportsDescriptionTitle.TabIndex = 10;
            richTextBoxReportsDescriptionTitle.Text = "Report Description";
            // 
            // richTextBoxReportsDescription
            // 
            richTextBoxReportsDescription.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            richTextBoxReportsDescription.BackColor = Color.FromArgb(244, 243, 238);
            richTextBoxReportsDescription.BorderStyle = System.Windows.Forms.BorderStyle.None;
            richTextBoxReportsDescription.Location = new Point(338, 48);
            richTextBoxReportsDescription.Name = "richTextBoxReportsDescription";
            richTextBoxReportsDescription.ReadOnly = true;
            richTextBoxReportsDescription.Size = new Size(532, 35);
            richTextBoxReportsDescription.TabIndex = 11;
            richTextBoxReportsDescription.Text = "";
            // 
            // NDReportsTab
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(244, 243, 238);
            BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            Controls.Add(panel1);
            Controls.Add(reportsGroupBox);
            Controls.Add(reportsLabel);
            Name = "NDReportsTab";
            Size = new Size(935, 424);
            reportsGroupBox.ResumeLayout(false);
            reportsGroupBox.PerformLayout();
            panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)resultsGrid).EndInit();
            ResumeLayout(false);
        }
    }
}
