/*
 * Lets the user pick, from a grid of found devices, which ones to replace and by what product. The
 * grid starts on the grouped table; the check box swaps in the expanded table and re-raises the
 * grid's selection event. That event enables Replace. On Replace, each checked row's product id is
 * worked out once and every device the row stands for is replaced with it. Rows or devices that
 * fail are listed in a warning. Replaced is raised only if at least one device was replaced, and
 * the form then closes with OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using NreAPI;

namespace SoldaLin.Find
{
    /// <summary>
    /// Resolves an auto-replace: the devices found (one row each, or one row for each part number
    /// when collapsed) with the product each is to be replaced by, taken from the auto-replace
    /// attribute or configured in the row. Replace puts the chosen product in place of every
    /// checked device and tells the results to run their query again.
    /// </summary>
    public class AutoReplaceResolutionForm : Form
    {
        /// <summary>
        /// The columns of both tables by position: 0 the result wrapper (a list of them when
        /// grouped), 1 the check box, 2 the part number, 5 the product to replace with.
        /// </summary>
        private const int COLUMN_WRAPPER = 0;
        private const int COLUMN_SELECTED = 1;
        private const int COLUMN_REPLACEMENT = 5;

        /// <summary>
        /// Both tables are kept so that the check box can swap between them without rebuilding
        /// either.
        /// </summary>
        private readonly DataTable _expandedTable;
        private readonly DataTable _groupedTable;
        private AutoReplaceGridCtrl autoReplaceGridCtrl;
        private CheckBox checkBoxExpand;
        private Button buttonReplace;
        private Button buttonCancel;

        public event ReplacedEventHandler Replaced;

        public static AutoReplaceResolutionForm CreateAutoReplaceResolutionForm(DataTable expandedTable, DataTable groupedTable)
        {
            return new AutoReplaceResolutionForm(expandedTable, groupedTable);
        }

        private AutoReplaceResolutionForm(DataTable expandedTable, DataTable groupedTable)
        {
            _expandedTable = expandedTable;
            _groupedTable = groupedTable;
            InitializeComponent();
            // The grid starts grouped (false), which matches the unchecked box.
            autoReplaceGridCtrl.LoadGrid(false, _groupedTable);
            // Replace stays off until the grid reports a checked row.
            buttonReplace.Enabled = false;
        }

        private void checkBoxExpand_CheckedChanged(object sender, EventArgs e)
        {
            autoReplaceGridCtrl.LoadGrid(checkBoxExpand.Checked, checkBoxExpand.Checked ? _expandedTable : _groupedTable);
            // The event is fired again so that the Replace button follows the checks of the table
            // just loaded.
            autoReplaceGridCtrl.FireSelectedChanged();
        }

        private void autoReplaceGridCtrl_SelectedChanged(object sender, bool bReplace)
        {
            buttonReplace.Enabled = bReplace;
        }

        /// <summary>The devices a row stands for: its wrapper, or each of the wrappers grouped in it.</summary>
        private static IEnumerable<Device> DevicesOf(DataRow row)
        {
            object value = row[COLUMN_WRAPPER];
            // A grouped cell holds a list of wrappers, and a single cell is wrapped in a one-item
            // array. OfType then skips nulls, DBNull and anything that is not a wrapper.
            IEnumerable wrappers = value as IList ?? (IEnumerable)new[] { value };
            foreach (DxAPI.QueryResultsWrapper wrapper in wrappers.OfType<DxAPI.QueryResultsWrapper>())
            {
                Device device = wrapper.GetDevice();
                if (device != null)
                    yield return device;
            }
        }

        /// <summary>
        /// The product id to replace with: the row's configured device's, else that of the part
        /// number chosen; 0 when the library has no such product.
        /// </summary>
        private static int ReplacementOf(DataRow row)
        {
            // The configured-device column may be absent. It is checked first so that reading it
            // cannot throw.
            Device configured = row.Table.Columns.Contains(Resource.IDS_AUTOREPLACE_CONFIGURED_DEVICE)
                ? row[Resource.IDS_AUTOREPLACE_CONFIGURED_DEVICE] as Device : null;
            if (configured != null)
                return configured.ProductID;
            // A DBNull or non-string cell gives null here, and so a 0 result.
            string partNumber = row[COLUMN_REPLACEMENT] as string;
            if (string.IsNullOrWhiteSpace(partNumber))
                return 0;
            // A temporary device is made only to read its ProductID, and it is removed again
            // before returning.
            Device chosen = DxAPI.FindResultsWrapper.CreateRepalcementDevice(partNumber, false) as Device;
            if (chosen == null)
                return 0;
            DxAPI.FindResultsWrapper.RemoveTempDevices(new List<object> { chosen });
            return chosen.ProductID;
        }

        private void buttonReplace_Click(object sender, EventArgs e)
        {
            DataTable table = autoReplaceGridCtrl.MainTbl;
            List<string> failed = new List<string>();
            int replaced = 0;
            // Only cells holding a bool true count as checked. ToList takes a fixed snapshot of
            // the rows before any replacement runs.
            foreach (DataRow row in table.Rows.Cast<DataRow>().Where(r => r[COLUMN_SELECTED] is bool && (bool)r[COLUMN_SELECTED]).ToList())
            {
                int productId = ReplacementOf(row);
                foreach (Device device in DevicesOf(row).ToList())
                {
                    // When productId is 0 the call is skipped, and every device of that row is
                    // recorded as failed.
                    if (productId != 0 && DxAPI.Application.ReplaceDevice(device.GetDeviceIndex(), productId))
                        replaced++;
                    else
                        failed.Add(row[2] + " -> " + row[COLUMN_REPLACEMENT]);
                }
            }
            if (failed.Count > 0)
                MessageBox.Show("These devices were not replaced:\n" + string.Join("\n", failed.Distinct()), "Auto Replace", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            if (replaced > 0 && Replaced != null)
                Replaced(this);
            // The form closes with OK even when nothing was replaced.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The Cancel button carries DialogResult.Cancel and is the CancelButton, so both it and
        /// Esc close the form without replacing anything.
        /// </summary>
        private void InitializeComponent()
        {
            this.autoReplaceGridCtrl = new SoldaLin.Find.AutoReplaceGridCtrl();
            this.checkBoxExpand = new System.Windows.Forms.CheckBox();
            this.buttonReplace = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // autoReplaceGridCtrl
            // 
            this.autoReplaceGridCtrl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.autoReplaceGridCtrl.Location = new System.Drawing.Point(12, 12);
            this.autoReplaceGridCtrl.Name = "autoReplaceGridCtrl";
            this.autoReplaceGridCtrl.Size = new System.Drawing.Size(660, 300);
            this.autoReplaceGridCtrl.TabIndex = 0;
            this.autoReplaceGridCtrl.SelectedChanged += new SoldaLin.Find.SelectedChangedEventHandler(this.autoReplaceGridCtrl_SelectedChanged);
            // 
            // checkBoxExpand
            // 
            this.checkBoxExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxExpand.AutoSize = true;
            this.checkBoxExpand.Location = new System.Drawing.Point(12, 322);
            this.checkBoxExpand.Name = "checkBoxExpand";
            this.checkBoxExpand.TabIndex = 1;
            this.checkBoxExpand.Text = "Show each device";
            this.checkBoxExpand.CheckedChanged += new System.EventHandler(this.checkBoxExpand_CheckedChanged);
            // 
            // buttonReplace
            // 
            this.buttonReplace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonReplace.Location = new System.Drawing.Point(516, 318);
            this.buttonReplace.Name = "buttonReplace";
            this.buttonReplace.Size = new System.Drawing.Size(75, 23);
            this.buttonReplace.TabIndex = 2;
            this.buttonReplace.Text = Resource.IDS_AUTO_REPLACE;
            this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(597, 318);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            // 
            // AutoReplaceResolutionForm
            // 
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(684, 351);
            this.Controls.Add(this.autoReplaceGridCtrl);
            this.Controls.Add(this.checkBoxExpand);
            this.Controls.Add(this.buttonReplace);
            this.Controls.Add(this.buttonCancel);
            this.MinimizeBox = false;
            this.Name = "AutoReplaceResolutionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auto Replace";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
