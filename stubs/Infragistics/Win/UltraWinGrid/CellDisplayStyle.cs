// Stand-in for Infragistics.Win.UltraWinGrid.CellDisplayStyle (Infragistics Windows Forms): how much of an editor a cell draws.
namespace Infragistics.Win.UltraWinGrid
{
    public enum CellDisplayStyle
    {
        Default,
        FullEditing,
        FormattedText,
        PlainText,
        FullEditorDisplay
    }
}
