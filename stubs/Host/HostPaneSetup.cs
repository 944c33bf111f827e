// The host's part in two panes it docks (called by HostPaneFrame when it docks a pane):
// - the properties pane (a control with an EventSink and Refresh(object), 080's ElmetecProperties): the
//   host gives it its event sink and has it show the selection (the host calls Refresh whenever the
//   selection changes; the stand-in's selection changes only before the pane opens); when the frame
//   closes it prints the devices whose attributes changed, as the project now holds them;
// - the drawing-attributes pane (a control with LoadDrawingAttrs(project, drawing key), 080's
//   DrawingAttrsControl): the host loads it with the open project and its active drawing and shows it
//   as a dialog page above OK and Cancel; OK has the page write its attributes back (OkBnClicked), then
//   the host prints the project's drawing attributes and the drawing's values.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Host
{
    public static unsafe class HostPaneSetup
    {
        public static void Prepare(Control pane, Form window)
        {
            Type type = pane.GetType();
            PropertyInfo sink = type.GetProperty("EventSink");
            MethodInfo refresh = type.GetMethod("Refresh", new[] { typeof(object) });
            if (sink != null && refresh != null && sink.PropertyType.GetConstructor(Type.EmptyTypes) != null)
            {
                sink.SetValue(pane, Activator.CreateInstance(sink.PropertyType), null);
                refresh.Invoke(pane, new object[] { null });
                window.FormClosed += (s, e) => PrintChangedDevices();
            }
            MethodInfo load = type.GetMethod("LoadDrawingAttrs", new[] { typeof(IntPtr), typeof(string) });
            MethodInfo ok = type.GetMethod("OkBnClicked", Type.EmptyTypes);
            if (load != null && ok != null && NativeHost.Project != null)
            {
                HostDrawing drawing = HostMainFrame.Current == null ? null : HostMainFrame.Current.ActiveDrawing;
                bool loaded = (bool)load.Invoke(pane, new object[] { new IntPtr(NativeHeap.Ptr(NativeHost.Project)), drawing == null ? null : drawing.Name });
                HostMainWindow.Report("Host: drawing attributes of " + (drawing == null ? "the project" : drawing.Name) + (loaded ? "" : " not loaded"));
                AddOkCancel(window, pane, ok, drawing);
            }
        }

        private static void AddOkCancel(Form window, Control pane, MethodInfo ok, HostDrawing drawing)
        {
            FlowLayoutPanel buttons = new FlowLayoutPanel { Name = "buttonsHostDialog", Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button cancel = new Button { Name = "buttonHostCancel", Text = "Cancel" };
            Button okButton = new Button { Name = "buttonHostOK", Text = "OK" };
            cancel.Click += (s, e) => window.Close();
            okButton.Click += (s, e) =>
            {
                bool agreed = (bool)ok.Invoke(pane, null);
                HostMainWindow.Report("Host: " + pane.GetType().Name + ".OkBnClicked returned " + agreed);
                if (!agreed) return;
                PrintDrawingAttributes(drawing);
                window.Close();
            };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(okButton);
            window.Controls.Add(buttons);
        }

        /// <summary>The project's drawing attributes (as DxAPI keeps them for the host) and the drawing's own values.</summary>
        private static void PrintDrawingAttributes(HostDrawing drawing)
        {
            Type project = Type.GetType("DxAPI.Project, DxAPI");
            MethodInfo get = project == null ? null : project.GetMethod("GetDrawingAttrs", new[] { typeof(IntPtr) });
            IDictionary attrs = get == null ? null : (IDictionary)get.Invoke(null, new object[] { new IntPtr(NativeHeap.Ptr(NativeHost.Project)) });
            if (attrs != null)
                foreach (object attr in attrs.Values)
                {
                    Type t = attr.GetType();
                    HostMainWindow.Report("  drawing attribute " + t.GetProperty("Name").GetValue(attr, null) + " (" + t.GetProperty("GroupName").GetValue(attr, null)
                        + ", " + t.GetProperty("Type").GetValue(attr, null) + ") default " + t.GetProperty("DefaultValue").GetValue(attr, null));
                }
            if (drawing != null)
                HostMainWindow.Report("  drawing " + drawing.Name + ": " + string.Join(", ", drawing.Root.Attributes.Select(a => a.Name + "=" + a.Value)));
        }

        private static void PrintChangedDevices()
        {
            if (NativeHost.Project == null) return;
            foreach (HostDevice d in NativeHost.Project.Devices.Where(d => d.Modified))
                HostMainWindow.Report("  #" + d.Index + " " + d.Name + string.Concat(d.Attributes.Select(a => ", " + a.Name + "=" + a.Value)));
        }
    }
}
