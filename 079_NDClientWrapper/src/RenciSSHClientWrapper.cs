/*
 * Two SSH.NET-based wrappers share one pattern. Each rejects empty credentials, connects to port
 * 22 on a background task, opens a vt100 shell stream, writes on thread-pool tasks and tears down
 * under a lock in Cleanup. RenciSSHClientWrapper receives output through a data callback on the
 * stream and decodes each chunk as UTF-8. RenciSSHClientWrapperAlter instead polls DataAvailable
 * every 200 ms, both after connecting and after each write, then forwards one Read of the buffered
 * text. In both classes Disconnect reports status 0 with an empty description, and only when a
 * client exists.
 */
using System;
using System.Text;
using Renci.SshNet;
using Renci.SshNet.Common;
using System.Threading;
using System.Threading.Tasks;

namespace NDClientWrapper
{
    class RenciSSHClientWrapper : BaseCliClientWrapper
	{
        #region Private Members

        private SshClient client;
		private ShellStream sshStream;

        #endregion

        /// <summary>
        /// Credentials are checked synchronously, so a missing username or password fails at once
        /// without starting a task. The client object is created before the task starts, so
        /// Disconnect can reach it while the connect is still running.
        /// </summary>
        public override void Connect(string hostAddr, string userName, string password, int timeout, int reqId)
        {
            _reqId = reqId;

            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                SendError("Missing SSH Credentials for " + hostAddr, -1);
                return;
            }

