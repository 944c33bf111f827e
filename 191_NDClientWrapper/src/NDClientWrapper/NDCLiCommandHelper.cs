/*
 * Runs a command-line session against a network device over SSH or Telnet. It answers username and
 * password prompts, enters enable mode when asked to, then sends one command or a list of commands
 * in order. For each command it collects output until the device prompt shows again, paging
 * through "More" prompts on the way. The client wrapper pushes text into OnReceive, and HandleData
 * buffers it and hands it to a handler chosen by _connectionState. The handlers share _tmpBuf,
 * _rawData, _deviceName and _curCmdIndex, and report back through the result callback and the
 * optional IClientOutput. Connect or RunMultiCmd must run before any data arrives, because they
 * reset the buffers and the state.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace NDClientWrapper
{
    public class NDCLiCommandHelper : BaseICLiCommandHelper
    {
        /// <summary>
        /// This class contains a result of one or multiple CLI operation.
        /// In case of multiple commands it saves response data according to order.
        /// For multiple commands - Operation is considered SUCCEEDED if it was a successful response as at least ONE of the commands.  
        /// </summary>
        private class CmdResult
        {
            /// <summary>
            /// Holds what one command slot produced. Either property can stay null when SetAt was
            /// never given that value.
            /// </summary>
            private class ResultData
            {
                public String Result { get; set; }
                public String Error { get; set; }
            }

            /// <summary>
            /// Has one slot per command, in the order the commands were sent. A slot stays null
            /// until SetAt writes it.
            /// </summary>
            private ResultData[] _resultDataArr;

            public CmdResult(int size)
            {
                _resultDataArr = new ResultData[size];
            }
            /// <summary>
            /// Creates the slot on first use and overwrites only the arguments that are non-null,
            /// so a later call can add an error without clearing the stored output. It returns
            /// false and stores nothing when index is at or past the array length.
            /// </summary>
            public bool SetAt(int index, String result = null, String error = null)
            {
                bool res = false;
                if (index < _resultDataArr.Length)
                {
                    if (_resultDataArr[index] == null)
                    {
                        _resultDataArr[index] = new ResultData();
                    }
                    if (result != null)
                    {
                        _resultDataArr[index].Result = result;
                    }
                    if (error != null)
                    {
                        _resultDataArr[index].Error = error;
                    }
                    res = true;
                }
                return res;
            }
            /// <summary>
            /// Returns false with both outputs set to "" when the index is past the end or the slot
            /// was never written. A written slot can still hand back null for a field that was
            /// never set.
            /// </summary>
            public bool GetAt(int index, out String result, out String error)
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
            /// Returns the first written slot whose Error is null or empty, or -1. For example,
            /// slots [error, ok, null] give 1, and [error, null] give -1.
            /// </summary>
            public int FindFirstNonError(int startIndex = 0)
            {
                for (int i = startIndex; i < _resultDataArr.Length; i++)
                {
                    if (_resultDataArr[i] != null && String.IsNullOrEmpty(_resultDataArr[i].Error))
                    {
                        return i;
                    }
                }
                return -1;
            }
        }

        private CommandResultCallback _onCommandResult;
        private ProgressCallback _onProgress;
        private CLIServerVersionInfo _cLIServerVersionInfo;

        /// <summary>
        /// Holds the command list for multi-command runs. It stays null on the single-command path
        /// through Connect, which AllCommandSent treats as "last command".
        /// </summary>
        private String[] _commamds;
        /// <summary>
        /// Null selects single-command mode, where each result goes straight to the callback.
        /// Non-null means results are stored per index and read back through GetCommandResult.
        /// </summary>
        private CmdResult _results;
        private int _curCmdIndex;
        /// <summary>
        /// Matches a pager prompt at the end of the buffer, either a dashed "--More--" or "--
        /// (more) --&gt;" form, or the reverse-video escape form "\x1B[7m--More--\x1B[m".
        /// </summary>
        private String _regExpSuffix_More = @"(.*-{2,}\s*\(?[M|m]ore.*\)?\s*-{2,}>?\s*$)|(\x1B\[7m--More--\x1B\[m\s*$)";
        /// <summary>
        /// Matches backspace, space, backspace runs, which a console emits to erase text such as a
        /// pager prompt, so they can be removed from captured output.
        /// </summary>
        private string _regExp_ConsolChars = @"(\x08+\x20+\x08+)"; 
        /// <summary>
        /// Captures a trailing prompt such as "Router#" or "sw&gt; (enable)" into the Result group.
        /// It must sit at the very end of the buffer.
        /// </summary>
        private string _regExp_DeviceName = @"\s*(?<Result>\S+[>|#]\s*(\(enable\))?\s*)$";
        /// <summary>
        /// Handles prompts that begin with a parenthesised name, such as "(Ctrl Name) &gt;", which
        /// the first prompt pattern cannot match because of the space inside.
        /// </summary>
        private string _regExp_DeviceName1 = @"\s*(?<Result>\(\S+\s*\S*\)\s*[>|#]\s*(\(enable\))?\s*)$";
        private string _regExp_UsernamePrompt = @"([U|u]sername:|login:)\s*$";
        private string _regExp_PasswordPrompt = @"([P|p]assword:)\s*$";
        /// <summary>
        /// Checks the captured prompt: "Router#" or "x&gt; (enable)" count as enable mode, and
        /// "Router&gt;" does not.
        /// </summary>
        private String _regExp_EnableModeIndicator = @"((#|(\(enable\)))\s*)$";

        private string _enableCommand = "enable";
        private string _invalidInputStr = "% Invalid input detected at '^' marker";
        private string _incorrectUsageRespStr = "Incorrect usage.  Use the '?' or <TAB> key to list commands";
        private string _ispressEnterStr = "Press Enter to continue";
        private string _moreEntriesYN = "Would you like to display more entries? (y/n)";

        /// <summary>
        /// Counter used by DoLoop; with a starting value of 1000 and decrement-before-test, DoLoop
        /// resends at most 999 times.
        /// </summary>
        private int _loopCount = 1000;
        private ConnectionState _connectionState;

        private BaseCliClientWrapper _client;
        /// <summary>
        /// Set only by ExtractDeviceName. EndsWithDeviceName and IsDeviceInEnableMode read it, so
        /// it must be set before output is processed.
        /// </summary>
        private String _deviceName;
        /// <summary>
        /// Holds the trailing partial line of received text, which is usually where a prompt sits
        /// because prompts do not end with a newline.
        /// </summary>
        private String _tmpBuf;
        /// <summary>
        /// Holds completed lines for the current stage. It is cleared at each login step and before
        /// each command, so at the end it holds only that command's output.
        /// </summary>
        private StringBuilder _rawData;
        private String _userName;
        private String _password;
        private String _enablePassword;
        private String _command;
        private String _commandRegExp;
        private int _reqId;
        private int? _port;
        private bool _enPasswordNeeded;
        /// <summary>
        /// Becomes true once the current command's prompt has been seen. This stops a second
        /// processing of the same result, and it keeps OnDisconnected quiet after the final "exit".
        /// </summary>
        private bool _complete;
        /// <summary>
        /// Set by SendCommand so that the device's echo of the command is removed from the output
        /// once, the first time it appears in a completed line.
        /// </summary>
        private bool _bClearCommandEcho;
        private IClientOutput _output;
        /// <summary>
        /// Captured from the creating thread by the function-pointer constructor the first time it
        /// runs. RunMultiCmd then copies it into _syncContext so callbacks can be posted back to
        /// that thread.
        /// </summary>
        private static SynchronizationContext _syncContextStatic;
        private SynchronizationContext _syncContext;
        private bool _isDestroyed;

        private const String ERR_WRONG_ENABLE_PASSWORD = "ND: Wrong EnablePassword";
        private const String ERR_AUTHENTICATION_FAILED = "ND: Login authentication failed";
        private const String ERR_ENABLE_PASSWORD_MISSING = "ND: EnablePassword is missing";

        /// <summary>
        /// Any protocolType other than "SSH" gets the Telnet wrapper. The receive lambda drops the
        /// wrapper's third argument, and the version-info lambda only stores the value.
        /// </summary>
        public NDCLiCommandHelper(string protocolType)
        {
            // Runs first so that the constructors chained after this one can replace the default
            // callbacks with their own arguments.
            InitPrivCallbacks();

            if (protocolType == "SSH")
                _client = Manager.CreateSSHWrapper();
            else //Telnet
                _client = new NDTelnetClientWrapper();

            _client.InitCallbacks((int v1, int v2, string v3) =>
            {
                OnError(v1, v2, v3);
            },
                            (int v1, string v2, Action<String, String> v3) =>
                            {
                                OnReceive(v1, v2);
                            },
                            (int v1, int v2, string v3) =>
                            {
                                OnDisconnected(v1, v2, v3);
                            },
                            (int c1, CLIServerVersionInfo c2) =>
                            {
                                _cLIServerVersionInfo = c2;
                            }
                            );
        }

        public NDCLiCommandHelper(BaseCliClientWrapper client, IClientOutput clientOutput = null)
        {
            InitPrivCallbacks();

            _output = clientOutput;

            _client = client;

            _client.InitCallbacks((int v1, int v2, string v3) =>
            {
                OnError(v1, v2, v3);
            },
                            (int v1, string v2, Action<String, String> v3) =>
                            {
                                OnReceive(v1, v2);
                            },
                            (int v1, int v2, string v3) =>
                            {
                                OnDisconnected(v1, v2, v3);
                            },
                            (int c1, CLIServerVersionInfo c2) =>
                            {
                                _cLIServerVersionInfo = c2;
                            }
                            );
        }

        /// <summary>
        /// Returns true in single-command mode or when the current index is the last one. For
        /// example, with 3 commands, index 1 gives 2 &lt; 3 and so false, while index 2 gives true.
        /// </summary>
        private bool AllCommandSent()
        {
            if (_commamds == null)
            {
                return true;
            }
            if (_curCmdIndex + 1 < _commamds.Length)
            {
                return false;
            }
            return true;
        }

        public NDCLiCommandHelper(string protocolType, CommandResultCallback onCommandResult, ProgressCallback onProgress) : this(protocolType)
        {
            _onCommandResult = onCommandResult;
            _onProgress = onProgress;
        }

        /// <summary>
        /// Turns native function pointers into delegates. A zero pointer keeps the default callback
        /// that InitPrivCallbacks installed.
        /// </summary>
        public NDCLiCommandHelper(string protocolType, IntPtr onCommandResult, IntPtr onProgress)
            : this(protocolType)
        {
            if (onCommandResult != IntPtr.Zero)
            {
                _onCommandResult = (CommandResultCallback)Marshal.GetDelegateForFunctionPointer(onCommandResult, typeof(CommandResultCallback));
            }
            if (onProgress != IntPtr.Zero)
            {
                _onProgress = (ProgressCallback)Marshal.GetDelegateForFunctionPointer(onProgress, typeof(ProgressCallback));
            }

            if (_syncContextStatic == null)
            {
                _syncContextStatic = SynchronizationContext.Current;
            }
        }

        /// <summary>
        /// An empty array returns at once, with no connection and no callback. Otherwise the
        /// session starts with the first command, and ProccessResponse moves on to the others.
        /// </summary>
        public override void RunMultiCmd(string hostAddr, string userName, string password, string enPassword, bool enPasswordNeeded, String[] commands, int timeout, int reqId, int? port, ExtendedCLParams extendedCLParams)
        {
            if (commands.Length == 0)
                return;

            _syncContext = _syncContextStatic;
            _commamds = commands;
            _results = new CmdResult(_commamds.Length);
            _curCmdIndex = 0;

            Connect(hostAddr, userName, password, enPassword, enPasswordNeeded, commands[0], timeout, reqId, port, extendedCLParams);
        }

        /// <summary>
        /// True when at least one command stored a result with no error text.
        /// </summary>
        public override bool ContainsValidResponse()
        {
            bool ret = false;
            if (_results != null)
            {
                ret = _results.FindFirstNonError() != -1;
            }
            return ret;
        }

        /// <summary>
        /// Requires that RunMultiCmd created _results; on the single-command path _results is null
        /// and this call throws.
        /// </summary>
        public override bool GetCommandResult(int cmdIndex, out string result, out string error)
        {
            return _results.GetAt(cmdIndex, out result, out error); ;
        }

        //=======================================================================================

        public override void Connect(string hostAddr, string userName, string password, String enPassword, bool enPasswordNeeded, string command, int timeout, int reqId, int? port, ExtendedCLParams extendedCLParams)
        {
            // Resets per-session state, because the same instance can connect again.
            // _connectionState goes back to the enum's default value.
            _userName = userName;
            _password = password;
            _enablePassword = enPassword;
            _enPasswordNeeded = enPasswordNeeded;
            _command = command;
            _reqId = reqId;
            _port = port;
            _complete = false;
            _connectionState = default(ConnectionState);
            _tmpBuf = "";

            // In debug mode with no output supplied, a file writer named from the host and the
            // command records the session.
            if (_output == null && _isDebugMode)
            {
                _output = new FileWriterClientTester(hostAddr + "_" + command);
            }

            _rawData = new StringBuilder();


            _client.Connect(hostAddr, userName, password, timeout, reqId, port, false);
        }

        public override void Disconnect()
        {
            _client.Disconnect(true);
        }

        //=======================================================================================

        public override void Destroy()
        {
            // Set before anything else so that callbacks and output writes that arrive later are
            // suppressed.
            _isDestroyed = true;
            if (_output != null)
            {
                _output.Cleanup();
                _output = null;
            }
            // The timeconsuming Destroy is moved to task so the parent thread could stop with less delay.
            Task.Factory.StartNew(() =>
            {
                System.Diagnostics.Trace.WriteLine("NDCLiCommandHelper.Destroy Start");
                try
                {
                    // Exceptions from the client's disconnect or destroy are swallowed so the
                    // background task always finishes.
                    if (_client != null)
                    {
                        _client.Disconnect(true);
                        _client.Destroy();
                        _client = null;
                    }
                }
                catch (Exception)
                { }
                System.Diagnostics.Trace.WriteLine("NDCLiCommandHelper.Destroy End");
            });
        }

        public override void DebugSendData(string str)
        {
            SendData(str, false);
        }

        private void InitPrivCallbacks()
        {
            _onCommandResult = _onCommandResultStatic;
            _onProgress = _onProgressStatic;
        }

        /// <summary>
        /// Splits each chunk at its last LF, or at its last CR when no LF is present. Everything
        /// before the split is complete text: it is joined to the earlier partial line, stripped of
        /// the command echo and of console erase runs, and appended to _rawData. The rest becomes
        /// the new _tmpBuf. For example, after SendCommand with _tmpBuf "", the chunk "show
        /// ver\nline1\nRouter#" puts "line1\n" into _rawData and leaves "Router#" in _tmpBuf for
        /// the state handler.
        /// </summary>
        private void HandleData(String data)
        {
            int idx = data.LastIndexOf("\n");

            if (idx == -1)
            {
                idx = data.LastIndexOf("\r");
            }

            if (idx != -1)
            {
                _tmpBuf += data.Substring(0, idx + 1);

                // The echo regex runs on the joined buffer, so an echo split across two chunks is
                // still removed once both halves have arrived.
                if (_bClearCommandEcho && Regex.Match(_tmpBuf, _commandRegExp).Success)
                {
                    _tmpBuf = Regex.Replace(_tmpBuf, _commandRegExp, "");
                    _bClearCommandEcho = false;
                }
                _tmpBuf = Regex.Replace(_tmpBuf, _regExp_ConsolChars, "");
                _rawData.Append(_tmpBuf);

                if (data.Length > idx + 1)
                {
                    _tmpBuf = data.Substring(idx + 1);
                }
                else
                {
                    _tmpBuf = "";
                }
            }
            else
            {
                _tmpBuf += data;
            }

            // Handlers receive only the partial trailing line. States not listed here just keep
            // buffering.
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
                    ProccessResponse(_tmpBuf);
                    break;
                case ConnectionState.eEnableCmdSent:
                    HandleEnableResponse(_tmpBuf);
                    break;
                case ConnectionState.eEnPasswordSent:
                    HandleEnPasswordResponse(_tmpBuf);
                    break;
            }
        }

        /// <summary>
        /// The checks run in order. A second username prompt after sending the name means the login
        /// failed. The first username prompt sends the name. A password prompt sends the password,
        /// even if no username was asked for. A device prompt with no credential prompt counts as
        /// logged in.
        /// </summary>
        private void HandleLogon(String data)
        {
            if (_connectionState == ConnectionState.eUsernameSent && IsUsernamePrompted(data))
            {
                // The state is left unchanged and no disconnect is sent here, so the session stays
                // open after reporting the failure.
                SendToOutput(Environment.NewLine + ERR_AUTHENTICATION_FAILED, Color.Red);
                SendErrorCallback(ERR_AUTHENTICATION_FAILED);
            }
            else if (_connectionState == ConnectionState.eWaitingUserName && IsUsernamePrompted(data))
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
        /// Some devices enter enable mode without asking for a password. When no password prompt
        /// follows "enable", the text is checked as if the password had already been answered.
        /// </summary>
        private void HandleEnableResponse(String str)
        {
            if (IsPasswordPrompted(str))
            {
                HandlePasswordPrompt();
            }
            else
            {
                HandleEnPasswordResponse(str);
            }
        }

        /// <summary>
        /// A password prompt asked again means the enable password was rejected. A prompt that
        /// lacks "#" or "(enable)" means enable mode was not reached. Only a prompt in enable mode
        /// sends the command.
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

        private bool IsDeviceInEnableMode()
        {
            return (Regex.Match(_deviceName, _regExp_EnableModeIndicator)).Success;
        }

        /// <summary>
        /// Any username or password prompt after the password was sent means the login was refused.
        /// </summary>
        private void HandlePasswordResponse(String str)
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
        /// Clears banner and login text so it cannot leak into the first command's output.
        /// </summary>
        private void OnConnectedDetected()
        {
            _rawData.Clear();

            // When the prompt already shows enable mode, the "enable" step is skipped even if it
            // was requested.
            if (_enPasswordNeeded && !IsDeviceInEnableMode())
            {
                if (!String.IsNullOrEmpty(_enablePassword))
                {
                    _connectionState = ConnectionState.eEnableCmdSent;
                    SendData(_enableCommand, true);
                }
                //Send error callback if EnablePassword is missing.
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
        /// The newline is optional so that the pager can be answered with a bare space. When
        /// bHideInOutput is set, only the logged copy is masked, and the real value is still sent.
        /// </summary>
        private void SendData(String str, bool bAddNewline, bool bHideInOutput = false)
        {
            if (bAddNewline)
                _client.SendData(str + "\n");
            else
                _client.SendData(str);

            SendToOutput(Environment.NewLine + "Sending data: ", Color.Green);
            SendToOutput("'" + (bHideInOutput ? "********" : str) + "'" + Environment.NewLine, Color.Purple);
        }

        private void SendCommand()
        {
            _rawData.Clear();
            _tmpBuf = "";
            _connectionState = ConnectionState.eConnected;
            _bClearCommandEcho = true;
            // Regex.Escape makes characters such as '.' or '|' in the command match literally. The
            // trailing \s*\n removes the echoed line together with its line ending.
            _commandRegExp = "(" + Regex.Escape(_command) + @"\s*\n)";
            SendData(_command, true);
        }

        /// <summary>
        /// Runs on each received chunk in eConnected. The prompt test looks for _deviceName
        /// anywhere in the partial line. The output is classified in order: the "Invalid input"
        /// marker anywhere means unsupported; text starting with "%" means a device error; anything
        /// else is a result. In single mode each outcome goes straight to the callback. In multi
        /// mode it is stored at _curCmdIndex.
        /// </summary>
        private void ProccessResponse(String str)
        {
            if (EndsWithDeviceName(str) == true)
            {
                if (_complete == false)
                {
                    _complete = true;
                    String dataResult = _rawData.ToString();

                    if (dataResult.LastIndexOf(_invalidInputStr) != -1)
                    {
                        String errM = "The command '" + _command + "' is not supported by the device";
                        if (_results == null)
                        {
                            SendToOutput(errM, Color.Empty);
                            SendErrorCallback(errM);
                        }
                        else
                        {
                            _results.SetAt(_curCmdIndex, dataResult, errM);
                        }
                    }
                    else if (dataResult.StartsWith("%"))
                    {
                        String errM = "'" + _command + "': " + dataResult;
                        if (_results == null)
                        {
                            SendToOutput(errM, Color.Empty);
                            SendErrorCallback(errM);
                        }
                        else
                        {
                            _results.SetAt(_curCmdIndex, dataResult, errM);
                        }
                    }
                    else
                    {
                        if (_results == null)
                        {
                            SendToOutput(dataResult, Color.Empty, true);
                            SendCommandResult(dataResult);
                        }
                        else
                        {
                            _results.SetAt(_curCmdIndex, dataResult, null);
                        }
                    }

                    // After the last command, multi mode sends one callback carrying dataResult,
                    // which is the last command's output. It then sends "exit" and leaves
                    // _complete true, so the disconnect that follows raises no error.
                    if (AllCommandSent())
                    {
                        if (_results != null)
                        {
                            SendCommandResult(dataResult);
                        }
                        SendData("exit", true);
                    }
                    else
                    {
                        // Moves to the next command. _complete must be reset, or the next prompt
                        // would be ignored.
                        _curCmdIndex += 1;
                        _command = _commamds[_curCmdIndex];
                        _complete = false;
                        SendCommand();
                    }
                }
            }
            else
            {
                // At a pager prompt the partial line is dropped so the prompt text never reaches
                // _rawData, and a space without a newline asks for the next page.
                if (EndsWithMore(str))
                {
                    _tmpBuf = "";
                    SendData(" ", false);
                }
            }
        }

        private void DoLoop()
        {
            _loopCount -= 1;
            if (_loopCount > 0)
            {
                _complete = false;
                SendCommand();
            }
        }

        /// <summary>
        /// Which password is sent depends on the state: after "enable" it is the enable password,
        /// otherwise the login password. Both are masked in the output log.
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

        //ADSL device can send banner in a form of "#####...###" which could be wrongly detected as deviceName
        private bool SuspectedAsBanner(String str)
        {
            
            // Compares the last two characters. "#####" gives true and is rejected as a prompt,
            // while "Router#" ends in 'r','#' and gives false.
            return ((str.Length > 2) && (str[str.Length - 1] == str[str.Length - 2]));
        }

        /// <summary>
        /// Backspaces are removed before matching so that erased characters do not hide the prompt.
        /// The captured Result group, including any trailing spaces and "(enable)", becomes
        /// _deviceName.
        /// </summary>
        private bool ExtractDeviceName(String str)
        {
            if (str.Contains("\b"))
                str = str.Replace("\b", "");

           Match m = Regex.Match(str, _regExp_DeviceName);
            if (!m.Success)
            {
                m = Regex.Match(str, _regExp_DeviceName1);
            }

            if (m.Success)
            {
                if (!SuspectedAsBanner(str))
                {
                    _deviceName = m.Groups["Result"].ToString();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Despite the name, this is a substring test anywhere in the string. It throws if
        /// _deviceName was never set.
        /// </summary>
        private bool EndsWithDeviceName(String str)
        {
            return (str.IndexOf(_deviceName) != -1);
        }

        private bool EndsWithMore(String str)
        {
            Match m = Regex.Match(str, _regExpSuffix_More);
            return (m.Success);
        }

        /// <summary>
        /// Case-insensitive containment test. A null string gives false.
        /// </summary>
        private bool IsPressEnterStr(String str)
        {
            if (str == null)
                return false;

            return (str.ToUpper().Contains(_ispressEnterStr.ToUpper()));
        }

        private bool IsMoreEntriesYN(String str)
        {
            if (str == null)
                return false;

            return (str.ToUpper().Contains(_moreEntriesYN.ToUpper()));
        }

        /// <summary>
        /// Returns the last case-insensitive position of the "Press Enter" text, or -1 for null or
        /// no match.
        /// </summary>
        private int GetIsPressIndexStr(String str)
        {
            if (str == null)
                return (-1);

            return (str.ToUpper().LastIndexOf(_ispressEnterStr.ToUpper()));
        }

        private bool IsIncorrectUsage(String str)
        {
            return (str.ToLower().Contains(_incorrectUsageRespStr.ToLower()));
        }

        /// <summary>
        /// The built-in pattern is tried first. The extra pattern in _userInputRegEx is used only
        /// when the built-in one fails and the extra one is set.
        /// </summary>
        private bool IsUsernamePrompted(String str)
        {
            bool isPrompted = (Regex.Match(str, _regExp_UsernamePrompt)).Success;
            if (!isPrompted && _userInputRegEx != null && _userInputRegEx.UserNameRegsEx != null)
            {
                isPrompted = (Regex.Match(str, _userInputRegEx.UserNameRegsEx)).Success;
            }
            return isPrompted;
        }

        private bool IsPasswordPrompted(String str)
        {
            bool isPrompted = (Regex.Match(str, _regExp_PasswordPrompt)).Success;
            if (!isPrompted && _userInputRegEx != null && _userInputRegEx.PasswordRegsEx != null)
            {
                isPrompted = (Regex.Match(str, _userInputRegEx.PasswordRegsEx)).Success;
            }
            return isPrompted;
        }
        /// <summary>
        /// Does nothing after Destroy or when no callback is set. When a captured context exists
        /// and differs from the current thread's, the call is posted asynchronously; otherwise it
        /// runs inline. The result argument is passed as "".
        /// </summary>
        private void SendErrorCallback(String err)
        {
            if (_onCommandResult != null && !_isDestroyed)
            {
                if (_syncContext != null && _syncContext != SynchronizationContext.Current)
                {
                    _syncContext.Post((c) => { _onCommandResult("", err, _reqId); }, null);
                }
                else
                {
                    _onCommandResult("", err, _reqId);
                }
            }
        }

        /// <summary>
        /// Same dispatch rules as SendErrorCallback, with the error argument passed as "".
        /// </summary>
        private void SendCommandResult(String result)
        {
            if (_onCommandResult != null && !_isDestroyed)
            {
                if (_syncContext != null && _syncContext != SynchronizationContext.Current)
                {
                    _syncContext.Post((c) => { _onCommandResult(result, "", _reqId); }, null);
                }
                else
                {
                    _onCommandResult(result, "", _reqId);
                }
            }
        }

        /// <summary>
        /// Results go to UpdateTextResult, and all other text goes to UptateText with its colour.
        /// </summary>
        private void SendToOutput(String data, Color color, bool isResult = false)
        {
            if (_output != null && !_isDestroyed)
            {
                if (isResult)
                {
                    _output.UpdateTextResult(data);
                }
                else
                {
                    _output.UptateText(data, color);
                }

            }
        }

        //CLi client oject callbacks
        public void OnError(int reqId, int errCode, string description)
        {
            // Reports the wrapper error through the callback without changing _connectionState or
            // disconnecting.
            SendErrorCallback("Error Received: errCode = " + errCode.ToString() + ", description = " + description);
            if (_output != null)
            {
                SendToOutput(Environment.NewLine + "Error Received: ", Color.Blue);
                SendToOutput("errCode = " + errCode.ToString() + ", description = " + description, Color.Red);
            }
        }

        /// <summary>
        /// NUL characters are removed before logging and parsing. The progress ping uses the stored
        /// _reqId, not the reqId argument.
        /// </summary>
        public void OnReceive(int reqId, string data)
        {
            if (data.IndexOf("\0") != -1)
                data = data.Replace("\0", "");

            if (_output != null)
            {
                SendToOutput(Environment.NewLine + "Received data: ", Color.Blue);
                SendToOutput("'" + data + "'", Color.Empty);
            }

            if (_onProgress != null)
            {
                _onProgress(_reqId, null);
            }
            HandleData(data);
        }

        public void OnDisconnected(int reqId, int errCode, string description)
        {
            // A disconnect during login or before a command's prompt came back is reported as an
            // error. A disconnect after a failed login can therefore add a second error callback.
            if (_complete == false)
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

    public class AdditinalCommans
    {
        public IEnumerable<string> Commands { get; set; }
        public bool ToInvokeEnable { get; set; }
    }
}
