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
        LastCellInRow,
        // Scrolls to the band's last row: the stand-in grid does not scroll, so PerformAction leaves it.
        LastRowInBand,
        // Enters edit mode, or leaves it when the active cell is being edited (PerformAction with the keys' state).
        ToggleEditMode,
        // Copies the selected cells, as CellCopy does.
        Copy = CellCopy
    }
}
