// Stand-in for Infragistics.Win.UltraWinGrid.AllowMultiCellOperation (Infragistics Windows Forms):
// the clipboard operations allowed on a selection of cells.
using System;

namespace Infragistics.Win.UltraWinGrid
{
    [Flags]
    public enum AllowMultiCellOperation
    {
        Default = 0,
        None = 1,
        Copy = 2,
        CopyWithHeaders = 4,
        Cut = 8,
        Delete = 16,
        Paste = 32,
        Undo = 64,
        Redo = 128,
        All = Copy | CopyWithHeaders | Cut | Delete | Paste | Undo | Redo
    }
}
