// Stand-in for Infragistics.Win.UltraWinGrid.FixedRowIndicator (Infragistics Windows Forms): the pin a row shows to fix it.
namespace Infragistics.Win.UltraWinGrid
{
    public enum FixedRowIndicator
    {
        Default,
        None,
        Button
    }
}
