/*
 * Drives one interactive CLI session over SSH or Telnet through a BaseCliClientWrapper: it logs
 * on, optionally enters enable mode, sends a list of commands one at a time, gathers each
 * command's output until the device prompt shows again, then sends "exit". Incoming text flows
 * from OnReceive to HandleData, which re-arms a silence timer, and on to HandleDataInternal, which
 * keeps the unfinished tail in _tmpBuf and committed lines in _rawData, then dispatches on
 * _connectionState to the logon, password, enable, prompt-change or response handlers. Each
 * command's output or error lands in a CmdResult slot chosen by _curCmdIndex, and results go out
 * through _onCommandResult or OnMultiCommandCallcack. A caller constructs the helper, calls
 * RunMultiCmd (or Connect for a single command), lets the client callbacks advance the state
 * machine, and ends with Destroy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Diagnostics;
using nsoftware.IPWorks;
using Renci.SshNet;
using Renci.SshNet.Common;
using System.Drawing;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Concurrent;
using System.Xml.Serialization;
using System.IO;
using System.Xml.Linq;
using System.Runtime.InteropServices;
using System.IO.Ports;
using System.Security.Policy;

namespace NDClientWrapper
{
    /// <summary>
    /// The session state lives in instance fields. When Manager.InvokeWithTimer is set, the
    /// client's receive callback and the silence timer both run under _syncObjectForHandleData, so
    /// one chunk and one timeout are never handled at once. _syncContextStatic and _userInputRegEx
    /// are static and shared by every instance.
    /// </summary>
    public class NDCLiCommandHelperEx : BaseICLiCommandHelper
    {
        #region Private fields

        /// <summary>
        /// Defaults to the static callbacks copied by InitPrivCallbacks; constructors that take
        /// callbacks overwrite it.
        /// </summary>
        private CommandResultCallback _onCommandResult;
        private ProgressCallback _onProgress;
        private CLIServerVersionInfo _cLIServerVersionInfo;
        /// <summary>
        /// Runs from HandleUpdateCommands. It is set to null only after it returns a non-empty
        /// command list, so it replaces the command list at most once and may be called both on the
        /// server-version callback and again on prompt detection.
        /// </summary>
        private Func<CLIServerVersionInfo, AdditinalCommans> _loadCommandsPerVersionMethod;
        /// <summary>
        /// Runs once, after the last command, with the collected results. FinilizeProcessResponseEx
        /// nulls it after the call, so additional commands are asked for only one time per
        /// instance.
        /// </summary>
        private Func<Dictionary<string, string>, AdditinalCommans> _getAdditinalCommands;

        /// <summary>
        /// _commands and _results are parallel: slot i of _results holds the output of
        /// _commands[i]. Both grow together when additional commands are appended.
        /// </summary>
        private string[] _commands;
        private CmdResult _results;

        /// <summary>
        /// Index of the command now in flight. It moves forward only in FinilizeProcessResponseEx,
        /// after the prompt ends the previous command or the timer forces it.
        /// </summary>
        private int _curCmdIndex = 0;
        /// <summary>
        /// Set by ApplyExit when "exit" is sent. While set, HandleData does not re-arm the timer
        /// and the timer does nothing. HandleInvalidCommand clears it when the device rejects
        /// "exit" and "logout" is sent instead.
        /// </summary>
        private bool _exiting;
        /// <summary>
        /// Per command text, a queue of keystrokes the silence timer sends one per timeout when the
        /// device goes quiet in eConnected. The queue is built on the first timeout and holds "y",
        /// "\r" and " " in an order that depends on sendCommandType.
        /// </summary>
        private Dictionary<string, LinkedList<string>> _forceContinueCommands;
        /// <summary>
        /// Per command text, the last key the timer forced and the tail buffer that was pending
        /// when it was forced. GetForcedCommandToSend resends that key when the same buffer comes
        /// back.
        /// </summary>
        private Dictionary<string, Tuple<string, string>> _forceCurrentContinueCommand;

        /// <summary>
        /// Bit flags kept in an int field. NoEOL marks a command sent without a line ending; CR is
        /// OR-ed in after the timer forced "\r".
        /// </summary>
        private enum SendCommandType
        {
            Original = 0,
            NoEOL = 1,
            CR = 2,
        }

        /// <summary>
        /// Because it is an int, flags combine: a command sent without EOL that later gets a forced
        /// "\r" holds 1 | 2 = 3.
        /// </summary>
        private int sendCommandType = (int)SendCommandType.Original;

        /// <summary>
        /// True once the silence timer has fired for the current command; SendCommand resets it.
        /// While true, ProccessResponse runs its stuck-on-"y" check.
        /// </summary>
        private bool currentCommandAfterTimer = false;

        /// <summary>
        /// Compared case-insensitively by IsMoreOrQuite as a second way to spot a pager pause.
        /// </summary>
        private const string _moreOrQuite = "--More-- or (q)uit";
        private static SynchronizationContext _syncContextStatic;
        private SynchronizationContext _syncContext;

        /// <summary>
        /// Pager prompts: a dash-framed "More" line at the end of the text, a reverse-video
        /// "--More--" wrapped in escape codes, or the "More or (q)uit ... &lt;ctrl-z&gt; to abort"
        /// text. EndsWithMore matches it anywhere in the tail, and ProccessResponse answers a match
        /// with a space.
        /// </summary>
        private const string _regExpSuffix_More = @"(.*-{2,}\s*\(?[M|m]ore.*\)?\s*-{2,}>?\s*$)|(\x1B\[7m--More--\x1B\[m\s*$)|/" +
                                                     @"(.*-{2,}\s*\(?[M|m]ore.*\)?\s*-{2,}>?\s*$)|(\x1B\[7m--More--\x1B\[m\s*$) |" +
                                                     @"(More or \(q\)uit current module or <ctrl-z> to abort)|(\x1B\[7m\s*--More--\s*\x1B\[m\x1B\[K\s*$)";

        /// <summary>
        /// Runs of backspaces, spaces and backspaces, as used to erase text in place on a terminal.
        /// They are stripped before committed text goes into _rawData, so erased pager prompts do
        /// not remain in the result.
        /// </summary>
        private const string _regExp_ConsolChars = @"(\x08+\x20+\x08+)";
        /// <summary>
        /// Main prompt pattern: a run of non-space characters ending in &gt; or #, an optional
        /// "(enable)", and trailing spaces, all at the end of the text. For "...\nsw1# " the Result
        /// group is "sw1# ", trailing space included.
        /// </summary>
        private const string _regExp_DeviceName = @"\s*(?<Result>\S+[>|#]\s*(\(enable\))?\s*)$";
        /// <summary>
        /// Fallback prompt pattern for a parenthesised name of one or two words before &gt; or #,
        /// e.g. "(my host) &gt;" gives Result "(my host) &gt;".
        /// </summary>
        private const string _regExp_DeviceName1 = @"\s*(?<Result>\(\S+\s*\S*\)\s*[>|#]\s*(\(enable\))?\s*)$";

        /// <summary>
        /// Matches the ESXi shell banner through the tools URL, with Singleline so the span may
        /// cross lines. ExtractDeviceNameEx checks it against _initialBuffer before it accepts a
        /// bracketed prompt.
        /// </summary>
        public const string _regExp_VMEXSIBuff = @"\s+ESXi shell\s+(.|\n|\r)+www\.vmware\.com\/go\/sysadmintools";

        private const string _regExp_DeviceName2 = @"\s*(?<Result>\(\S+\s*\S*\)\s*[>|#]\s*";
        /// <summary>
        /// Login prompts at the end of the text. IsUsernamePrompted falls back to the XML-loaded
        /// pattern only when this one fails.
        /// </summary>
        private const string _regExp_UsernamePrompt = @"([U|u]sername:|login:)\s*$";
        private const string _regExp_PasswordPrompt = @"([P|p]assword:)\s*$";
        /// <summary>
        /// The prompt is in enable mode when it ends with "#" or "(enable)" plus optional spaces:
        /// "sw#" and "sw&gt; (enable)" match, "sw&gt;" does not.
        /// </summary>
        private const string _regExp_EnableModeIndicator = @"((#|(\(enable\)))\s*)$";
        private const string _enableCommand = "enable";
        /// <summary>
        /// Both markers are searched in _rawData; when a command's output holds the first one, the
        /// command is recorded as not supported.
        /// </summary>
        private const string _invalidInputStr = @"% Invalid input detected at '^' marker";
        /// <summary>
        /// Checked before any other parsing in HandleDataInternal, case-insensitively.
        /// </summary>
        private const string _incorrectUsageRespStr = @"Incorrect usage.  Use the '?' or <TAB> key to list commands";
        private const string _UnsuportedCommand = @"Unsupported command";
        /// <summary>
        /// Paging marker; GetIsPressIndexStr uses its position to split the incoming chunk, and
        /// ProccessResponse answers it with "\r".
        /// </summary>
        private const string _ispressEnterStr = "Press Enter to continue";
        /// <summary>
        /// Answered with "y" by ProccessResponse.
        /// </summary>
        private const string _moreEntriesYN = "Would you like to display more entries? (y/n)";
        public const string ERR_AUTHENTICATION_FAILED = @"Login authentication failed";
        private const string ERR_WRONG_ENABLE_PASSWORD = @"ND: Wrong EnablePassword";
        private const string ERR_ENABLE_PASSWORD_MISSING = "ND: EnablePassword is missing";

        /// <summary>
        /// Decides which handler HandleDataInternal calls for the pending text. OnReceive also
        /// stops adding to _initialBuffer once it reaches eConnected.
        /// </summary>
        private ConnectionState _connectionState;
        private BaseCliClientWrapper _client;
        /// <summary>
        /// Prompt text learned at logon, trailing &gt;/# and spaces included. EndsWithDeviceName
        /// tests for it as a substring, so any tail holding it counts as the end of a command's
        /// output.
        /// </summary>
        private string _deviceName;

        /// <summary>
        /// Text received since the last committed line break. It is the input to every state
        /// handler and is reset whenever a command, username or password is sent.
        /// </summary>
        private string _tmpBuf;
        /// <summary>
        /// Everything received before the state reaches eConnected. It feeds the JUNOS check in
        /// GetHelperCommand, the ESXi banner check, and CLIServerVersionInfo.IntialBuffer.
        /// </summary>
        private StringBuilder _initialBuffer = new StringBuilder();
        /// <summary>
        /// Committed lines of the current command's output. ProccessResponse reads it as the
        /// command result when the prompt shows; it is cleared before each command and after logon
        /// steps.
        /// </summary>
        private StringBuilder _rawData;

        private string _userName, _password, _enablePassword; 
        private int _timeout;
        private string _hostAddr;
        private int? _port;
        private ExtendedCLParams _extendedCLParams = null;
        private string _command;
        private string _commandRegExp;
        private string _alterRegExp;
        private int _reqId;
        private bool _enPasswordNeeded;
        private bool _complete;
        private bool _bClearCommandEcho;
        private IClientOutput _output;
        /// <summary>
        /// Countdown used by DoLoop; the command is resent only while the decremented value stays
        /// above zero.
        /// </summary>
        private int _loopCount = 1000;
        private bool _isDestroyed;
        /// <summary>
        /// One-shot timer that fires after _timeout milliseconds with no received data. HandleData
        /// disposes and recreates it for every chunk.
        /// </summary>
        private System.Threading.Timer _HandleDataTimer;
        private object _syncObjectForHandleData = new object();
        private bool _isCommandsOveriden = false;
        /// <summary>
        /// Appended by SendData when a newline is asked for. The timer switches it to '\r' if the
        /// device stays silent after the username was sent.
        /// </summary>
        char _newLineChar = '\n';
        public bool _useKBMethod = false;
        private bool _stuckAfterTimer = false;
        #endregion

        #region Constructor / Destructor
        /// <summary>
        /// CTOR for external users
        ///   1) For Debugging / Logging = can pass IClientOutput
        ///   2) For guarenteeing Connection CLEANUP at NDCliHelper level opposed as done in ScriptingHelpers
        ///         - can pass remoteClient = NULL
        ///   or
        ///   NOT USED - 3) (for Service Users), can pass the managed telnetClient/sshClient object to re-use and NOT create a &lt;/&gt; objects
        ///         - can pass client Object for SSH = NSoftware.IPWorks.SSH2 / for TELNET = NSoftware.IPWorks.Telnet
        /// </summary>
        /// <param name="protocolType"></param>
        public NDCLiCommandHelperEx(String protocolType)
        {
            // Installs the static default callbacks first, so constructors chained after this one
            // can replace them.
            InitPrivCallbacks();

            // Only the exact, case-sensitive string "SSH" picks the SSH wrapper; any other value
            // picks Telnet.
            if (protocolType == "SSH")
            {
                _client = Manager.CreateSSHWrapper();
            }
            else
            {
                _client = new NDTelnetClientWrapper();
            }

            // The version callback passes only its second argument on, so HandleServerVersion sees
            // just the CLIServerVersionInfo.
            _client.InitCallbacks(OnError, OnReceive, OnDisconnected, (c1, c2) => { HandleServerVersion(c2); });
        }

        /// <summary>
        /// Runs when the client reports the server version, which may come before the prompt is
        /// seen. HandleUpdateCommands may set _enPasswordNeeded here; the enforce flag itself is
        /// only logged, and the enable step then happens in OnConnectedDetected.
        /// </summary>
        private void HandleServerVersion(CLIServerVersionInfo cLIServerVersionInfo)
        {
            _cLIServerVersionInfo = cLIServerVersionInfo;
            bool enforceEnable = false;
            HandleUpdateCommands(ref enforceEnable);
            if (enforceEnable) // if set enforce enable by HandleUpdateCommands
            {
                Manager.LogInfo(_hostAddr + " set enforce enable for HandleServerVersion");
            }
        }

        /// <summary>
        /// Example: with a loader that returns Commands {"show ver"} and ToInvokeEnable, a
        /// non-empty enable password and _enPasswordNeeded false, the command list and results are
        /// replaced, the loader is cleared, and both enforecEnable and _enPasswordNeeded become
        /// true. A loader that returns no commands is kept for a later call.
        /// </summary>
        private void HandleUpdateCommands(ref bool enforecEnable)
        {
            enforecEnable = false;
            if (_cLIServerVersionInfo != null && _loadCommandsPerVersionMethod != null)
            {
                AdditinalCommans additinalCommans = _loadCommandsPerVersionMethod(_cLIServerVersionInfo);
                if (additinalCommans?.Commands != null && additinalCommans.Commands.Any())
                {
                    _loadCommandsPerVersionMethod = null;
                    // InitCommands rebuilds _results at the new length, so any earlier results are
                    // dropped; _curCmdIndex is not reset here.
                    InitCommands(additinalCommans.Commands.ToArray());
                    _isCommandsOveriden = true;
                }
                // Enable is forced only when a password exists and enable is not already
                // requested, so a second call does not report enforcement again.
                if (additinalCommans != null && additinalCommans.ToInvokeEnable && !string.IsNullOrEmpty(_enablePassword) && !_enPasswordNeeded)
                {
                    enforecEnable = true;
                    _enPasswordNeeded = true;
                }
            }
        }

        /// <summary>
        /// NOT USED - For Managed users who may want Connection Cache in future (do not remove since will implemenet in future)
        ///      - can pass client Object for SSH = NSoftware.IPWorks.SSH2 / for TELNET = NSoftware.IPWorks.Telnet
        /// </summary>
        /// <param name="client"></param>
        /// <param name="clientOutput"></param>
        public NDCLiCommandHelperEx(BaseCliClientWrapper client, IClientOutput clientOutput = null)
        {
            InitPrivCallbacks();

            // This constructor takes an existing client instead of creating one, and keeps the
            // optional output for tracing.
            _output = clientOutput;
            _client = client;

            _client.InitCallbacks(OnError, OnReceive, OnDisconnected, (c1, c2) => { HandleServerVersion(c2); });
        }

        /// <summary>
        /// CTOR for Wrapper users who use NDCliHelperWrapper class
        /// </summary>
        /// <param name="protocolType"></param>
        /// <param name="onCommandResult"> Callback for handling Command results</param>
        /// <param name="onProgress"> Callback for handling Progress Report</param>
        public NDCLiCommandHelperEx(String protocolType, CommandResultCallback onCommandResult, ProgressCallback onProgress) :
            this(protocolType) //Call other CTOR
        {
            // These replace the static defaults installed by InitPrivCallbacks in the chained
            // constructor.
            _onCommandResult = onCommandResult;
            _onProgress = onProgress;
        }


        public NDCLiCommandHelperEx(String protocolType, MultiCommandCallback onMultiCommandResult, ProgressCallback progressCallback, Func<CLIServerVersionInfo, AdditinalCommans> loadCommandsPerVersionMethod, Func<Dictionary<string, string>, AdditinalCommans> getAdditinalCommands) :
            this(protocolType) //Call other CTOR
        {
            // This constructor sets up multi-command mode: OnMultiCommandCallcack receives the
            // whole result array, and the two loaders can replace or extend the command list.
            OnMultiCommandCallcack = onMultiCommandResult;
            _loadCommandsPerVersionMethod = loadCommandsPerVersionMethod;
            _onProgress = progressCallback;
            _getAdditinalCommands = getAdditinalCommands;
        }

        public MultiCommandCallback OnMultiCommandCallcack { get; set; }

        /// <summary>
        /// True when there are no commands or the current index is the last one. With three
        /// commands, indexes 0 and 1 give false and index 2 gives true.
        /// </summary>
        private bool AllCommandSent()
        {
            if (_commands == null)
            {
                return true;
            }
            if (_curCmdIndex + 1 < _commands.Length)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Wrapper users who use NDCliHelperWrapper class
        /// </summary>
        /// <param name="protocolType"></param>
        /// <param name="onCommandResult"> Callback for handling Command results</param>
        /// <param name="onProgress"> Callback for handling Progress Report</param>
        public NDCLiCommandHelperEx(String protocolType, IntPtr onCommandResult, IntPtr onProgress) :
            this(protocolType) //Call other CTOR
        {
            // A zero pointer keeps the static default callback; a non-zero one is wrapped as a
            // managed delegate of the matching type.
            if (onCommandResult != IntPtr.Zero)
            {
                _onCommandResult =
                    (CommandResultCallback)
                        (Marshal.GetDelegateForFunctionPointer(onCommandResult, typeof(CommandResultCallback)));
            }

            if (onProgress != IntPtr.Zero)
            {
                _onProgress = (ProgressCallback)(Marshal.GetDelegateForFunctionPointer(onProgress, typeof(ProgressCallback)));
            }
            // The first constructing thread's context is captured once for all instances.
            // RunMultiCmd copies it into _syncContext, and results are later posted to it when
            // they arise on another thread.
            if (_syncContextStatic == null)
            {
                _syncContextStatic = SynchronizationContext.Current;
            }
        }
        #endregion

        /// <summary>
        /// Reads the slot of _results, which exists only after InitCommands has run. Returns false
        /// with empty strings for an index past the end or a slot that was never set.
        /// </summary>
        public override bool GetCommandResult(int cmdIndex, out string result, out string error)
        {
            return _results.GetAt(cmdIndex, out result, out error);
        }

        public override void RunMultiCmd(String hostAddr, String userName, String password,
                                         String enPassword, bool enPasswordNeeded,
                                         String[] commands,
                                         int timeout, int reqId, int? port, ExtendedCLParams extendedCLParams)
        {
            // An empty command list returns at once: nothing connects and no callback fires.
            if (commands.Length == 0)
            {
                return;
            }
            _syncContext = _syncContextStatic;
            InitCommands(commands);

            _curCmdIndex = 0;
            // Fresh dictionaries for each run, so keystrokes forced by the timer in an earlier run
            // are not replayed.
            _forceContinueCommands = new Dictionary<string, LinkedList<string>>();
            _forceCurrentContinueCommand = new Dictionary<string, Tuple<string, string>>();
            // Enable is requested only when the caller asks for it and an enable password is
            // given. The first command becomes _command, which Connect passes on.
            Connect(hostAddr, userName, password, enPassword, (!string.IsNullOrEmpty(enPassword)) & enPasswordNeeded, commands[0], timeout, reqId, port, extendedCLParams);
        }

        /// <summary>
        /// Sizes _results to match the new list, so slot i always belongs to commands[i]. An empty
        /// list leaves _command unchanged.
        /// </summary>
        private void InitCommands(string[] commands)
        {
            _commands = commands;
            _results = new CmdResult(_commands.Length);
            if (commands.Any())
            {
                _command = commands[0];
            }
        }

        /// <summary>
        /// True when at least one slot holds a result with no error; false when _results was never
        /// created.
        /// </summary>
        public override bool ContainsValidResponse()
        {
            if (_results != null && _results.FindFirstNonError(0)!= -1)
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Saves every logon parameter for the handlers that run later from client callbacks. In
        /// debug mode with no output given, a file writer named after the host and command is
        /// created.
        /// </summary>
        public override void Connect(String hostAddr, String userName, String password,
                                     String enPassword, bool enPasswordNeeded, String command,
                                     int timeout, int reqId, int? port, ExtendedCLParams extendedCLParams)
        {
            _userName = userName;
            _password = password;
            _enablePassword = enPassword;
            _enPasswordNeeded = enPasswordNeeded;
            _command = command;
            _reqId = reqId;
            _timeout = timeout;
            _hostAddr = hostAddr;
            _port = port;
            _extendedCLParams = extendedCLParams;
            if (_output == null && _isDebugMode)
            {
                _output = new FileWriterClientTester(hostAddr + "_" + command);
            }
            // A new buffer per connection; the handlers call Clear on it, so it must exist before
            // data arrives.
            _rawData = new StringBuilder();
            // The connection is asynchronous; progress continues in OnReceive through the state
            // machine.
            _client.Connect( hostAddr, userName,  password, timeout,  reqId, port, _extendedCLParams != null && _extendedCLParams.UseKBMethod);
        }

        public override void Disconnect()
        {
            // The parameterless form passes true, so the client's disconnect callbacks are
            // ignored.
            Disconnect(true);
        }

        public void Disconnect(bool ignoreCallbacks)
        {
            if (_client != null)
            {
                try
                {
                    // Exceptions from the client are logged and not rethrown.
                    _client.Disconnect(ignoreCallbacks);
                }
                catch (Exception ex)
                {
                    Manager.LogError(ex.ToString());
                }
            }
        }

        public override void Destroy()
        {
            // Repeated calls return at once. Setting _isDestroyed also stops later result and
            // output callbacks through _onCommandResult and SendToOutput.
            if (_isDestroyed)
                return;
            _isDestroyed = true;

            if (_output != null)
            {
                _output.Cleanup();
                _output = null;
            }

            // The client is disconnected and destroyed on a pool thread, so Destroy returns
            // without waiting; exceptions there are swallowed.
            Task.Factory.StartNew(() =>
            {

                Trace.WriteLine("NDCLiCommandHelper.Destroy Start");

                try
                {
                    if (_client != null)
                    {
                        _client.Disconnect(true);
                        _client.Destroy();
                        _client = null;
                    }
                }

                catch (Exception)
                {

                }

                Trace.WriteLine("NDCLiCommandHelper.Destroy End");
                 

            }
                    );
        }

        public override void DebugSendData(String str)
        {
            // Sends the text raw, with no line ending appended.
            SendData(str, false);
        }

        #region Initialization

        /// <summary>
        /// Loads the extra username/password patterns once per process from
        /// DB/files/NDResources/CliRegEx.xml under the application base directory.
        /// </summary>
        public static void InitCliRegEx()
        {
            if (_userInputRegEx == null)
            {
                _userInputRegEx = UserInputRegEx.LoadFromXml(System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "DB", "files", "NDResources", "CliRegEx.xml"));
            }
        }

        private void InitPrivCallbacks()
        {
            _onCommandResult = BaseICLiCommandHelper._onCommandResultStatic;
            _onProgress = BaseICLiCommandHelper._onProgressStatic;
        }

        #endregion

        /// <summary>
        /// Runs when the device has been silent for _timeout milliseconds. It first disposes the
        /// timer, then acts on the state and re-creates the timer when it sent something. A stalled
        /// username step is retried with '\r'. A stalled enable step skips enable and sends the
        /// command. A stalled command gets forced keystrokes and is then ended by force.
        /// </summary>
        private void OnHandleDataTimer(object state, Action<string, string> logingDebug)
        {
            lock (_syncObjectForHandleData)
            {
                Manager.LogInfo(String.Format("{0} parsing: System didn't send any data during {1} milliseconds for reqId={2} and host={3}", _command, _timeout, _reqId, _hostAddr));
                currentCommandAfterTimer = true;
                try
                {
                    if (_HandleDataTimer != null)
                    {
                        _HandleDataTimer.Change(Timeout.Infinite, Timeout.Infinite);
                        _HandleDataTimer.Dispose();
                        _HandleDataTimer = null;
                    }

                    if (_client != null && !_exiting)
                    {

                        bool invokeAgain = false;

                        switch (_connectionState)
                        {
                            case ConnectionState.eUsernameSent:
                                // From here on every line ending SendData appends is '\r' instead
                                // of '\n'.
                                _newLineChar = '\r';
                                Manager.LogInfo("CLI Retry logon with \\r for hostAddr=" + _hostAddr);
                                SendData("", true);
                                invokeAgain = true;
                                break;
                            case ConnectionState.eEnableCmdSent:
                                Manager.LogInfo("enable command not handled, Force send command for hostAddr=" + _hostAddr);
                                // Skips waiting for an enable password prompt and sends the
                                // current command as it is.
                                SendCommand();
                                invokeAgain = true;
                                break;
                            case ConnectionState.eConnected:
                                if (_forceContinueCommands != null)
                                {
                                    LinkedList<string> linkedList = null;
                                    if (!_forceContinueCommands.TryGetValue(_command, out linkedList))
                                    {
                                        linkedList = new LinkedList<string>();
                                        // A command sent without EOL gets "\r" first, then "y";
                                        // otherwise "y" comes first. Both end with a space to page
                                        // on.
                                        if ((sendCommandType & (int)SendCommandType.NoEOL) != 0)
                                        {
                                            Manager.LogInfo(_command + " parsing: Adding \\r  for force send data for hostAddr=" + _hostAddr);
                                            linkedList.AddLast("\r");
                                            linkedList.AddLast("y");
                                        }
                                        else
                                        {
                                            linkedList.AddLast("y");
                                            linkedList.AddLast("\r");
                                        }
                                        linkedList.AddLast(" ");

                                        _forceContinueCommands[_command] = linkedList;
                                    }
                                    if (linkedList.Any())
                                    {
                                        string first = linkedList.First();
                                        linkedList.RemoveFirst();
                                        Manager.LogInfo(_command + " parsing: Forced Send Data " + first + " for hostAddr=" + _hostAddr);
                                        if (_forceCurrentContinueCommand.ContainsKey(_command))
                                        {
                                            _forceCurrentContinueCommand.Remove(_command);
                                        }

                                        // Item2 records the tail that was pending when the key was
                                        // forced. When the timer re-arms itself its state is this
                                        // object, so the recorded buffer is null.
                                        _forceCurrentContinueCommand[_command] = new Tuple<string, string>(first, state as string);

                                        SendData(first, false);
                                        if (first == "\r")
                                        {
                                            // Sets the CR flag, so sendCommandType no longer
                                            // equals NoEOL alone.
                                            sendCommandType |= (int)SendCommandType.CR;
                                        }
                                        invokeAgain = true;
                                        // Leaves the switch, so the command is not finalized while
                                        // queued keys remain.
                                        break;
                                    }
                                }
                                else
                                {
                                    Manager.LogInfo("_forceContinueCommands is null for command=" + _command + "  and hostAddr=" + _hostAddr);
                                    Manager.LogError("_forceContinueCommands is null for command=" + _command + "  and hostAddr=" + _hostAddr);
                                }

                                Manager.LogInfo(_command + " parsing: Forced Finilizing process for hostAddr=" + _hostAddr);
                                // All forced keys are used up: the current command is treated as
                                // finished, so the helper moves to the next command or exits.
                                // calledAgain comes back true when a next command was sent.
                                FinilizeProcessResponseEx(logingDebug, null, ref invokeAgain);
                                break;

                            default:
                                Manager.LogInfo(_command + " parsing: Forced Finilizing process for hostAddr=" + _hostAddr);
                                FinilizeProcessResponseEx(logingDebug, null, ref invokeAgain);
                                break;
                        }

                        if (invokeAgain)
                        {
                            Manager.LogInfo(_command + " Invoke forced timer for hostAddr=" + _hostAddr);
                            // Re-arms with this object as state, so the next firing records a null
                            // buffer in _forceCurrentContinueCommand.
                            _HandleDataTimer = new System.Threading.Timer(
                                cur => OnHandleDataTimer(cur, logingDebug),
                                this, _timeout, 0);

                        }
                    }
                }

                catch (Exception ex)
                {
                    Manager.LogInfo(ex.ToString());
                    Manager.LogError(ex.ToString());


                }
            }
        }

        private void HandleData(string data, Action<string, string> logingDebug)
        {
            // Without the timer option the chunk is handled directly, with no lock and no timeout
            // handling.
            if (!Manager.InvokeWithTimer)
            {
                string result = null;
                HandleDataInternal(data, logingDebug, ref result);
                return;
            }

            lock (_syncObjectForHandleData)
            {
                try
                {
                    if (_HandleDataTimer != null)
                    {
                        _HandleDataTimer.Change(Timeout.Infinite, Timeout.Infinite);
                        _HandleDataTimer.Dispose();
                        _HandleDataTimer = null;
                    }
                    string processResponceStr = null;
                    // Handlers run with the old timer gone, so a timeout cannot fire partway
                    // through a chunk.
                    HandleDataInternal(data, logingDebug, ref processResponceStr);
                    if (!_exiting)
                    {
                        // The pending tail (set only in eConnected) becomes the timer state, so a
                        // forced key can later be tied to the buffer it answered. After "exit" no
                        // timer is armed.
                        _HandleDataTimer = new System.Threading.Timer(
                            cur => OnHandleDataTimer(cur, logingDebug),
                            processResponceStr, _timeout, 0);
                    }


                }

                catch (Exception ex)
                {
                    Manager.LogInfo(ex.ToString());
                    Manager.LogError(ex.ToString());


                }
            }
        }

        /// <summary>
        /// Turns a raw chunk into a tail buffer and dispatches it. Text up to the last line break
        /// is committed to _rawData; the rest stays in _tmpBuf for the prompt and pager checks.
        /// </summary>
        private void HandleDataInternal(string data, Action<string, string> logingDebug, ref string processResponseStr)
        {
            if (_onProgress != null)
            {
                _onProgress(_reqId, (!string.IsNullOrEmpty(_command)) ? _hostAddr+": Reading " + _command + "..." : null);
            }
            processResponseStr = null;

            if (logingDebug != null)
            {
                logingDebug("HandleData", data);
            }

            
            // If cli commands not supported at all => ALERT and complete;
            if (IsIncorrectUsage(data))
            {
                if (logingDebug != null)
                {
                    logingDebug($"HandleData:IsIncorrectUsage _connectionState= {_connectionState}", "");
                }
                switch (_connectionState)
                {
                    case ConnectionState.eEnableCmdSent:
                        //there's possibility that the auth string was printed to the screen - and this is not Unsupported Exception
                        SendCommand();
                        return;
                    case ConnectionState.eConnected:
                        if (_exiting)
                        {
                            HandleInvalidCommand(data, logingDebug);
                            return;
                        }
                        HandleInvalidCommand(data, logingDebug);
                        FinilizeProcessResponse(logingDebug, data);
                        return;
                    default:
                        if (logingDebug != null)
                        {
                            logingDebug("HandleData:IsIncorrectUsage stuck", "");
                        }
                        return;
                }
            }

            // Position of the last \n or \r in the chunk, or -1 when the chunk has no line break.
            int endLinePos = Math.Max(data.LastIndexOf("\n"), data.LastIndexOf("\r"));

            // Only logged; the real tail is computed below.
            string expectedTempBuf = (data.Length > (endLinePos + 1)) && (endLinePos != -1) ? data.Substring(endLinePos + 1) : string.Empty;
            if (logingDebug != null)
            {
                logingDebug(String.Format("HandleData endLinePos={0} expected temp buffer ={1}", endLinePos, expectedTempBuf), "");
            }

            // A "Press Enter" marker past index 0 moves the split point to just before it, so the
            // marker becomes the tail. For "line1\nxPress Enter to continue\n" the split moves
            // from 28 to 6: "line1\nx" is committed and the marker line is kept for
            // ProccessResponse.
            int indexOfPressEnter = GetIsPressIndexStr(data);
            if (indexOfPressEnter > 0)
            {
                if (logingDebug != null)
                {
                    logingDebug(String.Format("Replacing endLinePos by indexOfPressEnter={0}", indexOfPressEnter - 1), "");
                }
                endLinePos = indexOfPressEnter - 1;
            }
            if (endLinePos != -1)
            {
                _tmpBuf += data.Substring(0, endLinePos + 1);
                // The first echo of the sent command, followed by a newline, is removed once per
                // SendCommand, so the result starts with the device's output.
                if (_bClearCommandEcho && Regex.Match(_tmpBuf, _commandRegExp).Success)
                {
                    _tmpBuf = Regex.Replace(_tmpBuf, _commandRegExp, "");
                    _bClearCommandEcho = false;
                }
                _tmpBuf = Regex.Replace(_tmpBuf, _regExp_ConsolChars, "");
                // The old tail plus this chunk's finished lines go into the command output
                // together.
                _rawData.Append(_tmpBuf);

                if ((data.Length > endLinePos + 1))
                {
                    _tmpBuf = data.Substring(endLinePos + 1);
                }
                else
                {
                    // When the chunk ended on a line break the tail is cleared, unless the
                    // committed text is itself a pager or "Press Enter" prompt; that text is kept
                    // so the connected handler still answers it.
                    if (!IsPressEnterStr(_tmpBuf) && !EndsWithMore(_tmpBuf))
                    {
                        _tmpBuf = "";
                    }
                }
            }
            else
            {
                _tmpBuf += data;
            }

            // For a "show" command whose chunk holds an escape character and whose tail contains
            // the prompt, every copy of the trimmed prompt followed by whitespace is removed. A
            // copy with nothing after it stays, and still ends the output.
            if (data != null &&
                data.Contains((char)27) &&
                _tmpBuf!=null &&
                _command!=null &&
                _command.Length>1 &&
                EndsWithDeviceName(_tmpBuf) && 
                _command.StartsWith("show") && 
                _deviceName!=null)
            {
                string regExPrompt = Regex.Escape(_deviceName?.Trim()) + "(\\s)+";

                if (Regex.Match(_tmpBuf, regExPrompt).Success)
                {
                    _tmpBuf = Regex.Replace(_tmpBuf, regExPrompt, "");
                }
            }

            if (logingDebug != null)
            {
                logingDebug(String.Format("HandleData _connectionState= {0}  _tmpBuf={1}", _connectionState, _tmpBuf), "");
            }

            switch (_connectionState)
            {
                case ConnectionState.eWaitingUserName:
                case ConnectionState.eUsernameSent:
                    HandleLogon(_tmpBuf);
                    break;

                case ConnectionState.ePasswordSent:
                    HandlePasswordResponse(_tmpBuf);
                    break;

                case ConnectionState.eConnected:
                    ProccessResponse(_tmpBuf, logingDebug);
                    // Handed back to HandleData as the timer state for forced-key matching.
                    processResponseStr = _tmpBuf;
                    break;

                case ConnectionState.eEnableCmdSent:
                    HandleEnableResponse(_tmpBuf, logingDebug);
                    break;

                case ConnectionState.eEnPasswordSent:
                    HandleEnPasswordResponse(_tmpBuf);
                    break;
                case ConnectionState.eHelperCommandSentForPromptChange:
                    HandleCommandsHelperResponseForPromptChange(_tmpBuf);
                    break;

                default:
                    if (logingDebug != null)
                    {
                        logingDebug("Ignore handle CLI Data for buffer", _tmpBuf);
                    }
                    break;


            }
        }


        /// <summary>
        /// Waits until a prompt differing from the known one appears, records it, then sends the
        /// current command. This completes the "cli" helper step or a ChangePromptCommand.
        /// </summary>
        private void HandleCommandsHelperResponseForPromptChange(string str)
        {
            if (IsPromptChanged(str))
            {
                SendCommand();
            }
        }
        /// <summary>
        /// The order of checks matters. A username prompt after the username was already sent means
        /// the logon was rejected. A first username prompt is answered. A password prompt is
        /// answered. A recognised prompt means logon is done. Failures only report an error and
        /// leave the state unchanged.
        /// </summary>
        private void HandleLogon(String data)
        {
            if (_connectionState == ConnectionState.eUsernameSent &&
                IsUsernamePrompted(data))
            {
                SendToOutput(Environment.NewLine + ERR_AUTHENTICATION_FAILED, Color.Red);
                SendErrorCallback(ERR_AUTHENTICATION_FAILED);
            }
            else if (_connectionState == ConnectionState.eWaitingUserName &&
                     IsUsernamePrompted(data))
            {
                _connectionState = ConnectionState.eUsernameSent;
                _tmpBuf = "";
                // The username is sent with the current line ending; _rawData is cleared so banner
                // text does not reach the first result.
                SendData(_userName, true);
                _rawData.Clear();
            }
            else if (IsPasswordPrompted(data))
            {
                HandlePasswordPrompt();
            }
            else if (ExtractDeviceName(data))
            {
                OnConnectedDetected();
            }
        }

        /// <summary>
        /// Only a password prompt is acted on. Other text is ignored until one appears, or until
        /// the timer sends the command without enable.
        /// </summary>
        private void HandleEnableResponse(String str, Action<string,string> logingDebug)
        {
            if (IsPasswordPrompted(str))
            {
                if (logingDebug != null)
                {
                    logingDebug("HandleEnableResponse", "IsPasswordPrompted(str) = true");
                }
                HandlePasswordPrompt();
            }
        }

        /// <summary>
        /// A second password prompt, or a prompt without the enable indicator, means the enable
        /// password was refused.
        /// </summary>
        private void HandleEnPasswordResponse(String str)
        {
            if (IsPasswordPrompted(str))
            {
                SendToOutput(Environment.NewLine + ERR_WRONG_ENABLE_PASSWORD, Color.Red);
                SendErrorCallback(ERR_WRONG_ENABLE_PASSWORD);
            }
            else if (ExtractDeviceName(str))
            {
                if (IsDeviceInEnableMode())
                {
                    SendCommand();
                }
                else
                {
                    SendToOutput(Environment.NewLine + ERR_WRONG_ENABLE_PASSWORD, Color.Red);
                    SendErrorCallback(ERR_WRONG_ENABLE_PASSWORD);
                }
            }
        }

        /// <summary>
        /// Tests the prompt learned by ExtractDeviceName: "sw#" gives true, "sw&gt;" gives false.
        /// </summary>
        private bool IsDeviceInEnableMode()
        {
            return Regex.Match(_deviceName, _regExp_EnableModeIndicator).Success;
        }

        private void HandlePasswordResponse(String str)
        {
            // Any new login prompt after the password means the credentials were refused.
            if (IsUsernamePrompted(str) || IsPasswordPrompted(str))
            {
                SendToOutput(Environment.NewLine + ERR_AUTHENTICATION_FAILED, Color.Red);
                SendErrorCallback(ERR_AUTHENTICATION_FAILED);
            }
            else if (ExtractDeviceName(str))
            {
                OnConnectedDetected();
            }
        }

        /// <summary>
        /// Called once the prompt is first recognised. Enable comes first when needed. Otherwise
        /// the initial buffer is stored in the version info and the per-version loader gets one
        /// more chance. Then comes either the "cli" helper step, a forced enable, or the first
        /// command.
        /// </summary>
        private void OnConnectedDetected()
        {
            _rawData.Clear();
            if (_enPasswordNeeded && !IsDeviceInEnableMode())
            {
                SendEnable();
            }
            else
            {
                if(_cLIServerVersionInfo==null)
                {
                    _cLIServerVersionInfo = new CLIServerVersionInfo();
                }
                _cLIServerVersionInfo.IntialBuffer = _initialBuffer.ToString();
                bool enforecEnable = false;
                HandleUpdateCommands(ref enforecEnable);
                // GetHelperCommand is evaluated again for the send; both calls read the same
                // username and buffer, so they return the same text.
                string helperCommand = GetHelperCommand();
                if (helperCommand!=null)
                {
                    Manager.LogInfo(_hostAddr + ": Call to helper command " + helperCommand);
                    _connectionState = ConnectionState.eHelperCommandSentForPromptChange;
                    SendData(GetHelperCommand(), true);
                }
                else if(enforecEnable && _enPasswordNeeded && !IsDeviceInEnableMode())
                {
                    Manager.LogInfo(_hostAddr + ": enforcing enable");
                    SendEnable();
                    return;

                }
                else
                {
                    SendCommand();
                }
            }
        }

        /// <summary>
        /// With no enable password the error is reported and no command is sent; the session waits
        /// in its current state.
        /// </summary>
        private void SendEnable()
        {
            if (!string.IsNullOrEmpty(_enablePassword))
            {
                Manager.LogInfo(_hostAddr + ": Handle enable");
                _connectionState = ConnectionState.eEnableCmdSent;
                SendData(_enableCommand, true);
            }
            else
            {

                SendToOutput(Environment.NewLine + ERR_ENABLE_PASSWORD_MISSING, Color.Red);
                SendErrorCallback(ERR_ENABLE_PASSWORD_MISSING);
            }
        }

        /// <summary>
        /// Returns "cli" only for a "root" logon (any case) whose initial text contains JUNOS
        /// between whitespace; otherwise null, and no helper step is taken.
        /// </summary>
        private string GetHelperCommand()
        {
            if (_userName.Equals("root", StringComparison.InvariantCultureIgnoreCase))
            {
                if (AmIJunosInitResponse(_cLIServerVersionInfo?.IntialBuffer?.ToString()))
                {
                    return "cli";
                }
            }
            return null;
        }

        /// <summary>
        /// Needs whitespace on both sides: " JUNOS 12" matches, while "JUNOS" at the very start of
        /// the string does not.
        /// </summary>
        public static bool AmIJunosInitResponse(string str)
        {
            return str != null && Regex.IsMatch(str, @"(\s)+JUNOS(\s)+");
        }

        /// <summary>
        /// Secrets are masked only in the trace output; the real text is what goes to the client.
        /// </summary>
        private void SendData(String str, bool bAddNewline, bool isSecret = false)
        {
            if (bAddNewline)
            {
                _client.SendData(str + _newLineChar);
            }
            else
            {
                _client.SendData(str);
            }

            SendToOutput(Environment.NewLine + "Sending data: ", Color.Green);
            SendToOutput("'" + (isSecret ? "********" : str) + "'" + Environment.NewLine, Color.Purple);
        }

        /// <summary>
        /// A command whose trimmed text ends in "?" is sent without a line ending: "show ?" gives
        /// false, "show ver" gives true, null gives true.
        /// </summary>
        private static bool SendWithEOL(string commandText)
        {
            return !(commandText != null && commandText.Trim().EndsWith("?"));
        }

        /// <summary>
        /// Resets all per-command parsing state before sending, so leftover text from the previous
        /// command is not credited to this one.
        /// </summary>
        private void SendCommand()
        {
            currentCommandAfterTimer = false;
            _rawData.Clear();
            _tmpBuf = "";
            _connectionState = ConnectionState.eConnected;
            _bClearCommandEcho = true;
            // Echo pattern for the sent command: for "show ver" it is "(show\ ver\s*\n)", since
            // Regex.Escape also escapes the space.
            _commandRegExp = "(" + Regex.Escape(_command) + @"\s*\n)";
            _alterRegExp = "(" + Regex.Escape(_command.Replace("?", "").Trim()) + @"\s*\n)";

            bool withEOL = SendWithEOL(_command);
            sendCommandType = withEOL ? ((int)SendCommandType.Original) : ((int)SendCommandType.NoEOL);
            if (sendCommandType == (int)SendCommandType.NoEOL)
            {
                Manager.LogInfo(_command + " invoked without EOL  for force send data for hostAddr=" + _hostAddr);
            }
            // When the command equals the configured prompt-change command, its response is read
            // as a prompt change and is not collected as output.
            if (!string.IsNullOrEmpty(_extendedCLParams?.ChangePromptCommand) && _extendedCLParams?.ChangePromptCommand == _command)
            {
                _connectionState = ConnectionState.eHelperCommandSentForPromptChange;
            }

            SendData(_command, withEOL);
        }

        /// <summary>
        /// Returns the key the timer last forced for the current command, but only when the given
        /// buffer equals exactly the buffer recorded at that time. For example, after "y" was
        /// forced on tail "Continue? ", a later identical "Continue? " gets "y" again; any other
        /// text gets null.
        /// </summary>
        private string GetForcedCommandToSend(string str)
        {
            if (_forceCurrentContinueCommand == null || str == null)
            {
                return null;
            }

            Tuple<string, string> tuple = null;

            if (_forceCurrentContinueCommand.TryGetValue(_command, out tuple))
            {
                if (tuple?.Item2 == str)
                {
                    return tuple?.Item1;
                }
            }
            return null;
        }

        /// <summary>
        /// Extracts into a local so _deviceName changes only when a different prompt is found; the
        /// same prompt gives false.
        /// </summary>
        private bool IsPromptChanged(String str)
        {

            string devNameStr = null;
            if (ExtractDeviceNameEx(str, ref devNameStr) && _deviceName!= devNameStr)
            {
                _deviceName = devNameStr;
                Manager.LogInfo(_hostAddr + ": device name was changed for " + _deviceName);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Handles the tail in eConnected. A prompt ends the command and classifies _rawData. Pager
        /// prompts get a space, "Press Enter" and ESC "lines N-M" status get "\r", and the y/n
        /// prompt gets "y". Any other text may get a replayed forced key or trigger the stuck
        /// check.
        /// </summary>
        private void ProccessResponse(String str, Action<string, string> loging)
        {
            if (EndsWithDeviceName(str))
            {
                // _complete makes a prompt count as the end of a command only once. Further chunks
                // that contain the prompt before the next SendCommand are ignored, except the prompt
                // after a rejected "exit", which is answered with "logout".
                if (_complete)
                {
                    if (_exiting && _rawData.ToString().LastIndexOf(_invalidInputStr) != -1)
                    {
                        HandleInvalidCommand(_rawData.ToString(), loging);
                        return;
                    }
                    if (loging != null)
                    {
                        loging("ProccessResponse exit on _complete = true ", "");
                    }
                    return;
                }

                _complete = true;

                string result = _rawData.ToString();

                // Output holding the invalid-input marker anywhere is recorded as unsupported.
                // Output starting with "%" keeps its text and also gets an error. All other output
                // is stored as a result.
                if (result.LastIndexOf(_invalidInputStr) != -1)
                {
                    HandleInvalidCommand(result, loging);
                }
                else if (result.StartsWith("%"))
                {
                    string error = "'" + _command + "': " + result;
                    // With no _results (single Connect use) the outcome goes straight to the
                    // callbacks; otherwise it fills the slot of the current command.
                    if (_results == null)
                    {
                        SendToOutput(error, Color.Empty);
                        SendErrorCallback(error);
                    }
                    else
                    {
                        _results.SetAt(_curCmdIndex, result, error);
                    }
                }
                else
                {
                    if (_results == null)
                    {
                        SendToOutput(result, Color.Empty, true);
                        SendCommandResult(result);
                    }
                    else
                    {
                        _results.SetAt(_curCmdIndex, result, null);
                    }
                }
                FinilizeProcessResponse(loging, result);
            }
            else if (EndsWithMore(str))
            {
                if (loging != null)
                {
                    loging("SendData(\" \", false) ", str);
                }
                // The tail is cleared before answering, so the same pager text is not answered
                // twice.
                _tmpBuf = "";
                SendData(" ", false);
            }
            else if (IsPressEnterStr(str) || IsLines(str))
            {
                if (loging != null)
                {
                    loging("SendData(\"\\r\", false)", str);
                }
                _tmpBuf = "";
                SendData("\r", false);
            }
            else if (IsMoreEntriesYN(str))
            {
                if (loging != null)
                {
                    loging("SendData(\"\\y\", false)", str);
                }
                _tmpBuf = "";
                SendData("y", false);
            }
            else
            {
                string forcedToSendCommand=GetForcedCommandToSend(str);

                if (loging != null)
                {
                    loging("CLI: ProccessResponse ignored for command " + _command + ", hostAddr= " + _hostAddr+" forcedCommand = '"+ forcedToSendCommand+"' for '"+str+"' ", str);
                }
                if (forcedToSendCommand != null)
                {
                    SendData(forcedToSendCommand, false);
                }
                // Stuck check after a timeout in which "y" was forced: a tail longer than 100
                // characters in which 'y' makes up more than half stops the run. For example 150
                // characters with 80 'y' gives 160 > 150, so StuckAfterTimer is set and "exit" is
                // sent.
                if (currentCommandAfterTimer && !(_forceCurrentContinueCommand == null))
                {
                    if (_forceCurrentContinueCommand.Any(c => { return c.Value != null && c.Value.Item1 == "y"; } ))
                    {
                        if (str!=null && str.Length>100)
                        {
                            if (str.Count(c => c == 'y')*2 > str.Length)
                            {
                                Manager.LogError(_hostAddr + ": " + _userName + " " + _command+ " enforce stop becuse it stuck after timer ");
                                _stuckAfterTimer = true;
                                ApplyExit(loging, String.Empty);
                            }
                        }
                    }
                }
            }
        }

        private void FinilizeProcessResponse(Action<string, string> loging, string result)
        {
            bool calledAgain = false;
            FinilizeProcessResponseEx(loging,result,ref calledAgain);
        }
        /// <summary>
        /// Moves on after a command ends. After the last command it may ask _getAdditinalCommands
        /// for more, then it sends the next command or exits. calledAgain tells the timer caller
        /// that a new command went out, so the timer should be re-armed.
        /// </summary>
        private void FinilizeProcessResponseEx(Action<string, string> loging, string result, ref bool calledAgain)
        {
            bool AllCommandsExecuted = AllCommandSent();
            if (AllCommandsExecuted && _getAdditinalCommands!=null && _commands!=null && _results!=null)
            {
                ResultData[] r = _results?.GetResults();
                if (r != null && r.Length>= _commands.Length)
                {
                    // Maps command text to non-empty result; when a command appears twice, the
                    // later result wins.
                    Dictionary<string, string> commandResults = new Dictionary<string, string>();
                    for(int i = 0; i < _commands.Length;i++)
                    {
                        if (!string.IsNullOrEmpty(_commands[i]))
                        {
                            if (!string.IsNullOrEmpty(r[i]?.Result))
                            {
                                commandResults[_commands[i]] = r[i]?.Result;
                            }
                        }
                    }
                    AdditinalCommans additinalCommans = _getAdditinalCommands(commandResults);
                    _getAdditinalCommands = null; // Call only one per instance
                    if (additinalCommans != null)
                    {
                        if (additinalCommans.ToInvokeEnable && !string.IsNullOrEmpty(_enablePassword))
                        {
                            _enPasswordNeeded = true;
                        }
                        // Only commands not already in the list are appended, each once. _results
                        // is extended by appendCommands.Count, which matches the list growth.
                        List<string> appendCommands = additinalCommans?.Commands?.Where(c => (_commands == null || !_commands.Contains(c))).Distinct().ToList();
                        _isCommandsOveriden = additinalCommans?.Commands != null && additinalCommans.Commands.Any();
                        if (appendCommands != null && appendCommands.Any())
                        {
                            // Example: commands [a, b] at index 1 and additional [b, c, c] give
                            // appended [c], so commands become [a, b, c] and _results grows to 3
                            // slots.
                            _commands = _commands.Concat(appendCommands).ToArray();
                            _results.Extend(appendCommands.Count());
                            _isCommandsOveriden = true;
                            AllCommandsExecuted = false;
                            // When the extra commands need enable, the index moves to the first
                            // appended command before enable is sent. HandleEnPasswordResponse
                            // then sends that command once enable succeeds.
                            if (additinalCommans.ToInvokeEnable && _enPasswordNeeded && !IsDeviceInEnableMode())
                            {
                                if (_curCmdIndex<(_commands.Length-1))
                                {
                                    _curCmdIndex++;
                                    _command = _commands[_curCmdIndex];
                                }
                                Manager.LogInfo(_hostAddr + ": enforcing enable");
                                _complete = false;
                                SendEnable();
                                return;
                            }

                        }
                    }
                }
            }
            if (AllCommandsExecuted)
            {
                ApplyExit(loging, result);
            }
            else
            {
                if (sendCommandType == (int)SendCommandType.NoEOL)
                {
                    sendCommandType = (int)SendCommandType.Original;
                    // emulate Ctrl+M after invoked without EOL
                    if (_tmpBuf != null && _tmpBuf.Contains(_deviceName) && _tmpBuf != _deviceName)
                    {
                        Manager.LogInfo("Emulating \\r after " + _command + " call in order to clean text after prompt");
                        SendData("\r", false);
                        return;
                    }
                }

                calledAgain = true;
                _complete = false;
                if (loging != null)
                {
                    loging("ProccessResponse  _complete = false ", "");
                }
                // Safe because AllCommandsExecuted is false only when _curCmdIndex + 1 is still
                // below the array length.
                _curCmdIndex++;
                _command = _commands[_curCmdIndex];
                SendCommand();
            }
        }

        /// <summary>
        /// Reports the whole run once (multi-command mode only), then sends "exit". _exiting makes
        /// a rejected "exit" be answered with "logout" instead of being recorded as an error.
        /// </summary>
        private void ApplyExit(Action<string, string> loging,string result)
        {
            if (_results != null)
            {
                SendCommandResult(result);
            }
            if (loging != null)
            {
                loging("ProccessResponse SendData(\"exit\", true) ", "");
            }
            _exiting = true;
            _rawData.Clear();
            SendData("exit", true);
        }

        /// <summary>
        /// Serves two roles. While exiting it answers a rejected "exit" with "logout" and clears
        /// _exiting. Otherwise it records the current command as not supported, keeping the raw
        /// output alongside the error.
        /// </summary>
        private void HandleInvalidCommand(String result, Action<string,string> loging)
        {
            if (_exiting)
            {
                _exiting = false;
                if (loging != null)
                {
                    loging("HandleInvalidCommand SendData(\"logout\", true) ", "");
                }
                SendData("logout", true);

            }
            else
            {
                string err = "The command '" + _command + "' is not supported by the device";
                if (_results == null)
                {
                    SendToOutput(err, Color.Empty);
                    SendErrorCallback(err);
                }
                else
                {
                    _results.SetAt(_curCmdIndex, result, err);
                }
            }
        }

        /// <summary>
        /// Resends the current command while the countdown from _loopCount stays positive;
        /// _complete is cleared so the next prompt is taken as the end of the new output.
        /// </summary>
        private void DoLoop()
        {
            _loopCount--;
            if (_loopCount > 0)
            {
                _complete = false;
                SendCommand();
            }
        }

       
        /// <summary>
        /// The state chooses the password: the enable password after "enable", the logon password
        /// otherwise. Both are masked in the trace.
        /// </summary>
        private void HandlePasswordPrompt()
        {
            if (_connectionState == ConnectionState.eEnableCmdSent)
            {
                _connectionState = ConnectionState.eEnPasswordSent;
                _tmpBuf = "";
                SendData(_enablePassword, true, true);
            }
            else
            {
                _connectionState = ConnectionState.ePasswordSent;
                _tmpBuf = "";
                SendData(_password, true, true);
            }
            _rawData.Clear();
        }

                    #region Utilities

        /// <summary>
        /// Text whose last two characters are equal is not taken as a prompt. "router##" or a line
        /// of "====" gives true; "sw#" or "router# " gives false.
        /// </summary>
        private static bool SuspectedAsBanner(string str)
        {
            return str.Length > 2 && str[str.Length - 1] == str[str.Length - 2];
        }

        private bool ExtractDeviceName(String str)
        {
            return ExtractDeviceNameEx(str, ref _deviceName);
        }

        public static bool IsVMEXSIBuff(string res)
        {
           return  Regex.IsMatch(res, _regExp_VMEXSIBuff, RegexOptions.Singleline);
        }

        /// <summary>
        /// Tries in turn: the two prompt regexes (rejected if the text looks like a banner), a bare
        /// "$", a "&lt;user&gt;...%" shell prompt, a whole chunk that is just "name&gt;" or
        /// "name#", and on an ESXi host the first bracketed name. Backspaces are removed first so
        /// erased characters do not break the match.
        /// </summary>
        private bool ExtractDeviceNameEx(String str, ref string deviceName)
        {
            
            if (str.Contains("\b"))
            {
                str = str.Replace("\b", "");
            }
            Match m = Regex.Match(str, _regExp_DeviceName);
            if (!m.Success)
            {
                m = Regex.Match(str, _regExp_DeviceName1);
            }
            if (m.Success && !SuspectedAsBanner(str))
            {
                deviceName = m.Groups["Result"].ToString();
                // Leading '#' characters are dropped: "##sw#" becomes "sw#". A name made only of
                // '#' stays as it is, since the loop reaches its end.
                if (!string.IsNullOrEmpty(deviceName) && deviceName.Length>1 && deviceName[0]=='#')
                {
                    int i = 0;
                    for (i = 0; i < deviceName.Length && deviceName[i] == '#'; i++)
                    {

                    }
                    if(i<= deviceName.Length-1)
                    {
                        Manager.LogInfo("_deviceName=" + deviceName);
                        deviceName = deviceName.Substring(i);
                        Manager.LogInfo("Fixed _deviceName=" + deviceName);
                    }
                }

                Manager.LogInfo("Calculated_deviceName=" + deviceName);
                return true;
            }
            else if (str.Trim() == "$")
            {
                deviceName = "$";

                Manager.LogInfo("Calculated_deviceName=" + deviceName);
                return true;
            }
            else
            {
                string normilizedString = str.Trim();
                // For example "admin@box %" with user "admin" is taken whole as the prompt.
                if (normilizedString.StartsWith(_userName) && normilizedString.EndsWith("%"))
                {
                    deviceName = normilizedString;
                    return true;
                }
                else
                {
                    m = Regex.Match(str, @"\s*[A-Za-z\d]+[\-A-Za-z\d]*\s*[>|#]\s*");
                    // The match must cover the whole chunk, so "core-1 # " is accepted but
                    // "text\ncore-1 #" is not.
                    if (m.Success && m.Value == str)
                    {
                        deviceName = str;
                        Manager.LogInfo(_hostAddr + ": Calculated_deviceName=" + deviceName);
                        return true;
                    }
                    else if(IsVMEXSIBuff(_initialBuffer.ToString()))
                    {
                        Manager.LogInfo(_hostAddr + " is VMEXSI");
                        // Takes the first bracketed span holding no '[', ']' or '^':
                        // "[root@host:~] " gives "[root@host:~]".
                        m=Regex.Match(str, @"(?<machineName>\[[^\[^\]]+\])");
                        if(m.Success)
                        {
                            deviceName = m.Groups["machineName"].Value;
                            Manager.LogInfo(_hostAddr + ": VMEXSI Calculated_deviceName=" + deviceName);
                            return true;
                        }
                        
                    }
                    
                }

            }

            return false;
        }

        /// <summary>
        /// Despite the name, this is a substring test anywhere in the text, and it is false while
        /// no prompt is known.
        /// </summary>
        private bool EndsWithDeviceName(String str)
        {
            return str != null && (!string.IsNullOrEmpty(_deviceName) && str.IndexOf(_deviceName) != -1);
        }

        private bool EndsWithMore(String str)
        {
            return Regex.Match(str, _regExpSuffix_More).Success || IsMoreOrQuite(str);
        }
        
        public bool IsLines(string str)
        {
            char c = (char)27;
            return (str != null && str.Contains(c) && Regex.Match(str, @"lines\s\d+-\d+").Success);
        }

        private bool IsPressEnterStr(string str)
        {
            return str != null && str.ToUpper().Contains(_ispressEnterStr.ToUpper());
        }

        private bool IsMoreEntriesYN(string str)
        {
            // for Remote-SSH output of System_health or Help command
            return str != null && str.ToUpper().Contains(_moreEntriesYN.ToUpper());
        }

        private bool IsMoreOrQuite(string str)
        {
            return str != null && str.ToUpper().Contains(_moreOrQuite.ToUpper());
        }

        /// <summary>
        /// Index of the last case-insensitive "Press Enter to continue", or -1 when absent or for
        /// null.
        /// </summary>
        private int GetIsPressIndexStr(string str)
        {
            if (str == null)
            {
                return -1;
            }
            return str.ToUpper().LastIndexOf(_ispressEnterStr.ToUpper());
        }

        private bool IsIncorrectUsage(string str)
        {
            return (str.ToLower().Contains(_incorrectUsageRespStr.ToLower()));
        }

        /// <summary>
        /// The built-in pattern is tried first; the XML pattern loaded by InitCliRegEx is used only
        /// when it fails and has been loaded.
        /// </summary>
        private bool IsUsernamePrompted(string str)
        {
            bool res;
            res = Regex.Match(str, _regExp_UsernamePrompt).Success;
            if (!res && _userInputRegEx != null && _userInputRegEx.UserNameRegsEx != null)
            {
                res = Regex.Match(str, _userInputRegEx.UserNameRegsEx).Success;
            }
            return res;
        }

        private bool IsPasswordPrompted(string str)
        {
            bool res;
            res = Regex.Match(str, _regExp_PasswordPrompt).Success;
            if (!res && _userInputRegEx != null && _userInputRegEx.PasswordRegsEx != null)
            {
                res = Regex.Match(str, _userInputRegEx.PasswordRegsEx).Success;
            }
            return res;
        }

        #endregion

        #region Callback handler

        /// <summary>
        /// The single-result callback is posted to the captured context when called from another
        /// thread, and runs inline otherwise; it is skipped after Destroy. The multi-command
        /// callback gets only the error and version info, on the calling thread, even after
        /// Destroy.
        /// </summary>
        private void SendErrorCallback(string err)
        {
            if (_onCommandResult != null && !_isDestroyed)
            {
                if (_syncContext != null && _syncContext != SynchronizationContext.Current)
                {
                    _syncContext.Post(c => _onCommandResult("", err, _reqId), null);
                }
                else
                {
                    _onCommandResult("", err, _reqId);
                }
            }

            if (OnMultiCommandCallcack != null)
            {
                var data = new MultiCommandCallbackData() { Error = err, ServerVersionInfo= _cLIServerVersionInfo };
                OnMultiCommandCallcack(data, _reqId);
            }
        }

        /// <summary>
        /// Does nothing after Destroy. The multi-command callback receives the array returned by
        /// GetResults, the current command list (including any appended commands), and the override
        /// and stuck flags.
        /// </summary>
        private void SendCommandResult(string result)
        {
            if (_isDestroyed)
            {
                return;
            }
            if (_onCommandResult != null)
            {
                if (_syncContext != null && _syncContext != SynchronizationContext.Current)
                {
                    _syncContext.Post(c => _onCommandResult(result, "", _reqId), null);
                }
                else
                {
                    _onCommandResult(result, "", _reqId);
                }
            }

            if (OnMultiCommandCallcack != null)
            {
                var data = new MultiCommandCallbackData()
                {
                    Result = _results.GetResults(),
                    Commands = _commands,
                    ServerVersionInfo = _cLIServerVersionInfo,
                    IsCommandsOveriden= _isCommandsOveriden,
                    StuckAfterTimer = _stuckAfterTimer
                };
                OnMultiCommandCallcack(data, _reqId);
            }
        }

        /// <summary>
        /// Plain trace text goes to UptateText with a color; command results go to
        /// UpdateTextResult.
        /// </summary>
        private void SendToOutput(string data, Color color, bool isResult = false)
        {
            if (_output != null && !_isDestroyed)
            {
                if (!isResult)
                {
                    _output.UptateText(data, color);
                }
                else
                {
                    _output.UpdateTextResult(data);
                }
            }
        }

        #endregion

        #region Message Handlers from client object

        public void OnError(int reqId, int errCode, string description)
        {
            SendErrorCallback(description);
            if (_output != null)
            {
                SendToOutput(Environment.NewLine + "Error Received: ", Color.Blue);
                SendToOutput("errCode = " + errCode + ", description = " + description, Color.Red);
            }
        }

        /// <summary>
        /// Everything before eConnected is also kept in _initialBuffer for prompt and banner
        /// detection. NUL characters are removed before parsing.
        /// </summary>
        public void OnReceive(int reqId, string data, Action<String,String> loging)
        {
            lock (_syncObjectForHandleData)
            {
                if (_connectionState != ConnectionState.eConnected)
                {
                    _initialBuffer.Append(data);
                }
            }

            if (data!=null && data.IndexOf("\0") != -1)
            {
                data = data.Replace("\0", "");
            }
            if (_output != null)
            {
                SendToOutput(Environment.NewLine + "Received data: ", Color.Blue);
                SendToOutput("'" + data + "'", Color.Empty);
            }

            HandleData(data, loging);
        }

        /// <summary>
        /// Reported as an error only while no command's output has been completed; after the final
        /// prompt or during exit, _complete is true and the disconnect stays quiet.
        /// </summary>
        public void OnDisconnected(int reqId, int errCode, string description)
        {
            if (!_complete)
            {
                SendErrorCallback("Disconnected. errCode = " + errCode + ", description = " + description);
            }
            if (_output != null)
            {
                SendToOutput(Environment.NewLine + "Disconnected.", Color.Blue);
                SendToOutput("errCode = " + errCode + ", description = " + description, Color.Brown);
            }
        }

        #endregion

        /// <summary>
        /// Fixed-size array of result slots, one per command, each null until set.
        /// </summary>
        private class CmdResult
        {
            private ResultData[] _resultDataArr;

            public CmdResult(int size)
            {
                _resultDataArr = new ResultData[size];
            }

            /// <summary>
            /// A zero or negative increment is ignored; otherwise existing slots are copied into a
            /// larger array and the new slots stay null.
            /// </summary>
            public void Extend(int increment)
            {
                if(increment<=0)
                {
                    return;
                }
                ResultData[] resultDataArr = new ResultData[_resultDataArr.Length+increment];

                for (int i = 0; i < _resultDataArr.Length; i++)
                {
                    resultDataArr[i] = _resultDataArr[i];
                }

                _resultDataArr = resultDataArr;
            }
            /// <summary>
            /// An index at or beyond the length is ignored and returns false. Three fixed terminal
            /// escape runs are removed from the stored text.
            /// </summary>
            public bool SetAt(int index, string result = null, string error = null)
            {
                bool res = false;
                if (index < _resultDataArr.Length)
                {
                    if (_resultDataArr[index]==null)
                    {
                        _resultDataArr[index] = new ResultData();
                    }
                    _resultDataArr[index].Result = result?.Replace("\u001B[40;1H\u001B[40;1H\u001B[K", "")
                                            .Replace("\u001B[K\u001B[?1h\u001B=", "")
                                            .Replace("\u001B[40;1H\u001B[K", "");
                    _resultDataArr[index].Error = error;
                    res = true;
                }
                return res;
            }

            public bool GetAt(int index, out string result, out string error)
            {
                result = "";
                error = "";
                bool res = false;
                if (index < _resultDataArr.Length && _resultDataArr[index] != null)
                {
                    result = _resultDataArr[index].Result;
                    error = _resultDataArr[index].Error;
                    res = true;
                }
                return res;
            }

            /// <summary>
            /// Returns the first slot from startIndex that was set with an empty error, or -1 when
            /// there is none.
            /// </summary>
            public int FindFirstNonError(int startIndex = 0)
            {
                for (int i = startIndex; i < _resultDataArr.Length; i++)
                {
                    if (_resultDataArr[i] != null && string.IsNullOrEmpty(_resultDataArr[i].Error))
                    {
                        return i;
                    }
                }
                return -1;
            }

            /// <summary>
            /// Returns the internal array, so callers see later changes to the slots.
            /// </summary>
            public ResultData[] GetResults()
            {
                return _resultDataArr;
            }
        }
    }

}
