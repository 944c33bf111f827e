/*
 * Wraps a native engine interface in a managed singleton, with quit notifications and two small
 * supporting types. Almost every instance method fetches the interface pointer from Module1. When
 * the pointer is null the method returns false or does nothing; otherwise it calls the matching
 * native function and turns the integer result into a bool. GC.KeepAlive(this) before each return
 * keeps the instance reachable until the native call has finished. The static constructor hooks
 * NDClientWrapper logging to WriteToLogFile before any member runs. FireQuitEvent delivers
 * EADQuitEventArgs to subscribers, and DestroyEngineContent or VanishEvents drop them.
 */
using System;
using System.Security.AccessControl;
using NDClientWrapper;
using Microsoft.Win32;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace EADAPI
{
    public class EADQuitEventArgs : EventArgs
    {
        /// <summary>
        /// Stores the four values as given; the MarshalAs attributes make the flags one-byte
        /// booleans for native callers.
        /// </summary>
        public EADQuitEventArgs(string message, string logMessage, [MarshalAs(UnmanagedType.U1)] bool bAborted, [MarshalAs(UnmanagedType.U1)] bool bStopped)
        {
            this.msg = message;
            this.logMsg = logMessage;
            this.bAbort = bAborted;
            this.bStop = bStopped;
        }

        public string Message
        {
            get
            {
                return this.msg;
            }
        }

        public string LogMsg
        {
            get
            {
                return this.logMsg;
            }
        }

        public bool Abort
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.bAbort;
            }
        }

        public bool Stop
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return this.bStop;
            }
        }

        private string msg;

        private string logMsg;

        private bool bAbort;

        private bool bStop;
    }
    public partial class EADEngine : IDisposable
    {
        // This is a singleton class, so protected constructor
        protected EADEngine()
        {
            // A new engine starts with no quit subscribers.
            EADQuitEvent = null;
        }

        public static EADEngine CurrentEngine
        {
            get
            {
                // Created on the first read and then reused; the constructor is protected, so
                // outside code obtains the engine only through this property.
                if (s_currentEngine != null)
                {
                    return s_currentEngine;
                }

                s_currentEngine = new EADEngine();

                return s_currentEngine;
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool StartEAD([MarshalAs(UnmanagedType.U1)] bool bResumeMode)
        {
            unsafe
            {
                ADIntf* pADIntf = Module1.GetADIntf();
                // A null pointer means the native interface is unavailable, so the start is
                // reported as failed without calling native code.
                if (pADIntf == null)
                {
                    GC.KeepAlive(this);
                    return false;
                }

                // The native start returns zero on failure; any nonzero value counts as success.
                if (Module1.ADIntf_Start(pADIntf, bResumeMode) == 0)
                {
                    GC.KeepAlive(this);
                    return false;
                }
            }

            GC.KeepAlive(this);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool PauseEAD([MarshalAs(UnmanagedType.U1)] bool bPause)
        {
            unsafe
            {
                ADIntf* pADIntf = Module1.GetADIntf();
                if (pADIntf == null)
                {
                    GC.KeepAlive(this);
                    return false;
                }

                // Uses the same null check and zero-means-failure rule as StartEAD, with bPause
                // passed through unchanged.
                if (Module1.ADIntf_Pause(pADIntf, bPause) == 0)
                {
                    GC.KeepAlive(this);
                    return false;
                }
            }

            GC.KeepAlive(this);
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool StopEAD()
        {
            unsafe
            {
                ADIntf* pADIntf = Module1.GetADIntf();
                if (pADIntf == null)
                {
                    GC.KeepAlive(this);
                    return false;
                }

                // The native result is ignored, so this returns true whenever the interface
                // exists.
                Module1.ADIntf_Stop(pADIntf, 0, 0);
            }

            GC.KeepAlive(this);

            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool CancelEAD()
        {
            unsafe
            {
                ADIntf* pADIntf = Module1.GetADIntf();
                if (pADIntf == null)
                {
                    GC.KeepAlive(this);
                    return false;
                }

                // This is the same native call as StopEAD; only the two arguments, 1 and 1 instead
                // of 0 and 0, distinguish a cancel from a stop.
                Module1.ADIntf_Stop(pADIntf, 1, 1);
            }

            GC.KeepAlive(this);

            return true;
        }

        public bool IsFileOpen
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                unsafe
                {
                    // No interface check is needed here; a non-null open-file pointer from native
                    // code means a file is open.
                    if (Module1.GetOpenEADFile() != null)
                    {
                        GC.KeepAlive(this);
                        return true;
                    }
                }

                GC.KeepAlive(this);
                return false;
            }
        }

        public void CloseEADFile()
        {
            // The file is closed first, then the log files of every type.
            Module1.CloseEADFile();

            Module1.CloseLogFiles(LOG_FILES_TYPE.ALL_FILES);

            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsHostExist()
        {
            unsafe
            {
                ADIntf* pADIntf = Module1.GetADIntf();
                if (pADIntf == null)
                {
                    GC.KeepAlive(this);
                    return false;
                }

                // Any nonzero native result counts as the host existing.
                if (Module1.ADIntf_IsHostExist(pADIntf) != 0)
                {
                    GC.KeepAlive(this);
                    return true;
                }
            }

            GC.KeepAlive(this);
            return false;
        }

        public void SetStatusID(int Status)
        {
            unsafe
            {
                ADIntf* pADIntf = Module1.GetADIntf();
                if (pADIntf == null)
                {
                    GC.KeepAlive(this);
                    return;
                }

                // Status is passed through unchanged; the method returns nothing, so a caller
                // cannot tell whether the interface was missing.
                Module1.ADIntf_SetStatusID(pADIntf, Status);
            }

            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool IsADRunning()
        {
            unsafe
            {
                ADIntf* pADIntf = Module1.GetADIntf();
                if (pADIntf == null)
                {
                    GC.KeepAlive(this);
                    return false;
                }

                if (Module1.ADIntf_IsRunning(pADIntf) != 0)
                {
                    GC.KeepAlive(this);
                    return true;
                }
            }

            GC.KeepAlive(this);
            return false;
        }

        public static int MainWindowHandle
        {
            get
            {
                // Static and unchecked: it returns whatever integer handle the native side
                // reports.
                return Module1.GetHostMainWindow();
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool SetNDRunElapsedTime(uint elapsedSeconds, [MarshalAs(UnmanagedType.U1)] bool isPaused)
        {
            unsafe
            {
                ADIntf* pADIntf = Module1.GetADIntf();

                if (pADIntf != null)
                {
                    UInt32 retVal = Module1.ADIntf_SetElapsedTime(pADIntf, elapsedSeconds, isPaused);
                    GC.KeepAlive(this);
                    // Only a native result of exactly 1 counts as success; for example, 0 or 2
                    // both give false, unlike the nonzero test used elsewhere.
                    return retVal == 1;
                }
            }

            GC.KeepAlive(this);
            return false;
        }

        public static bool RunUnderDX
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Convert.ToBoolean maps any nonzero native value to true.
                return System.Convert.ToBoolean(Module1.IsRunningUnderDX());
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool InitHandler()
        {
            // Always reports true; native code gives no result to check.
            Module1.InitCrashHandler();
            return true;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public static bool DestroyEngineContent()
        {
            // Does not create the singleton; with no engine yet there is nothing to tear down.
            if (s_currentEngine == null)
            {
                return true;
            }

            // Drops every quit subscriber so no handler fires after teardown, while
            // s_currentEngine itself stays assigned.
            s_currentEngine.EADQuitEvent = null;

            // The file is closed only when not running under DX, and unlike CloseEADFile this
            // leaves the log files open.
            if (System.Convert.ToBoolean(Module1.IsRunningUnderDX()) == false)
            {
                Module1.CloseEADFile();
            }

            return true;
        }

        public void ResetADConfig()
        {
            unsafe
            {
                // The interface is only checked for presence; the native reset call does not take
                // the pointer.
                if (Module1.GetADIntf() == null)
                {
                    GC.KeepAlive(this);
                    return;
                }

                Module1.ResetADConfig();
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        /// A public delegate field rather than an event, so outside code can invoke it or assign
        /// it, which replaces all subscribers.
        /// </summary>
        public EventHandler<EADQuitEventArgs> EADQuitEvent;

        public void SetPerformImport([MarshalAs(UnmanagedType.U1)] bool bValue)
        {
            unsafe
            {
                ADIntf* pADIntf = Module1.GetADIntf();
                if (pADIntf == null)
                {
                    GC.KeepAlive(this);
                    return;
                }

                // The bool is converted to 1 or 0 for the native setter.
                if (bValue == true)
                {
                    Module1.ADIntf_SetPerformImport(pADIntf, 1);
                }
                else
                {
                    Module1.ADIntf_SetPerformImport(pADIntf, 0);
                }
            }

            GC.KeepAlive(this);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool GetImportMode()
        {
            unsafe
            {
                // Reads the native flag directly, with no interface check; nonzero means import is
                // on.
                if (Module1.GetPerformImport() != 0)
                {
                    GC.KeepAlive(this);
                    return true;
                }
            }

            GC.KeepAlive(this);
            return false;
        }

        public static void DeleteConfigParams()
        {
            Module1.DeleteConfigParams();
        }

        internal void FireQuitEvent(string msg, string logMsg, [MarshalAs(UnmanagedType.U1)] bool bAbort, [MarshalAs(UnmanagedType.U1)] bool bStop)
        {
            // Get the event handler, just once, to ensure thread safety when 
            // accessing event dispatcher table. 
            // Copy to a temporary variable to be thread-safe.
            EventHandler<EADQuitEventArgs> eventHandler;
            eventHandler = this.EADQuitEvent;

            if (eventHandler != null)
            {
                // Handlers run synchronously on the calling thread, and an exception from one
                // stops the rest of the invocation list.
                eventHandler(this, new EADQuitEventArgs(msg, logMsg, bAbort, bStop));
            }
        }

        internal void VanishEvents()
        {
            // Clears subscribers like DestroyEngineContent, but touches no native state.
            EADQuitEvent = null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources.
            }
            else
            {
                // Do Nothing
            }
        }

        /// <summary>
        /// Holds the singleton; nothing shown resets it to null once CurrentEngine has created it.
        /// </summary>
        protected static EADEngine s_currentEngine = null;

        static EADEngine()
        {
            // Runs once, before the first use of any EADEngine member, routing NDClientWrapper log
            // output to WriteToLogFile.
            NDClientWrapper.Manager.InitLogger(new Action<string>(WriteToLogFile), null);
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
    }

    public class EADStatistics : IDisposable
    {
        /// <summary>
        /// The message and counters are read-only from outside; code in this assembly fills them
        /// through the internal fields.
        /// </summary>
        public string UpdatesStatusMessage { get { return m_UpdatesStatusMessage; } }
        public int CountOfUpdatedNodes { get { return m_CountOfUpdatedNodes; } }
        public int CountOfUpdatedSubnets { get { return m_CountOfUpdatedSubnets; } }
        public int CountOfUpdatedRouters { get { return m_CountOfUpdatedRouters; } }

        /// <summary>
        /// A new instance starts with no message and all three counters at zero.
        /// </summary>
        internal EADStatistics()
        {
            m_UpdatesStatusMessage = null;
            m_CountOfUpdatedNodes = 0;
            m_CountOfUpdatedSubnets = 0;
            m_CountOfUpdatedRouters = 0;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources.
            }
            else
            {
                // Do Nothing
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }

        internal string m_UpdatesStatusMessage;
        internal Int32 m_CountOfUpdatedNodes;
        internal Int32 m_CountOfUpdatedSubnets;
        internal Int32 m_CountOfUpdatedRouters;
    }

    public partial class IPUtils : IDisposable
    {
        /// <summary>
        /// With the constructor private, IPUtils cannot be instantiated from outside the class.
        /// </summary>
        private IPUtils()
        {
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources.
            }
            else
            {
                // Do Nothing
            }
        }

        public void Dispose()
        {
            Dispose(true);
            // Suppress finalization.
            GC.SuppressFinalize(this);
        }
    }
}
