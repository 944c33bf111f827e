// Stand-in for Infragistics.Win.UltraWinGrid.EmptyRowSettings (Infragistics Windows Forms): the empty rows a
// layout draws below its data; only drawing, so they are kept and not drawn.
namespace Infragistics.Win.UltraWinGrid
{
    public class EmptyRowSettings
    {
        public EmptyRowStyle Style { get; set; }
        public bool ShowEmptyRows { get; set; }
    }
}
