// Stands in for the /n software IP*Works Telnet component (nsoftware.IPWorks.Telnet), which no registry serves:
// a telnet client over TCP (RFC 854) with the option negotiation its callers use. RuntimeLicense is kept as
// given; this stand-in is not the vendor's component and holds no licence logic of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace nsoftware.IPWorks
{
    public class Telnet : Component
    {
        public delegate void OnDataInHandler(object sender, TelnetDataInEventArgs e);
        public delegate void OnConnectedHandler(object sender, TelnetConnectedEventArgs e);
        public delegate void OnDisconnectedHandler(object sender, TelnetDisconnectedEventArgs e);
        public delegate void OnDoHandler(object sender, TelnetDoEventArgs e);
        public delegate void OnWillHandler(object sender, TelnetWillEventArgs e);

        public event OnDataInHandler OnDataIn;
        public event OnConnectedHandler OnConnected;
        public event OnDisconnectedHandler OnDisconnected;
        public event OnDoHandler OnDo;
        public event OnWillHandler OnWill;

        private const byte IAC = 255, DONT = 254, DO = 253, WONT = 252, WILL = 251, SB = 250, SE = 240;
        private const int ECHO = 1, SGA = 3;

        private readonly object _sendLock = new object();
        private readonly bool[] _hisOptions = new bool[256];
        private readonly ManualResetEventSlim _acceptGate = new ManualResetEventSlim(true);
        private TcpClient _tcp;
        private NetworkStream _stream;
        private Decoder _decoder;
        private int _closed = 1;
        private volatile int _answeredOption = -1;
        private bool _disposed;

        public string RuntimeLicense { get; set; }
        public string About { get; set; }
        public Firewall Firewall { get; } = new Firewall();

        /// <summary>Seconds a connect may take; 0 waits without limit.</summary>
        public int Timeout { get; set; } = 60;
        public string RemoteHost { get; set; }
        public int RemotePort { get; set; } = 23;

        /// <summary>While false, received data waits and OnDataIn does not fire.</summary>
        public bool AcceptData
        {
            get { return _acceptGate.IsSet; }
            set { if (value) _acceptGate.Set(); else _acceptGate.Reset(); }
        }

        public bool Connected
        {
            get { return _closed == 0; }
            set
            {
                if (value) Connect();
                else Close(0, "Connection closed");
            }
        }

        /// <summary>Setting sends the text at once, so nothing is ever pending to read back.</summary>
        public string DataToSend
        {
            get { return ""; }
            set
            {
                if (string.IsNullOrEmpty(value)) return;
                var bytes = new List<byte>();
                foreach (byte b in Encoding.UTF8.GetBytes(value))
                {
                    bytes.Add(b);
                    if (b == IAC) bytes.Add(IAC); // a data byte 255 goes out as IAC IAC
                }
                Send(bytes.ToArray());
            }
        }

        /// <summary>Refuses to enable an option on this side (IAC WONT).</summary>
        public int WontOption
        {
            set { Answer(WONT, value); }
        }

        /// <summary>Asks the host to stop or not to start an option (IAC DONT).</summary>
        public int DontOption
        {
            set { _hisOptions[value] = false; Answer(DONT, value); }
        }

        private void Connect()
        {
            if (Connected) return;
            var tcp = new TcpClient();
            try
            {
                var task = tcp.ConnectAsync(RemoteHost, RemotePort);
                if (!task.Wait(Timeout > 0 ? Timeout * 1000 : System.Threading.Timeout.Infinite))
                {
                    tcp.Close();
                    throw new IPWorksException("Timeout connecting to " + RemoteHost);
                }
            }
            catch (AggregateException ae)
            {
                tcp.Close();
                var inner = ae.GetBaseException();
                throw new IPWorksException(inner.Message);
            }

            _tcp = tcp;
            _stream = tcp.GetStream();
            _decoder = Encoding.UTF8.GetDecoder();
            Array.Clear(_hisOptions, 0, _hisOptions.Length);
            _closed = 0;
            OnConnected?.Invoke(this, new TelnetConnectedEventArgs());
            var stream = _stream;
            new Thread(() => ReadLoop(stream)) { IsBackground = true, Name = "Telnet " + RemoteHost }.Start();
        }

        private void ReadLoop(NetworkStream stream)
        {
            var buf = new byte[4096];
            var data = new List<byte>();
            int state = 0, command = 0;
            int status = 0;
            string description = "Remote host closed the connection";
            try
            {
                int n;
                while ((n = stream.Read(buf, 0, buf.Length)) > 0)
                {
                    for (int i = 0; i < n; i++)
                    {
                        byte b = buf[i];
                        switch (state)
                        {
                            case 0: // data
                                if (b == IAC) state = 1; else data.Add(b);
                                break;
                            case 1: // after IAC
                                if (b == IAC) { data.Add(IAC); state = 0; }
                                else if (b >= WILL && b <= DONT) { command = b; state = 2; }
                                else state = b == SB ? 3 : 0; // NOP, GA and the like carry nothing
                                break;
                            case 2: // option code of WILL/WONT/DO/DONT
                                Deliver(data);
                                Negotiate(command, b);
                                state = 0;
                                break;
                            case 3: // subnegotiation, skipped up to IAC SE
                                if (b == IAC) state = 4;
                                break;
                            case 4:
                                state = b == SE ? 0 : 3;
                                break;
                        }
                    }
                    Deliver(data);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is IPWorksException)
            {
                status = (ex.InnerException as SocketException)?.ErrorCode ?? -1;
                description = ex.Message;
            }
            Close(status, description);
        }

        private void Deliver(List<byte> data)
        {
            if (data.Count == 0) return;
            while (!_acceptGate.Wait(200))
            {
                if (_closed != 0) return;
            }
            var bytes = data.ToArray();
            data.Clear();
            var chars = new char[_decoder.GetCharCount(bytes, 0, bytes.Length)];
            int count = _decoder.GetChars(bytes, 0, bytes.Length, chars, 0);
            if (count > 0) OnDataIn?.Invoke(this, new TelnetDataInEventArgs(new string(chars, 0, count)));
        }

        /// <summary>
        /// WILL and DO are first offered to OnWill/OnDo; what the handler leaves unanswered gets the
        /// default: the host may echo and suppress go-ahead (DO), any other offer is declined (DONT),
        /// and every request to enable an option here is refused (WONT).
        /// </summary>
        private void Negotiate(int command, int option)
        {
            switch (command)
            {
                case WILL:
                    if (_hisOptions[option]) return;
                    _answeredOption = -1;
                    OnWill?.Invoke(this, new TelnetWillEventArgs(option));
                    if (_answeredOption == option) return;
                    if (option == ECHO || option == SGA)
                    {
                        _hisOptions[option] = true;
                        Answer(DO, option);
                    }
                    else Answer(DONT, option);
                    break;
                case WONT:
                    if (!_hisOptions[option]) return;
                    _hisOptions[option] = false;
                    Answer(DONT, option);
                    break;
                case DO:
                    _answeredOption = -1;
                    OnDo?.Invoke(this, new TelnetDoEventArgs(option));
                    if (_answeredOption != option) Answer(WONT, option);
                    break;
                // DONT: no option is ever enabled on this side, so there is nothing to turn off.
            }
        }

        private void Answer(byte command, int option)
        {
            _answeredOption = option;
            Send(new[] { IAC, command, (byte)option });
        }

        private void Send(byte[] bytes)
        {
            lock (_sendLock)
            {
                if (_closed != 0) throw new IPWorksException("Not connected");
                try
                {
                    _stream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException)
                {
                    throw new IPWorksException(ex.Message);
                }
            }
        }

        /// <summary>Closes the connection once; OnDisconnected fires unless the component is disposed.</summary>
        private void Close(int status, string description)
        {
            if (Interlocked.Exchange(ref _closed, 1) != 0) return;
            lock (_sendLock)
            {
                _stream?.Close();
                _tcp?.Close();
            }
            if (!_disposed) OnDisconnected?.Invoke(this, new TelnetDisconnectedEventArgs(status, description));
        }

        protected override void Dispose(bool disposing)
        {
            _disposed = true;
            Close(0, "Connection closed");
            base.Dispose(disposing);
        }
    }
}
