// Stands in for the native half of the 092 mixed assembly: the host's discovery engine, which hands
// its result and progress callbacks (C function pointers) to the managed CLI, Juniper and WMI helpers
// through NativeBridge, then asks those helpers for a device's data and waits for its callback.
// Compiled into 092. The host program calls its Run* entries (`Host <project> call NativeBridge.dll
// NativeDiscoveryEngine RunCli ...`); each returns what reached the engine's callbacks.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using NDClientWrapper;
using NDJuniperHelper;
using ZenriDex;

internal static unsafe class NativeDiscoveryEngine
{
    private const int TimeoutMs = 60000;
    private static readonly object gate = new object();
    private static readonly Dictionary<int, string> results = new Dictionary<int, string>();
    private static readonly List<string> progress = new List<string>();
    private static int nextRequest = 1;
    private static bool registered;

    // The engine's native functions; kept for the process, as native code is.
    private static readonly CommandResultCallback cliResult = OnResult;
    private static readonly ProgressCallback cliProgress = (reqId, msg) => OnProgress(reqId, msg);
    private static readonly WmiCommandHelper.CommandResultCallback wmiResult = (result, errCode, reqId) => OnResult(result, errCode, reqId);
    private static readonly WmiCommandHelper.ProgressCallback wmiProgress = reqId => OnProgress(reqId, "");

    /// <summary>The engine's start: its callbacks go to each helper through NativeBridge.</summary>
    internal static void Register()
    {
        lock (gate)
        {
            if (registered) return;
            registered = true;
        }
        void* onResult = (void*)Marshal.GetFunctionPointerForDelegate(cliResult);
        void* onProgress = (void*)Marshal.GetFunctionPointerForDelegate(cliProgress);
        NativeBridge.InitCliCallbacks(onResult, onProgress);
        NativeBridge.InitJuniperCallbacks(onResult, onProgress);
        NativeBridge.InitWmiCallbacks((void*)Marshal.GetFunctionPointerForDelegate(wmiResult),
            (void*)Marshal.GetFunctionPointerForDelegate(wmiProgress));
    }

    /// <summary>Runs one CLI command on a device ("SSH" or "Telnet"; port "" for the default).</summary>
    internal static string RunCli(string protocol, string host, string port, string user, string password, string command)
    {
        Register();
        int reqId = NewRequest();
        ICLiCommandHelperIntf helper = Manager.CreateCLiCommandHelper(protocol);
        helper.Connect(host, user, password, "", false, command, TimeoutMs / 2, reqId,
            string.IsNullOrEmpty(port) ? (int?)null : int.Parse(port), null);
        string answer = Wait(reqId);
        helper.Destroy();
        return answer;
    }

    /// <summary>Reads a Juniper device's chassis and version (through the CLI over protocol).</summary>
    internal static string RunJuniper(string protocol, string host, string user, string password)
    {
        Register();
        int reqId = NewRequest();
        NDJuniperParserCLI parser = new NDJuniperParserCLI();
        parser.GetDeviceConfiguration(host, user, password, "", protocol, TimeoutMs / 2, reqId);
        string answer = Wait(reqId);
        SoftwareInformation software;
        if (parser.GetSoftwareInformation(out software))
            answer += " version=" + software.GetSoftwareVersion();
        BaseModule module;
        while (parser.GetNextTreeElement(out module))
            answer += " | " + module.GetType().Name + " " + module.Name;
        parser.Destroy();
        return answer;
    }

    /// <summary>Reads a host's inventory over WMI.</summary>
    internal static string RunWmi(string host, string user, string password)
    {
        Register();
        int reqId = NewRequest();
        WmiCommandHelper helper = new WmiCommandHelper();
        if (!helper.QueryIP(host, user, password, TimeoutMs / 2, reqId))
        {
            helper.Destroy();
            return "request " + reqId + " refused by the WMI helper";
        }
        string answer = Wait(reqId);
        helper.Destroy();
        return answer;
    }

    /// <summary>The progress messages that reached the engine so far.</summary>
    internal static string[] Progress()
    {
        lock (gate) return progress.ToArray();
    }

    private static int NewRequest()
    {
        lock (gate) return nextRequest++;
    }

    private static string Wait(int reqId)
    {
        DateTime end = DateTime.Now.AddMilliseconds(TimeoutMs);
        lock (gate)
        {
            while (!results.ContainsKey(reqId))
            {
                TimeSpan left = end - DateTime.Now;
                if (left <= TimeSpan.Zero) return "request " + reqId + ": no answer";
                Monitor.Wait(gate, left);
            }
            string answer = results[reqId];
            results.Remove(reqId);
            return answer;
        }
    }

    private static void OnResult(string result, string errCode, int reqId)
    {
        lock (gate)
        {
            results[reqId] = string.IsNullOrEmpty(errCode)
                ? "request " + reqId + " ok: " + (result ?? "").Trim()
                : "request " + reqId + " error: " + errCode;
            Monitor.PulseAll(gate);
        }
    }

    private static void OnProgress(int reqId, string msg)
    {
        lock (gate) progress.Add(reqId + ": " + msg);
    }
}
