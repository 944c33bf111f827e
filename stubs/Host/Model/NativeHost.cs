// Stands in for the running native host: the open project, its rules engine, and the objects the
// managed API hands the host at start (its interface object, logger, usage tracker, image helper).
using System;

namespace Host
{
    public static class NativeHost
    {
        /// <summary>The host's CLR object helper; null until the host has started (Start).</summary>
        public static object ClrObjHelper { get; private set; }
        /// <summary>The managed API's interface object, handed over at EvreNexBridge.Init.</summary>
        public static IntPtr ManagedApi { get; set; }
        public static IElterixLogger Logger { get; set; }
        public static IElterixUsageTracker UsageTracker { get; set; }
        public static object ClrImageHelper { get; set; }
        /// <summary>The handler of long operations (busy cursor, progress) the host's GUI offers.</summary>
        public static object LongOperationHandler { get; set; }
        public static HostProject Project { get; private set; }
        /// <summary>The rules engine of the open project; null while no project is open.</summary>
        public static HostRuleEngine RuleEngine { get; private set; }
        /// <summary>The library database kind the host runs on: "SQLite", "SQLServer" or "Oracle".</summary>
        public static string LibraryDatabase { get; set; }

        static NativeHost()
        {
            LibraryDatabase = "SQLite";
        }

        /// <summary>The host starts: its CLR object helper exists from now on.</summary>
        public static void Start()
        {
            if (ClrObjHelper == null) ClrObjHelper = new object();
        }

        public static void Open(HostProject project)
        {
            Start();
            Project = project;
            RuleEngine = project == null ? null : new HostRuleEngine(project);
        }

        public static void Close()
        {
            Project = null;
            RuleEngine = null;
        }

        /// <summary>The host writes a line of its own log, through the logger the managed API gave it.</summary>
        public static void Log(string message)
        {
            IElterixLogger logger = Logger;
            if (logger != null) logger.WriteInfo(message);
        }
    }

    /// <summary>The rules engine of a project (NreRuleEngine) and its own context.</summary>
    public class HostRuleEngine : HostObject
    {
        public HostRuleEngine(HostProject project) : base(HostClass.NXIBase)
        {
            Project = project;
        }

        public HostProject Project { get; private set; }
        public HostApiContext Context { get; set; }
        public bool ValidateEntireTree { get; set; }
        public bool CloneMode { get; set; }
        public bool PricesUpdated { get; set; }
        /// <summary>The managed creator of CLR rules the managed API registered (RuleInvoker.InitClrCreator).</summary>
        public IntPtr ClrRuleCreator { get; set; }
        /// <summary>The rule run in progress (NreRuleRuntimeBase*), or zero.</summary>
        public IntPtr CurrentRuntime { get; set; }
        /// <summary>A vendor whose devices the engine leaves out; 0 for none.</summary>
        public int ExcludeVendorId { get; set; }
    }

    /// <summary>
    /// The managed API's context kept by the host for a device or the engine (NreApiContextWrapper).
    /// Its native block holds the context at +4 and two managed slots (gcroots) at +8 and +12.
    /// </summary>
    public class HostApiContext
    {
        public HostApiContext(object owner)
        {
            Owner = owner;
        }

        public object Owner { get; private set; }
        /// <summary>The managed Variable of the context (NreAPI.Variable), made by the managed API.</summary>
        public object Variable { get; set; }
        public object ServiceInfo { get; set; }
        public object ServiceBehavior { get; set; }
    }

    /// <summary>A list of host objects handed to a wrapper (NXICollection).</summary>
    public class HostCollection
    {
        public HostCollection(System.Collections.Generic.IEnumerable<object> items)
        {
            Items = new System.Collections.Generic.List<object>(items);
        }

        public System.Collections.Generic.List<object> Items { get; private set; }
    }

    /// <summary>A position in a HostCollection (NXIIterator).</summary>
    public class HostIterator
    {
        public HostIterator(HostCollection collection)
        {
            Collection = collection;
        }

        public HostCollection Collection { get; private set; }
        public int Position { get; set; }

        public object Current
        {
            get { return Position >= 0 && Position < Collection.Items.Count ? Collection.Items[Position] : null; }
        }
    }
}
