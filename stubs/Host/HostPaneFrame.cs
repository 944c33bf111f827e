// The host's frame for panes: the native host docks the managed controls it makes (and those a plug-in
// hands it) in panes of its main frame. The stand-in shows them in one frame window, each pane docked
// to the right of the ones before it (the last one fills the rest), so a find pane shows beside its
// results pane. A preferences page (a control with OkBnClicked() and CancelBnClicked()) is shown as the
// host's preferences dialog shows its pages: the page above the dialog's OK and Cancel buttons, which
// ask the page whether the dialog may close.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Host
{
    public static class HostPaneFrame
    {
        private static TableLayoutPanel panes;

        /// <summary>The frame window while it is up, else null.</summary>
        public static Form Window { get; private set; }

        /// <summary>Docks a control in the frame (made and shown on first use) and returns the frame.</summary>
        public static Form Dock(Control pane)
        {
            if (Window == null || Window.IsDisposed)
            {
                Window = new Form
                {
                    ClientSize = new Size(1100, 700),
                    StartPosition = FormStartPosition.Manual,
                    Location = new Point(20, 20)
                };
                panes = new TableLayoutPanel { Dock = DockStyle.Fill, RowCount = 1, ColumnCount = 0 };
                panes.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
                Window.Controls.Add(panes);
                Window.FormClosed += (s, e) => { Window = null; panes = null; };
            }
            // The panes before keep their own width; the new one fills the rest.
            foreach (ColumnStyle column in panes.ColumnStyles)
                if (column.SizeType == SizeType.Percent) column.SizeType = SizeType.AutoSize;
            int width = pane.Width;
            panes.ColumnCount++;
            panes.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            pane.Dock = DockStyle.Fill;
            pane.MinimumSize = new Size(panes.ColumnCount == 1 ? 0 : width, 0);
            panes.Controls.Add(pane, panes.ColumnCount - 1, 0);
            HostPaneSetup.Prepare(pane, Window);
            if (IsPage(pane.GetType()) && !Window.Controls.ContainsKey("buttonsHostDialog")) AddDialogButtons(pane);
            Window.Text = (Window.Controls.ContainsKey("buttonsHostDialog") ? "Preferences" : NativeHost.Project == null ? "Host" : NativeHost.Project.Name)
                + " - " + string.Join(" | ", panes.Controls.Cast<Control>().Select(c => c.GetType().Name));
            if (!Window.Visible) Window.Show();
            HostMainWindow.Report("Host: shows " + pane.GetType().Name + " in its frame");
            return Window;
        }

        private static bool IsPage(Type type)
        {
            return type.GetMethod("OkBnClicked", Type.EmptyTypes) != null && type.GetMethod("CancelBnClicked", Type.EmptyTypes) != null;
        }

        /// <summary>OK and Cancel below the page: each closes the frame when the page agrees.</summary>
        private static void AddDialogButtons(Control page)
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Name = "buttonsHostDialog", Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Name = "buttonHostCancel", Text = "Cancel" };
            Button ok = new Button { Name = "buttonHostOK", Text = "OK" };
            Form window = Window;
            cancel.Click += (s, e) => { if (Ask(page, "CancelBnClicked")) window.Close(); };
            ok.Click += (s, e) => { if (Ask(page, "OkBnClicked")) window.Close(); };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            window.Controls.Add(buttons);
        }

        private static bool Ask(Control page, string method)
        {
            bool agreed = (bool)page.GetType().GetMethod(method, Type.EmptyTypes).Invoke(page, null);
            HostMainWindow.Report("Preferences: " + page.GetType().Name + "." + method + " returned " + agreed);
            return agreed;
        }
    }
}
