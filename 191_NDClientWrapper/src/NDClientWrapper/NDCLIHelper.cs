using System;
using System.Collections.Concurrent;
using System.Drawing;

namespace NDClientWrapper
{
    /// <summary>
    /// Values follow declaration order from 0, so reordering or inserting members changes their
    /// numbers.
    /// </summary>
    public enum ConnectionState
    {
        eWaitingUserName,
        eUsernameSent,
        ePasswordSent,
        eEnableCmdSent,
        eEnPasswordSent,
        eHelperCommandSentForPromptChange,
        eConnected
    };

    /// <summary>
    /// Receives text for display. Cleanup is called separately from the update methods.
    /// </summary>
    public interface IClientOutput
    {
        void UptateText(string data, Color color);
        void UpdateTextResult(string str);
        void Cleanup();
    }

    /// <summary>
    /// Both entry points take the same connection and extended parameters. RunMultiCmd takes an
    /// array of commands and Connect takes a single command.
    /// </summary>
    public interface ICLiCommandHelperIntf
    {
        /// <summary>
        /// Start multiple commands
        /// </summary>
        /// <param name="hostAddr">IP address</param>
        /// <param name="userName">Username</param>
        /// <param name="password">Password</param>
        /// <param name="enPassword">Enable Password</param>
        /// <param name="commands">Array of commands</param>
        /// <param name="timeout">Timeout value</param>
        /// <param name="port">the tcp port to use or null</param>
        void RunMultiCmd
        (
            string hostAddr,
            string userName,
            string password,
            string enPassword,
            bool enPasswordNeeded,
            string[] commands,
            int timeout,
            int reqId,
            int? port,
            ExtendedCLParams extendedCLParams
        );

        /// <summary>
        /// Start single command
        /// </summary>
        /// <param name="hostAddr">IP address</param>
        /// <param name="userName">Username</param>
        /// <param name="password">Password</param>
        /// <param name="enPassword">Enable Password</param>
        /// <param name="command">Command</param>
        /// <param name="timeout">Timeout value</param>
        /// <param name="port">the tcp port to use or null</param>
        void Connect
        (
            string hostAddr,
            string userName,
            string password,
            string enPassword,
            bool enPasswordNeeded,
            string command,
            int timeout,
            int reqId,
            int? port,
            ExtendedCLParams extendedCLParams
        );

        /// <summary>
        /// Returns the result and error for one command, both through the out parameters.
        /// </summary>
        bool GetCommandResult(int cmdIndex, out string result, out string error);
        bool ContainsValidResponse();
        void Disconnect();
        void Destroy();
        void DebugSendData(string msg);
    }
}
