// The host's form view showing a managed control for a table field of the open form, as the native
// host embeds its grid in a form (used by the `object` command): it makes the control, gives it an
// event sink over the form and the field, binds it to the field's device (Bind(device index, sink,
// recursive, static table)) and shows it in the form's window. When the grid's active row changes it
// has the control set up its active cell's editor (UpdateActiveCellType); after a change of the device
// tree (rows deleted or cloned) it has the control reload its rows; when the window closes it prints
// the values of the field's devices as the host now holds them.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Host
{
    public static class HostControlField
    {
        /// <summary>
        /// The control for a type that binds to a form field (a Windows Forms control with a public
        /// Bind(int, sink, bool, bool) whose sink is made over a form and a field); null for any other type.
        /// </summary>
        public static unsafe object Make(Type type, HostForm form)
        {
            if (!typeof(Control).IsAssignableFrom(type) || typeof(Form).IsAssignableFrom(type)) return null;
            MethodInfo bind = type.GetMethods().FirstOrDefault(m => m.Name == "Bind" && IsFieldBind(m.GetParameters()));
            if (bind == null) return null;
            if (form == null) throw new InvalidOperationException("The project file has no <Form> to show " + type.Name + " in");
            HostGridView view = HostGridView.Of(form).FirstOrDefault();
            if (view == null) throw new InvalidOperationException("The form " + form.Name + " has no table field with <Column>s to show " + type.Name);

            ConstructorInfo sinkCtor = SinkConstructor(bind.GetParameters()[1].ParameterType);
            // Mono takes a pointer argument as an IntPtr.
            object sink = sinkCtor.Invoke(new object[] { (IntPtr)form.Pointer(), (IntPtr)view.Field.Pointer() });
            Control control = (Control)Activator.CreateInstance(type);
            Form window = new Form
            {
                Text = form.Name + " - " + view.Field.Name,
                ClientSize = new Size(760, 330),
                StartPosition = FormStartPosition.Manual,
                Location = new Point(20, 20)
            };
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);

            bool staticTable = view.Field.Kind == 1;
            bool bound = (bool)bind.Invoke(control, new object[] { view.Root.Index, sink, true, staticTable });
            HostMainWindow.Report("Form " + form.Name + ": field " + view.Field.Name + " shows " + type.Name + " bound to "
                + view.Root.Name + " (" + view.Rows.Count + " rows)" + (bound ? "" : ", but the control refused the binding"));

            HostGridForm state = HostGridForm.Of(form);
            state.Control = control;
            MethodInfo reload = type.GetMethod("ReloadData", new[] { typeof(bool) });
            if (reload != null)
                state.Reload = () =>
                {
                    if (control.IsHandleCreated) control.BeginInvoke((MethodInvoker)(() => reload.Invoke(control, new object[] { true })));
                    else reload.Invoke(control, new object[] { true });
                };
            MethodInfo cellType = type.GetMethod("UpdateActiveCellType", Type.EmptyTypes);
            if (cellType != null)
                state.CellTypeUpdate = () =>
                {
                    if (control.IsHandleCreated) control.BeginInvoke((MethodInvoker)(() => cellType.Invoke(control, null)));
                };
            window.FormClosed += (s, e) => PrintValues(view);
            window.Show();
            return control;
        }

        private static bool IsFieldBind(ParameterInfo[] p)
        {
            return p.Length == 4 && p[0].ParameterType == typeof(int) && p[2].ParameterType == typeof(bool)
                && p[3].ParameterType == typeof(bool) && SinkConstructor(p[1].ParameterType) != null;
        }

        private static ConstructorInfo SinkConstructor(Type sinkType)
        {
            return sinkType.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 2
                && c.GetParameters().All(p => p.ParameterType == typeof(void*)));
        }

        /// <summary>Prints each device of the field with the values its columns show.</summary>
        public static void PrintValues(HostGridView view)
        {
            Console.WriteLine("Field " + view.Field.Name + " of form " + view.Form.Name + ":");
            foreach (HostGridRow row in view.Rows.Where(r => r.Owner.Project != null && r.Owner.Project.GetDevice(r.Owner.Index) == r.Owner))
                Console.WriteLine("  #" + row.Owner.Index + " " + string.Join(", ", row.Cells.Select(c => c.Column.Caption + "=" + c.DeviceValue)));
        }
    }
}
