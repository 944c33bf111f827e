// Stand-in for Infragistics.Win.UltraWinGrid.Activation (Infragistics Windows Forms): whether a cell may be activated and edited.
namespace Infragistics.Win.UltraWinGrid
{
    public enum Activation
    {
        AllowEdit,
        ActivateOnly,
        NoEdit,
        Disabled
    }
}
