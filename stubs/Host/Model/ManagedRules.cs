// Stands in for the native rules engine's creator of managed rules (NreClrRuleCreatorImpl): it loads
// a rule's plug-in assembly (cached by path), has NreAPI's RuleInvoker create the rule class by name,
// binds the rule to a run on the device (ClrRuleRuntime) and evaluates it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Host
{
    public static unsafe class ManagedRules
    {
        /// <summary>ElterixObject.SetNXIBase: binds a wrapper to its native object.</summary>
        private delegate void SetNXIBase(void* obj);

        private static readonly Dictionary<string, Assembly> assemblies = new Dictionary<string, Assembly>();

        /// <summary>
        /// Evaluates the rule class on the device; the run holds what the rule reported. Throws
        /// when the assembly cannot be loaded or has no rule class of that name.
        /// </summary>
        public static HostRuleRuntime Evaluate(string assemblyPath, string ruleClassName, HostDevice device, out int result)
        {
            Assembly plugin = LoadRuleAssembly(assemblyPath);
            Type invoker = NreApiAssembly(plugin).GetType("NreAPI.RuleInvoker", true);
            object rule = invoker.GetMethod("CreateRule", BindingFlags.Public | BindingFlags.Static)
                .Invoke(null, new object[] { plugin, ruleClassName });
            if (rule == null)
                throw new ArgumentException("No rule class " + ruleClassName + " in " + Path.GetFileName(assemblyPath));

            HostRuleRuntime run = new HostRuleRuntime(device);
            void* runtime = NativeHeap.Ptr(run, 376);
            MethodInfo setBase = rule.GetType().GetMethod("SetNXIBase", new[] { typeof(void*) });
            ((SetNXIBase)Delegate.CreateDelegate(typeof(SetNXIBase), rule, setBase))(runtime);
            try
            {
                result = (int)rule.GetType().GetMethod("Evaluate", Type.EmptyTypes).Invoke(rule, null);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
            if (result < 0) run.Status = 1;
            return run;
        }

        /// <summary>
        /// Loads a plug-in assembly by path (once per path); the assemblies it needs are looked for
        /// beside it.
        /// </summary>
        public static Assembly LoadRuleAssembly(string assemblyPath)
        {
            string full = Path.GetFullPath(assemblyPath);
            lock (assemblies)
            {
                if (assemblies.Count == 0) AppDomain.CurrentDomain.AssemblyResolve += BesidePlugins;
                Assembly a;
                if (!assemblies.TryGetValue(full, out a))
                {
                    a = Assembly.LoadFrom(full);
                    assemblies[full] = a;
                }
                return a;
            }
        }

        private static Assembly BesidePlugins(object sender, ResolveEventArgs args)
        {
            string file = new AssemblyName(args.Name).Name + ".dll";
            List<string> dirs;
            lock (assemblies) dirs = new List<string>(assemblies.Keys);
            foreach (string dir in dirs)
            {
                string candidate = Path.Combine(Path.GetDirectoryName(dir), file);
                if (File.Exists(candidate)) return Assembly.LoadFrom(candidate);
            }
            return null;
        }

        /// <summary>The NreAPI assembly the plug-in was built against (it holds RuleInvoker).</summary>
        private static Assembly NreApiAssembly(Assembly plugin)
        {
            foreach (AssemblyName name in plugin.GetReferencedAssemblies())
                if (name.Name == "NreAPI") return Assembly.Load(name);
            if (plugin.GetName().Name == "NreAPI") return plugin;
            return Assembly.Load("NreAPI");
        }
    }
}
