/*
 * Runs an interactive SSH shell with SSH.NET for the shared CLI client base class. Connect checks
 * the credentials, then on a long-running task opens the client, reports the server version, opens
 * a vt100 shell stream and wires DataRecived to it. One specific authentication failure switches
 * to ConnectKBMethod, which repeats these steps with keyboard-interactive login. Output reaches
 * callers only through DataRecived, and SendData writes on pool tasks. Disconnect, Cleanup and
 * DoDispose tear down the stream and the client. Several of these paths replace or clear the
 * client and sshStream fields, so readers copy or null-check them before use.
 */
using System;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;
using Renci.SshNet;
using Renci.SshNet.Common;
using NDClientWrapper;

namespace NDClientWrapper
{
    class RenciSSHClientWrapper : BaseCliClientWrapper
    {
        SshClient client;

        ShellStream sshStream;

        /// <summary>
        /// Used only in the error log written by SendData.
        /// </summary>
        string un, hn;

        /// <summary>
        /// Serializes DataRecived between the stream's event thread and the direct call made right
        /// after the handler is attached.
        /// </summary>
        readonly object _readLock = new object();

        /// <summary>
        /// Disposes and clears the client, logging any dispose error instead of throwing it. The
        /// shell stream field is left as it is.
        /// </summary>
        void VanishClient()
        {
            SshClient tmpClient = client;

            try
            {

                if (tmpClient != null)
                    tmpClient.Dispose();
            }
            catch (Exception err)
            {
                Manager.LogError(err.ToString());
            }
            client = null;
        }

