// Stand-in for Infragistics.Win.UltraWinGrid.UltraDropDownBase (Infragistics Windows Forms): the base
// of the grid's drop-down lists, here a Windows Forms combo box whose list shows one column (the
// display member) of the rows of a bound DataTable; its layout keeps all the columns and rows.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// This stub is a Windows Forms ComboBox whose items are only the display column's texts,
    /// whereas the Infragistics drop-downs show the bound rows in a multi-column list.
    /// </summary>
    public abstract class UltraDropDownBase : ComboBox, ISupportInitialize, IGridHost
    {
        private readonly UltraGridLayout layout;
        private readonly Selected selected = new Selected();
        private object dataSource;
        private string displayMember = "";
        private bool itemsStale;
        private UltraGridCell activeCell;
        private UltraGridRow activeRow;

        protected UltraDropDownBase()
        {
            layout = new UltraGridLayout(this);
        }

        public UltraGridLayout DisplayLayout
        {
            get { return layout; }
        }

        public RowsCollection Rows
        {
            get { return layout.Rows; }
        }

        public new object DataSource
        {
            get { return dataSource; }
            set { SetDataBinding(value, null); }
        }

        /// <summary>Binds the list to a DataTable (or DataView); the list shows its display member column.</summary>
        public void SetDataBinding(object dataSource, string dataMember)
        {
            // dataMember is ignored here, whereas in Infragistics it picks the member of the data
            // source to bind, such as a table of a DataSet.
            this.dataSource = dataSource;
            layout.Bind(dataSource);
            FillItems();
        }

        /// <summary>The column the list shows; "" for the first one.</summary>
        public new string DisplayMember
        {
            get { return displayMember; }
            set
            {
                displayMember = value ?? "";
                FillItems();
            }
        }

        public new string ValueMember { get; set; }
        /// <summary>
        /// These are only stored in this stub and change nothing, whereas in Infragistics
        /// UseFlatMode and CharacterCasing change how the control draws and the case of typed text.
        /// </summary>
        public DefaultableBoolean UseFlatMode { get; set; }
        public bool BlockAreaSelection { get; set; }
        public bool BlockMouseDown { get; set; }
        public CharacterCasing CharacterCasing { get; set; }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }

        /// <summary>The row of the item picked in the list, or null.</summary>
        public UltraGridRow SelectedRow
        {
            get
            {
                RowsCollection rows = Rows;
                return SelectedIndex >= 0 && SelectedIndex < rows.Count ? rows[SelectedIndex] : null;
            }
            set
            {
                SelectedIndex = value == null ? -1 : value.Index;
            }
        }

        private UltraGridColumn DisplayColumn
        {
            get
            {
                ColumnsCollection columns = layout.Bands[0].Columns;
                UltraGridColumn column = displayMember.Length > 0 ? columns[displayMember] : null;
                return column ?? (columns.Count > 0 ? columns[0] : null);
            }
        }

        private void FillItems()
        {
            itemsStale = false;
            string text = Text;
            BeginUpdate();
            Items.Clear();
            UltraGridColumn column = DisplayColumn;
            if (column != null)
                foreach (UltraGridRow row in layout.Rows) Items.Add(row.Cells[column].Text);
            EndUpdate();
            if (DropDownStyle != ComboBoxStyle.DropDownList) Text = text;
        }

        protected override void OnDropDown(EventArgs e)
        {
            if (itemsStale) FillItems();
            base.OnDropDown(e);
        }

        // ---- IGridHost: the list's rows are not edited in place

        Control IGridHost.Control
        {
            get { return this; }
        }

        UltraGridBase IGridHost.Grid
        {
            get { return null; }
        }

        Selected IGridHost.Selected
        {
            get { return selected; }
        }

        UltraGridCell IGridHost.ActiveCell
        {
            get { return activeCell; }
            set { activeCell = value; }
        }

        UltraGridRow IGridHost.ActiveRow
        {
            get { return activeRow; }
            set { activeRow = value; }
        }

        UltraGridCell IGridHost.EditCell
        {
            get { return null; }
        }

        string IGridHost.EditText
        {
            get { return null; }
        }

        bool IGridHost.UpdateCell(UltraGridCell cell, object value)
        {
            cell.Store(value);
            itemsStale = true;
            return true;
        }

        void IGridHost.InitializeRows(IList<UltraGridRow> rows, bool reInitialize)
        {
        }

        UIElement IGridHost.CellElement(UltraGridCell cell)
        {
            return null;
        }

        void IGridHost.Changed()
        {
            itemsStale = true;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
