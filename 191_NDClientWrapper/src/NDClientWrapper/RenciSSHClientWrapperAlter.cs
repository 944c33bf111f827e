/*
 * Another SSH.NET shell wrapper for the base class, which reads output by polling rather than
 * through the stream event. Connect builds the client on the calling thread. Then, on a
 * long-running task, it connects, opens a vt100 shell, waits for the first output and delivers it
 * in one callback. Each SendData writes on a pool task, then polls until output is present and
 * forwards whatever is buffered at that moment as the reply. There is no keyboard-interactive
 * fallback and no server version report.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Renci.SshNet;
using Renci.SshNet.Common;
using NDClientWrapper;

namespace NDClientWrapper
{
    class RenciSSHClientWrapperAlter : BaseCliClientWrapper
    {
        SshClient client;
        
        ShellStream sshStream;
        
        public override void Connect(string hostAddr, string userName, string password, int timeout, int reqId, int? port = null, bool useKBMethod = false)
        {
            _reqId = reqId;
            if (String.IsNullOrEmpty(userName) || String.IsNullOrEmpty(password))
            {
                SendError($"Missing SSH Credentials for {hostAddr}", -1);
                return;
            }

            // The client is created before the task starts, so constructor errors throw from
            // Connect itself instead of reaching SendError.
            client = new SshClient(hostAddr, port.HasValue ? port.Value : 22, userName, password);
            
            client.ConnectionInfo.Timeout = TimeSpan.FromMilliseconds(timeout);
            
            Task.Factory.StartNew(() =>
            {
                try
                {

                    PrintDebug("Connect()", $"IP = {hostAddr} Timeout = {client.ConnectionInfo.Timeout.ToString()}");
                    client.Connect();
                    PrintDebug("CreateShellStream()", $"IP = {hostAddr}");
                    sshStream = client.CreateShellStream("vt100", 80, 40, 80, 40, 1024);

                    PrintDebug("sshStream.DataReceived += DataRecived", $"IP = {hostAddr}");
                    PrintDebug($"Connect completed", $"IP = {hostAddr}");
                    //Wait till we recieve something
                    while (!sshStream.DataAvailable)
                        Thread.Sleep(200);

                    // Reached only after the 200 ms polling loop above sees output, and that loop
                    // has no limit of its own. Read then takes everything buffered so far, so all
                    // initial output goes out in one callback.
                    sshStream.Flush();

                    PrintDebug($"Connect completed ", $"IP = {hostAddr}");
                    _onReceive(_reqId, sshStream.Read(), PrintDebug);
                }
                catch (Exception err)
                {
                    PrintDebug("Connect() EXCEPTION", err.ToString());
                    SendError(err.Message, -1);
                }

            }, _token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        private void DataRecived(object sender, ShellDataEventArgs args)
        {
            PrintDebug($"DataRecived(object sender, ShellDataEventArgs args) sshStream.DataAvailable = {sshStream.DataAvailable}", "");
            _onReceive(_reqId, sshStream.Read(), PrintDebug);
        }

        public override void Disconnect(bool ignoreCallbacks)
        {
            if (ignoreCallbacks) _ignoreCallbacks = true;
            if(client != null)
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

                // A connected client is cleaned up on a separate task, so the callback arrives
                // after Disconnect returns. Otherwise the callback is raised synchronously and
                // nothing is torn down.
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
        /// Tears down under the instance lock and swallows errors. If client.Disconnect throws, the
        /// client field stays set.
        /// </summary>
        void Cleanup()
        {
            lock (this)
            {
                try
                {
                    if (sshStream != null)
                    {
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
                    sshStream.Write(strData);

                    //Wait till we recieve something
                    var _stream = sshStream;
                    // Polls every 200 ms and rereads the field on each pass, so a Cleanup that
                    // clears the stream ends the wait without a read.
                    while (_stream != null && !_stream.DataAvailable)
                    {
                        Thread.Sleep(200);
                        _stream = sshStream;
                    }

                    // Only what is buffered when output first appears is forwarded. Output
                    // arriving later stays in the stream, and the next SendData reads it as part
                    // of its own reply.
                    _stream = sshStream;
                    if (_stream != null)
                    {
                        _stream.Flush();
                        if (_stream != null)
                        {
                            _onReceive(_reqId, _stream.Read(), PrintDebug);
                        }
                    }
                }
                catch (Exception err)
                {
                    PrintDebug("Connect() EXCEPTION", err.ToString());
                    SendError(err.Message, -1);
                }

            });
        }

        protected override void DoDispose()
        {
            Cleanup();
        }

        protected override void InitClient()
        {
            //NOTHNG TO DO - HANDLED WHILE CONNECT
        }
    }
}
