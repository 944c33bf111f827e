/*
 * Runs a login and command session against a network device's command line through a client
 * wrapper (SSH or telnet), reacting to text pushed back through OnReceive. Each chunk is split at
 * its last line break: complete lines go into _rawData, and the unfinished tail stays in _tmpBuf.
 * _connectionState decides whether that tail is read as a username or password prompt, an enable
 * reply, or command output. When the captured device prompt shows up again, the output of the
 * current command is stored in CmdResult for multi-command runs, or reported through callbacks
 * otherwise. Then the next command is sent, or "exit". Connect or RunMultiCmd must run before data
 * arrives, because they set up _rawData and the command state.
 */
using Renci.SshNet.Messages;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Contexts;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using static System.Net.Mime.MediaTypeNames;

namespace NDClientWrapper
{
    /// <summary>
    /// Each instance holds the state of one session in its fields. RunMultiCmd and Connect reset
    /// the command data, but _connectionState, _exiting, _complete, _tmpBuf and _deviceName keep
    /// whatever an earlier run left in them.
    /// </summary>
    public class NDCLiCommandHelperEx : BaseICLiCommandHelper
    {
        /// <summary>
        /// Set first by InitPrivCallbacks from the static defaults; the callback constructors may
        /// then replace them.
        /// </summary>
        private CommandResultCallback _onCommandResult;
        private ProgressCallback _onProgress;
        
        /// <summary>
        /// The command list of a multi-command run. _curCmdIndex points both into it and into the
        /// matching slot of _results.
        /// </summary>
        private string[] _commands;
        private CmdResult _results;
        private int _curCmdIndex;

        /// <summary>
        /// Set once "exit" has been sent. While it is set, an invalid-input reply is taken as the
        /// device refusing "exit", and "logout" is sent instead.
        /// </summary>
        private bool _exiting;

        /// <summary>
        /// Decremented by DoLoop. Starting at 1000, the current command can be resent up to 999
        /// more times.
        /// </summary>
        private int _loopCount = 1000;

        /// <summary>
        /// Per-command queues of replies that OnHandleDataTimer sends when the device goes quiet.
        /// The default queue is "y", "\r", then a space.
        /// </summary>
        private Dictionary<string, LinkedList<string>> _forceContinueCommands;
        /// <summary>
        /// The last forced reply per command, paired with the timer state that was current when it
        /// was sent. GetForcedCommandToSend resends the reply when that same buffer text comes
        /// back.
        /// </summary>
        private Dictionary<string,Tuple<string,string>> _forceCurrentContinueCommand;
            


        /// <summary>
        /// Matches pager prompts at the end of the buffer. These are dashed "More" markers such as
        /// "--More--" or " -- more -- &gt;", the reverse-video escape form of "--More--", and the
        /// "More or (q)uit current module" text. Any match makes ProccessResponse send a space.
        /// </summary>
        private const string _regExpSuffix_More = @"(.*-{2,}\s*\(?[M|m]ore.*\)?\s*-{2,}>?\s*$)|(\x1B\[7m--More--\x1B\[m\s*$)|/(.*-{2,}\s*\(?[M|m]ore.*\)?\s*-{2,}>?\s*$)|(\x1B\[7m--More--\x1B\[m\s*$) |(More or \(q\)uit current module or <ctrl-z> to abort)";
        /// <summary>
        /// Matches backspace, space, backspace runs that the device echoes when it erases
        /// characters on the line. For example, "\b \b" is removed from the buffer.
        /// </summary>
        private const string _regExp_ConsolChars = @"(\x08+\x20+\x08+)"; // gets rid of consol chars of remowing of all reamining \r e.g. "\b \bs \bs \bh \bj" between "show further-das"
        /// <summary>
        /// A prompt is a non-space token ending in '&gt;' or '#', with an optional "(enable)", at
        /// the end of the buffer. For "\r\nswitch01# ", the Result group is "switch01# ".
        /// </summary>
        private const string _regExp_DeviceName = @"\s*(?<Result>\S+[>|#]\s*(\(enable\))?\s*)$";
        /// <summary>
        /// A fallback for prompts wrapped in parentheses, with at most one space inside. For "(lab
        /// router) &gt;", the Result group is "(lab router) &gt;".
        /// </summary>
        private const string _regExp_DeviceName1 = @"\s*(?<Result>\(\S+\s*\S*\)\s*[>|#]\s*(\(enable\))?\s*)$";
        /// <summary>
        /// Both prompt patterns only match at the very end of the text, ignoring trailing
        /// whitespace, so a word such as "login:" in the middle of a banner does not count.
        /// </summary>
        private const string _regExp_UsernamePrompt = @"([U|u]sername:|login:)\s*$";
        private const string _regExp_PasswordPrompt = @"([P|p]assword:)\s*$";
        /// <summary>
        /// The device counts as privileged when its prompt ends in '#' or "(enable)". For example,
        /// "sw#" is privileged and "sw&gt;" is not.
        /// </summary>
        private const string _regExp_EnableModeIndicator = @"((#|(\(enable\)))\s*)$";

