using System;
using System.Threading;

namespace NDClientWrapper
{
    /// <summary>
    /// This class is a base class for all CLI clients
    /// </summary>
    public abstract class BaseCliClientWrapper : IDisposable
    {
        #region Members

        /// <summary>
        /// Callback functions
        /// </summary>
        public delegate void FuncOnErrorDelegate(int reqId, int errCode, string description);
        /// <summary>
        /// The receive callback also gets a logging action, so the handler can write output through
        /// the caller's logger.
        /// </summary>
        public delegate void FuncOnReceiveDelegate(int reqId, string data, Action<string , string> loging);
        public delegate void FuncOnDisconnectedDelegate(int reqId, int errCode, string description);

        protected FuncOnErrorDelegate _onError;
        protected FuncOnReceiveDelegate _onReceive;
        protected FuncOnDisconnectedDelegate _onDisconnected;

        /// <summary>
        /// Dispose flag
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Debug mode flag
        /// </summary>
        protected static bool _isDebugMode = false;

        /// <summary>
        /// Request Id (unique identificator of asynchonous call)
        /// </summary>
        protected int _reqId;

        /// <summary>
        /// Flag which ignores callback calls
        /// </summary>
        protected bool _ignoreCallbacks;

        /// <summary>
        /// Id properry
        /// </summary>
        protected int _id;

        /// <summary>
        /// Cancellation token
        /// </summary>
        protected static CancellationToken _token;

        #endregion

        #region Public methods

        /// <summary>
        /// Is used for establishing connection to the remote host
        /// </summary>
        /// <param name="hostAddr">Host address</param>
        /// <param name="userName">Usrname for connection</param>
        /// <param name="password">Password for connection</param>
        /// <param name="timeout">Timeout in seconds</param>
        /// <param name="reqId">Unique identififactor of asynchronous call</param>
        public abstract void Connect(string hostAddr, string userName, string password, int timeout, int reqId);

        /// <summary>
        /// Disconnects from the remote host and releases all underlinked resources
        /// </summary>
        /// <param name="ignoreCallbacks">Flag which ignores callback calls</param>
        public abstract void Disconnect(bool ignoreCallbacks);

        /// <summary>
        /// Sends data to the remote host
        /// </summary>
        /// <param name="strData">String data to be sent</param>
        public abstract void SendData(string strData);

        /// <summary>
        /// Initializes client
        /// </summary>
        protected abstract void InitClient();

        /// <summary>
        /// Destroy all resources
        /// </summary>
        protected abstract void DoDispose();

        /// <summary>
        /// C-tor
        /// </summary>
        public BaseCliClientWrapper()
        {
            // The id is the object's hash code, so it only tags debug lines and is not guaranteed
            // unique across instances.
            _id = GetHashCode();
            // InitClient is virtual and runs before any derived constructor body, so overrides
            // must not rely on fields the derived constructor sets.
            InitClient();
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Invokes callbacks provided by client
        /// </summary>
        /// <param name="errStr">Error description</param>
        /// <param name="errCode">Error code identificator</param>
        protected void SendError(string errStr, int errCode = -1)
        {
            // Errors raised after Disconnect(true) or before InitCallbacks are dropped silently.
            if (_onError != null && !_ignoreCallbacks)
            {
                // The error is tagged with the request id of the latest Connect, not of the call
                // that raised it.
                _onError(_reqId, errCode, errStr);
            }
        }

        #endregion

        #region Callbacks provider

        /// <summary>
        /// Initializes callback functions
        /// </summary>
        /// <param name="onErrCallback">On error callback function</param>
        /// <param name="onReceiveCallback">On receive callback function</param>
        /// <param name="onDisconnectedCallback">On disconnect callback function</param>
        public void InitCallbacks(FuncOnErrorDelegate onErrCallback, FuncOnReceiveDelegate onReceiveCallback, FuncOnDisconnectedDelegate onDisconnectedCallback)
        {
            _onError = onErrCallback;
            _onReceive = onReceiveCallback;
            _onDisconnected = onDisconnectedCallback;
        }

        #endregion

        #region Dispose members

        /// <summary>
        /// Destroy method
        /// </summary>
        public void Destroy()
        {
            PrintDebug("Destroy()");
            Dispose();
        }

        /// <summary>
        /// Dispose method
        /// </summary>
        public void Dispose()
        {
            PrintDebug("BaseCliClientWrapper.Dispose()");
            // The flag is set before DoDispose runs, so a second Dispose call or the finalizer
            // never releases resources twice.
            if (!_isDisposed)
            {
                _isDisposed = true;
                DoDispose();
                // Finalization is suppressed only after DoDispose returns; if it throws, the
                // finalizer can still run but will see the flag and skip the work.
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// D-tor
        /// </summary>
        ~BaseCliClientWrapper()
        {
            // When the finalizer runs, DoDispose may touch objects that are already finalized, so
            // overrides should tolerate that.
            if (!_isDisposed)
                Dispose();
        }

        #endregion

        #region Debug methods

        /// <summary>
        /// Enables debug mode
        /// </summary>
        public static void EnableDebugMode()
        {
            // Debug mode is static, so it applies to every client instance at once;
            // Manager.InitLogger sets it from the config file.
            _isDebugMode = true;
        }

        /// <summary>
        /// Disables debug mode
        /// </summary>
        public static void DisableDebugMode()
        {
            _isDebugMode = false;
        }

        /// <summary>
        /// Prints debug messages into message log
        /// </summary>
        /// <param name="caller">Caller name</param>
        /// <param name="msg">Message</param>
        protected void PrintDebug(string caller, string msg = "")
        {
            if (_isDebugMode)
            {
                // Example: PrintDebug("Destroy()") logs "Destroy(), id = 1234, reqId = 7, " with a
                // trailing separator when msg is empty.
                var debugInfo = $"{caller}, id = {_id}, reqId = {_reqId}, {msg}";
                Manager.LogInfo("[BaseCliClientWrapper]:" + debugInfo);
            }
        }
        #endregion
    }
}
