// Stands in for the host's native auto-discovery engine behind the EADAPI mixed assembly (112): its
// open discovery file with the parameters, import parameters, run attributes and run configuration
// stored in it (an XML file here; the real one is the NDR Access database, which does not run here),
// its run state, its log files (<application data>/Solbetia/ND/log/<file>_log.txt, read by EADGUI) and
// its configuration, read from the registry key ConfigKey. The discovery itself is native code that is
// not part of this build: a run given a run configuration (as EADGUI gives it) discovers through the suite's
// managed discovery engine (ADEngine.Discovery.cs); a run without one ends at once, aborted, and says so.
using System;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Xml.Linq;
using Microsoft.Win32;

internal partial class ADEngine
{
    internal const string ConfigKey = @"SOFTWARE\Solbetia\Solbetia DesignXpert\Auto Discovery";
    internal const string NoEngineMessage = "The native discovery engine is not part of this build; nothing was discovered.";
    internal static readonly ADEngine Instance = new ADEngine();
    private static readonly object logGate = new object();

    private XDocument store = NewStore();

    internal string FilePath { get; private set; }
    internal bool Running { get; private set; }
    internal bool Paused { get; set; }
    internal bool PerformImport { get; set; }

    private static XDocument NewStore()
    {
        return new XDocument(new XElement("EAD", new XElement("Params"), new XElement("ImportParams"),
            new XElement("Attributes"), new XElement("RuntimeConfig")));
    }

    // ---- configuration (registry)

    internal static string GetConfigParam(string name, string defaultValue)
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey(ConfigKey))
        {
            object value = key == null ? null : key.GetValue(name);
            return value == null ? defaultValue : value.ToString();
        }
    }

    internal static void DeleteConfigParams()
    {
        Registry.CurrentUser.DeleteSubKeyTree(ConfigKey, false);
    }

    internal static string AppDir
    {
        get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
    }

    // ---- the discovery file

    /// <summary>Opens a discovery file, or makes a new one (replacing what was there); the open one is saved and closed first.</summary>
    internal bool Open(string path, bool isNew, out string error)
    {
        error = "";
        if (string.IsNullOrEmpty(path))
        {
            error = "No discovery file was named.";
            return false;
        }
        XDocument opened;
        try
        {
            opened = isNew ? NewStore() : XDocument.Load(path);
            if (opened.Root == null || opened.Root.Name != "EAD") throw new InvalidDataException("not a discovery file");
            if (isNew) opened.Save(path);
        }
        catch (Exception e)
        {
            error = "Cannot open " + path + ": " + e.Message;
            return false;
        }
        Close();
        store = opened;
        FilePath = Path.GetFullPath(path);
        return true;
    }

    internal void Close()
    {
        Save();
        store = NewStore();
        FilePath = null;
    }

    private void Save()
    {
        if (FilePath != null) store.Save(FilePath);
    }

    internal string Get(string table, string name, string defaultValue)
    {
        XElement e = store.Root.Element(table).Elements("Param").FirstOrDefault(p => (string)p.Attribute("Name") == name);
        return e == null ? defaultValue : (string)e.Attribute("Value");
    }

    internal void Set(string table, string name, string value)
    {
        XElement t = store.Root.Element(table);
        XElement e = t.Elements("Param").FirstOrDefault(p => (string)p.Attribute("Name") == name);
        if (e == null) t.Add(e = new XElement("Param", new XAttribute("Name", name)));
        e.SetAttributeValue("Value", value ?? "");
        Save();
    }

    /// <summary>Forgets the discovery settings of the open file: parameters, import parameters and run configuration.</summary>
    internal void ResetConfig()
    {
        foreach (string table in new[] { "Params", "ImportParams", "RuntimeConfig" })
            store.Root.Element(table).RemoveNodes();
        Save();
    }

    internal void SetRuntimeConfig(string config)
    {
        store.Root.Element("RuntimeConfig").Value = config ?? "";
        Save();
    }

    // ---- the run

    /// <summary>Starts a run (needs an open file); the run ends through the engine's quit event.</summary>
    internal bool Start(bool resume, Action<string, string, bool, bool> quit)
    {
        if (Running || FilePath == null) return false;
        Running = true;
        Paused = false;
        Log((resume ? "Discovery resumed" : "Discovery started") + " on " + Path.GetFileName(FilePath), false);
        SynchronizationContext context = SynchronizationContext.Current;
        SendOrPostCallback end = s =>
        {
            if (!Running) return;
            if (Discover(context, quit)) return;
            Running = false;
            Log(NoEngineMessage, true);
            Set("Attributes", "Statistics", "No devices were discovered.");
            quit(NoEngineMessage, NoEngineMessage, true, false);
        };
        if (context != null) context.Post(end, null);
        else ThreadPool.QueueUserWorkItem(s => end(s));
        return true;
    }

    internal void Stop(bool abort, Action<string, string, bool, bool> quit)
    {
        if (!Running) return;
        Running = false;
        string message = abort ? "Discovery canceled" : "Discovery stopped";
        Log(message, false);
        quit(message, message, abort, true);
    }

    /// <summary>The seed router the engine starts from when none is set: this machine's default gateway.</summary>
    internal static string SeedRouter
    {
        get
        {
            try
            {
                return NetworkInterface.GetAllNetworkInterfaces().Where(n => n.OperationalStatus == OperationalStatus.Up)
                    .SelectMany(n => n.GetIPProperties().GatewayAddresses).Select(g => g.Address)
                    .Where(a => a.AddressFamily == AddressFamily.InterNetwork && !a.Equals(System.Net.IPAddress.Any))
                    .Select(a => a.ToString()).FirstOrDefault() ?? "";
            }
            catch (NetworkInformationException)
            {
                return "";
            }
        }
    }

    /// <summary>Checks what pulling device configuration files needs: the TFTP server program and the folder to save them in.</summary>
    internal string PullConfigFileProblem()
    {
        string problem = "";
        string tftp = Path.Combine(AppDir, "NFXTFTPServer.exe");
        if (Get("Params", "PullConfigFiles", "0") == "1" && !File.Exists(tftp))
            problem += "The TFTP server " + tftp + " is missing.\n";
        string folder = Get("Params", "SaveConfigFilesPath", "");
        if (folder.Length > 0 && !Directory.Exists(folder))
            problem += "The folder " + folder + " for configuration files does not exist.\n";
        return problem;
    }

    // ---- log files

    internal string LogPath(bool errors)
    {
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia", "ND", "log");
        string name = FilePath == null ? "EAD" : Path.GetFileNameWithoutExtension(FilePath);
        return Path.Combine(folder, name + (errors ? "_errlog.txt" : "_log.txt"));
    }

    /// <summary>Adds a line to the run log (and, for an error, to the error log too).</summary>
    internal void Log(string message, bool error)
    {
        lock (logGate)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine;
            Directory.CreateDirectory(Path.GetDirectoryName(LogPath(false)));
            File.AppendAllText(LogPath(false), line);
            if (error) File.AppendAllText(LogPath(true), line);
        }
    }
}
