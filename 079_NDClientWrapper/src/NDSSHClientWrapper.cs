/*
 * Adapts the IPWorks SSH component to the shared CLI wrapper base. InitClient creates the
 * component and attaches its event handlers, and it must run before any other member because they
 * all dereference _sshclient. Connect logs on and opens a vt100 shell on a background task.
 * SendData writes to that shell's channel, and Disconnect logs off. Channel data and disconnect
 * events reach _onReceive and _onDisconnected tagged with the stored _reqId unless
 * _ignoreCallbacks has been set. Failures are reported through SendError rather than thrown.
 */
using System;
using System.ComponentModel;
using nsoftware.IPWorksSSH;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Threading;
using System.Xml.Serialization;

namespace NDClientWrapper
{
    public class NDSshClientWrapper : BaseCliClientWrapper
    {
        #region Member Fields

        private Sshclient _sshclient;
        /// <summary>
        /// Holds the channel opened by Connect. SendData indexes Channels with it, so a write made
        /// before Connect has finished uses this initial "0".
        /// </summary>
        private string _channelId = "0";

        #endregion

        public NDSshClientWrapper()
		{
            PrintDebug("NDSshClientWrapper()", "");
        }

        protected override void DoDispose()
        {
            _sshclient.Dispose();
        }

        protected override void InitClient()
        {
            _sshclient = new nsoftware.IPWorksSSH.Sshclient();

            _sshclient.RuntimeLicense = "YOUR_IPWORKS_SSH_RUNTIME_LICENSE";

            _sshclient.OnError += new nsoftware.IPWorksSSH.Sshclient.OnErrorHandler(sshclient1_OnError);
            _sshclient.OnConnected += new nsoftware.IPWorksSSH.Sshclient.OnConnectedHandler(sshclient1_OnConnected);
            _sshclient.OnSSHServerAuthentication += new nsoftware.IPWorksSSH.Sshclient.OnSSHServerAuthenticationHandler(sshclient1_OnSSHServerAuthentication);
            _sshclient.OnSSHChannelData += new nsoftware.IPWorksSSH.Sshclient.OnSSHChannelDataHandler(sshclient1_OnSSHChannelData);
            _sshclient.OnDisconnected += new nsoftware.IPWorksSSH.Sshclient.OnDisconnectedHandler(sshclient1_OnDisconnected);
        }

        /// <summary>
        /// Returns at once. The logon runs on a long-running task tied to _token, and any exception
        /// there is reported through SendError with code -1.
        /// </summary>
        public override void Connect(string hostAddr, string userName, string password, int timeout, int reqId)
        {
            _reqId = reqId;
			Task.Factory.StartNew(() =>
            {
                try
                {
                    PrintDebug("Connect()", "IP = " + hostAddr);
                    _sshclient.SSHUser = userName;
                    _sshclient.SSHPassword = password;

                    // The caller passes milliseconds and the component takes whole seconds, using
                    // integer division: 2500 becomes 2 and anything under 1000 becomes 0.
                    _sshclient.Timeout = timeout / 1000;
                    // The port is fixed at 22.
                    _sshclient.SSHLogon(hostAddr, 22);

                    // Logon, channel, terminal and shell must happen in this order, because each
                    // step uses the result of the step before it.
                    _channelId = _sshclient.OpenChannel("session");
                    // Requests a vt100 pseudo-terminal of 80 columns by 24 rows on the new
                    // channel.
                    _sshclient.OpenTerminal(_channelId, "vt100", 80, 24, false, ((char)0).ToString());
                    _sshclient.StartService(_channelId, "shell", "");
                }
                catch (Exception ex)
                {
                    PrintDebug("Connect() EXCEPTION", ex.ToString());
                    SendError(ex.Message, -1);
                }
            }, _token, System.Threading.Tasks.TaskCreationOptions.LongRunning, System.Threading.Tasks.TaskScheduler.Default);
        }
        public override void SendData(string strData)
        {
            PrintDebug("SendData()", strData);
            try
            {
                // Setting DataToSend on the channel sends the text. Failures become SendError
                // calls with code -1.
                _sshclient.Channels[(object)_channelId].DataToSend = strData;
            }
            catch (Exception ex)
            {
                SendError("NDSshClientWrapper.SendData() Exception: " + ex.Message, -1);
                PrintDebug("SendData() Exception", ex.ToString());
            }
        }

		/// <summary>
		/// Passing true sets _ignoreCallbacks for good, because passing false here never clears it.
		/// </summary>
		public override void Disconnect(bool ignoreCallbacks)
		{
            if (ignoreCallbacks)
            {
                _ignoreCallbacks = true;
            }

			PrintDebug("Disconnect()", "<connected = " + _sshclient.Connected.ToString() + ">");
			if (_sshclient.Connected)
				_sshclient.SSHLogoff();
		}

        #region ipWorks! SSH 10 Edition Events

        private void sshclient1_OnSSHServerAuthentication(object sender, nsoftware.IPWorksSSH.SshclientSSHServerAuthenticationEventArgs e)
        {
            PrintDebug("sshclient1_OnSSHServerAuthentication()", "");
            // Accepts the server's host key without any check, so logon never stops at host
            // verification.
            e.Accept = true;
        }

        private void sshclient1_OnSSHChannelData(object sender, nsoftware.IPWorksSSH.SshclientSSHChannelDataEventArgs e)
        {
            PrintDebug("sshclient1_OnSSHChannelData()", "");
            // Raw channel text is forwarded with PrintDebug passed along as the logger.
            if (!_ignoreCallbacks && _onReceive != null)
                _onReceive.Invoke(_reqId, e.ChannelData, PrintDebug);
        }

        private void sshclient1_OnError(object sender, nsoftware.IPWorksSSH.SshclientErrorEventArgs e)
        {
            PrintDebug("sshclient1_OnError()", e.Description);
            // The component's own error code is passed through instead of -1.
            SendError("NDSshClientWrapper.sshclient1_OnError(), e.Description = " + e.Description, e.ErrorCode);
        }

        private void sshclient1_OnDisconnected(object sender, nsoftware.IPWorksSSH.SshclientDisconnectedEventArgs e)
        {
            PrintDebug("sshclient1_OnDisconnected()", "");
            if (!_ignoreCallbacks && _onDisconnected != null)
                _onDisconnected.Invoke(_reqId, e.StatusCode, e.Description);
        }

        private void sshclient1_OnConnected(object sender, nsoftware.IPWorksSSH.SshclientConnectedEventArgs e)
        {
            PrintDebug("sshclient1_OnConnected()", "");
            // A nonzero status means the connection failed. A zero status needs nothing here,
            // because Connect goes on to open the channel.
            if (e.StatusCode != 0)
            {
                SendError("NDSshClientWrapper.sshclient1_OnConnected(), e.Description = " + e.Description, e.StatusCode);
            }
        }

        #endregion
    }
}