        public override void Connect(string hostAddr, string userName, string password, int timeout, int reqId, int? port = null, bool useKBMethod = false)
        {
            _reqId = reqId;
            // Null or empty credentials are reported at once, and no connect task is started.
            if (String.IsNullOrEmpty(userName) || String.IsNullOrEmpty(password))
            {
                SendError($"Missing SSH Credentials for {hostAddr}", -1);
                return;
            }

            Task.Factory.StartNew(() =>
            {
                try
                {
                    un = userName;
                    hn = hostAddr;
                    // The port defaults to 22, and the timeout is taken in milliseconds.
                    client = new SshClient(hostAddr, port.HasValue ? port.Value : 22, userName, password);

                    client.ConnectionInfo.Timeout = TimeSpan.FromMilliseconds(timeout);


                    PrintDebug("Connect()", $"IP = {hostAddr} Timeout = {client.ConnectionInfo.Timeout.ToString()}");
                    client.Connect();
                    // Reported right after the handshake and before the shell exists, so callers
                    // learn the version even if shell creation fails later.
                    HandleServerVersion(hostAddr, reqId);

                    PrintDebug("CreateShellStream()", $"IP = {hostAddr}");
                    // The shell is 80 columns by 40 rows with a 1024-byte buffer. SSH.NET takes no
                    // handler here, so it is attached as soon as the stream exists. The null check
                    // covers a client cleared by Cleanup or VanishClient while connecting.
                    sshStream = client?.CreateShellStream("vt100", 80, 40, 80, 40, 1024, null);
                    if (sshStream == null)
                    {
                        Manager.LogError($"{hostAddr} is disconnected during connect for {userName}, _isDisposed= {_isDisposed}");
                        SendError($"{hostAddr} is disconnected during connect for {userName}", -1);
                        return;
                    }
                    sshStream.DataReceived += DataRecived;
                    DataRecived(sshStream, null);
                    PrintDebug($"Connect completed", $"IP = {hostAddr}");
                }
                catch (Exception err)
                {
                    // Reported here too, so a version obtained before the failure still reaches
                    // the callback. If the client has already been cleared, nothing is sent.
                    HandleServerVersion(hostAddr, reqId);
                    try
                    {
                        // Only this exact message, and only while useKBMethod is false, triggers
                        // the keyboard-interactive retry. Any other error, or any error during the
                        // retry, ends with the client disposed and SendError called with code -1.
                        if (!useKBMethod && err.Message.Contains("No suitable authentication method found to complete authentication (publickey,keyboard-interactive)"))
                        {
                            ConnectKBMethod(hostAddr, userName, password, timeout, reqId, port);
                            return;
                        }
                    }
                    catch (Exception scopeEx)
                    {
                        Manager.LogError($"Exception for {hostAddr} {userName}, {scopeEx.ToString()}");
                        SendError(scopeEx.Message, -1);
                        VanishClient();
                        return;
                    }

                    PrintDebug("Connect() EXCEPTION", err.ToString());
                    VanishClient();

                    SendError(err.Message, -1);
                }
            }, _token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        /// <summary>
        /// Runs on the Connect task, and its exceptions propagate to the inner catch in Connect. It
        /// disposes any existing client first. After login it follows the same steps as Connect:
        /// version report, shell creation, handler attach and an immediate read.
        /// </summary>
        void ConnectKBMethod(string hostAddr, string userName, string password, int timeout, int reqId, int? port)
        {
            Manager.LogInfo($"{hostAddr}: retry connect with  kbInfo");

            KeyboardInteractiveConnectionInfo kbInfo = new KeyboardInteractiveConnectionInfo(hostAddr, port.HasValue ? port.Value : 22, userName);
            // Only prompts whose text contains Password:, in any letter case, receive the
            // password. Other prompts are left unanswered.
            kbInfo.AuthenticationPrompt += (sender, e1) =>
            {
                foreach (var prompt in e1.Prompts)
                {
                    if (prompt.Request.IndexOf("Password:", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        prompt.Response = password;
                    }
                }
            };
            if (client != null)
                client.Dispose();
            client = new SshClient(kbInfo);
            client.ConnectionInfo.Timeout = TimeSpan.FromMilliseconds(timeout);
            PrintDebug("Connect()", $"IP = {hostAddr} Timeout = {client.ConnectionInfo.Timeout.ToString()}");
            client.Connect();
            
            HandleServerVersion(hostAddr, reqId);

            PrintDebug("CreateShellStream()", $"IP = {hostAddr}");
            sshStream = client.CreateShellStream("vt100", 80, 40, 80, 40, 1024, null);
            sshStream.DataReceived += DataRecived;
            DataRecived(sshStream, null);
         
       
            PrintDebug($"Connect completed", $"IP = {hostAddr}");
        }
        void HandleServerVersion(string hostAddr, int reqId)
        {
            try
            {
                // A null client or connection info produces no callback. IntialBuffer in the
                // reported version info is left unset.
                var serverVerRaw = client?.ConnectionInfo?.ServerVersion;
                if (!String.IsNullOrEmpty(serverVerRaw))
                {
                    Manager.LogInfo($"SSH version for {hostAddr} is {serverVerRaw}");
                    _onServerVersionDetecteted?.Invoke(reqId, new CLIServerVersionInfo() { ProtocolType = "SSH", Version = serverVerRaw });
                }
            }
            catch (Exception serVerEx)
            {
                Manager.LogError(serVerEx.ToString());
            }
        }

        /// <summary>
        /// The stream keeps every byte, also those that came before this handler was attached, so
        /// what it holds is read here (once more right after attaching) and passed on, in order and
        /// once, with the request id of the last Connect.
        /// </summary>
        void DataRecived(object sender, ShellDataEventArgs args)
        {
            lock (_readLock)
            {
                // Reading the field once into a local keeps the null check and the read on the
                // same stream object. args is never used, which lets Connect pass null.
                var stream = sshStream;
                var sRsp = stream != null && stream.DataAvailable ? stream.Read() : null;
                if (!String.IsNullOrEmpty(sRsp))
                    _onReceive(_reqId, sRsp, PrintDebug);
            }
        }

        /// <summary>
        /// With no client, nothing happens and no disconnect callback is raised. Otherwise the
        /// callback, raised unless callbacks are ignored, carries status 0 and an empty description.
        /// </summary>
        public override void Disconnect(bool ignoreCallbacks)
        {
            if (ignoreCallbacks) _ignoreCallbacks = true;
            if (client != null)
            {
                PrintDebug("Disconnect()", $"<connected = {client.IsConnected.ToString()}>");
                bool connected = false;
                try
                {
                    connected = client.IsConnected;
                }
                catch (Exception)
                {
                }
           
                // When connected, cleanup and the callback run on a separate task, so the callback
                // arrives after Disconnect returns. When not connected, the callback is raised
                // synchronously and the stream and client are left in place.
                if (connected)
                {
                    // put disconnect into its own thread, otherwise the
                    // Disconnect() call hangs.
                    Task.Factory.StartNew(() =>
                    {
                        Cleanup();
                        if (!_ignoreCallbacks && _onDisconnected != null)
                            _onDisconnected(_reqId, 0, string.Empty);

                    });
                }
                else
                {
                    if (!_ignoreCallbacks && _onDisconnected != null)
                        _onDisconnected(_reqId, 0, string.Empty);
                }
            }
        }

        /// <summary>
        /// Locks on the instance, so concurrent calls do not dispose the same objects twice. The
        /// handler is removed before disposal, so no further reads start from that stream. Errors
        /// are swallowed, and if client.Disconnect throws, the client field keeps its value.
        /// </summary>
        void Cleanup()
        {
            lock (this)
            {
                try
                {
                    if (sshStream != null)
                    {
                        sshStream.DataReceived -= DataRecived;
                        sshStream.Dispose();
                        sshStream = null;
                    }

                    if (client != null)
                        client.Disconnect();
                    client = null;
                }
                catch (Exception)
                {
                }
            }
        }

        public override void SendData(string strData)
        {
            // A missing shell is reported synchronously. Otherwise the write runs on its own pool
            // task, and SendData returns before it happens; replies come back through DataRecived,
            // not here.
            if (sshStream == null)
            {
                SendError("Shell is missing", -1);
                return;
            }
            PrintDebug("SendData", strData);
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // If Cleanup cleared the field in the meantime, nothing is written and no
                    // error is raised.
                    sshStream?.Write(strData);
                }
                catch (Exception scopeEx)
                {
                    Manager.LogError($"Exception for {hn} {un}, {scopeEx.ToString()}");
                    SendError(scopeEx.Message, -1);
                }

            });
        }

        /// <summary>
        /// Dispose goes through Cleanup only, and no disconnect callback is raised here.
        /// </summary>
        protected override void DoDispose()
        {
            Cleanup();
        }

        /// <summary>
        /// The client is created in Connect, because its constructor needs the host and the
        /// credentials.
        /// </summary>
        protected override void InitClient()
        {
            //NOTHNG TO DO - HANDLED WHILE CONNECT
        }
    }
}
