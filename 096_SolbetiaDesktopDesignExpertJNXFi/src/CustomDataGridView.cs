/*
 * Turns a grid column into a single-choice radio group. Every cell in such a column is drawn as a
 * radio button, checked when its formatted text is non-empty. Clicking an empty cell clears every
 * row in that column and sets the clicked cell to "Selected". The selection lives only in the cell
 * values, so the paint and click overrides agree by testing the length of the formatted text.
 */
using System.Windows.Forms;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    public class DataGridViewRadioButtonColumn : DataGridViewTextBoxColumn
    {
        internal const int radioButtonSize = 14;
        public DataGridViewRadioButtonColumn()
        {
            // Cell values are changed only by CustomDataGridView's click handler, not by typing in
            // the cell.
            ReadOnly = true;
        }

        internal static void Paint(System.Drawing.Graphics g, System.Drawing.Rectangle cellBounds, bool state)
        {
            cellBounds.Inflate(-1, -1);
            var bckBrush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Control);
            g.FillRectangle(bckBrush, cellBounds);

            // Shrinks the rectangle vertically to about radioButtonSize and keeps it centred. For
            // example, a height of 22 after the first inset gives (22-14)/2 = 4, and inflating by
            // -4 leaves 14. The width is unchanged.
            cellBounds.Inflate(0, -((cellBounds.Height - radioButtonSize) / 2));

            ControlPaint.DrawRadioButton(g, cellBounds,
                state ? System.Windows.Forms.ButtonState.Checked : System.Windows.Forms.ButtonState.Normal);
            bckBrush.Dispose();
        }
    }

    public class CustomDataGridView : DataGridView
    {
        protected override void OnCellClick(DataGridViewCellEventArgs e)
        {
            if (e.RowIndex > -1)
            {
                DataGridViewCell cell = base[e.ColumnIndex, e.RowIndex];
                if (cell.OwningColumn is DataGridViewRadioButtonColumn &&
                    cell.FormattedValue.ToString().Length == 0) // checks to make sure we haven't selected a cell that has already been selected
                {
                    for (int i = 0; i < RowCount; i++) //sets all the cells to false
                        base[e.ColumnIndex, i].Value = string.Empty;
                    cell.Value = "Selected";
                }
            }
            base.OnCellClick(e);
        }

        protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex > -1 && e.ColumnIndex > -1 && Columns[e.ColumnIndex] is DataGridViewRadioButtonColumn)
            {
                e.PaintBackground(e.CellBounds, true);
                DataGridViewRadioButtonColumn.Paint(e.Graphics, e.CellBounds, e.FormattedValue.ToString().Length > 0);
                // Marking the event handled skips the default drawing, so the cell's text is not
                // painted over the radio button.
                e.Handled = true;
            }
            base.OnCellPainting(e);
        }
    }
}
