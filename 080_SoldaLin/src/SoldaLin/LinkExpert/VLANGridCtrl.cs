/*
 * A Windows Forms user control that shows VLAN rows in an Infragistics UltraGrid bound to a
 * caller-supplied DataTable. LoadGrid must run before the query members return data; until then
 * DTbl is null and the grid has no rows. GetSelected, GetVlanById, GetVlansIDs and NexFreeVlanId
 * all read the VLAN ID column by scanning grid rows. GetVlanById also reads the hidden wrapper
 * column, which holds an IVlan object. Cell activation and selection changes both raise
 * SelectedChanged, and every user delete in the grid is cancelled.
 */
namespace SoldaLin.LinkExpert
{
    using Infragistics.Win.UltraWinGrid;
    using NreAPI;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class VLANGridCtrl : UserControl
    {
        private IContainer components;
        private UltraGrid ultraGrid;
        public TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Raised both after a cell is activated and after the grid selection changes, so one click
        /// can notify handlers more than once.
        /// </summary>
        public event SelectedChangedEventHandler SelectedChanged;

        public VLANGridCtrl()
        {
            this.InitializeComponent();
            // DTbl stays null until LoadGrid, and Empty and the InitializeRow handler check for
            // that.
            this.DTbl = null;
            this.ultraGrid.AfterCellActivate += new EventHandler(this.ultraGrid_CellChange);
            // The handler cancels every deletion, so rows leave the grid only when the bound
            // DataTable changes.
            this.ultraGrid.BeforeRowsDeleted += new BeforeRowsDeletedEventHandler(this.ultraGrid_BeforeRowsDeleted);
        }

        internal void FireSelectedChanged()
        {
            // With no subscribers the event field is null, and invoking it would throw.
            if (this.SelectedChanged != null)
            {
                this.SelectedChanged(this);
            }
        }

        /// <summary>
        /// Only the rows are cleared; the table and its columns stay bound. The grid updates
        /// through data binding. Before LoadGrid this does nothing.
        /// </summary>
        public void Empty()
        {
            if (this.DTbl != null)
            {
                this.DTbl.Rows.Clear();
            }
        }

        /// <summary>
        /// Works in order of precedence: selected whole rows, then selected cells, then the active
        /// cell. ID 0 is skipped, and an empty result comes back as null rather than an empty list.
        /// For example, selected rows with IDs 0 and 5 give [5]; if only the row with ID 0 is
        /// selected, the result is null.
        /// </summary>
        public List<int> GetSelected()
        {
            List<int> list = new List<int>();
            Selected selected = this.ultraGrid.Selected;
            if (((selected != null) && (selected.Rows != null)) && (selected.Rows.Count > 0))
            {
                foreach (UltraGridRow row in selected.Rows)
                {
                    if (row.Cells == null)
                    {
                        continue;
                    }
                    UltraGridCell cell = row.Cells[Resource.IDS_VLAN_ID];
                    if (cell == null)
                    {
                        continue;
                    }
                    int item = (int)cell.Value;
                    if (item != 0)
                    {
                        list.Add(item);
                    }
                }
                if (list.Count == 0)
                {
                    return null;
                }
                return list;
            }
            // Reached only when no whole rows are selected. Each cell adds its row's ID, so two
            // selected cells in the same row add that ID twice.
            SelectedCellsCollection cells = this.ultraGrid.Selected.Cells;
            if ((cells != null) && (cells.Count != 0))
            {
                foreach (UltraGridCell selectedCell in cells)
                {
                    if ((selectedCell.Row == null) && (selectedCell.Row.Cells == null))
                    {
                        continue;
                    }
                    UltraGridCell idCell = selectedCell.Row.Cells[Resource.IDS_VLAN_ID];
                    if (idCell == null)
                    {
                        continue;
                    }
                    int vlanId = (int)idCell.Value;
                    if (vlanId != 0)
                    {
                        list.Add(vlanId);
                    }
                }
                if (list.Count == 0)
                {
                    return null;
                }
                return list;
            }
            // Last fallback when nothing is selected: the row of the active cell.
            if (((this.ultraGrid.ActiveCell != null) && (this.ultraGrid.ActiveCell.Row != null)) && ((this.ultraGrid.ActiveCell.Row.Cells != null) && (this.ultraGrid.ActiveCell.Row.Cells[Resource.IDS_WRAPPER] != null)))
            {
                int vlanId = (int)this.ultraGrid.ActiveCell.Row.Cells[Resource.IDS_VLAN_ID].Value;
                if (vlanId != 0)
                {
                    list.Add(vlanId);
                }
                if (list.Count == 0)
                {
                    return null;
                }
                return list;
            }
            return null;
        }

        /// <summary>
        /// Linear scan of the grid rows that returns the wrapper of the first row whose ID matches.
        /// It returns null when no row matches or when the wrapper value is not an IVlan.
        /// </summary>
        public IVlan GetVlanById(int vlansId)
        {
            foreach (UltraGridRow row in this.ultraGrid.Rows)
            {
                if (((row.Cells != null) && (row.Cells[Resource.IDS_VLAN_ID] != null)) && ((int)row.Cells[Resource.IDS_VLAN_ID].Value == vlansId))
                {
                    return (row.Cells[Resource.IDS_WRAPPER].Value as IVlan);
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every non-null ID in grid row order, including 0, and returns null instead of
        /// an empty list.
        /// </summary>
        public List<int> GetVlansIDs()
        {
            List<int> list = new List<int>();
            if ((this.ultraGrid != null) && (this.ultraGrid.Rows != null))
            {
                foreach (UltraGridRow row in this.ultraGrid.Rows)
                {
                    if (((row.Cells != null) && (row.Cells[Resource.IDS_VLAN_ID] != null)) && (row.Cells[Resource.IDS_VLAN_ID].Value != null))
                    {
                        list.Add((int)row.Cells[Resource.IDS_VLAN_ID].Value);
                    }
                }
            }
            if (list.Count != 0)
            {
                return list;
            }
            return null;
        }

        private void InitGridDS(DataTable table)
        {
            // DTbl is assigned before DataSource because the InitializeRow handler indexes into
            // DTbl while the grid binds the new rows.
            this.DTbl = table;
            this.ultraGrid.DataSource = this.DTbl;
            this.Update();
        }

        public bool LoadGrid(DataTable table)
        {
            this.InitGridDS(table);
            // Always succeeds; the return value carries no information.
            return true;
        }

        private void ultraGrid_BeforeRowsDeleted(object sender, BeforeRowsDeletedEventArgs e)
        {
            e.DisplayPromptMsg = false;
            e.Cancel = true;
        }

        private void ultraGrid_CellChange(object sender, EventArgs e)
        {
            this.FireSelectedChanged();
        }

        /// <summary>
        /// Expects the bound table to have columns keyed by the Resource names. The wrapper column
        /// is hidden and rows are sorted ascending by ID; the two false arguments mean not
        /// descending and not grouped.
        /// </summary>
        private void ultraGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            this.ultraGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            this.ultraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            e.Layout.Bands[0].Columns[Resource.IDS_VLAN_LABLE].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            e.Layout.Bands[0].Columns[Resource.IDS_VLAN_ID].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            e.Layout.Bands[0].Columns[Resource.IDS_VLAN_SERVICE_NAME].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.Edit;
            e.Layout.Bands[0].Columns[Resource.IDS_VLAN_LABLE].Header.ToolTipText = "Label";
            e.Layout.Bands[0].Columns[Resource.IDS_VLAN_ID].Header.ToolTipText = "ID";
            e.Layout.Bands[0].Columns[Resource.IDS_VLAN_SERVICE_NAME].Header.ToolTipText = "Service Name";
            e.Layout.Bands[0].Columns[Resource.IDS_WRAPPER].Hidden = true;
            e.Layout.Bands[0].SortedColumns.Add(Resource.IDS_VLAN_ID, false, false);
        }

        /// <summary>
        /// Colours each row with its VLAN's VlanColor and makes it bold. Rows whose wrapper cell
        /// holds no IVlan keep the default appearance.
        /// </summary>
        private void ultraGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (((this.DTbl != null) && (this.DTbl.Rows != null)) && (this.DTbl.Rows[e.Row.Index] != null))
            {
                if ((e != null) && (e.Row != null) && (e.Row.Appearance != null))
                {
                    IVlan vlan = e.Row.Cells[Resource.IDS_WRAPPER].Value as IVlan;
                    if (vlan != null)
                    {
                        e.Row.Appearance.ForeColor = vlan.VlanColor;
                        if (e.Row.Appearance.FontData != null)
                        {
                            e.Row.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
                        }
                    }
                }
            }
        }

        private void ultraGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            this.FireSelectedChanged();
        }

        public System.Data.DataTable DTbl { get; set; }

        /// <summary>
        /// Counts the grid's top-level rows, not the DataTable's.
        /// </summary>
        public int Count
        {
            get
            {
                return ultraGrid.Rows.Count;
            }
        }

        /// <summary>
        /// Returns the smallest ID from 2 upward that is not reserved and not already in the grid,
        /// or -1. An empty grid also yields -1, even though every ID is free. For example, with
        /// rows 2, 3 and 5 and no reserved IDs, the result is 4.
        /// </summary>
        public int NexFreeVlanId
        {
            get
            {
                if ((this.ultraGrid.Rows == null) || (this.ultraGrid.Rows.Count == 0))
                {
                    return -1;
                }
                // The upper bound GetMaxLimit() is exclusive. Each candidate rescans all rows, so
                // the cost grows with the limit times the row count.
                for (int i = 2; i < VlanContainer.GetMaxLimit(); i++)
                {
                    if (!VlanManager.IsReservedVlanId(i))
                    {
                        // Set when any row already uses i; the loop does not stop at the first
                        // match.
                        bool taken = false;
                        foreach (UltraGridRow row in this.ultraGrid.Rows)
                        {
                            if (((int)row.Cells[Resource.IDS_VLAN_ID].Value) == i)
                            {
                                taken = true;
                            }
                        }
                        if (!taken)
                        {
                            return i;
                        }
                    }
                }
                // Every candidate below the limit is reserved or already taken.
                return -1;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is only disposed when called from Dispose(), not from a finaliser.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup of grid appearance and behaviour. It also wires the
        /// InitializeLayout, AfterSelectChange and InitializeRow handlers; the constructor adds the
        /// remaining two.
        /// </summary>
        private void InitializeComponent()
        {
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            this.ultraGrid = new Infragistics.Win.UltraWinGrid.UltraGrid();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).BeginInit();
            base.SuspendLayout();
            this.ultraGrid.BlockAreaSelection = false;
            this.ultraGrid.BlockMouseDown = false;
            appearance.BackColor = System.Drawing.Color.White;
            appearance.BorderColor = System.Drawing.Color.FromArgb(156, 182, 205);
            this.ultraGrid.DisplayLayout.Appearance = appearance;
            this.ultraGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.ultraGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.ultraGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraGrid.DisplayLayout.EmptyRowSettings.Style = Infragistics.Win.UltraWinGrid.EmptyRowStyle.AlignWithDataRows;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.ultraGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.ultraGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.ultraGrid.DisplayLayout.MaxRowScrollRegions = 1;
            this.ultraGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.ultraGrid.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.WithinGroup;
            this.ultraGrid.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.WithinGroup;
            this.ultraGrid.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.True;
            this.ultraGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.ultraGrid.DisplayLayout.Override.BorderStyleHeader = Infragistics.Win.UIElementBorderStyle.Rounded1Etched;
            this.ultraGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this.ultraGrid.DisplayLayout.Override.CardAreaAppearance = appearance5;
            this.ultraGrid.DisplayLayout.Override.CellPadding = 0;
            this.ultraGrid.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
            appearance6.BackColor = System.Drawing.Color.FromArgb(0xff, 0xcd, 0x91);
            appearance6.ForeColor = System.Drawing.Color.Black;
            this.ultraGrid.DisplayLayout.Override.EditCellAppearance = appearance6;
            appearance7.BackColor = System.Drawing.SystemColors.Control;
            appearance7.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance7.BorderColor = System.Drawing.SystemColors.Window;
            this.ultraGrid.DisplayLayout.Override.GroupByRowAppearance = appearance7;
            this.ultraGrid.DisplayLayout.Override.MergedCellStyle = MergedCellStyle.Always;
            appearance8.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ultraGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance8;
            this.ultraGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraGrid.Location = new System.Drawing.Point(0, 0);
            this.ultraGrid.Name = "ultraGrid";
            this.ultraGrid.Size = new System.Drawing.Size(0x1df, 0x15a);
            this.ultraGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.ultraGrid.TabIndex = 0;
            this.ultraGrid.InitializeLayout += new Infragistics.Win.UltraWinGrid.InitializeLayoutEventHandler(this.ultraGrid_InitializeLayout);
            this.ultraGrid.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.ultraGrid_AfterSelectChange);
            this.ultraGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.ultraGrid_InitializeRow);
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8f));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 8f));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(0x2e2, 0x15a);
            this.tableLayoutPanel1.TabIndex = 1;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(this.ultraGrid);
            base.Name = "VlanGridCtrl";
            base.Size = new System.Drawing.Size(0x1df, 0x15a);
            ((System.ComponentModel.ISupportInitialize)(this.ultraGrid)).EndInit();
            base.ResumeLayout(false);
        }
    }
}
