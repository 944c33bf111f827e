/*
 * Drives a Telnet session through the IPWorks Telnet component for the shared CLI client base
 * class. InitClient must run before any other member, because it creates the component and hooks
 * its events. Connect then opens the link on a long-running task, and SendData writes to it. The
 * component's events feed received text and disconnect notices back through the base class
 * callbacks, tagged with the request id stored by Connect. Option negotiation is answered in the
 * OnDo and OnWill handlers.
 */
using NDClientWrapper;
using nsoftware.IPWorks;
using System.Threading.Tasks;
using System;


namespace NDClientWrapper
{
    public class NDTelnetClientWrapper : BaseCliClientWrapper
    {
        Telnet _telnetClient;
        const string IPWORKS_TELNET_RUNTIME_LICENSE = "YOUR_IPWORKS_RUNTIME_LICENSE";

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
            _telnetClient = new Telnet();
            _telnetClient.RuntimeLicense = IPWORKS_TELNET_RUNTIME_LICENSE;
            _telnetClient.About = "";
            _telnetClient.Firewall.Port = 1080;
            _telnetClient.Firewall.FirewallType = FirewallTypes.fwNone;

            _telnetClient.OnDataIn += new Telnet.OnDataInHandler(telnet1_OnDataIn);
            _telnetClient.OnDisconnected += new Telnet.OnDisconnectedHandler(telnet1_OnDisconnected);
            _telnetClient.OnConnected += new Telnet.OnConnectedHandler(telnet1_OnConnected);
            _telnetClient.OnWill += new Telnet.OnWillHandler(telnet1_OnWill);
            _telnetClient.OnDo += new Telnet.OnDoHandler(telnet1_OnDo);
        }

        public override void Connect(string hostAddr, string userName, string password, int timeout, int reqId, int? port = null, bool useKBMethod = false)
        {
            _reqId = reqId;
        
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // The wrappers take timeout in milliseconds, and dividing by 1000 truncates:
                    // 15000 becomes 15, and any value below 1000 becomes 0.
                    _telnetClient.Timeout = timeout / 1000;
                    _telnetClient.RemoteHost = hostAddr;
                    // When no port is given, the component keeps whatever RemotePort it already
                    // has.
                    if (port.HasValue)
                    {
                        _telnetClient.RemotePort = port.Value;
                    }
                    // Setting Connected to true starts the connection. Any exception is reported
                    // through SendError with code -1.
                    _telnetClient.Connected = true;
                }
                catch (Exception err)
                {
                    SendError(err.Message, -1);
                }

            }, _token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
        }

        public override void SendData(string strData)
        {
            try
            {
                // Assigning DataToSend sends the text.
                _telnetClient.DataToSend = strData;
            }
            catch (Exception err)
            {
                SendError("NDTelnetClientWrapper.SendData() Exception:" + err.Message, -1);
            }
        }

        public override void Disconnect(bool ignoreCallbacks)
        {
            // ignoreCallbacks can only switch suppression on; passing false leaves an earlier true
            // in place.
            if (ignoreCallbacks) _ignoreCallbacks = true;
            if(_telnetClient.Connected)
                _telnetClient.Connected = false;
        }

        private void telnet1_OnDataIn(object sender, TelnetDataInEventArgs e)
        {
            if (!_ignoreCallbacks && _onReceive != null)
            {
                _onReceive(_reqId, e.Text, PrintDebug);
            }
        }

        /// <summary>
        /// Replies WONT to every option the server asks this client to perform.
        /// </summary>
        private void telnet1_OnDo(object sender, TelnetDoEventArgs e)
        {
            try
            {
                _telnetClient.WontOption = e.OptionCode;
            }
            catch (IPWorksException err)
            {
                SendError("NDTelnetClientWrapper.telnet1_OnDo(), Exception: " + err.Message, -1);
            }
        }

        private void telnet1_OnWill(object sender, TelnetWillEventArgs e)
        {
            try
            {
                // Only option 38 is refused with DONT; this handler sends no reply to any other
                // offered option.
                if (e.OptionCode == 38)
                {
                    _telnetClient.DontOption = 38;

                }
            }
            catch (IPWorksException err)
            {
                SendError("NDTelnetClientWrapper.telnet1_OnWill(), Exception: " + err.Message, -1);
            }
        }

        private void telnet1_OnConnected(object sender, TelnetConnectedEventArgs e)
        {
            // Enables receiving so that incoming data is delivered through OnDataIn.
            _telnetClient.AcceptData = true;
        }

        /// <summary>
        /// Passes the component's status code and description on unchanged, unless callbacks are
        /// being ignored.
        /// </summary>
        private void telnet1_OnDisconnected(object sender, TelnetDisconnectedEventArgs e)
        {
            if (!_ignoreCallbacks && _onDisconnected != null)
            {
                _onDisconnected(_reqId, e.StatusCode, e.Description);
            }
        }
    }
}