        private const string _enableCommand = "enable";
        /// <summary>
        /// Searched for anywhere in the accumulated command output. Finding it marks the command as
        /// unsupported.
        /// </summary>
        private const string _invalidInputStr = "% Invalid input detected at '^' marker";
        /// <summary>
        /// Compared case-insensitively by IsIncorrectUsage against each raw received chunk, before
        /// any buffering.
        /// </summary>
        private const string _incorrectUsageRespStr = "Incorrect usage.  Use the '?' or <TAB> key to list commands";
        /// <summary>
        /// Matched case-insensitively. GetIsPressIndexStr also uses its position to split the chunk
        /// so that the prompt stays in _tmpBuf.
        /// </summary>
        private const string _ispressEnterStr = "Press Enter to continue";
        private const string _moreEntriesYN = "Would you like to display more entries? (y/n)";
        private const string ERR_WRONG_ENABLE_PASSWORD = "ND: Wrong EnablePassword";
        public const string ERR_AUTHENTICATION_FAILED = "Login authentication failed";
        private const string ERR_ENABLE_PASSWORD_MISSING = "ND: EnablePassword is missing";
        /// <summary>
        /// Shown in the output log instead of the password or enable password whenever either is
        /// sent.
        /// </summary>
        private const string _hiddenSecret = "********";

        /// <summary>
        /// Selects the handler in HandleDataInternal. Login moves it from eWaitingUserName through
        /// eUsernameSent and ePasswordSent, then eEnableCmdSent and eEnPasswordSent when enable is
        /// needed, to eConnected once a command has been sent.
        /// </summary>
        private ConnectionState _connectionState;
        private BaseCliClientWrapper _client;
        /// <summary>
        /// A one-shot timer that is only created and disposed inside OnHandleDataTimer, under
        /// _syncObjectForHandleData.
        /// </summary>
        private System.Threading.Timer _HandleDataTimer;
        private object _syncObjectForHandleData = new object();
        
        /// <summary>
        /// The prompt text captured at login, such as "switch01# ". Its reappearance in the buffer
        /// marks the end of a command's output.
        /// </summary>
        private string _deviceName;
        /// <summary>
        /// The unterminated tail of received text, which is what the state handlers inspect. When a
        /// chunk ends with a pager prompt, it also keeps the lines just received.
        /// </summary>
        private string _tmpBuf;
        /// <summary>
        /// Appended to every line that is sent with a newline. It switches to '\r' when the
        /// username got no reply.
        /// </summary>
        private char _newLineChar = '\n';
        /// <summary>
        /// Complete lines received for the current step. It is cleared at every state change, so it
        /// holds only the current command's output.
        /// </summary>
        private StringBuilder _rawData;
        private string _userName;
        private string _password;
        private string _enablePassword;
        private int _timeout;
        private string _hostAddr;
        private string _command;
        /// <summary>
        /// A pattern for the echoed command followed by a newline, built in SendCommand. While
        /// _bClearCommandEcho is set, it is stripped once from the buffer.
        /// </summary>
        private string _commandRegExp;
        private int _reqId;
        //enablePasswordRequired: true/false
        private bool _enPasswordNeeded;
        /// <summary>
        /// Set when the prompt first reappears after a command, so that later prompt text does not
        /// store the same output again. OnDisconnected reports an error only while it is false.
        /// </summary>
        private bool _complete;
        private bool _bClearCommandEcho;
        private IClientOutput _output;
        private bool _isDestroyed;

        /// <summary>
        /// Receives a single error, or the full results table with the command list once every
        /// command has finished.
        /// </summary>
        public MultiCommandCallback OnMultiCommandCallcack { get; set; } = null;

        /// <summary>
        /// Given the commands and their result texts so far, it returns further commands to run.
        /// FinilizeProcessResponseEx calls it at most once per run.
        /// </summary>
        public Func<string[],string[],IEnumerable<string>> GetAdditinalCommands { get; set; } = null;

