// Stands in for two more runs of managed rules by the native rules engine: the rules a generator
// rule leaves on a device (its RuleCompound: the engine evaluates each definition, made by its
// creator, in rule order) and error prevention (before the user adds items to a device, a rule
// checks the options the device's option classes offer: valid or not, quantity limits, messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Host
{
    /// <summary>A rule of a compound as the engine ran it.</summary>
    public class HostCompoundRule
    {
        public string RuleClass { get; set; }
        public int Result { get; set; }
        public HostRuleRuntime Run { get; set; }
    }

    public static unsafe class RuleEngineRuns
    {
        private delegate void SetNXIBase(void* obj);

        private static Assembly NreApi(Assembly plugin)
        {
            AssemblyName name = plugin.GetReferencedAssemblies().FirstOrDefault(n => n.Name == "NreAPI");
            return name != null ? Assembly.Load(name) : Assembly.Load("NreAPI");
        }

        private static int Evaluate(object rule, HostRuleRuntime run)
        {
            Bind(rule, run);
            try
            {
                int result = (int)rule.GetType().GetMethod("Evaluate", Type.EmptyTypes).Invoke(rule, null);
                if (result < 0) run.Status = 1;
                return result;
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        private static void Bind(object rule, HostRuleRuntime run)
        {
            MethodInfo setBase = rule.GetType().GetMethod("SetNXIBase", new[] { typeof(void*) });
            ((SetNXIBase)Delegate.CreateDelegate(typeof(SetNXIBase), rule, setBase))(NativeHeap.Ptr(run, 376));
        }

        /// <summary>
        /// The rules of the compound a generator rule left on the device, each evaluated on its own
        /// run; none when the device holds no compound.
        /// </summary>
        public static List<HostCompoundRule> EvaluateCompound(string assemblyPath, HostDevice device)
        {
            List<HostCompoundRule> ran = new List<HostCompoundRule>();
            Assembly nreApi = NreApi(ManagedRules.LoadRuleAssembly(assemblyPath));
            object wrapper = Activator.CreateInstance(nreApi.GetType("NreAPI.Device", true), new object[] { (uint)device.Index });
            IntPtr rules = (IntPtr)nreApi.GetType("NreAPI.RuleCompound", true)
                .GetMethod("GetCompoundRules", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { wrapper });
            List<IntPtr> definitions = rules == IntPtr.Zero ? null : NativeHeap.Get<List<IntPtr>>((void*)rules);
            if (definitions == null) return ran;
            // A definition (ClrNreRule): order at +4, its creator's handle at +24, failure action at +28.
            foreach (IntPtr definition in definitions.OrderBy(d => *(int*)((byte*)d + 4)).ToList())
            {
                int handle = *(int*)((byte*)definition + 24);
                Delegate creator = handle == 0 ? null : GCHandle.FromIntPtr(new IntPtr(handle)).Target as Delegate;
                object rule = creator == null ? null : creator.DynamicInvoke();
                if (rule == null) continue;
                HostRuleRuntime run = new HostRuleRuntime(device) { FailureAction = (ElterixFailureActionCode)(*(int*)((byte*)definition + 28)) };
                ran.Add(new HostCompoundRule { RuleClass = rule.GetType().Name, Result = Evaluate(rule, run), Run = run });
            }
            return ran;
        }

        /// <summary>
        /// Has the rule class check the options offered for the device; the options come back with
        /// what the rule decided. Throws when the assembly has no rule class of that name.
        /// </summary>
        public static List<HostAction> CheckOptions(string assemblyPath, string ruleClassName, HostDevice device, out bool result)
        {
            Assembly plugin = ManagedRules.LoadRuleAssembly(assemblyPath);
            Assembly nreApi = NreApi(plugin);
            object rule = nreApi.GetType("NreAPI.RuleInvoker", true).GetMethod("CreateRule", BindingFlags.Public | BindingFlags.Static)
                .Invoke(null, new object[] { plugin, ruleClassName });
            if (rule == null)
                throw new ArgumentException("No rule class " + ruleClassName + " in " + System.IO.Path.GetFileName(assemblyPath));
            Bind(rule, new HostRuleRuntime(device) { CurrentDevice = device });

            List<HostAction> actions = DeviceCatalog.OptionsOf(device);
            Type optionType = nreApi.GetType("NreAPI.Option", true);
            IList options = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(optionType));
            ConstructorInfo newOption = optionType.GetConstructor(new[] { typeof(ElterixAction*) });
            foreach (HostAction action in actions)
                options.Add(newOption.Invoke(new object[] { (IntPtr)NativeHeap.Ptr(action) }));
            try
            {
                result = (bool)rule.GetType().GetMethod("CheckOptions", new[] { options.GetType() }).Invoke(rule, new object[] { options });
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
            return actions;
        }
    }
}
