// Stand-in for Infragistics.Win.UltraWinGrid.AllowColMoving (Infragistics Windows Forms): whether the user may move columns.
namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowColMoving
    {
        Default,
        NotAllowed,
        WithinBand,
        WithinGroup
    }
}