        /// <summary>
        /// Returns true when the current index is the last one. For example, with three commands
        /// and index 2, 2 + 1 &lt; 3 is false, so the result is true. With no list at all it is
        /// also true, so a plain Connect ends after one command.
        /// </summary>
        private bool AllCommandSent()
        {
            if(_commands == null) { return true; }

            if (_curCmdIndex + 1 < _commands.Length)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Captured only by the IntPtr constructor, from the thread of the first such construction,
        /// and shared by all instances. RunMultiCmd copies it into _syncContext, and the callbacks
        /// post through that when called from another thread.
        /// </summary>
        private static SynchronizationContext _syncContextStatic = null;
        private SynchronizationContext _syncContext = null;
        
        /// <summary>
        /// Only the exact, case-sensitive string "SSH" selects the SSH wrapper; anything else gets
        /// telnet. The wrapper's error, receive and disconnect events are routed into this
        /// instance.
        /// </summary>
        public NDCLiCommandHelperEx(string protocolType)
        {
            InitPrivCallbacks();
            if (protocolType == "SSH")
            {
                _client = Manager.CreateSSHWrapper();
            }
            else
            {
                _client = new NDTelnetClientWrapper();
            }
            _client.InitCallbacks(
                new BaseCliClientWrapper.FuncOnErrorDelegate(OnError),
                new BaseCliClientWrapper.FuncOnReceiveDelegate(OnReceive),
                new BaseCliClientWrapper.FuncOnDisconnectedDelegate(OnDisconnected)
            );
        }

        /// <summary>
        /// Uses a client supplied by the caller, with an optional output sink. The result callbacks
        /// stay at the static defaults.
        /// </summary>
        public NDCLiCommandHelperEx(BaseCliClientWrapper client, IClientOutput clientOutput = null)
        {
            InitPrivCallbacks();
            _output = clientOutput;
            _client = client;
            _client.InitCallbacks(
                new BaseCliClientWrapper.FuncOnErrorDelegate(OnError),
                new BaseCliClientWrapper.FuncOnReceiveDelegate(OnReceive),
                new BaseCliClientWrapper.FuncOnDisconnectedDelegate(OnDisconnected)
            );
        }

        public NDCLiCommandHelperEx(string protocolType, CommandResultCallback onCommandResult, ProgressCallback onProgress) : this(protocolType)
        {
            _onCommandResult = onCommandResult;
            _onProgress = onProgress;
        }

        public NDCLiCommandHelperEx(string protocolType, MultiCommandCallback onMultiCommandResult) : this(protocolType)
        {
            this.OnMultiCommandCallcack = onMultiCommandResult;
        }

        /// <summary>
        /// Native function pointers are wrapped as delegates. A zero pointer keeps the default that
        /// InitPrivCallbacks assigned.
        /// </summary>
        public NDCLiCommandHelperEx(string protocolType, IntPtr onCommandResult, IntPtr onProgress) : this(protocolType)
        {
            if (onCommandResult != IntPtr.Zero)
            {
                _onCommandResult = (CommandResultCallback)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(onCommandResult, typeof(CommandResultCallback));
            }            

            if (onProgress != IntPtr.Zero)
            {
                _onProgress = (ProgressCallback)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(onProgress, typeof(ProgressCallback));
            }

            if (_syncContextStatic == null)
            {
                _syncContextStatic = SynchronizationContext.Current;
            }
        }

        /// <summary>
        /// Only valid after RunMultiCmd has created _results. Returns false, with both outputs
        /// empty, for an index past the end or a slot that was never filled.
        /// </summary>
        public override bool GetCommandResult(int cmdIndex, out string result, out string error)
        {
            return _results.GetAt(cmdIndex, out result, out error);
        }

        /// <summary>
        /// An empty command array does nothing and raises no callback. Otherwise all per-run state
        /// is reset, and the first command rides along with Connect so the login flow sends it.
        /// </summary>
        public override void RunMultiCmd(string hostAddr, string userName, string password, string enPassword, bool enPasswordNeeded, string[] commands, int timeout, int reqId)
        {
            if (commands.Length == 0)
            {
                //should not happen
            }
            else
            {
                _syncContext = _syncContextStatic;
                _commands = commands;
                _results = new CmdResult(_commands.Length);
                _curCmdIndex = 0;
                _forceContinueCommands = new Dictionary<string, LinkedList<string>>();
                _forceCurrentContinueCommand = new Dictionary<string, Tuple<string, string>>();
                Connect(hostAddr, userName, password, enPassword, enPasswordNeeded, commands[0], timeout, reqId);
            }
        }

        /// <summary>
        /// True when at least one command stored output without an error text.
        /// </summary>
        public override bool ContainsValidResponse()
        {
            if (_results != null && _results.FindFirstNonError() != -1)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stores the credentials and the first command, then starts the client. Login continues
        /// asynchronously as OnReceive delivers the device's prompts.
        /// </summary>
        public override void Connect(string hostAddr, string userName, string password, string enPassword, bool enPasswordNeeded, string command, int timeout, int reqId)
        {
            _userName = userName;
            _password = password;
            _enablePassword = enPassword;
            _enPasswordNeeded = enPasswordNeeded;
            _command = command;
            _reqId = reqId;
            _timeout = timeout;
            _hostAddr = hostAddr;

            // In debug mode without an output sink, the log goes to a writer named from the host
            // and the command.
            if (_output == null && _isDebugMode)
            {
                _output = new FileWriterClientTester(hostAddr + "_" + command);
            }

            _rawData = new StringBuilder();
            _client.Connect(hostAddr, userName, password, timeout, reqId);
        }

        public override void Disconnect()
        {
            Disconnect(true);
        }

        /// <summary>
        /// When ignoreCallbacks is true, the wrapper is asked to skip its disconnect callbacks.
        /// </summary>
        public void Disconnect(bool ignoreCallbacks)
        {
            _client.Disconnect(ignoreCallbacks);
        }

        /// <summary>
        /// Only the first call does any work. The output sink is released at once, while the client
        /// is disconnected and destroyed on a background task whose exceptions are swallowed.
        /// Afterwards, results and output are dropped, and only OnMultiCommandCallcack still
        /// receives errors.
        /// </summary>
        public override void Destroy()
        {
            if (_isDestroyed)
            {
                return;
            }
            _isDestroyed = true;

            if (_output != null)
            {
                _output.Cleanup();
                _output = null;
            }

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
                    // best effort
                }
                Trace.WriteLine("NDCLiCommandHelper.Destroy End");
            });
        }

        /// <summary>
        /// Sends the text exactly as given, without a newline, and still logs it.
        /// </summary>
        public override void DebugSendData(string str)
        {
            SendData(str, false);
        }

