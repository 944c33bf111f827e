/*
 * Drives one interactive CLI session over SSH or Telnet: it logs on, optionally enters enable
 * mode, sends one command or a list of commands in turn, and collects each command's text up to
 * the next device prompt. The client wrapper pushes raw text into OnReceive, which feeds
 * HandleData; HandleData keeps an unfinished trailing line in _tmpBuf and dispatches on
 * _connectionState to the logon, password, enable and response handlers. Each handler advances the
 * state and sends the next input, so the session moves forward only as the device replies. Results
 * and errors go out through _onCommandResult, posted to a captured SynchronizationContext when one
 * is set. A copy of all traffic is written to an optional IClientOutput.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;

namespace NDClientWrapper
{
    /// <summary>
    /// State machine that turns a raw character stream from a CLI client into per-command results;
    /// one instance handles one session at a time because all progress lives in instance fields.
    /// </summary>
    public class NDCLiCommandHelper : BaseICLiCommandHelper
    {
        /// <summary>
        /// Receives (result, error, reqId); on success error is "", on failure result is "".
        /// </summary>
        private CommandResultCallback _onCommandResult;
        private ProgressCallback _onProgress;
        private int _loopCount = 1000;
        /// <summary>
        /// Command list for RunMultiCmd; null when only Connect has been used, which AllCommandSent
        /// treats as "nothing left to send".
        /// </summary>
        private string[] _commamds;
        /// <summary>
        /// Per-command result slots; stays null in single-command use, and ProccessResponse uses
        /// that null to choose between reporting at once and storing.
        /// </summary>
        private CmdResult _results;
        private int _curCmdIndex = 0;

        /// <summary>
        /// Shared by all instances and filled only by the IntPtr constructor, from the context
        /// current when the first such instance is built.
        /// </summary>
        private static SynchronizationContext _syncContextStatic;
        /// <summary>
        /// Copied from the static context at each RunMultiCmd; when null, callbacks run on the
        /// thread that received the data.
        /// </summary>
        private SynchronizationContext _syncContext;

        /// <summary>
        /// Any value other than the exact string "SSH", including "ssh" or null, selects the Telnet
        /// wrapper.
        /// </summary>
        public NDCLiCommandHelper(string protocolType)
        {
            // Sets default callbacks first so the chained constructors can overwrite them
            // afterwards.
            InitPrivCallbacks();

            if (protocolType == "SSH")
            {
                _client = Manager.CreateSSHWrapper();
            }
            else
            {
                _client = new NDTelnetClientWrapper();
            }

            // The receive adapter drops the wrapper's third argument and forwards only the request
            // id and text.
            _client.InitCallbacks(OnError, (reqId, data, callback) => { OnReceive(reqId, data); }, OnDisconnected);
        }
        /// <summary>
        /// Uses an existing client wrapper; clientOutput, when given, receives the traffic log and
        /// is also kept in debug mode instead of a new file writer.
        /// </summary>
        public NDCLiCommandHelper(BaseCliClientWrapper client, IClientOutput clientOutput = null)
        {
            InitPrivCallbacks();

            _output = clientOutput;

            _client = client;
            _client.InitCallbacks(OnError, (reqId, data, callback) => { OnReceive(reqId, data); }, OnDisconnected);
        }
        public NDCLiCommandHelper(string protocolType, CommandResultCallback onCommandResult, ProgressCallback onProgress)
            : this(protocolType)
        {
            _onCommandResult = onCommandResult;
            _onProgress = onProgress;
        }
        /// <summary>
        /// Returns true when _curCmdIndex points at the last command, e.g. with 3 commands index 1
        /// gives 2 &lt; 3 so false, and index 2 gives true.
        /// </summary>
        private bool AllCommandSent()
        {
            if (_commamds == null)
                return true;
            if (_curCmdIndex + 1 < _commamds.Length)
                return false;
            return true;
        }

        /// <summary>
        /// Accepts native function pointers; a zero pointer keeps the default callback set by
        /// InitPrivCallbacks instead of clearing it.
        /// </summary>
        public NDCLiCommandHelper(string protocolType, IntPtr onCommandResult, IntPtr onProgress)
            : this(protocolType)
        {
            if (onCommandResult != IntPtr.Zero)
                _onCommandResult = (CommandResultCallback) (Marshal.GetDelegateForFunctionPointer(
                    onCommandResult, typeof(CommandResultCallback)));
            if (onProgress != IntPtr.Zero)
                _onProgress = (ProgressCallback)(Marshal.GetDelegateForFunctionPointer(
                    onProgress, typeof(ProgressCallback)));

            if (_syncContextStatic == null)
                _syncContextStatic = SynchronizationContext.Current;
        }
        /// <summary>
        /// Fixed-size array of per-command outcomes, indexed in the same order as the command list.
        /// </summary>
        class CmdResult
        {
            class ResultData
            {
                public string Result { get; set; }
                public string Error { get; set; }
            }
            ResultData[] _resultDataArr;
            public CmdResult(int size)
            {
                _resultDataArr = new ResultData[size];
            }
            /// <summary>
            /// Creates the slot on first use and overwrites only the arguments that are not null,
            /// so a later error can be added without losing an earlier result; returns false for an
            /// index past the end.
            /// </summary>
            public bool SetAt(int index, string result = null, string error = null)
            {
                var isValid = false;
                if (index < _resultDataArr.Length)
                {
                    if (_resultDataArr[index] == null)
                        _resultDataArr[index] = new ResultData();
                    if (result != null)
                        _resultDataArr[index].Result = result;
                    if (error != null)
                        _resultDataArr[index].Error = error;
                    isValid = true;
                }
                return isValid;
            }
            /// <summary>
            /// An unset slot yields "" for both outputs, but a stored success leaves Error as null
            /// rather than "".
            /// </summary>
            public bool GetAt(int index, out string result, out string error)
            {
                result = "";
                error = "";
                var isValid = false;
                if (index < _resultDataArr.Length && _resultDataArr[index] != null)
                {
                    result = _resultDataArr[index].Result;
                    error = _resultDataArr[index].Error;
                    isValid = true;
                }
                return isValid;
            }
            /// <summary>
            /// A slot counts as successful when its error is null or empty; unset slots are
            /// skipped, and -1 means none succeeded.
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
        }
        /// <summary>
        /// Reads the slot filled by ProccessResponse for that position in the command list.
        /// </summary>
        public override bool GetCommandResult(int cmdIndex, out string result, out string error)
        {
            return _results.GetAt(cmdIndex, out result, out error);
        }

        public override void RunMultiCmd(string hostAddr, string userName, string password, string enPassword, bool enPasswordNeeded, string[] commands, int timeout, int reqId)
        {
            // An empty list starts nothing and produces no callback.
            if (commands.Length != 0)
            {
                // Picks up the static context here, so callbacks for this run go to the thread
                // captured by the first IntPtr constructor.
                _syncContext = _syncContextStatic;
                _commamds = commands;
                _results = new CmdResult(_commamds.Length);
                _curCmdIndex = 0;
                // The first command rides on Connect; later ones are sent by ProccessResponse
                // after each prompt.
                Connect(hostAddr, userName, password, enPassword, enPasswordNeeded, commands[0], timeout, reqId);
            }

        }

        /// <summary>
        /// True when at least one command in the last run finished without an error.
        /// </summary>
        public override bool ContainsValidResponse()
        {
            if (_results == null)
                return false;

            if (_results.FindFirstNonError() == -1)
                return false;

            return true;
        }

        /// <summary>
        /// Resets all per-session state before connecting, because the receive handlers start
        /// working on the first data the client delivers.
        /// </summary>
        public override void Connect(string hostAddr, string userName, string password, string enPassword, bool enPasswordNeeded, string command, int timeout, int reqId)
        {
            _userName = userName;
            _password = password;
            _enablePassword = enPassword;
            _enPasswordNeeded = enPasswordNeeded;
            _command = command;
            _reqId = reqId;
            _complete = false;
            // Returns the state machine to the enum's default value, the state HandleData starts
            // from.
            _connectionState = default(ConnectionState);
            _tmpBuf = "";

            // In debug mode with no output supplied, traffic is logged to a file whose name
            // combines the host and the first command.
            if (_output == null && _isDebugMode)
                _output = new FileWriterClientTester(hostAddr + "_" + command);

            _rawData = new StringBuilder();
            _client.Connect(hostAddr, userName, password, timeout, reqId);
        }

        public override void Disconnect()
        {
            _client.Disconnect(true);
        }

        /// <summary>
        /// Marks the helper destroyed first so callbacks and output writes from late data are
        /// suppressed, then tears down the client on a background task so the caller is not
        /// blocked.
        /// </summary>
        public override void Destroy()
        {
            _isDestroyed = true;

            if (_output != null)
            {
                _output.Cleanup();
                _output = null;
            }

            Task.Factory.StartNew(
                () =>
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
                    catch (Exception e)
                    {
                        // Any failure during teardown is shown to the user in a message box rather
                        // than rethrown.
                        MessageBox.Show("NDCLiCommandHelper.Destroy() Exception, e.Message: " + e.Message);
                    }
                    Trace.WriteLine("NDCLiCommandHelper.Destroy End");
                }
                    );
        }

        /// <summary>
        /// Sends the text as typed, without appending a newline.
        /// </summary>
        public override void DebugSendData(string str)
        {
            SendData(str, false);
        }

        #region implementation
        private void InitPrivCallbacks()
        {
            _onCommandResult = _onCommandResultStatic;
            _onProgress = _onProgressStatic;
        }

        /// <summary>
        /// Matches a pager line at the end of the buffer, either dashes around "More" or the ANSI
        /// reverse-video "--More--" sequence.
        /// </summary>
        const string _regExpSuffix_More = @"(.*-{2,}\s*\(?[M|m]ore.*\)?\s*-{2,}>?\s*$)|(\x1B\[7m--More--\x1B\[m\s*$)";       
        /// <summary>
        /// Removes runs of backspace, space, backspace that a console uses to erase characters on
        /// screen.
        /// </summary>
        const string _regExp_ConsolChars = @"(\x08+\x20+\x08+)";
        /// <summary>
        /// Captures a prompt such as "Switch#" or "Switch&gt;" with an optional "(enable)" at the
        /// very end of the text.
        /// </summary>
        const string _regExp_DeviceName = @"\s*(?<Result>\S+[>|#]\s*(\(enable\))?\s*)$";
        /// <summary>
        /// Alternative prompt form with a parenthesised name, for example "(ab cd) &gt;".
        /// </summary>
        const string _regExp_DeviceName1 = @"\s*(?<Result>\(\S+\s*\S*\)\s*[>|#]\s*(\(enable\))?\s*)$";
        const string _regExp_UsernamePrompt = @"([U|u]sername:|login:)\s*$";
        const string _regExp_PasswordPrompt = @"([P|p]assword:)\s*$";
        /// <summary>
        /// A prompt counts as privileged when it ends with "#" or "(enable)".
        /// </summary>
        const string _regExp_EnableModeIndicator = @"((#|(\(enable\)))\s*)$";
        const string _enableCommand = "enable";
        const string _invalidInputStr = "% Invalid input detected at '^' marker";
        const string _incorrectUsageRespStr = "Incorrect usage.  Use the '?' or <TAB> key to list commands";
        const string _ispressEnterStr = "Press Enter to continue";
        const string _moreEntriesYN = "Would you like to display more entries? (y/n)";

        ConnectionState _connectionState;

        BaseCliClientWrapper _client;

        string _deviceName = null;
        /// <summary>
        /// Holds the trailing text after the last line break; prompts arrive without a newline, so
        /// this is where the state handlers look for them.
        /// </summary>
        string _tmpBuf;

        /// <summary>
        /// Collects the complete lines of the current response; cleared at each step so only the
        /// command's own output remains.
        /// </summary>
        StringBuilder _rawData;
        string _userName;
        string _password;
        string _enablePassword;
        string _command;
        /// <summary>
        /// Pattern built in SendCommand that matches the device's echo of the command plus its
        /// newline.
        /// </summary>
        string _commandRegExp;
        int _reqId = 0;
        bool _enPasswordNeeded;
        bool _complete;
        /// <summary>
        /// True until the command echo has been found and removed once from the incoming lines.
        /// </summary>
        bool _bClearCommandEcho;

        IClientOutput _output;
        private const string ERR_WRONG_ENABLE_PASSWORD = "ND: Wrong EnablePassword";
        private const string ERR_AUTHENTICATION_FAILED = "ND: Login authentication failed";
        private const string ERR_ENABLE_PASSWORD_MISSING = "ND: EnablePassword is missing";
        private bool _isDestroyed;

        /// <summary>
        /// Splits incoming text at its last line break: everything up to it joins the finished
        /// lines, the rest stays pending. For "abc\r\nR1#" the last "\n" is at 4, so "abc\r\n" goes
        /// to _rawData and _tmpBuf becomes "R1#".
        /// </summary>
        private void HandleData(string data)
        {
            var index = data.LastIndexOf("\n");
            // Falls back to a lone carriage return when the chunk contains no newline.
            if (index == -1)
                index = data.LastIndexOf("\r");
            if( index != -1)
            {
                _tmpBuf += data.Substring(0, index + 1);
                if (_bClearCommandEcho)
                {
                    // The echo may arrive across several chunks, so matching continues on each
                    // completed block until it succeeds.
                    var commandNameMat = Regex.Match(_tmpBuf, _commandRegExp);
                    if (commandNameMat.Success)
                    {
                        _tmpBuf = Regex.Replace(_tmpBuf, _commandRegExp, "");
                        _bClearCommandEcho = false;
                    }
                }
                _tmpBuf = Regex.Replace(_tmpBuf, _regExp_ConsolChars, "");
                _rawData.Append(_tmpBuf);
                if(data.Length > index + 1)
                    _tmpBuf = data.Substring(index + 1);
                else
                    _tmpBuf = "";
            } else {
                _tmpBuf += data;
            }
                

            // Handlers see only the pending partial line, which is where a prompt waiting for
            // input appears.
            switch(_connectionState)
            {
                case ConnectionState.eWaitingUserName:
                case ConnectionState.eUsernameSent:
                    {
                        HandleLogon(_tmpBuf);

                        break;
                    }
                case ConnectionState.ePasswordSent:
                    {
                        HandlePasswordResponse(_tmpBuf);
                        break;
                    }
                case ConnectionState.eConnected:
                    {
                        ProccessResponse(_tmpBuf);
                        break;
                    }
                case ConnectionState.eEnableCmdSent:
                    {
                        HandleEnableResponse(_tmpBuf);
                        break;
                    }
                case ConnectionState.eEnPasswordSent:
                    {
                        HandleEnPasswordResponse(_tmpBuf);
                        break;
                    }
            }
        }
        /// <summary>
        /// Handles the stage before login finishes: a second username prompt after the name was
        /// sent means rejection; a password prompt may come with no username step; a device prompt
        /// means no login was asked for.
        /// </summary>
        private void HandleLogon(string data)
        {
            if ((_connectionState == ConnectionState.eUsernameSent) && IsUsernamePrompted(data)) // Username not accepted
            {
                SendToOutput(System.Environment.NewLine + ERR_AUTHENTICATION_FAILED, Color.Red);
                SendErrorCallback(ERR_AUTHENTICATION_FAILED);
            }
            else if ((_connectionState == ConnectionState.eWaitingUserName) && IsUsernamePrompted(data)) //got "Username" prompt from device
            {
                _connectionState = ConnectionState.eUsernameSent;
                _tmpBuf = "";
                SendData(_userName, true);
                // Drops text received so far so it is not reported as command output.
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
        /// After "enable", the device either asks for a password or shows a prompt directly; the
        /// second case is checked like a reply to the enable password.
        /// </summary>
        private void HandleEnableResponse(string str)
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
        /// A repeated password prompt, or a new prompt that still lacks the privileged marker, both
        /// count as a wrong enable password.
        /// </summary>
        private void HandleEnPasswordResponse(string str)
        {
            if (IsPasswordPrompted(str))
            {
                SendToOutput(System.Environment.NewLine + ERR_WRONG_ENABLE_PASSWORD, Color.Red);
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
                    SendToOutput(System.Environment.NewLine + ERR_WRONG_ENABLE_PASSWORD, Color.Red);
                    SendErrorCallback(ERR_WRONG_ENABLE_PASSWORD);
                }
            }
        }
        private bool IsDeviceInEnableMode()
        {
            var m = Regex.Match(_deviceName, _regExp_EnableModeIndicator);
            return m.Success;
        }
        /// <summary>
        /// Any further username or password prompt after the password was sent means the
        /// credentials were refused.
        /// </summary>
        private void HandlePasswordResponse(string str)
        {
            if (IsUsernamePrompted(str) || IsPasswordPrompted(str))
            {
                //- username/password  are incorrect
                SendToOutput(System.Environment.NewLine + ERR_AUTHENTICATION_FAILED, Color.Red);
                SendErrorCallback(ERR_AUTHENTICATION_FAILED);
            }
            else if (ExtractDeviceName(str))
            {
                OnConnectedDetected();
            }
        }

        /// <summary>
        /// Called once a device prompt is seen after login; enters enable mode only when asked to
        /// and the prompt is not already privileged.
        /// </summary>
        private void OnConnectedDetected()
        {
            _rawData.Clear(); //there was response from device before - disregard

            if (_enPasswordNeeded && !IsDeviceInEnableMode())
            {
                // Without an enable password the session reports an error instead of sending
                // "enable".
                if (!String.IsNullOrEmpty(_enablePassword))
                {
                    _connectionState = ConnectionState.eEnableCmdSent;
                    SendData(_enableCommand, true);
                }
                else
                {
                    SendToOutput(System.Environment.NewLine + ERR_ENABLE_PASSWORD_MISSING, Color.Red);
                    SendErrorCallback(ERR_ENABLE_PASSWORD_MISSING);
                }
            }
            else
            {
                SendCommand();
            }
        }

        /// <summary>
        /// Writes the text to the client and mirrors it to the output log, showing asterisks when
        /// isSecret is set so passwords never reach the log.
        /// </summary>
        private void SendData(string str, bool bAddNewline, bool isSecret = false)
        {
            if (bAddNewline)
                _client.SendData(str + "\n");
            else
                _client.SendData(str);
            SendToOutput(System.Environment.NewLine + "Sending data: ", Color.Green);
            SendToOutput("'" + (isSecret ? "********" : str) + "'" + System.Environment.NewLine, Color.Purple);
        }

        /// <summary>
        /// Resets the buffers before sending so the response starts empty, and arms echo removal.
        /// For the command "show ver" the pattern is "(show\ ver\s*\n)".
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
        /// Runs on each chunk in the connected state: once the remembered prompt shows up, the
        /// collected lines form the finished response; on a pager line it sends a space to get the
        /// next page.
        /// </summary>
        private void ProccessResponse(string str)
        {
            if (EndsWithDeviceName(str))
            {
                // The prompt can be seen in more than one chunk; _complete makes sure a response
                // is reported only once.
                if (_complete)
                    return;
                _complete = true;
                var retStr = _rawData.ToString();
                // The device's "invalid input" marker anywhere in the output, or output that
                // begins with "%", is treated as a command error.
                if (retStr.LastIndexOf(_invalidInputStr) != -1)
                {
                    var error = "The command '" + _command + "' is not supported by the device";
                    if (_results == null)
                    {
                        SendToOutput(error, Color.Empty);
                        SendErrorCallback(error);
                    }
                    else {
                        // In list mode the raw text is kept alongside the error so
                        // GetCommandResult can return both.
                        _results.SetAt(_curCmdIndex, retStr, error);
                    }
                }
                else if (retStr.StartsWith("%"))
                {
                    var error = "'" + _command + "': " + retStr;
                    if (_results == null)
                    {
                        SendToOutput(error, Color.Empty);
                        SendErrorCallback(error);
                    }
                    else
                    {
                        _results.SetAt(_curCmdIndex, retStr, error);
                    }
                }
                else
                {
                    if (_results == null)
                    {
                        SendToOutput(retStr, Color.Empty, true);
                        SendCommandResult(retStr);
                    }
                    else {
                        _results.SetAt(_curCmdIndex, retStr);
                    }
                }
                if (AllCommandSent())
                {
                        // In list mode a single success callback signals the end of the run,
                        // carrying only the last command's text; callers read the rest through
                        // GetCommandResult.
                        if(_results != null)
                            SendCommandResult(retStr);
                    // Ends the device session once nothing is left to send.
                    SendData(@"exit", true);
                }
                else
                {
                    // Moves to the next command and clears _complete so its prompt is detected
                    // again.
                    _curCmdIndex++;
                    _command = _commamds[_curCmdIndex];
                    _complete = false;
                    SendCommand();
                }
            }
            else if (EndsWithMore(str))
            {
                // The pager text is dropped so it does not reach the next check, and a space
                // without newline asks for the next page.
                _tmpBuf = "";
                SendData(" ", false);
            }
        }

        private void DoLoop()
        {
            _loopCount--;
            if (_loopCount > 0)
            {
                _complete = false;
                SendCommand();
            }
            else
                MessageBox.Show("Done");
        }

        /// <summary>
        /// Answers a password prompt with the enable password when "enable" was just sent,
        /// otherwise with the login password, and moves to the matching waiting state.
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
        /// <summary>
        /// True when the last two characters are equal, e.g. a line ending in "##"; such text is
        /// not taken as a prompt.
        /// </summary>
        private bool SuspectedAsBanner(string str)
        {
            return str.Length > 2 && str[str.Length - 1] == str[str.Length - 2];
        }

        /// <summary>
        /// Strips backspaces, tries both prompt patterns and remembers the matched prompt in
        /// _deviceName for later response detection.
        /// </summary>
        private bool ExtractDeviceName(string str)
        {
            if (str.Contains("\x8"))
                str = str.Replace("\x8", "");
            var m = Regex.Match(str, _regExp_DeviceName);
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
        /// True when the remembered prompt occurs anywhere in the text, not only at its end.
        /// </summary>
        private bool EndsWithDeviceName(string str)
        {
            return str.IndexOf(_deviceName) != -1;
        }
        private bool EndsWithMore(string str)
        {
            var m = Regex.Match(str, _regExpSuffix_More);
            return m.Success;
        }

        /// <summary>
        /// Case-insensitive check for the "Press Enter to continue" text; null gives false.
        /// </summary>
        private bool IsPressEnterStr(string str)
        {
            return str != null && str.ToUpper().Contains((_ispressEnterStr.ToUpper()));
        }
        private bool IsMoreEntriesYN(string str)
        {
            return str != null && str.ToUpper().Contains((_moreEntriesYN.ToUpper()));
        }
                
        /// <summary>
        /// Returns the last case-insensitive position of the "Press Enter" text, or -1 when absent
        /// or null.
        /// </summary>
        private int GetIsPressIndexStr(string str)
        {
            if (str == null)
                return -1;
            return str.ToUpper().LastIndexOf((_ispressEnterStr.ToUpper()));            
        }

        /// <summary>
        /// Case-insensitive check for the device's incorrect-usage message.
        /// </summary>
        private bool IsIncorrectUsage(string str)
        {
            return str.ToLower().Contains(_incorrectUsageRespStr.ToLower());
        }
        /// <summary>
        /// Tries the built-in username pattern first and then the optional pattern from
        /// _userInputRegEx when one is set.
        /// </summary>
        private bool IsUsernamePrompted(string str)
        {
            var usernameMat = Regex.Match(str, _regExp_UsernamePrompt);
            if (!usernameMat.Success && _userInputRegEx != null && _userInputRegEx.UserNameRegsEx != null)
            {
                usernameMat = Regex.Match(str, _userInputRegEx.UserNameRegsEx);
            }
            return usernameMat.Success;
        }

        /// <summary>
        /// Same two-step match as for usernames, using the password patterns.
        /// </summary>
        private bool IsPasswordPrompted(string str)
        {
            var passwordMat = Regex.Match(str, _regExp_PasswordPrompt);
            if (!passwordMat.Success && _userInputRegEx != null && _userInputRegEx.PasswordRegsEx != null)
            {
                passwordMat = Regex.Match(str, _userInputRegEx.PasswordRegsEx);
            }
            return passwordMat.Success;
        }
        /// <summary>
        /// Reports a failure as an empty result with the error text and the stored request id; it
        /// posts to the captured context when called from another thread, and does nothing once
        /// destroyed.
        /// </summary>
        private void SendErrorCallback(string err)
        {
            if (_onCommandResult != null && !_isDestroyed)
            {
                if (_syncContext != null && _syncContext != SynchronizationContext.Current)
                {
                    _syncContext.Post(e=> _onCommandResult("", err, _reqId), null);
                }
                else
                {
                    _onCommandResult("", err, _reqId);
                }
            }
        }

        /// <summary>
        /// Success counterpart of SendErrorCallback, passing the result with an empty error.
        /// </summary>
        private void SendCommandResult(string result)
        {
            if (_onCommandResult != null && !_isDestroyed)
            {
                if (_syncContext != null && _syncContext != SynchronizationContext.Current)
                {
                    _syncContext.Post(e=> _onCommandResult(result, "", _reqId), null);
                }
                else
                {
                    _onCommandResult(result, "", _reqId);
                }
            }
        }
        /// <summary>
        /// Ordinary log lines take the given color, while results use the separate result writer,
        /// which takes no color.
        /// </summary>
        private void SendToOutput(string data, System.Drawing.Color color, bool isResult = false)
        {
            if (_output != null && !_isDestroyed)
            {
                if (!isResult)
                    _output.UptateText(data, color);
                else
                    _output.UpdateTextResult(data);
            }
        }

        //"-----------------------------------------------------"-------------------------"---------------
        // error handlers
        //"-----------------------------------------------------"-------------------------"---------------
        
        
        public void OnError(int reqId, int errCode, string description)
        {
            // Client errors are forwarded to the result callback; the session state is left
            // unchanged.
            SendErrorCallback("Error Received: errCode = " + errCode.ToString() + ", description = " + description);
            if (_output != null)
            {
                SendToOutput(System.Environment.NewLine + "Error Received: ", Color.Blue);
                SendToOutput(@"errCode = " + errCode.ToString() + ", description = " + description, Color.Red);
            }
        }

        /// <summary>
        /// Entry point for every chunk from the client wrapper; it reports progress using the
        /// stored request id rather than the reqId argument.
        /// </summary>
        public void OnReceive(int reqId, string data)
        {
            if (data.IndexOf("\x0") != -1) //get rid of zero chars that REALLY split the output into several messages!!!
            {
                data = data.Replace("\x0", @"");
            }

            if (_output != null)
            {
                SendToOutput(System.Environment.NewLine + "Received data: ", Color.Blue);
                SendToOutput("'" + data + "'", Color.Empty);
            }

            // Progress fires on every received chunk, before the chunk is parsed.
            if (_onProgress != null)
                _onProgress(_reqId);
            HandleData(data);
        }

        public void OnDisconnected(int reqId, int errCode, string description)
        {
            // A disconnect counts as an error only while a response is still pending; after the
            // final prompt _complete is true, so closing after "exit" is silent.
            if (!_complete)
                SendErrorCallback("Disconnected. errCode = " + errCode.ToString() + ", description = " + description);
            if (_output != null)
            {
                SendToOutput(System.Environment.NewLine + "Disconnected.", Color.Blue);
                SendToOutput(@"errCode = " + errCode.ToString() + ", description = " + description, Color.Brown);
            }
        }
        #endregion
    }
}
