/*
 * Init builds the form and registers it as the presenter's view before it is shown. The presenter
 * then hands over the two tables, and each assignment rebinds the grid if the table on show
 * changed. UpdateCtrl rebinds to the table chosen by the expanded check box, counts checked rows,
 * enables Validate only when at least one is checked, updates the count label and raises
 * SelectedChanged. Validate first commits pending grid edits, so the presenter reads the latest
 * check boxes. ShowView(false) disables the whole window behind a wait cursor while work runs.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using SoldaLin.Validation;
using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;

namespace SoldaLin.ValidateUI
{
    /// <summary>
    /// The validate-all window: the devices of the scope in a grid (one row per device, or per
    /// kind of device when collapsed), each with a check box; Validate sends the checked ones to
    /// the presenter, which validates them and refreshes their status.
    /// </summary>
    public class ValidateForm : Form, IValidateView
    {
        /// <summary>
        /// The columns of the tables: 0 the check box, 1 the device behind the row, 2 its
        /// configuration hash (both kept hidden), then what is shown.
        /// </summary>
        private const int COLUMN_SELECTED = 0;
        /// <summary>
        /// Columns strictly between COLUMN_SELECTED and this one (1 and 2) are hidden in the grid.
        /// </summary>
        private const int FIRST_SHOWN_COLUMN = 3;

        private readonly ValidatePresenter _presenter;
        private DataTable _expanded;
        private DataTable _collapsed;
        private UltraGrid ultraGridDevices;
        private CheckBox checkBoxExpanded;
        private CheckBox checkBoxSilent;
        private Button buttonValidate;
        private Button buttonClose;
        private Label labelCount;

        public event SelectedChangedEventHandler SelectedChanged;

        /// <summary>
        /// Makes the window over the presenter, which then reports to it.
        /// </summary>
        public static ValidateForm Init(ValidatePresenter presenter)
        {
            ValidateForm form = new ValidateForm(presenter);
            // The link is set before the form is returned, so the presenter can already push
            // tables and call back.
            presenter.View = form;
            return form;
        }

        private ValidateForm(ValidatePresenter presenter)
        {
            _presenter = presenter;
            InitializeComponent();
        }

        public DataTable ExpandedTable
        {
            get { return _expanded; }
            // Setting the table that is not on show leaves the binding unchanged, because Bind
            // compares against MainTable.
            set { _expanded = value; Bind(); }
        }

        public DataTable CollapsedTable
        {
            get { return _collapsed; }
            set { _collapsed = value; Bind(); }
        }

        /// <summary>The table shown: every device, or one row for each kind of device.</summary>
        public DataTable MainTable
        {
            // The expanded check box starts checked, so the full table is on show first.
            get { return Expanded ? _expanded : _collapsed; }
        }

        public bool Expanded
        {
            get { return checkBoxExpanded.Checked; }
        }

        public bool Silent
        {
            get { return checkBoxSilent.Checked; }
        }

        public void ShowView(bool bShow)
        {
            Enabled = bShow;
            Cursor = bShow ? Cursors.Default : Cursors.WaitCursor;
        }

        public IValidateView ShowValidateForm()
        {
            UpdateCtrl();
            // ShowDialog blocks until the window closes; the same view is returned afterwards.
            ShowDialog();
            return this;
        }

        public void UpdateCtrl()
        {
            Bind();
            int selected = CountSelected();
            buttonValidate.Enabled = selected > 0;
            // For example, 2 checked out of 5 rows reads "2 of 5 selected"; with no table, the
            // total is 0.
            labelCount.Text = string.Format("{0} of {1} selected", selected, MainTable == null ? 0 : MainTable.Rows.Count);
            if (SelectedChanged != null)
                SelectedChanged(this, selected > 0);
        }

        private int CountSelected()
        {
            DataTable table = MainTable;
            if (table == null || table.Columns.Count == 0)
                return 0;
            // Only a cell holding a boxed true counts; DBNull or any non-bool value counts as
            // unchecked.
            return table.Rows.Cast<DataRow>().Count(r => r[COLUMN_SELECTED] is bool && (bool)r[COLUMN_SELECTED]);
        }

        private void Bind()
        {
            // The grid is reassigned only when the table on show differs, such as after toggling
            // the expanded check box.
            if (ultraGridDevices.DataSource != MainTable)
                ultraGridDevices.DataSource = MainTable;
        }

        private void ultraGridDevices_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            ColumnsCollection columns = e.Layout.Bands[0].Columns;
            for (int i = 0; i < columns.Count; i++)
            {
                UltraGridColumn column = columns[i];
                // The data columns stay visible and read-only; the check-box column alone accepts
                // edits.
                column.Hidden = i > COLUMN_SELECTED && i < FIRST_SHOWN_COLUMN;
                column.CellActivation = i == COLUMN_SELECTED ? Activation.AllowEdit : Activation.NoEdit;
            }
            // This guard covers a table without columns, where there is no check-box column to
            // style.
            if (columns.Count > COLUMN_SELECTED)
                columns[COLUMN_SELECTED].Style = ColumnStyle.CheckBox;
        }

        private void ultraGridDevices_AfterCellUpdate(object sender, CellEventArgs e)
        {
            // Each cell edit, which in practice is a check box, recounts the selection and updates
            // the button and label.
            UpdateCtrl();
        }

        private void checkBoxExpanded_CheckedChanged(object sender, EventArgs e)
        {
            UpdateCtrl();
        }

        private void buttonValidate_Click(object sender, EventArgs e)
        {
            // Without this commit, a check box still being edited would be missing from the table
            // the presenter reads.
            ultraGridDevices.UpdateData();
            _presenter.Validate();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.ultraGridDevices = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.checkBoxExpanded = new System.Windows.Forms.CheckBox();
            this.checkBoxSilent = new System.Windows.Forms.CheckBox();
            this.buttonValidate = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelCount = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridDevices)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraGridDevices
            // 
            this.ultraGridDevices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.ultraGridDevices.Location = new System.Drawing.Point(12, 12);
            this.ultraGridDevices.Name = "ultraGridDevices";
            this.ultraGridDevices.Size = new System.Drawing.Size(660, 330);
            this.ultraGridDevices.TabIndex = 0;
            this.ultraGridDevices.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGridDevices_InitializeLayout);
            this.ultraGridDevices.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.ultraGridDevices_AfterCellUpdate);
            // 
            // checkBoxExpanded
            // 
            this.checkBoxExpanded.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxExpanded.AutoSize = true;
            this.checkBoxExpanded.Checked = true;
            this.checkBoxExpanded.Location = new System.Drawing.Point(12, 352);
            this.checkBoxExpanded.Name = "checkBoxExpanded";
            this.checkBoxExpanded.TabIndex = 1;
            this.checkBoxExpanded.Text = "Show every device";
            this.checkBoxExpanded.CheckedChanged += new System.EventHandler(this.checkBoxExpanded_CheckedChanged);
            // 
            // checkBoxSilent
            // 
            this.checkBoxSilent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxSilent.AutoSize = true;
            this.checkBoxSilent.Location = new System.Drawing.Point(160, 352);
            this.checkBoxSilent.Name = "checkBoxSilent";
            this.checkBoxSilent.TabIndex = 2;
            this.checkBoxSilent.Text = "Validate silently";
            // 
            // labelCount
            // 
            this.labelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelCount.AutoSize = true;
            this.labelCount.Location = new System.Drawing.Point(300, 354);
            this.labelCount.Name = "labelCount";
            // 
            // buttonValidate
            // 
            this.buttonValidate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonValidate.Location = new System.Drawing.Point(516, 348);
            this.buttonValidate.Name = "buttonValidate";
            this.buttonValidate.Size = new System.Drawing.Size(75, 23);
            this.buttonValidate.TabIndex = 3;
            this.buttonValidate.Text = "Validate";
            this.buttonValidate.Click += new System.EventHandler(this.buttonValidate_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Location = new System.Drawing.Point(597, 348);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(75, 23);
            this.buttonClose.TabIndex = 4;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // ValidateForm
            // 
            this.CancelButton = this.buttonClose;
            this.ClientSize = new System.Drawing.Size(684, 381);
            this.Controls.Add(this.ultraGridDevices);
            this.Controls.Add(this.checkBoxExpanded);
            this.Controls.Add(this.checkBoxSilent);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.buttonValidate);
            this.Controls.Add(this.buttonClose);
            this.MinimizeBox = false;
            this.Name = "ValidateForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Validate All";
            ((System.ComponentModel.ISupportInitialize)(this.ultraGridDevices)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
