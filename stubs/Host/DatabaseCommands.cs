// The host program's calls that work on its project and library databases (see Model/HostDatabases.cs):
//   Host <project.xml> counts <NreDXClrHelperEx.dll> <vendor id> [<vendor id> ...]
//     the glue's (065) counts of the project's devices: of the given vendors, and all placed
//     devices, as the host asks them with its native list of vendor ids;
//   Host <project.xml> fix
//     the project fixer (156) renumbers the project database's products and their drawings after
//     the library's, over the host's connections to both databases.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Solbetia.DXProject.Fixer.Interface;
using Solbetia.DXProject.Fixer.Logic;

namespace Host
{
    public static unsafe class DatabaseCommands
    {
        public static int Counts(HostProject project, string[] args)
        {
            if (args.Length < 3) throw new ArgumentException("counts needs <NreDXClrHelperEx.dll> [<vendor id> ...]");
            Type glue = ManagedRules.LoadRuleAssembly(args[2]).GetType("Module1", true);
            MethodInfo ofVendors = glue.GetMethod("GetProjectDeviceCount", BindingFlags.Static | BindingFlags.NonPublic);
            MethodInfo all = glue.GetMethod("GetProjectAllDeviceCount", BindingFlags.Static | BindingFlags.NonPublic);
            // The host's CStringList of the ids (32-bit layout: head +4, tail +8, count +12; a node:
            // next +0, previous +4, its string +8).
            byte* list = (byte*)NativeHeap.Alloc(28);
            foreach (string id in args.Skip(3))
            {
                byte* node = (byte*)NativeHeap.Alloc(12);
                int tail = *(int*)(list + 8);
                *(int*)(node + 4) = tail;
                *(int*)(node + 8) = NativeHeap.NewString(id);
                if (tail == 0) *(int*)(list + 4) = (int)node; else *(int*)tail = (int)node;
                *(int*)(list + 8) = (int)node;
                *(int*)(list + 12) += 1;
            }
            // The glue's own native object, which the host holds.
            IntPtr helper = new IntPtr(NativeHeap.Alloc(64));
            object count = ofVendors.Invoke(null, new object[] { helper, new IntPtr(list) });
            object allCount = all.Invoke(null, new object[] { helper });
            Console.WriteLine("Devices of vendors " + string.Join(",", args.Skip(3)) + ": " + count);
            Console.WriteLine("All placed devices: " + allCount);
            NativeHost.Log("Host: device counts " + count + ", " + allCount);
            return 0;
        }

        public static int Fix(HostProject project)
        {
            using (HostConnection library = new HostConnection(HostDatabases.LibraryConnectionString(project)))
            using (HostConnection database = new HostConnection(HostDatabases.ProjectConnectionString(project)))
            {
                Dictionary<int, int> before = ProductsOf(database);
                bool done = Invoker.Proceed(library, database, new FixerLog());
                Dictionary<int, int> after = ProductsOf(database);
                Console.WriteLine("Fixer " + (done ? "done" : "failed"));
                foreach (HostDevice d in project.Devices.Where(d => before.ContainsKey(d.Index)))
                    Console.WriteLine("  " + d.Name + " (" + d.Entry.CatalogNumber + "): product " + before[d.Index] + " -> " + after[d.Index]);
            }
            NativeHost.Log("Host: project fixer run on " + project.Name);
            return 0;
        }

        /// <summary>The product id of each device instance of a project database.</summary>
        private static Dictionary<int, int> ProductsOf(IConnection database)
        {
            Dictionary<int, int> products = new Dictionary<int, int>();
            database.ProceedVoidMethod("SELECT DEVICE_INSTANCE_ID, PRODUCT_ID FROM TBLP_DEVICE_INSTANCE", r => products[r.GetInt32(0)] = r.GetInt32(1));
            return products;
        }

        /// <summary>The fixer's log: its warnings and errors on the host's console, all of it in the host's log.</summary>
        private class FixerLog : ILogger
        {
            public void LogError(string msg) { Console.WriteLine("  error: " + msg); NativeHost.Log(msg); }
            public void LogWarning(string msg) { Console.WriteLine("  warning: " + msg); NativeHost.Log(msg); }
            public void LogInfo(string msg) { NativeHost.Log(msg); }
        }
    }
}
