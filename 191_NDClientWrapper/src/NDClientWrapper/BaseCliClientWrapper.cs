/*
 * Abstract base for a CLI client connection, with connect, disconnect and send left to subclasses.
 * Results reach the owner only through four callbacks set by InitCallbacks, each tagged with the
 * current request id. Construction calls InitClient. Dispose, Destroy and the finalizer all lead
 * to DoDispose at most once. Debug output is a static switch shared by every instance and is
 * written through Manager.LogInfo.
 */
using System;
using System.Threading;

namespace NDClientWrapper
{
    public abstract class BaseCliClientWrapper : IDisposable
    {
        /// <summary>
        /// The receive callback also gets a two-string logging action that it can call.
        /// </summary>
        public delegate void FuncOnReceiveDelegate(int reqId, string data, Action<string, string> loging);
        public delegate void FuncOnErrorDelegate(int reqId, int errCode, string description);
        public delegate void FuncOnDisconnectedDelegate(int reqId, int errCode, string description);
        public delegate void FuncServerVersionDetected(int reqId, CLIServerVersionInfo cLIServerInfo);

        protected FuncOnErrorDelegate _onError = null;
        protected FuncOnReceiveDelegate _onReceive = null;
        protected FuncOnDisconnectedDelegate _onDisconnected = null;
        protected FuncServerVersionDetected _onServerVersionDetecteted = null;

        protected bool _isDisposed = false;

        /// <summary>
        /// Static, so EnableDebugMode and DisableDebugMode affect every wrapper at once.
        /// </summary>
        protected static bool _isDebugMode = false;

        protected int _reqId;

        protected bool _ignoreCallbacks = false;
        protected int _id;

        protected static CancellationToken _token;

        public abstract void Connect(string hostAddr, string userName, string password, int timeout, int reqId, int? port = null, bool bUseKBMethod = false);
        public abstract void Disconnect(bool ignoreCallbacks);

        public abstract void SendData(string strData);

        public BaseCliClientWrapper()
        {
            // The hash code serves as an instance id in debug lines, so two wrappers in one log
            // can be told apart.
            _id = GetHashCode();

            // This is a virtual call from the base constructor, so the override runs before the
            // subclass constructor body and before any field that body assigns.
            InitClient();
        }

        public void InitCallbacks(FuncOnErrorDelegate onErrCallback,
                                  FuncOnReceiveDelegate onReceiveCallback,
                                  FuncOnDisconnectedDelegate onDisconnectedCallback,
                                  FuncServerVersionDetected onServerVersionDetected)
        {
            _onError = onErrCallback;
            _onReceive = onReceiveCallback;
            _onDisconnected = onDisconnectedCallback;
            _onServerVersionDetecteted = onServerVersionDetected;
        }

        public void Destroy()
        {
            PrintDebug("Destroy()");
            Dispose();
        }

        protected abstract void InitClient();

        /// <summary>
        /// Does nothing when no error callback is set or when _ignoreCallbacks is true; otherwise
        /// the default code is -1.
        /// </summary>
        protected void SendError(string errStr, int errCode = -1)
        {
            if (_onError != null && !_ignoreCallbacks)
            {
                _onError(_reqId, errCode, errStr);
            }
        }

        protected abstract void DoDispose();

        public void Dispose()
        {
            PrintDebug("BaseCliClientWrapper.Dispose()");
            if (!_isDisposed)
            {
                // The flag is set before DoDispose, so a second Dispose call made during cleanup
                // returns at once.
                _isDisposed = true;

                DoDispose();
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Runs on the finalizer thread when Dispose was never called, so DoDispose can also run
        /// there.
        /// </summary>
        ~BaseCliClientWrapper()
        {
            if (!_isDisposed)
            {
                Dispose();
            }
        }

        public static void EnableDebugMode()
        {
            _isDebugMode = true;
        }

        public static void DisableDebugMode()
        {
            _isDebugMode = false;
        }

        protected void PrintDebug(string caller, string msg = "")
        {
            if (_isDebugMode)
            {
                // With _id 42 and _reqId 7, PrintDebug("Destroy()") logs
                // "[BaseCliClientWrapper]:Destroy(), id = 42, reqId = 7, ".
                string s = caller + ", id = " + _id + ", reqId = " + _reqId + ", " + msg;
                Manager.LogInfo("[BaseCliClientWrapper]:" + s);
            }
        }
    }
}
