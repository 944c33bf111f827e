// The host program's `object` command: the host makes an object of a plug-in type the way its windows
// do (an event sink over the open form: a constructor taking the form and its first field; a control
// that binds to a form field, shown for the form's table field (HostControlField); otherwise a plain
// constructor), sets the properties given as Name=value, calls the named methods on it in turn and
// prints what each returns. A control that is no form and that the host did not place is docked in
// the host's frame for panes (HostPaneFrame); "+ <Type> ..." makes a further object of the same
// assembly, docked beside the one before (a find pane beside its results pane). While a window the
// plug-in opened is up, it runs the main window's message loop until that window closes or the main
// window runs File\Exit (RunWhileOpen, also used by `call`).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Host
{
    public static class ObjectCommand
    {
        public static unsafe int Run(string[] args)
        {
            if (args.Length < 4) throw new ArgumentException("object needs <assembly.dll> <Type> [<Method> | <Property>=<value> ...] [+ <Type> ...]");
            Assembly plugin = ManagedRules.LoadRuleAssembly(args[2]);
            CdsEngineStart.For(plugin);
            HostMainWindow main = HostMainWindow.Instance;
            HostForm form = main.Form;
            string[] rest = args.Skip(3).ToArray();
            while (rest.Length > 0)
            {
                string[] spec = rest.TakeWhile(a => a != "+").ToArray();
                rest = rest.Skip(spec.Length + 1).ToArray();
                if (spec.Length > 0) Make(plugin.GetType(spec[0], true), spec.Skip(1), form);
            }
            if (form != null)
                Console.WriteLine("Form " + form.Name + ": enabled " + form.Enabled + ", update depth " + form.UpdateDepth
                    + ", repaints " + form.Repaints + ", trees refreshed " + form.TreeRefreshes + ", toolbar refreshed "
                    + form.ToolbarRefreshes + ", change logging " + form.ChangeLogging + ", progress disabled " + main.ProgressDisabled);
            RunWhileOpen(new Form[0], false);
            return 0;
        }

        private static unsafe void Make(Type type, IEnumerable<string> steps, HostForm form)
        {
            ConstructorInfo onForm = type.GetConstructors().FirstOrDefault(c => c.GetParameters().Length == 2
                && c.GetParameters().All(p => p.ParameterType == typeof(void*)));
            object target;
            if (onForm != null)
            {
                if (form == null) throw new InvalidOperationException("The project file has no <Form> to make " + type.Name + " over");
                HostField field = form.Fields.FirstOrDefault();
                // Mono takes a pointer argument as an IntPtr.
                target = onForm.Invoke(new object[] { (IntPtr)form.Pointer(),
                    (IntPtr)(field == null ? null : field.Pointer()) });
            }
            else
                target = HostControlField.Make(type, form) ?? Activator.CreateInstance(type);
            Control pane = target as Control;
            if (pane != null && !(pane is Form) && pane.Parent == null) HostPaneFrame.Dock(pane);
            foreach (string name in steps)
            {
                if (name.Contains("="))
                {
                    PropertyInfo property = type.GetProperty(name.Substring(0, name.IndexOf('=')), BindingFlags.Public | BindingFlags.Instance);
                    if (property == null) throw new MissingMemberException(type.FullName, name.Substring(0, name.IndexOf('=')));
                    string text = name.Substring(name.IndexOf('=') + 1);
                    property.SetValue(target, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, text, true)
                        : Convert.ChangeType(text, property.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                    continue;
                }
                MethodInfo method = type.GetMethod(name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
                if (method == null) throw new MissingMethodException(type.FullName, name);
                object result = method.Invoke(target, null);
                Console.WriteLine(type.Name + "." + name + " returned " + Describe(result));
            }
        }

        /// <summary>
        /// The host's message loop while a window that was not up before (not one of <paramref name="before"/>)
        /// is open (shown, when <paramref name="shownOnly"/>): it runs until that window closes, or the main
        /// window runs File\Exit.
        /// </summary>
        public static void RunWhileOpen(Form[] before, bool shownOnly)
        {
            HostMainWindow main = HostMainWindow.Instance;
            Form window = Application.OpenForms.Cast<Form>().FirstOrDefault(f => (f.Visible || !shownOnly) && !before.Contains(f));
            if (window != null)
            {
                Timer loop = new Timer { Interval = 50 };
                loop.Tick += (s, e) => { if (main == null) return; main.DispatchMessages(); if (main.Closed) window.Close(); };
                loop.Start();
                Application.Run(window);
                loop.Dispose();
            }
        }

        /// <summary>A result as the host shows it: a device by its index and name, an object by its name.</summary>
        private static string Describe(object result)
        {
            if (result == null) return "nothing";
            PropertyInfo index = result.GetType().GetProperty("Index", Type.EmptyTypes);
            HostDevice device = index != null && index.PropertyType == typeof(int) && NativeHost.Project != null
                ? NativeHost.Project.GetDevice((int)index.GetValue(result, null)) : null;
            if (device != null) return result.GetType().Name + " #" + device.Index + " " + device.Name;
            PropertyInfo name = result.GetType().GetProperty("Name", Type.EmptyTypes);
            return name == null ? result.ToString() : result.GetType().Name + " " + name.GetValue(result, null);
        }
    }
}
