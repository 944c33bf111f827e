// Stand-in for Infragistics.Win.UltraWinGrid.AllowAddNew (Infragistics Windows Forms): whether the user may add rows.
namespace Infragistics.Win.UltraWinGrid
{
    public enum AllowAddNew
    {
        Default,
        Yes,
        No,
        TemplateOnBottom,
        TemplateOnTop,
        FixedAddRowOnBottom,
        FixedAddRowOnTop
    }
}