        /// <summary>
        /// Loads the extra prompt patterns from Resources/CliRegEx.xml under the application
        /// directory, once per process. IsUsernamePrompted and IsPasswordPrompted use them as
        /// fallbacks.
        /// </summary>
        public static void InitCliRegEx()
        {
            if (_userInputRegEx == null)
            {
                _userInputRegEx = UserInputRegEx.LoadFromXml(
                    System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"Resources", "CliRegEx.xml"));
            }
        }

        private void InitPrivCallbacks()
        {
            _onCommandResult = _onCommandResultStatic;
            _onProgress = _onProgressStatic;
        }

        /// <summary>
        /// Runs when no data has arrived for _timeout milliseconds. The pending timer is disposed
        /// first, so at most one is alive. After a silent username, the line is resent ending in
        /// '\r'. During a command, the next forced reply is sent; once the queue is empty, the
        /// command is finalised. The timer is rearmed whenever something was sent.
        /// </summary>
        private void OnHandleDataTimer(Object state, System.Action<string, string> logingDebug)
        {
            lock(_syncObjectForHandleData)
            {
                Manager.LogInfo( $"{_command} parsing: System didn't send any data during {_timeout} milliseconds for reqId={_reqId}");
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
                        bool bAgainInvokeTimer = false;
                        switch (_connectionState)
                        {
                            case ConnectionState.eUsernameSent:   //in this case need to retry logging with \r, as it was sent to *nix console
                               // Sending an empty string with a newline now sends just "\r".
                               _newLineChar = '\r';
                               Manager.LogInfo("CLI Retry logon with \\r for hostAddr=" + _hostAddr);
                               SendData("", true);
                               bAgainInvokeTimer = true;
                                break;
                            case ConnectionState.eConnected:
                                if (_forceContinueCommands != null)
                                {
                                    LinkedList<string> listOfResponses = null;
                                    // The first timeout for a command creates its queue. Three
                                    // timeouts send "y", "\r" and " " in turn, and a fourth
                                    // finalises the command.
                                    if (!_forceContinueCommands.TryGetValue(_command, out listOfResponses))
                                    {
                                        listOfResponses = new LinkedList<string>();
                                        listOfResponses.AddLast("y");
                                        listOfResponses.AddLast("\r");
                                        listOfResponses.AddLast(" ");
                                        _forceContinueCommands[_command] = listOfResponses;
                                    }

                                    if (listOfResponses.Any())
                                    {
                                        string cmdToSend = listOfResponses.First();
                                        listOfResponses.RemoveFirst();
                                        Manager.LogInfo(_command + " parsing: Forced Send Data " + cmdToSend + " for hostAddr=" + _hostAddr);
                                        if (_forceCurrentContinueCommand.ContainsKey(_command))
                                        {
                                            _forceCurrentContinueCommand.Remove(_command);
                                        }
                                        // Remembers what was sent, together with the timer state
                                        // when that state is a string.
                                        _forceCurrentContinueCommand[_command] = new Tuple<string, string>(cmdToSend, state as string);
                                        
                                        SendData(cmdToSend, false);
                                        bAgainInvokeTimer = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    Manager.LogInfo("_forceContinueCommands is null for command=" + _command + "  and hostAddr=" + _hostAddr);
                                    Manager.LogError("_forceContinueCommands is null for command=" + _command + "  and hostAddr=" + _hostAddr);
                                }
                                Manager.LogInfo(_command + " parsing: Forced Finilizing process for hostAddr=" + _hostAddr);
                                // A null result is passed on. If a further command is sent,
                                // bAgainInvokeTimer comes back true and the timer is rearmed for
                                // it.
                                FinilizeProcessResponseEx(logingDebug, null, ref bAgainInvokeTimer);
                                break;
                        }
                        if (bAgainInvokeTimer)
                        {
                            Manager.LogInfo(_command + " Invoke forced timer for hostAddr=" + _hostAddr);
                            // Due after _timeout milliseconds with a period of 0, so it fires
                            // once. The rearmed callback carries the same logging delegate.
                            _HandleDataTimer = new System.Threading.Timer((cur) =>
                            {
                                OnHandleDataTimer(cur, logingDebug);
                            }, this, _timeout, 0);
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
    
        /// <summary>
        /// Wraps the internal handler and discards the processed buffer it reports.
        /// </summary>
        private void HandleData(string data, System.Action<string, string> logingDebug)
        {
            string modifData = null;
            HandleDataInternal(data, logingDebug, ref modifData);
        }

        /// <summary>
        /// An incorrect-usage reply is handled before any buffering. After "enable" it is taken as
        /// enable not being supported, so the command is sent directly. During a command, it marks
        /// the command as invalid and, unless "exit" is pending, moves on.
        /// </summary>
        private void HandleDataInternal(string data, System.Action<string, string> logingDebug, ref string processResponseStr)
        {
            processResponseStr = null;
            if (logingDebug != null) logingDebug("HandleData", data);
            if (IsIncorrectUsage(data))
            {
                if (logingDebug != null) logingDebug($"HandleData:IsIncorrectUsage _connectionState= {_connectionState}", "");
                switch (_connectionState)
                {
                    case ConnectionState.eEnableCmdSent:
                        SendCommand();
                        break;
                    case ConnectionState.eConnected:
                        if (_exiting)
                        {
                            HandleInvalidCommand(data, logingDebug);
                            break;
                        }
                        HandleInvalidCommand(data, logingDebug);
                        FinilizeProcessResponse(logingDebug, data);
                        break;
                    default:
                        if (logingDebug != null) logingDebug("HandleData:IsIncorrectUsage stuck", "");
                        break;
                }
                return;
            }
            // Finds the last line break of either kind. For "abc\r\nsw#", it is the '\n' at index
            // 4, which leaves "sw#" as the tail.
            int endLinePos = Math.Max(data.LastIndexOf("\n"), data.LastIndexOf("\r"));
            string tmpBufExpected = data.Length > endLinePos + 1 && endLinePos != -1 ? data.Substring(endLinePos + 1) : string.Empty;
            if (logingDebug != null) logingDebug($"HandleData endLinePos={endLinePos} expected temp buffer ={tmpBufExpected}", "");
            // A "Press Enter" prompt becomes the split point, so the prompt itself stays in
            // _tmpBuf. For "line1\nPress Enter to continue", the index is 6, endLinePos becomes 5,
            // and the tail is the prompt.
            int indexOfPressEnter = GetIsPressIndexStr(data);
            if (indexOfPressEnter > 0)
            {
                if (logingDebug != null) logingDebug($"Replacing endLinePos by indexOfPressEnter={indexOfPressEnter - 1}", "");
                endLinePos = indexOfPressEnter - 1;
            }
            if (endLinePos != -1)
            {
                // The earlier partial line is joined with everything up to and including the
                // break, so lines split across chunks are rebuilt.
                _tmpBuf += data.Substring(0, endLinePos + 1);

                if (_bClearCommandEcho && Regex.Match(_tmpBuf, _commandRegExp).Success)
                {
                    _tmpBuf = Regex.Replace(_tmpBuf, _commandRegExp, "");
                    _bClearCommandEcho = false;
                }

                _tmpBuf = Regex.Replace(_tmpBuf, _regExp_ConsolChars, "");

                _rawData.Append(_tmpBuf);


                // Keeps the new tail. When the chunk ended exactly on a break, the buffer is kept
                // only if it shows a pager prompt, so that ProccessResponse still sees it.
                if (data.Length > endLinePos + 1)
                {
                    _tmpBuf = data.Substring(endLinePos + 1);
                }
                else
                {
                    if (!IsPressEnterStr(_tmpBuf) && !EndsWithMore(_tmpBuf))
                        _tmpBuf = "";
                }
            }
            else
            {
                // No line break, so the whole chunk extends the partial line.
                _tmpBuf += data;
            }

            if ( logingDebug != null)
                logingDebug($"HandleData _connectionState= {_connectionState}  _tmpBuf={_tmpBuf}" , "");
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
                    processResponseStr = _tmpBuf;
                    break;
                case ConnectionState.eEnableCmdSent:
                    HandleEnableResponse(_tmpBuf, logingDebug);
                    break;
                case ConnectionState.eEnPasswordSent:
                    HandleEnPasswordResponse(_tmpBuf);
                    break;
                default:
                    if (logingDebug != null)
                        logingDebug("Ignore handle CLI Data for buffer", _tmpBuf);
                    break;
            }            
        }

        /// <summary>
        /// The checks run in order: username, then password, then prompt. A username prompt that
        /// returns after the username was sent means the login was rejected. A device prompt means
        /// no password was needed.
        /// </summary>
        private void HandleLogon(string data)
        {
            if (_connectionState == ConnectionState.eUsernameSent
                && IsUsernamePrompted(data))
            {
                SendToOutput(Environment.NewLine + ERR_AUTHENTICATION_FAILED, Color.Red);
                SendErrorCallback(ERR_AUTHENTICATION_FAILED);
            }
            else if (_connectionState == ConnectionState.eWaitingUserName
                && IsUsernamePrompted(data))
            {
                _connectionState = ConnectionState.eUsernameSent;
                _tmpBuf = "";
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
        /// If "enable" asks for a password, the enable password is sent. Any other reply is ignored
        /// until more text arrives.
        /// </summary>
        private void HandleEnableResponse(string str, System.Action<string, string> logingDebug)
        {
            // for AosSWITCH enable command may prompt password too
            if (IsPasswordPrompted(str))
            {
                if (logingDebug != null)
                    logingDebug("HandleEnableResponse", "IsPasswordPrompted(str) = true");
                HandlePasswordPrompt();
            }
        }

        /// <summary>
        /// Another password prompt, or a prompt that is still not privileged, is reported as a
        /// wrong enable password. A privileged prompt starts the command.
        /// </summary>
        private void HandleEnPasswordResponse(string str)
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
        /// Needs _deviceName to have been captured by ExtractDeviceName.
        /// </summary>
        private bool IsDeviceInEnableMode()
        {
            return Regex.Match(_deviceName, _regExp_EnableModeIndicator).Success;
        }

        /// <summary>
        /// Any repeated credential prompt after the password means the login failed.
        /// </summary>
        private void HandlePasswordResponse(string str)
        {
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
        /// Discards the login banner. If privilege is required and the prompt is not privileged,
        /// "enable" is sent when an enable password exists, and an error is reported when it does
        /// not. Otherwise the command is sent.
        /// </summary>
        private void OnConnectedDetected()
        {
            _rawData.Clear();
            if (_enPasswordNeeded
                && !IsDeviceInEnableMode())
            {
                if (!string.IsNullOrEmpty(_enablePassword))
                {
                    _connectionState = ConnectionState.eEnableCmdSent;
                    SendData(_enableCommand, true);
                }
                else
                {
                    SendToOutput(Environment.NewLine + ERR_ENABLE_PASSWORD_MISSING, Color.Red);
                    SendErrorCallback(ERR_ENABLE_PASSWORD_MISSING);
                }
            }
            else
            {
                SendCommand();
            }
        }

        /// <summary>
        /// The text is compared before the newline is added, so the password is masked in the log.
        /// Empty text is never masked.
        /// </summary>
        private void SendData(string str, bool bAddNewline)
        {
            if (bAddNewline)
                _client.SendData(str + _newLineChar);
            else
                _client.SendData(str);

            bool isSecret = !string.IsNullOrEmpty(str) && (str == _password || str == _enablePassword);
            SendToOutput(Environment.NewLine + "Sending data: ", Color.Green);
            SendToOutput("'" + (isSecret ? _hiddenSecret : str) + "'" + Environment.NewLine, Color.Purple);
        }

        /// <summary>
        /// Resets the buffers and arms echo removal before sending. For the command "show ver", the
        /// echo pattern is "(show\ ver\s*\n)".
        /// </summary>
        private void SendCommand()
        {
            _rawData.Clear();
            _tmpBuf = "";
            _connectionState = ConnectionState.eConnected;
            _bClearCommandEcho = true;
            _commandRegExp = "(" + Regex.Escape(_command) + @"\s*\n)";
            SendData(_command, true);
        }

        /// <summary>
        /// Returns the remembered forced reply only when the current buffer equals the text that
        /// was pending when that reply was first sent, so the same question gets the same answer
        /// again.
        /// </summary>
        private string GetForcedCommandToSend(string str)
        {
            if (_forceCurrentContinueCommand == null || str == null)
                return null;

            Tuple<string, string> responseKvp = null;
            if (_forceCurrentContinueCommand.TryGetValue(_command, out responseKvp))
            {
                if (responseKvp?.Item2 == str) //the response that triggered required input earlier
                {
                    return responseKvp?.Item1; //forced input
                }
            }
            return null;
        }

        /// <summary>
        /// When the prompt returns, the accumulated output is stored once. Output with the
        /// invalid-input marker is stored as unsupported, and output starting with '%' is stored as
        /// the device's own error. A pager prompt is answered with a space, and "Press Enter" with
        /// '\r'. Anything else may get a remembered forced reply.
        /// </summary>
        private void ProccessResponse(string str, System.Action<string, string> loging)
        {
            if (EndsWithDeviceName(str))
            {
                if (_complete)
                {
                    // After "exit", an invalid-input reply means the device rejected it, and
                    // HandleInvalidCommand answers with "logout".
                    if (_exiting && _rawData.ToString().LastIndexOf(_invalidInputStr) != -1)
                    {
                        HandleInvalidCommand(_rawData.ToString(), loging);
                        return;
                    }
                    if (loging != null) loging("ProccessResponse exit on _complete = true ", "");
                    return;
                }
                _complete = true;

                string result = _rawData.ToString();
                if (result.LastIndexOf(_invalidInputStr) != -1)
                {
                    HandleInvalidCommand(result, loging);
                }
                else if (result.StartsWith("%"))
                {
                    // The error text names the command, for example "'show x': % Unknown command".
                    string err = "'" + _command + "': " + result;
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
                else
                {
                    if (_results == null)
                    {
                        SendToOutput(result, Color.Empty, true);
                        SendCommandResult(result);
                    }
                    else
                    {
                        _results.SetAt(_curCmdIndex, result);
                    }
                }
                FinilizeProcessResponse(loging,result);
            }
            else if (EndsWithMore(str))
            {
                if (loging != null) loging("SendData(\" \", false) ", str);
                _tmpBuf = "";
                SendData(" ", false);
            }
            else if (IsPressEnterStr(str))
            {
                if (loging != null) loging("SendData(\"\\r\", false)", str);
                _tmpBuf = "";
                SendData("\r", false);
            }
            else
            {
                if (loging != null) loging("CLI: ProccessResponse ignored for command " +  _command + " and hostAddr= " + _hostAddr, str);
                string forcedResponse = GetForcedCommandToSend(str);
                if (forcedResponse != null)
                {
                    SendData(forcedResponse, false);
                }
            }
        }

        private void FinilizeProcessResponse(System.Action<string, string> loging, string result)
        {
            bool modif = false;
            FinilizeProcessResponseEx(loging, result, ref modif);
        }

        /// <summary>
        /// Moves to the next command or ends the session. GetAdditinalCommands is asked once, after
        /// the last planned command, with all results so far; only commands not yet in the list
        /// are appended, each once, and the delegate is cleared so it is never asked twice.
        /// </summary>
        private void FinilizeProcessResponseEx(System.Action<string, string> loging, string result, ref bool calledAgain)
        {
            // Example: with commands [a, b] and additional [b, c, c], the merged list is [a, b,
            // c], and the table is extended by 1.
            bool allCommandSent = AllCommandSent();
            if (allCommandSent && GetAdditinalCommands != null && _commands != null && _results != null)
            {
                var additional = GetAdditinalCommands(_commands, _results?.GetResults()?.Select(cur => cur?.Result)?.ToArray());
                if (additional != null && additional.Any())
                {
                    var merged = _commands.Concat(additional.Where(c => !_commands.Contains(c)).Distinct()).ToArray();
                    // The table grows by the number of commands actually appended.
                    if (merged.Length > _commands.Length)
                    {
                        _results.Extend(merged.Length - _commands.Length);
                        _commands = merged;
                        allCommandSent = false;
                    }
                    GetAdditinalCommands = null;
                }
            }

            // Advances to the next command. calledAgain tells the timer path to rearm for it.
            if (!allCommandSent)
            {
                _curCmdIndex++;
                _command = _commands[_curCmdIndex];
                _complete = false;
                if (loging != null) loging("ProccessResponse  _complete = false ", "");
                calledAgain = true;
                SendCommand();
            }
            else
            {
                // A multi-command run reports once here, with the full table. A single command was
                // already reported in ProccessResponse.
                if (_results != null)
                {
                    SendCommandResult(result);
                }
                if (loging != null) loging("ProccessResponse SendData(\"exit\", true) ", "");
                // The flag is set before "exit" is sent, so the reply to it is read as a
                // session-closing reply.
                _exiting = true;
                _rawData.Clear();
                SendData("exit", true);
            }
        }

        /// <summary>
        /// While exiting, an invalid reply clears the flag and sends "logout" once. Otherwise the
        /// current command is recorded as unsupported, either in its result slot or through the
        /// error callback.
        /// </summary>
        private void HandleInvalidCommand(string result, System.Action<string, string> loging)
        {
            if (_exiting)
            {
                _exiting = false;
                if (loging != null) loging("HandleInvalidCommand SendData(\"logout\", true) ", "");
                SendData("logout", true);
                return;
            }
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

        /// <summary>
        /// Resends the current command while the counter is still positive after decrementing,
        /// clearing _complete so its output is stored again.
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
        /// The state chooses the secret to send: the enable password after "enable", the login
        /// password otherwise. The buffers are cleared so the prompt is not matched again.
        /// </summary>
        private void HandlePasswordPrompt()
        {
            if (_connectionState == ConnectionState.eEnableCmdSent)
            {
                _connectionState = ConnectionState.eEnPasswordSent;
                _tmpBuf = "";
                SendData(_enablePassword, true);
            }
            else
            {
                _connectionState = ConnectionState.ePasswordSent;
                _tmpBuf = "";
                SendData(_password, true);
            }
            _rawData.Clear();
        }

        /// <summary>
        /// Example: "Password::" ends in two equal characters, so it is treated as banner text. A
        /// prompt ending in two spaces is treated the same way.
        /// </summary>
        private bool SuspectedAsBanner(string str)
        {
            //sometimes user name/password could be asked as an info
            //we just check that last char is not duplicated
            return str.Length > 2 && str[str.Length - 1] == str[str.Length - 2];
        }

        /// <summary>
        /// Backspaces are removed, then the plain prompt pattern is tried before the parenthesised
        /// one. Leading '#' characters are stripped, so "##sw#" becomes "sw#". A name made only of
        /// '#' is left unchanged.
        /// </summary>
        private bool ExtractDeviceName(string str)
        {
            if (str.Contains("\b"))
            {
                str = str.Replace("\b", "");
            }
            Match match = Regex.Match(str, _regExp_DeviceName);
            if (!match.Success)
            {
                match = Regex.Match(str, _regExp_DeviceName1);
            }
            // device name can have ()
            /* (VyOS Test Lab) */
            if (match.Success
                && !SuspectedAsBanner(str))
            {
                _deviceName = match.Groups["Result"].ToString();
                if (!string.IsNullOrEmpty(_deviceName) && _deviceName.Length > 1 && _deviceName[0] == '#')
                {
                    int index = 0;
                    for (index = 0; index < _deviceName.Length; index++)
                    {
                        if (_deviceName[index] != '#')
                            break;
                    }
                    if (index <= _deviceName.Length - 1)
                    {
                        Manager.LogInfo("_deviceName=" + _deviceName);
                        _deviceName = _deviceName.Substring(index);
                        Manager.LogInfo("Fixed _deviceName=" + _deviceName);
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the prompt appears anywhere in the text, not just at the end.
        /// </summary>
        private bool EndsWithDeviceName(string str)
        {
            return str.IndexOf(_deviceName) == -1 ? false : true;
        }

        private bool EndsWithMore(string str)
        {
            Match match = Regex.Match(str, _regExpSuffix_More);
            if (match.Success)
            {
                return true;
            }
            return false;
        }

        private bool IsPressEnterStr(string str)
        {
            return (str != null) && str.ToUpper().Contains(_ispressEnterStr.ToUpper());
        }

        private bool IsMoreEntriesYN(string str)
        {
            return ((str != null) && str.ToUpper().Contains(_moreEntriesYN.ToUpper()));
        }

        /// <summary>
        /// Returns the case-insensitive position of the last "Press Enter" prompt, or -1 when there
        /// is none or the text is null.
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
            return str.ToLower().Contains(_incorrectUsageRespStr.ToLower());
        }

        /// <summary>
        /// The built-in pattern is tried first. The patterns loaded by InitCliRegEx are tried only
        /// when it fails.
        /// </summary>
        private bool IsUsernamePrompted(string str)
        {
            bool result = Regex.Match(str, _regExp_UsernamePrompt).Success;
            if (!result && _userInputRegEx != null && _userInputRegEx.UserNameRegsEx != null)
            {
                result = Regex.Match(str, _userInputRegEx.UserNameRegsEx).Success;
            }
            return result;
        }

        private bool IsPasswordPrompted(string str)
        {
            bool result = Regex.Match(str, _regExp_PasswordPrompt).Success;
            if (!result && _userInputRegEx != null && _userInputRegEx.PasswordRegsEx != null)
            {
                result = Regex.Match(str, _userInputRegEx.PasswordRegsEx).Success;
            }
            return result;
        }

        /// <summary>
        /// The error goes to _onCommandResult with an empty result, posted to the captured context
        /// when called from another thread. OnMultiCommandCallcack is called directly, even after
        /// Destroy.
        /// </summary>
        private void SendErrorCallback(string err)
        {
            if ((_onCommandResult != null) && !_isDestroyed)
            {
                if (_syncContext != null && _syncContext != SynchronizationContext.Current)
                {
                    _syncContext.Post((e) =>
                    {
                        _onCommandResult("", err, _reqId);
                    }, null);
                    
                }
                else
                    _onCommandResult("", err, _reqId);
            }
            if (OnMultiCommandCallcack != null)
                OnMultiCommandCallcack(new MultiCommandCallbackData() { Error = err }, _reqId);

        }

        /// <summary>
        /// Delivers a result only while the instance is alive. The multi-command callback receives
        /// the live results table and the command list.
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
                    
                     _syncContext.Post((e) =>
                    {
                        _onCommandResult(result, "", _reqId);
                     }, null);
                    
                }
                else
                    _onCommandResult(result, "", _reqId);
            }

            if (OnMultiCommandCallcack != null)
            {
                var resultData = new MultiCommandCallbackData() { Result = _results.GetResults(), Commands = _commands };
                OnMultiCommandCallcack(resultData, _reqId);
            }
        }

        /// <summary>
        /// Result text and log text go to different methods of the sink. After Destroy, nothing is
        /// written.
        /// </summary>
        private void SendToOutput(string data, Color color, bool isResult = false)
        {
            if (_output != null && !_isDestroyed)
            {
                if (!isResult)
                    _output.UptateText(data, color);
                else
                    _output.UpdateTextResult(data);
            }
        }
        
        /// <summary>
        /// Slots stay null until SetAt fills them, and GetResults hands out the live array itself.
        /// </summary>
        private class CmdResult
        {
            ResultData[] _resultDataArr;
            public CmdResult(int size) 
            {
                _resultDataArr = new ResultData[size];
            }
            /// <summary>
            /// Grows the array by copying the existing slots. An increment of zero or less does
            /// nothing.
            /// </summary>
            public void Extend(int increment)
            {
                if(increment <= 0) { return; }
                ResultData[] resultDataArr = new ResultData[_resultDataArr.Length + increment];
                for (int i = 0; i < _resultDataArr.Length; i++)
                {
                    resultDataArr[i] = _resultDataArr[i];
                }
                _resultDataArr = resultDataArr;
            }
            /// <summary>
            /// Writes both fields, so storing a result clears any earlier error in that slot. An
            /// index past the end returns false.
            /// </summary>
            public bool SetAt(int index, string result = null, string error = null)
            {
                bool bResult = false;
                if (index < _resultDataArr.Length)
                {
                    if (_resultDataArr[index] == null)
                    {
                        _resultDataArr[index] = new ResultData();
                    }
                    _resultDataArr[index].Result = result;
                    _resultDataArr[index].Error = error;
                    bResult = true;
                }
                return bResult;
            }
            public bool GetAt(int index, out string result, out string error)
            {
                result = "";
                error = "";
                bool bResult = false;
                if (index < _resultDataArr.Length
                    && _resultDataArr[index] != null)
                {
                    result = _resultDataArr[index].Result;
                    error = _resultDataArr[index].Error;
                    bResult = true;
                }
                return bResult;
            }

            /// <summary>
            /// Returns the first filled slot without an error at or after startIndex, or -1 when
            /// none exists.
            /// </summary>
            public int FindFirstNonError(int startIndex = 0)
            {
                for (int i = startIndex; i < _resultDataArr.Length; i++)
                {
                    if (_resultDataArr[i] != null
                        && string.IsNullOrEmpty(_resultDataArr[i].Error))
                    {
                        return i;
                    }
                }
                return -1;
            }

            public ResultData[] GetResults()
            {
                return _resultDataArr;
            }
        }

        /// <summary>
        /// The error callback runs before the output is logged.
        /// </summary>
        public void OnError(int reqId, int errCode, string description)
        {
            SendErrorCallback(description);
            if (_output != null)
            {
                SendToOutput(Environment.NewLine + "Error Received: ", Color.Blue);
                SendToOutput("errCode = " + errCode.ToString() + ", description = " + description, Color.Red);
            }
        }

        /// <summary>
        /// NUL characters are removed first so they cannot break the matching. Progress reports
        /// this instance's _reqId rather than the reqId argument.
        /// </summary>
        public void OnReceive(int reqId, string data, System.Action<string,string> loging)
        {
            if (data.IndexOf("\0") != -1)
            {
                data = data.Replace("\0", "");
            }
            if (_output != null)
            {
                SendToOutput(Environment.NewLine + "Received data: ", Color.Blue);
                SendToOutput("'" + data + "'", Color.Empty);
            }
            if (_onProgress != null)
            {
                _onProgress(_reqId);
            }
            HandleData(data, loging);
        }

        /// <summary>
        /// Reports an error only if the current command never completed. A session that ended with
        /// "exit" after stored output stays silent.
        /// </summary>
        public void OnDisconnected(int reqId, int errCode, string description)
        {
            if (!_complete)
            {
                SendErrorCallback("Disconnected. errCode = " + errCode.ToString() + ", description = " + description);
            }
            if (_output != null)
            {
                SendToOutput(Environment.NewLine + "Disconnected.", Color.Blue);
                SendToOutput("errCode = " + errCode.ToString() + ", description = " + description, Color.Brown);
            }
        }

    }
}
