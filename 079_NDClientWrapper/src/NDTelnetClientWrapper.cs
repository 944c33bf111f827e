/*
 * Adapts the IPWorks Telnet component to the shared CLI wrapper base. InitClient builds the
 * component and attaches handlers, then Connect opens the session on a background task. SendData
 * and Disconnect act on the same instance. Option negotiation is answered automatically: every DO
 * is refused with WONT, and a WILL for option 38 is refused with DONT. Received text and
 * disconnects go to _onReceive and _onDisconnected with the stored _reqId unless _ignoreCallbacks
 * is set. Errors are routed through SendError.
 */
using System;
using System.Threading;
using nsoftware.IPWorks;

namespace NDClientWrapper
{
    public class NDTelnetClientWrapper : BaseCliClientWrapper
    {
        #region Private Constants

        private const string IPWORKS_TELNET_RUNTIME_LICENSE = "YOUR_IPWORKS_RUNTIME_LICENSE";

        #endregion

        #region Private Members

        private Telnet _telnetClient;

        #endregion

        public NDTelnetClientWrapper()
        {
            PrintDebug("TelnetClientWrapper()", "");
        }

        protected override void DoDispose()
        {
           _telnetClient.Dispose();
        }

        protected override void InitClient()
        {
            // Raw client setup
            _telnetClient = new Telnet();
            _telnetClient.RuntimeLicense = NDTelnetClientWrapper.IPWORKS_TELNET_RUNTIME_LICENSE;
            _telnetClient.About = "";
            _telnetClient.Firewall.Port = 1080;
            // With FirewallType set to fwNone the connection goes straight to the host.
            _telnetClient.Firewall.FirewallType = FirewallTypes.fwNone;

            _telnetClient.OnDataIn += new Telnet.OnDataInHandler(telnet1_OnDataIn);
            _telnetClient.OnDisconnected += new Telnet.OnDisconnectedHandler(telnet1_OnDisconnected);
            _telnetClient.OnConnected += new Telnet.OnConnectedHandler(telnet1_OnConnected);
            _telnetClient.OnWill += new Telnet.OnWillHandler(telnet1_OnWill);
            _telnetClient.OnDo += new Telnet.OnDoHandler(telnet1_OnDo);
        }

        /// <summary>
        /// Returns immediately. The connection is opened on a long-running task under _token, and
        /// failures are reported with code -1.
        /// </summary>
        public override void Connect(string hostAddr, string userName, string password, int timeout, int reqId)
        {
            _reqId = reqId;

            System.Threading.Tasks.Task.Factory.StartNew(() =>
            {
                try
                {
                    // Converts the millisecond timeout to whole seconds, so 1500 becomes 1.
                    _telnetClient.Timeout = timeout / 1000;
                    _telnetClient.RemoteHost = hostAddr;
                    // Setting Connected to true opens the connection to RemoteHost. No port is set
                    // here, so the component's default is used.
                    _telnetClient.Connected = true;
                }
                catch (Exception ex)
                {
                    SendError(ex.Message, -1);
                }
            }, _token, System.Threading.Tasks.TaskCreationOptions.LongRunning, System.Threading.Tasks.TaskScheduler.Default);
        }
        public override void SendData(string strData)
        {
            try
            {
                // Assigning DataToSend transmits the text. Exceptions are reported rather than
                // thrown.
                _telnetClient.DataToSend = strData;
            }
            catch (Exception ex)
            {
                SendError("NDTelnetClientWrapper.SendData() Exception:" + ex.Message, -1);
            }
        }

        /// <summary>
        /// Once ignoreCallbacks has been true, later calls leave _ignoreCallbacks set.
        /// </summary>
        public override void Disconnect(bool ignoreCallbacks)
        {
            if (ignoreCallbacks)
            {
                _ignoreCallbacks = true;
            }

            if (_telnetClient.Connected)
            {
                // Setting Connected to false closes the session, which can then raise
                // OnDisconnected.
                _telnetClient.Connected = false; 
            }
        }

        #region IPWorks Telnet Events

        private void telnet1_OnDataIn(object sender, TelnetDataInEventArgs e)
        {
            if (!_ignoreCallbacks && _onReceive != null)
                _onReceive.Invoke(_reqId, e.Text, PrintDebug);
        }

        private void telnet1_OnDo(object sender, TelnetDoEventArgs e)
        {
            try
            {
                // Answers every DO request with WONT, so the client agrees to perform no option
                // the server asks for.
                _telnetClient.WontOption = e.OptionCode;
            }
            catch (IPWorksException ex)
            {
                SendError("NDTelnetClientWrapper.telnet1_OnDo(), Exception: " + ex.Message, -1);
            }
        }

        private void telnet1_OnWill(object sender, TelnetWillEventArgs e)
        {
            try
            {
                // Only option 38 gets a DONT reply. Any other WILL offer gets no answer from this
                // handler.
                if (e.OptionCode == 38)
                {
                    _telnetClient.DontOption = 38;
                }
            }
            catch (IPWorksException ex)
            {
                SendError("NDTelnetClientWrapper.telnet1_OnWill(), Exception: " + ex.Message, -1);
            }
        }

        private void telnet1_OnConnected(object sender, TelnetConnectedEventArgs e)
        {
            // Sets AcceptData once the connection is up so that incoming data keeps flowing to
            // OnDataIn.
            _telnetClient.AcceptData = true;
        }

        private void telnet1_OnDisconnected(object sender, TelnetDisconnectedEventArgs e)
        {
            // Forwards the component's status code and description unchanged.
            if (!_ignoreCallbacks && _onDisconnected != null)
                _onDisconnected.Invoke(_reqId,e.StatusCode,e.Description);
        }

        #endregion
    }
}
