// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridCell (Infragistics Windows Forms): the cell of a
// row in a column. A bound cell reads and writes its row's item in the data source; an unbound one
// keeps its value. Setting Value raises the grid's BeforeCellUpdate (which may refuse it) and
// AfterCellUpdate.
using System;
using System.Globalization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridCell : SubObjectBase
    {
        private object unboundValue;
        private Appearance appearance;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
            Activation = Activation.AllowEdit;
            if (column.DataType.IsValueType) unboundValue = Activator.CreateInstance(column.DataType);
        }

        public UltraGridRow Row { get; private set; }
        public UltraGridColumn Column { get; private set; }

        public UltraGridBand Band
        {
            get { return Column.Band; }
        }

        private IGridHost Host
        {
            get { return Row.Layout.Host; }
        }

        public object Value
        {
            get { return Column.BoundKey == null ? unboundValue : Row.Layout.GetValue(Row, Column); }
            set { Host.UpdateCell(this, value); }
        }

        /// <summary>Writes a value with no events (the grid raises them around this).</summary>
        internal void Store(object value)
        {
            if (Column.BoundKey == null) unboundValue = value;
            else Row.Layout.SetValue(Row, Column, value);
        }

        /// <summary>The value as shown: formatted by the column's format, "" for none.</summary>
        public string Text
        {
            get
            {
                if (IsInEditMode) return Host.EditText;
                object v = Value;
                if (v == null || v == DBNull.Value) return "";
                IFormattable f = v as IFormattable;
                if (f != null && !string.IsNullOrEmpty(Column.Format)) return f.ToString(Column.Format, CultureInfo.CurrentCulture);
                return Convert.ToString(v, CultureInfo.CurrentCulture);
            }
        }

        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; Host.Changed(); }
        }

        internal Appearance AppearanceIfSet
        {
            get { return appearance; }
        }

        public Activation Activation { get; set; }

        /// <summary>The activation in force: the cell's, unless its column's allows less.</summary>
        internal Activation ActivationResolved
        {
            get { return (Activation)Math.Max((int)Activation, (int)Column.CellActivation); }
        }

        public bool CanEnterEditMode
        {
            get { return ActivationResolved == Activation.AllowEdit && !Row.Hidden; }
        }

        public ColumnStyle StyleResolved
        {
            get { return Style != ColumnStyle.Default ? Style : Column.StyleResolved; }
        }

        public bool IsInEditMode
        {
            get { return Host.EditCell == this; }
        }

        /// <summary>The editor of the cell; its CurrentEditText is the text typed while in edit mode.</summary>
        public EmbeddableEditorBase EditorResolved
        {
            get { return new EmbeddableEditorBase(() => IsInEditMode ? Host.EditText : null) { EditHost = () => IsInEditMode ? Host.Control : null }; }
        }

        public bool Selected
        {
            get { return Host.Selected.Cells.Contains(this); }
            set
            {
                if (value) Host.Selected.Cells.Add(this);
                else Host.Selected.Cells.Remove(this);
            }
        }

        public bool Activated
        {
            get { return Host.ActiveCell == this; }
            set
            {
                if (value) Host.ActiveCell = this;
                else if (Host.ActiveCell == this) Host.ActiveCell = null;
            }
        }

        /// <summary>Makes the cell the active one; true when it is.</summary>
        public bool Activate()
        {
            Host.ActiveCell = this;
            return Host.ActiveCell == this;
        }

        /// <summary>The element showing the cell, or null when it is not on screen.</summary>
        public UIElement GetUIElement()
        {
            return Host.CellElement(this);
        }

        public void Refresh()
        {
            Host.Changed();
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
