/*
 * Turns an IPWorks telnet client into a console terminal. The constructor configures the client
 * and hooks its events, and RunConsole connects and then forwards keystrokes until the connection
 * drops. The event handlers print incoming text and refuse option requests. Dispose releases the
 * client once, and the finalizer calls it if it was never called.
 */
using System;
using nsoftware.IPWorks;

namespace Solbetia.ND.Telnet
{
  public sealed class TelnetWrapper:IDisposable
  {  
    private const string IPWORKS_TELNET_RUNTIME_LICENSE = "YOUR_IPWORKS_RUNTIME_LICENSE";

    private bool _isDisposed;
    private nsoftware.IPWorks.Telnet _telnet;

    public TelnetWrapper()
    {
      InitTelnetClient();
    }

    ~TelnetWrapper()
    {
      if (!_isDisposed)  Dispose();
    }

    public void Dispose()
    {
      if (_isDisposed) return;

      // The flag is set first so that any later call, including from the finalizer, returns at
      // once.
      _isDisposed = true;
      GC.SuppressFinalize(this);

      Console.WriteLine("\n\nClosing...");
      _telnet.Dispose();
    }

    private void InitTelnetClient()
    {
      _telnet = new nsoftware.IPWorks.Telnet
      {
        RuntimeLicense = IPWORKS_TELNET_RUNTIME_LICENSE,
        About = "",
        Firewall =
        {
          Port = 1080,
          FirewallType = FirewallTypes.fwNone,
        },
      };

      _telnet.OnDataIn += _telnet_OnDataIn;
      _telnet.OnConnected += _telnet_OnConnected;
      _telnet.OnWill += _telnet_OnWill;
      _telnet.OnDo += _telnet_OnDo;
    }

    private bool Connect(string remoteHost)
    {
      try
      {
        // Setting Connected blocks for up to this timeout, and a failure surfaces as an exception
        // that ends in a false result after a keypress.
        _telnet.Timeout = 10;
        _telnet.RemoteHost = remoteHost;
        _telnet.Connected = true;

        return _telnet.Connected;
      }
      catch (Exception exception)
      {
        Console.Write(exception.Message + "\n\nPlease press any key to continue...");
        Console.ReadKey();
      }

      return false;
    }

    public void RunConsole(string remoteHost)
    {
      if (!Connect(remoteHost)) return;

      Console.Title = "Connected to " + _telnet.RemoteHost;
      Console.WriteLine();

      while (_telnet.Connected)
      {
        var consoleKeyInfo = Console.ReadKey(true);

        // Arrow keys are skipped because they carry no character. Every other key's KeyChar is
        // queued for sending, and Connected is rechecked because the link may close while ReadKey
        // waits.
        if (consoleKeyInfo.Key != ConsoleKey.UpArrow && consoleKeyInfo.Key != ConsoleKey.DownArrow
            && consoleKeyInfo.Key != ConsoleKey.RightArrow && consoleKeyInfo.Key != ConsoleKey.LeftArrow
            && _telnet.Connected) _telnet.DataToSend += consoleKeyInfo.KeyChar.ToString();
      }
    }

    private void _telnet_OnDataIn(object sender, TelnetDataInEventArgs e)
    {
      Console.Write(e.Text);
    }

    private void _telnet_OnDo(object sender, TelnetDoEventArgs e)
    {
      try
      {
        // Every DO request is answered with WONT, and library errors while replying are ignored.
        _telnet.WontOption = e.OptionCode;
      }
      catch (IPWorksException)
      {
        // Ignore
      }
    }

    private void _telnet_OnWill(object sender, TelnetWillEventArgs e)
    {
      try
      {
        // Only a WILL for option 38 is refused with DONT; other offers get no reply here.
        if (e.OptionCode == 38) _telnet.DontOption = 38;
      }
      catch (IPWorksException)
      {
        // Ignore
      }
    }

    private void _telnet_OnConnected(object sender, TelnetConnectedEventArgs e)
    {
      // Incoming data is enabled only after connecting, which lets OnDataIn start printing.
      _telnet.AcceptData = true;
    }
  }
}
