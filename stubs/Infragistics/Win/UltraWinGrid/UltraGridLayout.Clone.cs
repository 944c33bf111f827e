// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridLayout (Infragistics Windows Forms): a copy of the layout's
// settings, bound to no data.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridLayout
    {
        public UltraGridLayout Clone()
        {
            UltraGridLayout copy = new UltraGridLayout(Host);
            copy.Override = Override;
            copy.Appearance = Appearance;
            copy.BorderStyle = BorderStyle;
            copy.CaptionVisible = CaptionVisible;
            copy.ScrollBounds = ScrollBounds;
            copy.ScrollStyle = ScrollStyle;
            copy.Scrollbars = Scrollbars;
            copy.AutoFitStyle = AutoFitStyle;
            copy.CellHottrackInvalidationStyle = CellHottrackInvalidationStyle;
            copy.ViewStyleBand = ViewStyleBand;
            return copy;
        }
    }
}
