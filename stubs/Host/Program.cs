// The host program of the stand-in: it does the native host's part and no more. It opens a project
// file, then calls the entry of a plug-in assembly of the suite that the host would call, by the
// names given on its command line, and prints what comes back (see HostNativeArguments for the native
// arguments it makes from the project; a window the entry leaves up keeps its message loop running).
//
//   Host <project.xml> call <assembly.dll> <Namespace.Type> <Method> [arguments: strings, numbers, enum names, native strings...]
//   Host <project.xml> rule <assembly.dll> <Namespace.RuleClass> <device name>
//   Host <project.xml> devices
//   Host <project.xml> options <assembly.dll> <Namespace.RuleClass> <device name>   (see RuleCommands)
//   Host <project.xml> object <assembly.dll> <Namespace.Type> [<Method> | <Property>=<value> ...] [+ <Type> ...]   (see ObjectCommand)
//   Host <project.xml> counts <NreDXClrHelperEx.dll> <vendor id> [...]; Host <project.xml> fix   (see DatabaseCommands)
//   Host <project.xml> engine <assembly.dll> <Namespace.MediatorClass> <device name>   (see EngineCommand)
//   Host <project.xml> services <SoldaLin.dll> [<scope>]   (see ServicesCommand)
//   Host <project.xml> assignment <NnetRevisionControl.dll> <user> <password> [<file server url> <site path> <help file>]   (see AssignmentCommand)
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Host <project.xml> call <assembly.dll> <Type> <Method> [args...]");
                Console.Error.WriteLine("       Host <project.xml> rule <assembly.dll> <RuleClass> <device name>");
                Console.Error.WriteLine("       Host <project.xml> devices");
                Console.Error.WriteLine("       Host <project.xml> options <assembly.dll> <RuleClass> <device name>");
                Console.Error.WriteLine("       Host <project.xml> object <assembly.dll> <Type> [<Method> | <Property>=<value> ...] [+ <Type> ...]");
                Console.Error.WriteLine("       Host <project.xml> counts <NreDXClrHelperEx.dll> <vendor id> [...]");
                Console.Error.WriteLine("       Host <project.xml> fix");
                Console.Error.WriteLine("       Host <project.xml> engine <assembly.dll> <MediatorClass> <device name>");
                Console.Error.WriteLine("       Host <project.xml> services <SoldaLin.dll> [<scope>]");
                Console.Error.WriteLine("       Host <project.xml> assignment <NnetRevisionControl.dll> <user> <password> [<file server url> <site path> <help file>]");
                return 1;
            }
            try
            {
                HostProject project = HostProject.Load(args[0], DeviceLibrary.LoadDefault());
                NativeHost.Open(project);
                HostMainWindow.Open(project);
                Console.WriteLine("Project " + project.Name + ": " + project.Devices.Count() + " devices");
                HubSignIn.Run(project);
                CcwSignIn.Run(project);
                switch (args[1])
                {
                    case "devices":
                        foreach (HostDevice d in project.Devices)
                            Console.WriteLine("  #" + d.Index + " " + d.Name + " (" + d.Entry.CatalogNumber + ")"
                                + string.Concat(d.Attributes.Select(a => ", " + a.Name + "=" + a.Value)));
                        return 0;
                    case "call":
                        return Call(project, args);
                    case "rule":
                        return Rule(project, args);
                    case "options":
                        return RuleCommands.Options(project, args);
                    case "object":
                        return ObjectCommand.Run(args);
                    case "counts":
                        return DatabaseCommands.Counts(project, args);
                    case "fix":
                        return DatabaseCommands.Fix(project);
                    case "engine":
                        return EngineCommand.Run(project, args);
                    case "services":
                        return ServicesCommand.Run(project, args);
                    case "assignment":
                        return AssignmentCommand.Run(project, args);
                    default:
                        Console.Error.WriteLine("Unknown command: " + args[1]);
                        return 1;
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Error: " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException.ToString() : e.Message));
                return 2;
            }
            finally
            {
                PluginUnload.Run();
            }
        }

        private static unsafe int Call(HostProject project, string[] args)
        {
            if (args.Length < 5) throw new ArgumentException("call needs <assembly.dll> <Type> <Method>");
            Assembly plugin = ManagedRules.LoadRuleAssembly(args[2]);
            DiscoveryStart.For(plugin);
            Type type = plugin.GetType(args[3], true);
            string[] callArgs = args.Skip(5).ToArray();
            MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static)
                .FirstOrDefault(m => m.Name == args[4] && m.GetParameters().Count(p => !IsGlueObject(p)) == callArgs.Length
                    && m.GetParameters().All(p => ValueType(p) == typeof(string) || ValueType(p).IsEnum || ValueType(p).IsPrimitive
                        || IsGlueObject(p) || IsNativeString(p) || HostNativeArguments.Makes(p.ParameterType))
                    // Of overloads alike in count (an int id or a string id), the one whose numbers are numbers given.
                    && m.GetParameters().Where(p => !IsGlueObject(p)).Select((p, i) => !ValueType(p).IsPrimitive || IsNumber(callArgs[i])).All(ok => ok));
            if (method == null) throw new MissingMethodException(args[3], args[4]);
            // Numbers, true/false and enum names given on the command line are passed as such.
            int lastIndex = project.Devices.Select(d => d.Index).DefaultIfEmpty(0).Max();
            // A native string (a CString slot) holds the text given; the glue's own native object is the one it builds (GlueHelper).
            int next = 0;
            object[] values = method.GetParameters().Select(p => IsGlueObject(p) ? GlueHelper.Of(type)
                : IsNativeString(p) ? new IntPtr(NativeString(callArgs[next++]))
                : HostNativeArguments.Makes(p.ParameterType) ? new IntPtr(HostNativeArguments.Make(p.ParameterType, callArgs[next++], project))
                : ValueType(p).IsEnum ? Enum.Parse(ValueType(p), callArgs[next++], true)
                : Convert.ChangeType(callArgs[next++], ValueType(p), System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            System.Windows.Forms.Form[] before = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToArray();
            object result = method.Invoke(null, values);
            Console.WriteLine(args[3] + "." + args[4] + " returned " + (result ?? "nothing"));
            // A project the entry opened in the host's place, as its window would show it.
            if (NativeHost.Project != null && NativeHost.Project != project)
                Console.WriteLine("Opened " + NativeHost.Project.FilePath + ": " + string.Join(", ", NativeHost.Project.Devices.Select(d => d.Name + " (" + d.Entry.CatalogNumber + ")")));
            foreach (ParameterInfo p in method.GetParameters().Where(p => p.ParameterType.IsByRef))
                Console.WriteLine("  " + p.Name + " = " + values[p.Position]);
            EntryTransaction.UndoIfRefused(project, lastIndex, result);
            RuleCommands.PrintAttached(project, lastIndex);
            NativeHost.Log("Host: " + args[3] + "." + args[4] + " returned " + (result ?? "nothing"));
            // A control handed to the host is docked in its frame; a window left up keeps the host's loop running.
            if (result is System.Windows.Forms.Control && !(result is System.Windows.Forms.Form) && ((System.Windows.Forms.Control)result).Parent == null)
                HostPaneFrame.Dock((System.Windows.Forms.Control)result);
            ObjectCommand.RunWhileOpen(before, true);
            HostNativeArguments.PrintMade();
            return 0;
        }

        /// <summary>Whether the argument given can be a primitive parameter's value (a number, true or false, a character).</summary>
        private static bool IsNumber(string arg)
        {
            double number;
            bool flag;
            return double.TryParse(arg, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out number)
                || bool.TryParse(arg, out flag) || arg.Length == 1;
        }

        /// <summary>The type of a parameter's value: a ref parameter's element type, else its own.</summary>
        private static Type ValueType(ParameterInfo p)
        {
            return p.ParameterType.IsByRef ? p.ParameterType.GetElementType() : p.ParameterType;
        }

        /// <summary>A pointer to the glue's native implementation object (its *Impl* class), which the host holds.</summary>
        private static bool IsGlueObject(ParameterInfo p)
        {
            return p.ParameterType.IsPointer && p.ParameterType.GetElementType().Name.Contains("Impl");
        }

        /// <summary>A pointer to an ATL CString (the glue's eh/gh), which the host fills with a string.</summary>
        private static bool IsNativeString(ParameterInfo p)
        {
            return p.ParameterType.IsPointer && (p.ParameterType.GetElementType().Name == "eh" || p.ParameterType.GetElementType().Name == "gh");
        }

        /// <summary>A CString slot in host memory holding the text.</summary>
        private static unsafe void* NativeString(string text)
        {
            int* slot = (int*)NativeHeap.Alloc(4);
            *slot = NativeHeap.NewString(text);
            return slot;
        }

        private static int Rule(HostProject project, string[] args)
        {
            if (args.Length < 5) throw new ArgumentException("rule needs <assembly.dll> <RuleClass> <device name>");
            HostDevice device = project.FindDevice(args[4]);
            if (device == null) throw new ArgumentException("No device named " + args[4] + " in the project");
            int result;
            int lastIndex = project.Devices.Max(d => d.Index);
            HostRuleRuntime run = ManagedRules.Evaluate(args[2], args[3], device, out result);
            Console.WriteLine("Rule " + args[3] + " on " + device.Name + ": " + (result < 0 ? "failed" : "passed") + " (" + result + ")");
            if (run.Title.Length > 0) Console.WriteLine("  " + run.Title);
            foreach (HostCorrection c in run.Corrections) Console.WriteLine("  proposes: " + c);
            RuleCommands.PrintAttached(project, lastIndex);
            RuleCommands.PrintCompound(args[2], device);
            NativeHost.Log("Host: rule " + args[3] + " on " + device.Name + " returned " + result);
            return 0;
        }
    }
}
