// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridState (Infragistics Windows Forms): what a grid is doing, as
// flags (a row is active, a cell is active, a cell is in edit mode).
using System;

namespace Infragistics.Win.UltraWinGrid
{
    [Flags]
    public enum UltraGridState
    {
        Row = 1,
        Cell = 2,
        InEdit = 4
    }
}
