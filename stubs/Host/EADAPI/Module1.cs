// Stands in for the native half of the EADAPI mixed assembly (112): the C++ functions its EADEngine
// calls (decompiled as Module1), working on the host's auto-discovery engine (ADEngine).
// Compiled into 112.
using EADAPI;
using Host;

internal static unsafe class Module1
{
    private static ADEngine Engine(ADIntf* p)
    {
        return NativeHeap.Get<ADEngine>(p);
    }

    private static void Quit(string message, string logMessage, bool abort, bool stop)
    {
        EADEngine.CurrentEngine.FireQuitEvent(message, logMessage, abort, stop);
    }

    /// <summary>The engine's interface.</summary>
    internal static ADIntf* GetADIntf()
    {
        return (ADIntf*)NativeHeap.Ptr(ADEngine.Instance);
    }

    /// <summary>Starts (or resumes) a run; 0 when one runs already or no discovery file is open.</summary>
    internal static int ADIntf_Start(ADIntf* p, bool resume)
    {
        return Engine(p).Start(resume, Quit) ? 1 : 0;
    }

    /// <summary>Pauses or continues the run; 0 when none runs.</summary>
    internal static int ADIntf_Pause(ADIntf* p, bool pause)
    {
        ADEngine engine = Engine(p);
        if (!engine.Running) return 0;
        engine.Paused = pause;
        engine.Log(pause ? "Discovery paused" : "Discovery continued", false);
        return 1;
    }

    /// <summary>Ends the run: stopped by the user, or canceled (aborted).</summary>
    internal static int ADIntf_Stop(ADIntf* p, int abort, int stop)
    {
        Engine(p).Stop(abort != 0, Quit);
        return 1;
    }

    /// <summary>The open discovery file, or null.</summary>
    internal static void* GetOpenEADFile()
    {
        return ADEngine.Instance.FilePath == null ? null : NativeHeap.Ptr(ADEngine.Instance);
    }

    internal static void CloseEADFile()
    {
        ADEngine.Instance.Close();
    }

    /// <summary>Closes the engine's log files: each line is written and closed at once, so none is open.</summary>
    internal static void CloseLogFiles(LOG_FILES_TYPE type)
    {
    }

    /// <summary>1 when the host application runs (the engine is its part).</summary>
    internal static int ADIntf_IsHostExist(ADIntf* p)
    {
        return NativeHost.Project != null ? 1 : 0;
    }

    internal static void ADIntf_SetStatusID(ADIntf* p, int status)
    {
        Engine(p).Set("Attributes", "StatusID", status.ToString());
    }

    internal static int ADIntf_IsRunning(ADIntf* p)
    {
        return Engine(p).Running ? 1 : 0;
    }

    /// <summary>The host's main window: the stand-in's is no window of the display, so none.</summary>
    internal static int GetHostMainWindow()
    {
        return 0;
    }

    /// <summary>Records the run's elapsed time in the open file; 1 when stored.</summary>
    internal static uint ADIntf_SetElapsedTime(ADIntf* p, uint elapsedSeconds, bool isPaused)
    {
        ADEngine engine = Engine(p);
        if (engine.FilePath == null) return 0;
        engine.Set("Attributes", "ElapsedSeconds", elapsedSeconds.ToString());
        engine.Set("Attributes", "Paused", isPaused ? "1" : "0");
        return 1;
    }

    /// <summary>1 when the engine runs inside the host application (DX).</summary>
    internal static int IsRunningUnderDX()
    {
        return NativeHost.Project != null ? 1 : 0;
    }

    /// <summary>Installs the native engine's crash handler: nothing to install here.</summary>
    internal static void InitCrashHandler()
    {
    }

    internal static void ResetADConfig()
    {
        ADEngine.Instance.ResetConfig();
    }

    internal static void ADIntf_SetPerformImport(ADIntf* p, int performImport)
    {
        Engine(p).PerformImport = performImport != 0;
    }

    internal static int GetPerformImport()
    {
        return ADEngine.Instance.PerformImport ? 1 : 0;
    }

    internal static void DeleteConfigParams()
    {
        ADEngine.DeleteConfigParams();
    }

    // ---- the engine's paths, configuration, file contents and logs

    internal static string GetAppDir()
    {
        return ADEngine.AppDir;
    }

    internal static string GetConfigParam(string name, string defaultValue)
    {
        return ADEngine.GetConfigParam(name, defaultValue);
    }

    internal static string ADIntf_GetFilePath(ADIntf* p)
    {
        return Engine(p).FilePath ?? "";
    }

    internal static int ADIntf_OpenFile(ADIntf* p, string path, bool isNew, out string error)
    {
        return Engine(p).Open(path, isNew, out error) ? 1 : 0;
    }

    internal static string ADIntf_Get(ADIntf* p, string table, string name, string defaultValue)
    {
        return Engine(p).Get(table, name, defaultValue);
    }

    internal static void ADIntf_Set(ADIntf* p, string table, string name, string value)
    {
        Engine(p).Set(table, name, value);
    }

    internal static void ADIntf_SetRuntimeConfig(ADIntf* p, string config)
    {
        Engine(p).SetRuntimeConfig(config);
    }

    internal static string ADIntf_GetSeedRouter(ADIntf* p)
    {
        return ADEngine.SeedRouter;
    }

    internal static string ADIntf_PullConfigFileProblem(ADIntf* p)
    {
        return Engine(p).PullConfigFileProblem();
    }

    internal static void WriteToLog(string message, bool error)
    {
        ADEngine.Instance.Log(message, error);
    }
}
