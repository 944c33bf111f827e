/*
 * Declares the callback delegate types, the stages of a login handshake and the command-helper
 * contract for running CLI commands against a host. Every delegate takes an int reqId next to its
 * data, and the interface's Connect and RunMultiCmd take the same reqId.
 */
using System.Security.Cryptography.X509Certificates;

namespace NDClientWrapper
{
    public delegate void MultiCommandCallback(MultiCommandCallbackData result, int reqId);
    /// <summary>
    /// The MarshalAs attributes make both strings travel as null-terminated UTF-16 pointers when
    /// this delegate crosses into unmanaged code.
    /// </summary>
    public delegate void CommandResultCallback([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string result, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.LPWStr)] string errCode, int reqId);
    public delegate void ProgressCallback(int reqId);

    /// <summary>
    /// Members are declared in login order: username, password, then the optional enable command
    /// and enable password, ending at eConnected.
    /// </summary>
    public enum ConnectionState
    {
        eWaitingUserName,
        eUsernameSent,
        ePasswordSent,
        eEnableCmdSent,
        eEnPasswordSent,
        eConnected,
    };

    public interface ICLiCommandHelperIntf
    {
        void RunMultiCmd(string hostAddr, string userName, string password, string enPassword, bool enPasswordNeeded, string[] commands, int timeout, int reqId);
        void Connect(string hostAddr, string userName, string password, string enPassword, bool enPasswordNeeded, string command, int timeout, int reqId);
        bool GetCommandResult(int cmdIndex, out string result, out string error);
        bool ContainsValidResponse();
        void Disconnect();
        void Destroy();
        void DebugSendData(string msg);
    }
}
