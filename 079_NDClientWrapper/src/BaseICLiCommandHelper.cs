using System;
using System.Runtime.InteropServices;

namespace NDClientWrapper
{
    /// <summary>
    /// Callbacks, input patterns and the debug flag are static, so all helper instances in the
    /// process share them.
    /// </summary>
    public abstract class BaseICLiCommandHelper : ICLiCommandHelperIntf
    {
        protected static CommandResultCallback _onCommandResultStatic;
        protected static ProgressCallback _onProgressStatic;
        protected static UserInputRegEx _userInputRegEx;
        /// <summary>
        /// This flag is separate from the one on BaseCliClientWrapper; the config file only sets
        /// that one, not this.
        /// </summary>
        protected static bool _isDebugMode = false;

        public abstract void RunMultiCmd(string hostAddr, string userName, string password, string enPassword, bool enPasswordNeeded, string[] commands, int timeout, int reqId);
        /// <summary>
        /// This function will asynchronously execute command(s).
        /// Asynchronous call. Callback "OnCommandResultCallback" will be called to get results.
        /// </summary>
        /// <param name="hostAddr">host address (IP or FQDN)</param>
        /// <param name="userName">login name</param>
        /// <param name="password">login password</param>
        /// <param name="enPassword">enable password</param>
        /// <param name="enPasswordNeeded">does it need enable password</param>
        /// <param name="command">command to execute</param>
        /// <param name="timeout">timeout before FORCED disconnect</param>
        /// <param name="reqId">request</param>
        public abstract void Connect(string hostAddr, string userName, string password, string enPassword, bool enPasswordNeeded, string command, int timeout, int reqId);

        /// <summary>
        /// Return CommandResult, but in string format
        /// </summary>
        /// <param name="result"></param>
        /// <param name="error"></param>
        /// <returns>return CommandResult or NULL if not exists</returns>
        public abstract bool GetCommandResult(int cmdIndex, out string result, out string error);

        /// <summary>
        /// check if result contains a valid response
        /// </summary>
        /// <returns>true - if valid response present, false - otherwise</returns>
        public abstract bool ContainsValidResponse();

        /// <summary>
        /// disconnects from remote host and releases all underlianked resources
        /// </summary>
        public abstract void Disconnect();

        /// <summary>
        /// Destroy all resources
        /// </summary>
        public abstract void Destroy();

        /// <summary>
        /// Debug only, directly sending msg to CLI.Need to Connect() to active channel beforehand. 
        /// </summary>
        /// <param name="msg">Arbitrary msg send to SSH channel (debug only)</param>
        public abstract void DebugSendData(string msg);

        /// <summary>
        /// Initializes callbacks
        /// </summary>
        /// <param name="onCommandResult">On command result callback function</param>
        /// <param name="onProgress">On progress callback function</param>
        public static void InitCallbacks(IntPtr onCommandResult, IntPtr onProgress)
        {
            // A zero pointer leaves the earlier callback in place rather than clearing it.
            if (onCommandResult != IntPtr.Zero)
                _onCommandResultStatic = (CommandResultCallback)Marshal.GetDelegateForFunctionPointer(onCommandResult, typeof(CommandResultCallback));
            if (onProgress != IntPtr.Zero)
                _onProgressStatic = (ProgressCallback)Marshal.GetDelegateForFunctionPointer(onProgress, typeof(ProgressCallback));
        }

        /// <summary>
        /// Later Init calls replace the shared patterns for every helper, including ones already
        /// running.
        /// </summary>
        private static void InitUserInputRegEx(string filePath)
        {
            _userInputRegEx = UserInputRegEx.LoadFromXml(filePath);
        }

        /// <summary>
        /// Init must be called before helpers use _userInputRegEx, or it stays null.
        /// </summary>
        public static void Init(string filePath)
        {
            InitUserInputRegEx(filePath);
        }

        /// <summary>
        /// Enables debug mode
        /// </summary>
        public static void EnableDebugMode()
        {
            // There is no matching disable, so once on, debug mode stays on for the life of the
            // process.
            _isDebugMode = true;
        }
    }
}
