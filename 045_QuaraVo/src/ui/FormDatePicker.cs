/*
 * Shows a fixed, centred modal dialog with a one-day calendar set to the given date and OK/Cancel
 * buttons; the caller reads SelectedDate after the dialog closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaraVo.ui
{
    /// <summary>
    /// Lets the user pick one date for a date column of the file metadata.
    /// </summary>
    public class FormDatePicker : Form
    {
        private readonly MonthCalendar _calendar = new MonthCalendar();

        public FormDatePicker(DateTime selectedDate)
        {
            Text = "Select a date";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            _calendar.MaxSelectionCount = 1;
            _calendar.Location = new Point(12, 12);
            _calendar.SetDate(selectedDate);
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // Leaves a 12 px margin on each side of the calendar and 60 px below it for the
            // buttons.
            ClientSize = new Size(_calendar.Width + 24, _calendar.Height + 60);
            ok.Location = new Point(ClientSize.Width - 168, _calendar.Bottom + 14);
            // With the default 75 px button width, Cancel ends 12 px from the right edge and OK
            // sits 6 px left of it.
            cancel.Location = new Point(ClientSize.Width - 87, _calendar.Bottom + 14);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { _calendar, ok, cancel });
        }

        public DateTime SelectedDate
        {
            // Because selection is limited to one day, the start is the picked date; it is
            // returned even after Cancel.
            get { return _calendar.SelectionStart; }
        }
    }
}
