// Stand-in for Infragistics.Win.UltraWinGrid.AllowColSwapping (Infragistics Windows Forms): whether the user may swap columns.
namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowColSwapping
    {
        Default,
        NotAllowed,
        WithinBand,
        WithinGroup
    }
}
