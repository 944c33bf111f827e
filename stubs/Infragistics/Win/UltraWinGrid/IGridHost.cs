// Part of the Infragistics Windows Forms stand-in (not an Infragistics type): what a layout's rows
// and cells need from the control that shows them (UltraGrid, or an UltraCombo's list): its
// selection and active cell, the cell being edited, and the events raised when a cell takes a value
// or rows are made.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    internal interface IGridHost
    {
        Control Control { get; }
        UltraGridBase Grid { get; }
        Selected Selected { get; }
        UltraGridCell ActiveCell { get; set; }
        UltraGridRow ActiveRow { get; set; }
        /// <summary>The cell in edit mode, or null.</summary>
        UltraGridCell EditCell { get; }
        /// <summary>The text in the editor of EditCell.</summary>
        string EditText { get; }

        /// <summary>Gives a cell a value, raising the update events; false when a handler refused it.</summary>
        bool UpdateCell(UltraGridCell cell, object value);

        /// <summary>Raises InitializeRow for rows just made (reInitialize false) or reloaded (true).</summary>
        void InitializeRows(IList<UltraGridRow> rows, bool reInitialize);

        /// <summary>The element showing a cell now, or null when the cell is not on screen.</summary>
        UIElement CellElement(UltraGridCell cell);

        /// <summary>The data or layout changed: the control redraws.</summary>
        void Changed();
    }
}
