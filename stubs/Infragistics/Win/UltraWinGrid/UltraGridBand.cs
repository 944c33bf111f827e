// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridBand (Infragistics Windows Forms): a band of a
// layout: its columns, whether their headers show, and the order in which columns sort its rows.
using System.Collections.Generic;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridBand : KeyedSubObjectBase
    {
        private readonly ColumnsCollection columns;

        internal UltraGridBand(UltraGridLayout layout, int index)
        {
            Layout = layout;
            Index = index;
            Key = "Band " + index;
            columns = new ColumnsCollection(this);
            ColHeadersVisible = true;
            SortedColumnsInternal = new List<UltraGridColumn>();
        }

        public UltraGridLayout Layout { get; private set; }
        public int Index { get; private set; }
        public bool ColHeadersVisible { get; set; }

        /// <summary>The band's columns (brought up to date with the data source first).</summary>
        public ColumnsCollection Columns
        {
            get
            {
                if (Layout != null) Layout.EnsureSynced();
                return columns;
            }
        }

        internal ColumnsCollection ColumnsInternal
        {
            get { return columns; }
        }

        /// <summary>The height of the header row: enough for the caption with the most lines.</summary>
        internal int HeaderHeight()
        {
            System.Drawing.Font font = Layout.Host.Control.Font;
            int lines = 1;
            foreach (UltraGridColumn c in columns)
                if (!c.Hidden) lines = System.Math.Max(lines, (c.Header.Caption ?? "").Split('\n').Length);
            return System.Math.Max(20, lines * font.Height + 8);
        }

        /// <summary>Columns in the order their sort indicators were set: the first sorts first.</summary>
        internal List<UltraGridColumn> SortedColumnsInternal { get; private set; }
    }
}
