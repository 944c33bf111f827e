// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridColumn (Infragistics Windows Forms): the format provider
// for Format. Kept; the stand-in's cell text formats with the current culture.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridColumn
    {
        public System.IFormatProvider FormatInfo { get; set; }
    }
}
