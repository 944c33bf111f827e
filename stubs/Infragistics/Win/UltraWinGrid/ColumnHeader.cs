// Stand-in for Infragistics.Win.UltraWinGrid.ColumnHeader (Infragistics Windows Forms): the header of
// a column: its caption ('\n' breaks lines), appearance, and whether it stays fixed at the left.
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
    public partial class ColumnHeader : SubObjectBase
    {
        private string caption;
        private Appearance appearance;

        internal ColumnHeader(UltraGridColumn column)
        {
            Column = column;
        }

        public UltraGridColumn Column { get; private set; }

        public string Caption
        {
            get { return caption ?? Column.Key; }
            set { caption = value; Column.Band.Layout.Host.Changed(); }
        }

        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set { appearance = value; }
        }

        internal bool HasAppearance
        {
            get { return appearance != null; }
        }

        public bool Fixed { get; set; }
        public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
        public bool Selected { get; set; }

        /// <summary>The height of the band's header row: enough for the tallest caption.</summary>
        public int Height
        {
            get { return Column.Band.HeaderHeight(); }
        }
    }
}
