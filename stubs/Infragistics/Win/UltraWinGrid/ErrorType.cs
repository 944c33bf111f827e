// Stand-in for Infragistics.Win.UltraWinGrid.ErrorType (Infragistics Windows Forms): the kind of an error the grid reports.
namespace Infragistics.Win.UltraWinGrid
{
    public enum ErrorType
    {
        Generic,
        Data,
        Printing,
        MultiCellOperation,
        Export
    }
}
