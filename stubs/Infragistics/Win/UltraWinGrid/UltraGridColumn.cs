// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridColumn (Infragistics Windows Forms): a column of
// a band: the data column it is bound to (or none), its header, width, editor style, format, sort
// indicator and comparer.
using System;
using System.Collections;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridColumn : KeyedSubObjectBase
    {
        private int width = 100;
        private bool hidden;
        private Appearance cellAppearance;
        private SortIndicator sortIndicator;
        private Type dataType;

        internal UltraGridColumn(UltraGridBand band, string key, string boundKey, Type dataType)
        {
            Band = band;
            Key = key ?? "";
            BoundKey = boundKey;
            this.dataType = dataType ?? typeof(string);
            Header = new ColumnHeader(this);
        }

        public UltraGridBand Band { get; internal set; }
        public ColumnHeader Header { get; private set; }
        /// <summary>The data column the column shows; null for an unbound column.</summary>
        internal string BoundKey { get; private set; }

        public int Index
        {
            get { return Band.ColumnsInternal.IndexOf(this); }
        }

        public Type DataType
        {
            get { return dataType; }
            set { dataType = value ?? typeof(string); Changed(); }
        }

        internal Type DataTypeInternal
        {
            set { dataType = value ?? typeof(string); }
        }

        public int Width
        {
            get { return width; }
            set
            {
                width = Math.Max(0, value);
                if (MaxWidth > 0 && width > MaxWidth) width = MaxWidth;
                Changed();
            }
        }

        public int MaxWidth { get; set; }
        public bool LockedWidth { get; set; }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; Changed(); }
        }

        public ColumnStyle Style { get; set; }
        public string Format { get; set; }
        public DefaultableBoolean CellMultiLine { get; set; }
        public ColumnAutoSizeMode AutoSizeMode { get; set; }
        public Activation CellActivation { get; set; }
        /// <summary>The control the column's cells are edited with (an UltraCombo), or null for a text box.</summary>
        public Control EditorControl { get; set; }
        /// <summary>Compares two UltraGridCells of the column when the rows are sorted by it.</summary>
        public IComparer SortComparer { get; set; }

        public Appearance CellAppearance
        {
            get { return cellAppearance ?? (cellAppearance = new Appearance()); }
            set { cellAppearance = value; }
        }

        internal Appearance CellAppearanceIfSet
        {
            get { return cellAppearance; }
        }

        public void ResetCellAppearance()
        {
            cellAppearance = null;
        }

        /// <summary>Setting it sorts the band's rows by the column (first by the columns set before).</summary>
        public SortIndicator SortIndicator
        {
            get { return sortIndicator; }
            set
            {
                sortIndicator = value;
                Band.SortedColumnsInternal.Remove(this);
                if (value == SortIndicator.Ascending || value == SortIndicator.Descending) Band.SortedColumnsInternal.Add(this);
                Band.Layout.Invalidate();
            }
        }

        /// <summary>The editor style the cells take: the one set, else a check box for a bool column.</summary>
        internal ColumnStyle StyleResolved
        {
            get
            {
                if (Style != ColumnStyle.Default) return Style;
                if (DataType == typeof(bool)) return ColumnStyle.CheckBox;
                if (EditorControl != null) return ColumnStyle.DropDown;
                return ColumnStyle.Edit;
            }
        }

        private void Changed()
        {
            if (Band != null && Band.Layout != null) Band.Layout.Host.Changed();
        }
    }
}
