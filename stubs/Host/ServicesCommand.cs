// The host program's Apply Services command:
//   Host <project.xml> services <SoldaLin.dll> [<scope>]
// The host hands the service manager (039's ApplyServices) the hardware and software service levels
// it offers (ServiceLevels.txt beside the host), then opens 080's apply-services dialog over the
// scope (an OperationScope value; 0, the whole project, when none is given) and, once the dialog is
// closed, prints the service levels of each device placed on a drawing.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Host
{
    public static class ServicesCommand
    {
        public const string FileName = "ServiceLevels.txt";

        public static int Run(HostProject project, string[] args)
        {
            if (args.Length < 3) throw new ArgumentException("services needs <SoldaLin.dll> [<scope>]");
            Assembly dialogs = ManagedRules.LoadRuleAssembly(args[2]);
            HandLevels(dialogs);
            int scope = args.Length > 3 ? int.Parse(args[3], CultureInfo.InvariantCulture) : 0;
            object applied = dialogs.GetType("SoldaLin.ApplyServicesForm", true).GetMethod("StartApplyServices").Invoke(null, new object[] { scope });
            Console.WriteLine("Apply services: " + (true.Equals(applied) ? "OK" : "not applied"));
            foreach (HostDevice d in project.Devices.Where(d => d.Entry != null && d.Parent != null && d.Parent.Entry == null))
                Console.WriteLine("  " + d.Name + ": hardware " + Level(d, "Hardware service level", "Hardware service period")
                    + ", software " + Level(d, "Software service level", "Software service period"));
            NativeHost.Log("Host: apply services on " + project.Name);
            return 0;
        }

        /// <summary>The host's service levels go to the service manager, once: it keeps them for the session.</summary>
        public static void HandLevels(Assembly dialogs)
        {
            AssemblyName name = dialogs.GetReferencedAssemblies().FirstOrDefault(n => n.Name == "NNetApplyServices");
            Type services = Assembly.Load(name ?? new AssemblyName("NNetApplyServices")).GetType("NNetApplyServices.ApplyServices", true);
            object manager = services.GetProperty("ServiceManager").GetValue(null, null);
            IList hardware = (IList)services.GetProperty("HWSerLevelList").GetValue(manager, null);
            IList software = (IList)services.GetProperty("SWSerLevelList").GetValue(manager, null);
            if (hardware.Count > 0 || software.Count > 0) return;
            Type levelType = hardware.GetType().GetGenericArguments()[0];
            string path = Path.Combine(Path.GetDirectoryName(typeof(ServicesCommand).Assembly.Location), FileName);
            foreach (string line in File.ReadAllLines(path).Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                string[] f = line.Split('\t');
                if (f.Length < 4) throw new InvalidDataException("Bad service level line: " + line);
                object level = Activator.CreateInstance(levelType);
                levelType.GetProperty("Level").SetValue(level, f[1], null);
                levelType.GetProperty("Description").SetValue(level, f[2], null);
                levelType.GetProperty("ServiceID").SetValue(level, f[3], null);
                (f[0] == "SW" ? software : hardware).Add(level);
            }
        }

        private static string Level(HostDevice d, string level, string period)
        {
            HostAttribute l = d.Attributes.FirstOrDefault(a => a.Name.EndsWith(level));
            HostAttribute p = d.Attributes.FirstOrDefault(a => a.Name.EndsWith(period));
            return l == null ? "none" : l.Value + (p == null || string.IsNullOrEmpty(p.Value) ? "" : " for " + p.Value);
        }
    }
}
