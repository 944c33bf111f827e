// The host program's `object` command: the host makes an object of a plug-in type the way its windows
// do (an event sink over the open form: a constructor taking the form and its first field; a control
// that binds to a form field, shown for the form's table field (HostControlField); otherwise a plain
// constructor), calls the named methods on it in turn and prints what each returns. While a
// window the plug-in opened is up, it runs the main window's message loop until that window closes
// or the main window runs File\Exit.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Host
{
    public static class ObjectCommand
    {
        public static unsafe int Run(string[] args)
        {
            if (args.Length < 4) throw new ArgumentException("object needs <assembly.dll> <Type> [<Method> ...]");
            Type type = ManagedRules.LoadRuleAssembly(args[2]).GetType(args[3], true);
            HostMainWindow main = HostMainWindow.Instance;
            HostForm form = main.Form;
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
            foreach (string name in args.Skip(4))
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
                if (method == null) throw new MissingMethodException(args[3], name);
                object result = method.Invoke(target, null);
                Console.WriteLine(type.Name + "." + name + " returned " + Describe(result));
            }
            if (form != null)
                Console.WriteLine("Form " + form.Name + ": enabled " + form.Enabled + ", update depth " + form.UpdateDepth
                    + ", repaints " + form.Repaints + ", trees refreshed " + form.TreeRefreshes + ", toolbar refreshed "
                    + form.ToolbarRefreshes + ", change logging " + form.ChangeLogging + ", progress disabled " + main.ProgressDisabled);
            Form window = Application.OpenForms.Cast<Form>().FirstOrDefault();
            if (window != null)
            {
                Timer loop = new Timer { Interval = 50 };
                loop.Tick += (s, e) => { main.DispatchMessages(); if (main.Closed) window.Close(); };
                loop.Start();
                Application.Run(window);
            }
            return 0;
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