            client = new SshClient(hostAddr, 22, userName, password);
            // Unlike the IPWorks wrappers, the timeout stays in milliseconds, so 5000 gives a
            // five-second timeout.
            client.ConnectionInfo.Timeout = TimeSpan.FromMilliseconds(timeout);
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    PrintDebug("Connect()", "IP = " + hostAddr + " Timeout = " + client.ConnectionInfo.Timeout.ToString());
                    client.Connect();
                    PrintDebug("CreateShellStream()", "IP = " + hostAddr);
                    // Opens a vt100 shell sized 80 by 40 with a 1024-byte buffer and no terminal
                    // modes. It passes DataRecived as the data handler, which Cleanup later
                    // removes from DataReceived.
                    sshStream = client.CreateShellStream("vt100", 80, 40, 80, 40, 1024, null, DataRecived);
                    PrintDebug("Connect completed", "IP = " + hostAddr);
                }
                catch (Exception ex)
                {
                    PrintDebug("Connect() EXCEPTION", ex.ToString());
                    SendError(ex.Message, -1);
                }
            }, _token, TaskCreationOptions.LongRunning, System.Threading.Tasks.TaskScheduler.Default);
        }

        private void DataRecived(object sender, ShellDataEventArgs args)
        {
            // Null chunks are skipped. Each non-null chunk is decoded on its own and forwarded at
            // once.
            if (args.Data != null)
            {
                string strData = Encoding.UTF8.GetString(args.Data);
                _onReceive.Invoke(_reqId, strData, PrintDebug);
            }
        }
        /// <summary>
        /// When the client reports connected, teardown runs on a background task and the disconnect
        /// callback fires after it. Otherwise the callback fires immediately and no cleanup is
        /// done. With no client at all, nothing is reported.
        /// </summary>
        public override void Disconnect(bool ignoreCallbacks)
		{
            if (ignoreCallbacks)
            {
                _ignoreCallbacks = true;
            }

			if (client != null)
            {
                PrintDebug("Disconnect()", "<connected = " + client.IsConnected.ToString() + ">");
				bool connected = false;
                try
				{
					// IsConnected is read inside a try, so a throw counts as not connected.
					connected = client.IsConnected;
				}
				catch (Exception) { };

                if (connected)
                {
                    Task.Factory.StartNew(() =>
                    {
                        Cleanup();

                        // _ignoreCallbacks is checked after Cleanup finishes, so a
                        // Disconnect(true) made in the meantime still suppresses this callback.
                        if (_onDisconnected != null && !_ignoreCallbacks)
                            _onDisconnected.Invoke(_reqId, 0, string.Empty);
                        
                    });

                    return;
                }
                
                if (_onDisconnected != null && !_ignoreCallbacks)
                    _onDisconnected.Invoke(_reqId, 0, string.Empty);
            }
		}

        /// <summary>
        /// The lock keeps concurrent teardown calls from overlapping. Exceptions are swallowed so
        /// teardown always reaches the end of the try.
        /// </summary>
        private void Cleanup()
        {
            lock (this)
            {
                try
                {
                    if (sshStream != null)
                    {
                        // Detaching the handler before disposing stops any more data callbacks
                        // from reaching _onReceive.
                        sshStream.DataReceived -= DataRecived;
                        sshStream.Dispose();
                        sshStream = null;
                    }

                    if (client != null)
                    {
                        client.Disconnect();
                    }

                    // Clearing the fields makes a later SendData report "Shell is missing" and a
                    // later Disconnect do nothing.
                    client = null;
                }
                catch (Exception) { };
            }
        }

        /// <summary>
        /// The null check runs synchronously, so a call made before Connect has created the shell
        /// fails at once with code -1.
        /// </summary>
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
                    // Checked again inside the task because Cleanup may have cleared the stream
                    // since the outer check.
                    if (sshStream != null)
                    {
                        sshStream.Write(strData);
                    }
                }
                catch (Exception ex)
                {
                    PrintDebug("Connect() EXCEPTION", ex.ToString());
                    SendError(ex.Message, -1);
                }
            });
        }

        protected override void DoDispose()
        {
            Cleanup();
        }

        /// <summary>
        /// Left empty because each Connect creates its own client.
        /// </summary>
        protected override void InitClient()
        {
        }
    }

    /// <summary>
    /// Connection and teardown match RenciSSHClientWrapper, but output is read by polling rather
    /// than pushed by a stream event.
    /// </summary>
    class RenciSSHClientWrapperAlter : BaseCliClientWrapper
    {
        #region Private Members

        private SshClient client;
        private ShellStream sshStream;

        #endregion

        public override void Connect(string hostAddr, string userName, string password, int timeout, int reqId)
        {
            _reqId = reqId;

            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                SendError("Missing SSH Credentials for " + hostAddr, -1);
                return;
            }

            client = new SshClient(hostAddr, 22, userName, password);
            client.ConnectionInfo.Timeout = TimeSpan.FromMilliseconds(timeout);
            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    PrintDebug("Connect()", "IP = " + hostAddr + " Timeout = " + client.ConnectionInfo.Timeout.ToString());
                    client.Connect();
                    PrintDebug("CreateShellStream()", "IP = " + hostAddr);
                    // No data handler is attached here. Output is read only by the polling loops
                    // below.
                    sshStream = client.CreateShellStream("vt100", 80, 40, 80, 40, 1024);
                    PrintDebug("sshStream.DataReceived += DataRecived", "IP = " + hostAddr);
                    PrintDebug("Connect completed", "IP = " + hostAddr);
                    // Blocks the task, checking every 200 ms, until the server sends its first
                    // output, such as a banner or prompt.
                    while (sshStream.DataAvailable == false)
                    {
                        Thread.Sleep(200);
                    }
                    // Flush pushes out any pending outgoing bytes before the buffered input is
                    // read.
                    sshStream.Flush();
                    PrintDebug("Connect completed ", "IP = " + hostAddr);
                    // One Read returns only what is buffered at that moment. Output that arrives
                    // later is picked up after the next SendData.
                    _onReceive.Invoke(_reqId, sshStream.Read(), PrintDebug);
                }
                catch (Exception ex)
                {
                    PrintDebug("Connect() EXCEPTION", ex.ToString());
                    SendError(ex.Message, -1);
                }
            }, _token, TaskCreationOptions.LongRunning, System.Threading.Tasks.TaskScheduler.Default);
        }

        private void DataRecived(object sender, ShellDataEventArgs args)
        {
            PrintDebug(string.Format("DataRecived(object sender, ShellDataEventArgs args) sshStream.DataAvailable = {0}",sshStream.DataAvailable),"");

            _onReceive.Invoke(_reqId, sshStream.Read(), PrintDebug);
        }
        public override void Disconnect(bool ignoreCallbacks)
        {
            if (ignoreCallbacks)
            {
                _ignoreCallbacks = true;
            }

            if (client != null)
            {
                PrintDebug("Disconnect()", "<connected = " + client.IsConnected.ToString() + ">");
                bool connected = false;
                try
                {
                    connected = client.IsConnected;
                }
                catch (Exception) { };

                if (connected)
                {
                    Task.Factory.StartNew(() =>
                    {
                        Cleanup();

                        if (_onDisconnected != null && !_ignoreCallbacks)
                            _onDisconnected.Invoke(_reqId, 0, string.Empty);
                        
                    });

                    return;
                }
                
                if (_onDisconnected != null && !_ignoreCallbacks)
                    _onDisconnected.Invoke(_reqId, 0, string.Empty);
            }
        }

        private void Cleanup()
        {
            lock (this)
            {
                try
                {
                    // No handler was attached in this class, so the stream is simply disposed.
                    if (sshStream != null)
                    {
                        sshStream.Dispose();
                        sshStream = null;
                    }

                    if (client != null)
                    {
                        client.Disconnect();
                    }

                    client = null;
                }
                catch (Exception) { };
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
                    if (sshStream != null)
                    {
                         sshStream.Write(strData);  

                        // After the write, waits for any output and then forwards a single Read.
                        // The stream is checked again at each step because Cleanup on another
                        // thread may set it to null. If a reply arrives in pieces, only the part
                        // buffered at Read time is forwarded now.
                        while (sshStream!=null && sshStream.DataAvailable == false)
                        {
                            Thread.Sleep(200);
                        }
                        if (sshStream!=null)
                        {
                            sshStream.Flush();
                        }
                        if (sshStream != null) _onReceive.Invoke(_reqId, sshStream.Read(), PrintDebug);
                    }
                }
                catch (Exception ex)
                {
                    PrintDebug("Connect() EXCEPTION", ex.ToString());
                    SendError(ex.Message, -1);
                }
            });
        }

        protected override void DoDispose()
        {
            Cleanup();
        }

        /// <summary>
        /// Left empty because Connect builds the client.
        /// </summary>
        protected override void InitClient()
        {
        }
    }
}
