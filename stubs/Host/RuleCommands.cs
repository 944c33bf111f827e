// The host program's output of the rules engine's further runs (see Model/RuleEngineRuns.cs):
//   after "rule", the devices the rule attached (an expanding rule), and the rules a generator rule
//   left on the device (its compound), each with its result;
//   Host <project.xml> options <assembly.dll> <Namespace.RuleClass> <device name>
//     has the rule check the options offered for the device, as before the user adds items.
using System;
using System.Linq;

namespace Host
{
    public static class RuleCommands
    {
        /// <summary>The devices a rule attached to the project (an expanding rule), after those it had.</summary>
        public static void PrintAttached(HostProject project, int lastIndex)
        {
            foreach (HostDevice d in project.Devices.Where(d => d.Index > lastIndex))
                Console.WriteLine("  attached: " + d.Name + " (" + d.Entry.CatalogNumber + ") in " + (d.Parent == null ? "" : d.Parent.Name));
        }

        public static void PrintCompound(string assemblyPath, HostDevice device)
        {
            foreach (HostCompoundRule rule in RuleEngineRuns.EvaluateCompound(assemblyPath, device))
            {
                Console.WriteLine("  compound rule " + rule.RuleClass + ": " + (rule.Result < 0 ? "failed" : "passed") + " (" + rule.Result + ")");
                if (rule.Run.Title.Length > 0) Console.WriteLine("    " + rule.Run.Title);
                foreach (HostCorrection c in rule.Run.Corrections) Console.WriteLine("    proposes: " + c);
            }
        }

        public static int Options(HostProject project, string[] args)
        {
            if (args.Length < 5) throw new ArgumentException("options needs <assembly.dll> <RuleClass> <device name>");
            HostDevice device = project.FindDevice(args[4]);
            if (device == null) throw new ArgumentException("No device named " + args[4] + " in the project");
            bool result;
            var options = RuleEngineRuns.CheckOptions(args[2], args[3], device, out result);
            Console.WriteLine("Rule " + args[3] + " checked " + options.Count + " options for " + device.Name + " (" + result + ")");
            foreach (HostAction a in options)
            {
                HostErrorPrevention e = a.ErrorPrevention;
                Console.WriteLine("  " + a.Item.CatalogNumber + ": " + (e.IsValid ? "valid" : "not valid")
                    + (e.MaximumQuantity >= 0 ? ", at most " + e.MaximumQuantity : "")
                    + (e.MinimumQuantity > 0 ? ", at least " + e.MinimumQuantity : "")
                    + (a.FailedRules.Count > 0 ? " [" + string.Join(", ", a.FailedRules) + "]" : "")
                    + string.Concat(a.Errors.Select(m => " " + m)));
            }
            NativeHost.Log("Host: options of " + device.Name + " checked by " + args[3]);
            return 0;
        }
    }
}
