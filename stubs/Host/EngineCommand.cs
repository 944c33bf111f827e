// The host program's run of an external rules engine, as its rules engine runs one on a device:
//   Host <project.xml> engine <assembly.dll> <Namespace.MediatorClass> <device name>
// The engine creates the mediator by type name from the module, has it load and validate the
// device's configuration, and prints the result and the rule made for each failed check
// (NreAPI/HostExternalEngine.cs does the engine's part).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Host
{
    public static class EngineCommand
    {
        public static int Run(HostProject project, string[] args)
        {
            if (args.Length < 5) throw new ArgumentException("engine needs <assembly.dll> <MediatorClass> <device name>");
            HostDevice device = project.FindDevice(args[4]);
            if (device == null) throw new ArgumentException("No device named " + args[4] + " in the project");
            Assembly module = ManagedRules.LoadRuleAssembly(args[2]);
            AssemblyName nreApi = module.GetReferencedAssemblies().FirstOrDefault(n => n.Name == "NreAPI");
            Type engine = Assembly.Load(nreApi ?? new AssemblyName("NreAPI")).GetType("Host.HostExternalEngine", true);
            object[] values = { module.Location, args[3], device.Index, 0 };
            IList rules = (IList)engine.GetMethod("Validate").Invoke(null, values);
            int result = (int)values[3];
            Console.WriteLine("External engine " + args[3] + " on " + device.Name + ": " + (result < 0 ? "failed" : "passed") + " (" + result + ")");
            foreach (object rule in rules)
                Console.WriteLine("  rule: " + rule.GetType().GetProperty("Description").GetValue(rule, null));
            NativeHost.Log("Host: external engine " + args[3] + " on " + device.Name + " returned " + result);
            return 0;
        }
    }
}
