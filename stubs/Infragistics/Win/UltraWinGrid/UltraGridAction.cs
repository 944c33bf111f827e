// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridAction (Infragistics Windows Forms): an action the grid performs as a key would.
namespace Infragistics.Win.UltraWinGrid
{
    public enum UltraGridAction
    {
        CommitRow,
        DeactivateCell,
        CellCopy,
        CellPaste,
        EnterEditMode,
        ExitEditMode,
        UndoCell,
        NextCell,
        PrevCell,
        AboveCell,
        BelowCell,
        FirstCellInRow,
        LastCellInRow
    }
}
