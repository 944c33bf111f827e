// Stand-in for Infragistics.Win.UltraWinGrid.UltraGrid (Infragistics Windows Forms): DeleteSelectedRows
// with its BeforeRowsDeleted event, and the FilterRow and FilterCellValueChanged events (the
// stand-in grid has no filter row, so it never raises those two).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGrid
    {
#pragma warning disable 67
        public event FilterRowEventHandler FilterRow;
        public event FilterCellValueChangedEventHandler FilterCellValueChanged;
#pragma warning restore 67
        public event BeforeRowsDeletedEventHandler BeforeRowsDeleted;

        /// <summary>Deletes the selected rows from the data source unless BeforeRowsDeleted cancels.</summary>
        public void DeleteSelectedRows(bool displayPrompt)
        {
            var rows = new System.Collections.Generic.List<UltraGridRow>();
            foreach (UltraGridRow row in Selected.Rows) rows.Add(row);
            if (rows.Count == 0) return;
            var e = new BeforeRowsDeletedEventArgs(rows.ToArray(), displayPrompt);
            if (BeforeRowsDeleted != null) BeforeRowsDeleted(this, e);
            if (e.Cancel) return;
            Selected.Rows.Clear();
            foreach (UltraGridRow row in rows) row.Delete(false);
            RaiseRowsDeleted();
        }
    }
}
