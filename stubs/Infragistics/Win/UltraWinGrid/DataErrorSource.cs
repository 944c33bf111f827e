// Stand-in for Infragistics.Win.UltraWinGrid.DataErrorSource (Infragistics Windows Forms): what caused a data error.
namespace Infragistics.Win.UltraWinGrid
{
    public enum DataErrorSource
    {
        Unknown,
        CellUpdate,
        RowUpdate,
        RowAdd,
        RowDelete
    }
}
