/*
 * Abstract base for CLI command helpers. It holds the state that all helpers share in static
 * fields: the result and progress callbacks, the debug flag and a set of user-input regular
 * expressions. Init loads the regular expressions from an XML file. InitCallbacks turns native
 * function pointers into the callbacks. Connecting, running several commands, reading results by
 * index and teardown are left to subclasses.
 */
using System;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;

namespace NDClientWrapper
{
    public abstract class BaseICLiCommandHelper : ICLiCommandHelperIntf
    {
        /// <summary>
        /// Static, so every helper instance reports through the same pair of callbacks.
        /// </summary>
        protected static CommandResultCallback _onCommandResultStatic;
        protected static ProgressCallback _onProgressStatic;

        // convert callbacks from pointers to delegates
        public static void InitCallbacks(IntPtr onCommandResult, IntPtr onProgress)
        {
            // A zero pointer leaves that callback as it was, so either callback can be set on its
            // own.
            if (onCommandResult != IntPtr.Zero)
            {
                _onCommandResultStatic = Marshal.GetDelegateForFunctionPointer(onCommandResult, typeof(CommandResultCallback)) as CommandResultCallback;
            }

            if (onProgress != IntPtr.Zero)
            {
                _onProgressStatic = Marshal.GetDelegateForFunctionPointer(onProgress, typeof(ProgressCallback)) as ProgressCallback;
            }
        }

        protected static bool _isDebugMode = false;

        #region Common Functionality: UserInput RegExp Loading

        /// <summary>
        /// Stays null until Init is called; each Init call replaces it for every helper.
        /// </summary>
        protected static UserInputRegEx _userInputRegEx;

        private static void InitUserInputRegEx(string filePath)
        {
            _userInputRegEx = UserInputRegEx.LoadFromXml(filePath);
        }

        public static void Init(string filePath)
        {
            InitUserInputRegEx(filePath);
        }

        /// <summary>
        /// Enabling debug mode
        /// </summary>
        public static void EnableDebugMode()
        {
            _isDebugMode = true;
        }

        #endregion

        public abstract void RunMultiCmd(string hostAddr, string userName, string password, string enPassword, bool enPasswordNeeded, string[] commands, int timeout, int reqId, int? port, ExtendedCLParams extendedCLParams);
        public abstract void Connect(string hostAddr, string userName, string password, string enPassword, bool enPasswordNeeded, string command, int timeout, int reqId, int? port, ExtendedCLParams extendedCLParams);
        public abstract bool GetCommandResult(int cmdIndex, out string result, out string error);
        public abstract bool ContainsValidResponse();

        public abstract void Disconnect();
        public abstract void Destroy();

        public abstract void DebugSendData(string msg);

    }
}
