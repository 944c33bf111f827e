/*
 * Implements a TCP client connection that can reach its remote host directly or through an HTTP
 * CONNECT tunnel, SOCKS4, SOCKS4a or SOCKS5 proxy, and forwards connection events to an optional
 * owner. Connecting or disconnecting goes through b(bool) and a(bool, bool), which set the state
 * and start the socket object p. In blocking mode they then pump br() until a callback changes the
 * state. When the socket reports success to g(iph80bd), the proxy handshake for the selected
 * firewall type runs, and incoming bytes reach d(byte[], bool), which routes them to the matching
 * handshake handler. Once the handshake finishes, CompleteConnection marks the connection as
 * connected and later data goes to the owner. Events raised off the thread stored in base.g are
 * queued on the dispatcher, and the calling thread waits in a2 until they have been handled.
 */
using System;
using System.Net.Sockets;

using nsoftware.core.j2cs;

namespace nsoftware.core {
	
/// <summary>
/// Most settings can only change while the state is Disconnected or Disconnecting, and all mutating
/// members lock base.t before they read or write the state.
/// </summary>
internal class iph80ch : iph80di
{
  /* ***** Constructors ***** */

  public iph80ch(object A_0, object A_1) : this(A_0, (Socket)null, A_1)
  {
  }


  /* ***** Constants ***** */

  private const int StateDisconnected = 0;
  /// <summary>
  /// The state moves Disconnected -&gt; Connecting -&gt; Connected on connect, and Connected -&gt;
  /// Disconnecting -&gt; Disconnected on close. f(iph80bd) and d(iph80bd) make the final
  /// transitions, and the blocking loop in a(bool, bool) polls for them.
  /// </summary>
  private const int StateConnecting = 1;
  private const int StateConnected = 2;
  private const int StateDisconnecting = 3;

  /// <summary>
  /// ModeBlocking makes a(bool, bool) wait for the state change, while ModeAsync returns as soon as
  /// p has started the operation.
  /// </summary>
  private const int ModeBlocking = 1;
  private const int ModeAsync = 2;

  /// <summary>
  /// These values are compared against q.e() to choose the handshake in g(iph80bd) and the response
  /// handler in d(byte[], bool).
  /// </summary>
  private const int FirewallNone = 0;
  private const int FirewallTunnel = 1;
  private const int FirewallSocks4 = 2;
  private const int FirewallSocks5 = 3;
  private const int FirewallSocks4a = 4;

  private static string httpVersion = "HTTP/1.0";
  /// <summary>
  /// This table is indexed directly by the SOCKS5 reply code, so codes 1 to 8 get text, and any
  /// higher code falls into the catch that reports "Unassigned".
  /// </summary>
  private static string[] socks5Errors = {iph80q.ho, "General SOCKS server failure.", "Connection not allowed by ruleset.", "Network unreachable.", "Host unreachable.", "Connection refused.", "TTL expired.", "Command not supported.", "Address type not supported."};
  /// <summary>
  /// This table is indexed by the SOCKS4 reply code minus 90, so 91 to 93 map to entries 1 to 3.
  /// Other codes give an out-of-range index and are reported as "&lt;not known&gt;".
  /// </summary>
  private static string[] socks4Errors = {iph80q.ho, "Request rejected or failed.", "Request rejected because SOCKS server cannot connect to identd on the client.", "Request rejected because the client program and identd report different user-ids."};
  /* ***** Private Fields ***** */

  private int state = StateDisconnected;

  /// <summary>
  /// SOCKS5 handshake step: 1 means the greeting was sent, 2 means credentials were sent, 3 means a
  /// CONNECT or BIND command was sent, and 4 means the tail of a reply address is being read.
  /// </summary>
  private int socks5Stage = 0;
  /// <summary>
  /// This is set on every connect or disconnect, and handshake errors move the state straight to
  /// Disconnected only in blocking mode, so that the wait loop ends.
  /// </summary>
  private int connectMode = 0;

  private bool acceptData = true;
  private byte[] eol = iph80q.b;
  private int maxLineLength = 2048;
  private bool singleLineMode = false;
  private int remotePort = 0;
  private string remoteHost = iph80q.ho;
  protected internal int iq = 0;
  protected internal string ir = "";

  /// <summary>
  /// This stays null for a SOCKS5 CONNECT. For BIND it holds the address text built so far from the
  /// server reply, and ReadSocks5Address checks it for null to choose its path.
  /// </summary>
  private string boundAddress = "";
  protected internal iph80r p = null;
  protected internal iph80b1 q = new iph80b1();
  private byte[] firewallData = iph80q.b;
  private iph80af responseBuffer = new iph80af();
  /// <summary>
  /// This is null while the tunnel proxy's status line is still being assembled, and it holds the
  /// complete line after that.
  /// </summary>
  private byte[] statusLine = iph80q.b;
  private bool firewallListener = false;
  private iph80bj dispatcher = null;
  /// <summary>
  /// This affects only status messages sent through a(string, iph80bd). Connected and disconnected
  /// events are marshalled to base.g whenever base.g is set.
  /// </summary>
  private bool fireStatusFromMainThread = false;
  /// <summary>
  /// When this is not null, each data chunk received while connected is also written here before it
  /// is forwarded.
  /// </summary>
  private nsoftware.core.j2cs.iph80d dataStream = null;
  protected internal bool z = true;
  protected internal string aa = iph80q.ho;
  /// <summary>
  /// This is set only when the constructor's first argument is an iph80c9. Every event hook checks
  /// it for null.
  /// </summary>
  private iph80c9 owner = null;

  protected internal bool ac = false;

  /// <summary>
  /// When an existing socket is passed in, the remote host and port are read from it, so the
  /// getters report the peer of an adopted connection.
  /// </summary>
  public iph80ch(object A_0, Socket A_1, object A_2) : base(A_2)
  {
    if (A_0 is iph80c9)
      owner = (iph80c9)A_0;

    dispatcher = new iph80bj(this);
    p = new iph80v(this, A_1, A_2);
    if (A_1 != null) {
      remoteHost = iph80u.b(A_1);
      remotePort = iph80u.a(A_1);
    }
  }

  public override void bp(bool A_0)
  {
  }

  /// <summary>
  /// Handles one named setting. When A_0.a() is true the call is a query and returns the value as
  /// text. Otherwise it applies the value and returns iph80q.ho. Names not matched here go to
  /// base.bo.
  /// </summary>
  protected internal override string bo(iph80de A_0)
  {
    if (A_0.a("LocalHost")) {
      if (A_0.a())
        return ai();

      g(A_0.c());

      return iph80q.ho;
    }
    else if (A_0.a("LocalPort")) {
      if (A_0.a())
        return iph80q.ho + aj();

      g(A_0.b());

      return iph80q.ho;
    }
    else if (A_0.a("FirewallData")) {
      if (A_0.a())
        return iph80dj.b(bc());

      e(iph80dj.d(A_0.f()));

      return iph80q.ho;
    }
    else if (A_0.a("FirewallListener")) {
      if (A_0.a())
        return iph80q.ho + a6();

      e(A_0.d());

      return iph80q.ho;
    }
    else if (A_0.a("TcpNoDelay")) {
      if (A_0.a())
        return iph80q.ho + bf();

      i(A_0.d());

      return iph80q.ho;
    }
    else if (A_0.a("InBufferSize")) {
      if (A_0.a())
        return iph80q.ho + a4();

      i(A_0.b());

      return iph80q.ho;
    }
    else if (A_0.a("OutBufferSize")) {
      if (A_0.a())
        return iph80q.ho + bg();

      k(A_0.b());

      return iph80q.ho;
    }
    else if (A_0.a("MaxLineLength")) {
      if (A_0.a())
        return iph80q.ho + bi();

      j(A_0.b());

      return iph80q.ho;
    }
    else if (A_0.a("SocketHandle")) {
      if (A_0.a())
        return iph80q.ho + m();
      
      l((object)A_0.c());

      return iph80q.ho;
    }
    else if (A_0.a("hf13FireConnectionStatusFromMainThread")) {
      if (A_0.a())
        return iph80q.ho + fireStatusFromMainThread;

      fireStatusFromMainThread = A_0.d();

      return iph80q.ho;
    }
    else if (A_0.a("HF12FireFromMasterThread")) {
      if (A_0.a())
        return iph80q.ho + bu();

      n(A_0.d());

      return iph80q.ho;
    }
    else if (A_0.a("UseIPv6")) {
      if (A_0.a())
        return iph80q.ho + p.w();

      p.d(A_0.d());
      return iph80q.ho;
    }
    else if (A_0.a("MustUseThreadPool")) {
      if (A_0.a())
        return iph80q.ho + p.ar;

      p.ar = A_0.d();
      return iph80q.ho;
    }
    else if (A_0.a("SocketTraceParams")) {
      if (A_0.a())
        return iph80q.ho;

      SetSocketTraceParams(A_0.f());
      return iph80q.ho;
    }
    else if (A_0.a("Blocking")) {
      if (A_0.a())
        return iph80q.ho + p.t();

      p.f(A_0.d());
      return iph80q.ho;
    }
    else if (A_0.a("CloseStreamAfterTransfer")) {
      if (A_0.a())
        return iph80q.ho + z;
      z = A_0.d();
      return iph80q.ho;
    }
    else
      return base.bo(A_0);
  }

  /// <summary>
  /// After base.al(), dispatcher.b() runs only when no thread is stored in base.g.
  /// </summary>
  internal void al()
  {
    base.al();

    if (base.g == null)
      dispatcher.b();
  }

  /// <summary>
  /// The finally block runs even if base.ae throws. On the base.g thread it also calls p.o(),
  /// dispatcher.b() and b1().
  /// </summary>
  internal override void ae(int A_0)
  {
    try {
      base.ae(A_0);
    }
    finally {
      if (iph80u.b() == base.g) {
        p.o();
        dispatcher.b();
        b1();
      }
    }
  }
  /* ***** Property Accessors ***** */

  public bool a7()
  {
    return z;
  }

  public void j(bool A_0)
  {
    z = A_0;
  }

  public bool bl()
  {
    return singleLineMode;
  }

  /// <summary>
  /// The value is stored and pushed to p only while connected. Otherwise ApplyLineSettings applies
  /// it when the next connection completes.
  /// </summary>
  public void f(bool A_0)
  {
    lock(base.t) {
      singleLineMode = A_0;

      if (state == StateConnected)
        p.c(A_0);
    }
  }

  /// <summary>
  /// Selects SOCKS5 BIND in place of CONNECT. It cannot change while connecting or connected.
  /// </summary>
  public void e(bool A_0)
  {
    lock(base.t) {
      if (state == StateDisconnected || state == StateDisconnecting)
        firewallListener = A_0;
      else
        throw new iph80bd(211, "Action impossible in control's present state.");
    }
  }

  public bool a6()
  {
    return firewallListener;
  }

  private void SetSocketTraceParams(string A_0)
  {
    p.c(A_0);
  }

  /// <summary>
  /// Adopting a socket handle requires the Disconnected state strictly. Disconnecting is rejected
  /// here, unlike in the other setters.
  /// </summary>
  public virtual void l(object A_0)
  {
    lock(base.t) {
      if (state != StateDisconnected)
        throw new iph80bd(211, "Action impossible in control's present state.");

      p.b(A_0);
    }
  }

  public virtual object m()
  {
    lock(base.t)
      return (state == StateConnected) ? p.h() : null;
  }

  public iph80b1 be()
  {
    return q;
  }

  /// <summary>
  /// Stores a clone of the firewall settings so that later changes to the caller's object do not
  /// reach this connection. If cloning throws, the caller's instance is kept instead.
  /// </summary>
  public void a(iph80b1 A_0)
  {
    lock(base.t) {
      if (state == StateDisconnected || state == StateDisconnecting) {
        try {
          q = (iph80b1)A_0.Clone();
        }
        catch (Exception) {
          q = A_0;
        }
        q.a(false);
      }
      else
        throw new iph80bd(211, "Action impossible in control's present state.");
    }
  }

  public byte[] bc()
  {
    return firewallData;
  }

  /// <summary>
  /// Copies A_2 bytes starting at A_1 into a new array. A null source resets the field to iph80q.b.
  /// </summary>
  public void c(byte[] A_0, int A_1, int A_2)
  {
    lock(base.t)
      if (state == StateDisconnected || state == StateDisconnecting) {
        if (A_0 == null)
          firewallData = iph80q.b;
        else {
          firewallData = new byte[A_2];
          Array.Copy((System.Array)A_0, A_1, (System.Array)firewallData, 0, A_2);
        } 
      } else
        throw new iph80bd(211, "Action impossible in control's present state.");
  }

  public void e(byte[] A_0)
  {
    c(A_0, 0, A_0 == null ? 0 : A_0.Length);
  }

  /// <summary>
  /// The raw text is kept in ir, and its iph80dj.e form goes to p. ai returns ir in place of p.d()
  /// only while connected and ir is not empty.
  /// </summary>
  public virtual void g(string A_0)
  {
    string message;

    lock(base.t)
      if (state == StateDisconnected || state == StateDisconnecting) {
        ir = A_0;
        p.a(iph80dj.e(A_0));
      }
      else {
        message = "Cannot change the LocalHost at this time. A connection is in progress.";

        throw new iph80bd(107, message);
      }
  }

  public virtual string ai()
  {
    lock(base.t)
      return ((state == StateConnected) && (ir.Length > 0)) ? ir : p.d();
  }

  public virtual void g(int A_0)
  {
    string message;

    lock(base.t)
      if (state == StateDisconnected || state == StateDisconnecting)
        p.e(A_0);
      else {
        message = "Cannot change the LocalPort at this time. A connection is in progress.";

        throw new iph80bd(106, message);
      }
  }

  /// <summary>
  /// iq is nonzero after a SOCKS5 BIND, where it holds the port the proxy reported as bound.
  /// </summary>
  public virtual int aj()
  {
    lock(base.t)
      return ((state == StateConnected) && (iq != 0)) ? iq : p.x();
  }

  public void ab(string A_0)
  {
    string message;

    lock(base.t)
      if (state == StateDisconnected || state == StateDisconnecting)
        remoteHost = iph80dj.e(A_0);
      else {
        message = "Cannot change the RemoteHost at this time. A connection is in progress.";

        throw new iph80bd(101, message);
      }
  }

  public string bd()
  {
    return remoteHost;
  }

  public void l(int A_0)
  {
    string message;

    lock(base.t)
      if (state == StateDisconnected || state == StateDisconnecting)
        remotePort = A_0;
      else {
        message = "Cannot change the RemotePort at this time. A connection is in progress.";

        throw new iph80bd(100, message);
      }
  }

  public int bh()
  {
    return remotePort;
  }

  internal void ak()
  {
    base.ak();
  }

  /// <summary>
  /// Public connect (true) or disconnect (false). Connecting while Connecting or Connected throws,
  /// so a reconnect needs an explicit close first.
  /// </summary>
  public void b(bool A_0)
  {
    bool timed;

    lock(base.t) {
      // When timed is true, ak runs before the operation, and the finally block resets base.d and
      // calls al if base.i is set, even when the operation throws.
      timed = ((base.c > 0) && (base.d == 0));
      if (A_0) {
        if (state == StateConnecting)
          throw new iph80bd(1105, "Already connecting. If you want to reconnect, close the current connection first.");

        if (state == StateConnected)
          throw new iph80bd(104, "Already connected. If you want to reconnect, close the current connection first.");

        if (timed)
          ak();
      }

      try {
        // A nonzero base.c selects blocking mode.
        a(A_0, (base.c != 0));
      }
      finally {
        if (timed) {
          base.d = 0;

          if (base.i)
            al();
        }
      }
    }
  }

  /// <summary>
  /// A_0 chooses connect or disconnect, and A_1 chooses blocking. On connect, p is aimed at the
  /// proxy when a firewall is set and at the remote host otherwise. The handshake later tells the
  /// proxy the real remote host.
  /// </summary>
  internal void a(bool A_0, bool A_1)
  {
    int previousState;
    if (A_0) {
      // The system proxy is read only when not connected and q.h() is true. It can switch q to
      // SOCKS5.
      if ((!ba()) && (q.h()))
        ReadSystemProxy();

      if (q.e() != FirewallNone) {
        p.b(q.b());
        p.d(q.c());
      } else {
        p.b(remoteHost);
        p.d(remotePort);
      }

      state = StateConnecting;
      ((iph80q)this).a(null);
      p.g(true);
    }
    else if (state == StateDisconnected) {
      // Closing while already Disconnected only tells p to close and returns, without changing the
      // mode or waiting.
      p.a(false, false);
      return;
    }
    else
      state = StateDisconnecting;

    connectMode = A_1 ? ModeBlocking : ModeAsync;
    // The blocking loop below waits for the state to move away from this value. For example,
    // Connecting becomes Connected through CompleteConnection or Disconnected through a failure
    // callback.
    previousState = state;

    try {
      p.a(A_0, A_1);
    }
    catch (iph80bd ex) {
      // If p refuses to start, the state goes back to Disconnected before the error is rethrown,
      // so a later connect is not blocked by a stale Connecting state.
      state = StateDisconnected;
      throw ex;
    }

    if (connectMode == ModeBlocking) {
      while (previousState == state) {
        try {
          // br() processes pending work until a callback changes the state. If it throws, the
          // socket is closed and the state reset before the error is rethrown.
          br();
        }
        catch (iph80bd ex) {
          state = StateDisconnected;
          p.a(false, false);
          throw ex;
        }
      }
    }
  }

  private void ReadSystemProxy()
  {
    nsoftware.core.j2cs.iph80h entries;
    string host;
    int port;
    string entry;
    int equalsIndex;
    int colonIndex;
    if (!iph80do.b())
      return;

    entries = new nsoftware.core.j2cs.iph80h(iph80do.a(), ";");
    host = iph80q.ho;

    port = -1;
    while (entries.c()) {
      entry = entries.b();
      equalsIndex = entry.IndexOf("=");
      colonIndex = entry.IndexOf(":");

      if ((equalsIndex > -1) && (colonIndex > -1) && entry.StartsWith("socks=")) {
        host = iph80dj.a(entry, equalsIndex+1, colonIndex);
        port = int.Parse(iph80dj.a(entry, colonIndex+1));
      }
    }
    // The firewall settings change only when a host was found and a port was parsed.
    if (host.Length > 0 && port > -1) {
      q.a(host);
      q.a(port);
      q.b(FirewallSocks5);
    }
  }

  public bool ba()
  {
    return state == StateConnected;
  }

  /// <summary>
  /// Stored and pushed to p only while connected. CompleteConnection applies the stored value when
  /// a connection finishes.
  /// </summary>
  public void k(bool A_0)
  {
    lock(base.t) {
      acceptData = A_0;

      if (state == StateConnected)
        p.g(A_0);
    }
  }

  public bool a3()
  {
    return acceptData;
  }

  /// <summary>
  /// The terminator is normalised by iph80dj.h and reaches p immediately only while connected.
  /// Otherwise ApplyLineSettings applies it later.
  /// </summary>
  public void f(byte[] A_0)
  {
    lock(base.t) {
      eol = iph80dj.h(A_0);

      if (state == StateConnected)
        p.c(eol);
    }
  }

  public void d(byte[] A_0, int A_1, int A_2)
  {
    f(iph80dj.g(A_0, A_1, A_2));
  }

  public byte[] a9()
  {
    return eol;
  }

  public void c(nsoftware.core.j2cs.iph80d A_0)
  {
    a(A_0, z);
  }

  /// <summary>
  /// Sends the whole stream through the chunked send, one buffer of bg() bytes at a time, until the
  /// stream's read returns 0 or less. IOExceptions are rethrown as error 305. When A_1 is true the
  /// stream is closed at the end, whether or not the send succeeded.
  /// </summary>
  public void a(nsoftware.core.j2cs.iph80d A_0, bool A_1)
  {
    bool timed;
    byte[] buffer;
    int count;

    try {
      // Streaming needs p.t() to be true, which is the value the Blocking setting queries.
      if (!p.t()) 
        throw new iph80bd(702, "This operation cannot be performed in a non-blocking manner.");

      lock(base.t) {
        timed = ((base.c > 0) && (base.d == 0));

        if (timed == true)
          ak ();

        try {
          buffer = new byte[bg()];
          while ((count = A_0.j(buffer, 0, buffer.Length)) > 0)
            a(buffer, 0, count, 1);
        }
        finally {
          if (timed) {
            base.d = 0;

            if (base.i)
              al();
          }
        }
      }
    }
    catch (System.IO.IOException ex) {
      throw new iph80bd(305, "Cannot read from stream: "
        + iph80bd.a(ex));
    }
    finally {
      try {
        // Errors from closing the stream are ignored so that they cannot hide the result of the
        // transfer.
        if (A_1 && A_0 != null) A_0.au();
      } 
      catch (System.IO.IOException) {}
    }
  }

  /// <summary>
  /// Disconnects and discards any iph80bd error.
  /// </summary>
  protected internal virtual void a8()
  {
    try {
      b(false);
    }
    catch (iph80bd) {

    }
  }

  public void d(byte[] A_0)
  {
    if ((A_0 == null) || (A_0.Length == 0))
      return;

    b(A_0, 0, A_0.Length);
  }

  /// <summary>
  /// A null array or a zero count returns without checking the state. Otherwise sending needs the
  /// Connected state and is wrapped in the same ak/al timing bracket as b(bool).
  /// </summary>
  public virtual void b(byte[] A_0, int A_1, int A_2)
  {
    bool timed;
    if ((A_0 == null) || (A_2 == 0))
      return;

    lock(base.t) {
      if (state == StateConnected) {
        timed = ((base.c > 0) && (base.d == 0));

        if (timed == true)
          ak ();

        try {
          p.a(A_0, A_1, A_2);
        }
        finally {
          if (timed) {
            base.d = 0;

            if (base.i)
              al();
          }
        }
      }
      else
        throw new iph80bd(1117, "Action impossible while not connected.");
    }
  }

  /// <summary>
  /// Sends in pieces of at most A_4 bytes and checks the connection before each piece, so a drop
  /// mid-way throws 1117 after the earlier pieces were sent. With 150000 bytes and A_4 = 65536, the
  /// pieces are 65536, 65536 and 18928.
  /// </summary>
  internal void a(byte[] A_0, int A_1, int A_2, int A_3, int A_4)
  {
    int chunk;
    lock(base.t) {
      while (A_2 > 0) {
        if (state != StateConnected)
          throw new iph80bd(1117, "Action impossible while not connected.");

        chunk = (A_2 > A_4) ? A_4 : A_2;
        p.a(A_0, A_1, chunk, A_3);
        A_1 += chunk;

        A_2 -= chunk;
      }
    }
  }

  internal void a(byte[] A_0, int A_1)
  {
    a(A_0, 0, A_0.Length, A_1, 65536);
  }

  internal void a(byte[] A_0, int A_1, int A_2, int A_3)
  {
    a(A_0, A_1, A_2, A_3, 65536);
  }

  /// <summary>
  /// Returns 0 when not connected and p.l() otherwise.
  /// </summary>
  public int bb()
  {
    lock(base.t)
      return (state == StateConnected) ? p.l() : 0;
  }

  /// <summary>
  /// Unlike eol and singleLineMode, the maximum line length is pushed to p whatever the state.
  /// </summary>
  public void j(int A_0)
  {
    lock(base.t) {
      maxLineLength = A_0;

      p.b(A_0);
    }
  }

  public int bi()
  {
    return maxLineLength;
  }

  public void h(bool A_0)
  {
    lock(base.t)
      p.b(A_0);
  }

  public bool bj()
  {
    return p.y();
  }

  public void i(bool A_0)
  {
    lock(base.t)
      p.e(A_0);
  }

  public bool bf()
  {
    return p.q();
  }

  public void g(bool A_0)
  {
    lock(base.t)
      p.a(A_0);
  }

  public bool a5()
  {
    return p.g();
  }

  public virtual void i(int A_0)
  {
    lock(base.t)
      p.a(A_0);
  }

  public int a4()
  {
    return p.f();
  }

  public virtual void k(int A_0)
  {
    lock(base.t)
      p.c(A_0);
  }

  public int bg()
  {
    return p.u();
  }

  /// <summary>
  /// A positive value also switches p through p.f(bool), the same call the Blocking setting uses,
  /// and zero or less switches it off.
  /// </summary>
  public override void af(int A_0)
  {
    base.af(A_0);
    p.f((A_0 > 0));
  }

  /// <summary>
  /// Builds the CONNECT request line for the real remote host and port. A Proxy-authorization line
  /// is added only when q.f() is not empty, and any firewallData is sent after the request text and
  /// before iph80q.l.
  /// </summary>
  private void SendTunnelRequest()
  {
    string request;
    request = "CONNECT "
      + remoteHost
      + ":"
      + remotePort
      + " "
      + httpVersion
      + iph80q.g
      + ((q.f().Length > 0) ? "Proxy-authorization: basic " + q.f() + iph80q.g : iph80q.ho);
    p.b(iph80dj.d(request.ToString()));
    if (firewallData.Length > 0)
      p.b(firewallData);
    p.b(iph80q.l);
  }

  /// <summary>
  /// Reads the tunnel proxy's reply. While statusLine is null, chunks with A_1 false are buffered
  /// and the chunk with A_1 true completes the status line, with one trailing byte 13 removed.
  /// After that, lines are skipped until one that is empty or starts with byte 13, and then the
  /// status code is checked.
  /// </summary>
  private void HandleTunnelResponse(byte[] A_0, bool A_1)
  {
    int length;
    if (statusLine == null) {
      if (A_1) {
        length = A_0.Length;

        if (A_0[A_0.Length - 1 ] == 13) {
          length--;
          // The first statusLine branch joins the buffered partial data with this chunk minus its
          // last byte. The other branch uses the chunk as it is when nothing was buffered.
          statusLine = responseBuffer.b(A_0, 0, length).c();
        }
        else
          statusLine = (responseBuffer.a() == 0) ? A_0 : responseBuffer.b(A_0).c();
      }
      else
        responseBuffer.b(A_0);
    }
    else if (A_1 && (A_0.Length == 0 || A_0[0] == 13)) {
      // Any status other than 2xx raises firewall error 118 carrying the status line. The error
      // goes to d(byte[], bool), which reports it and closes the socket.
      try {
        // Byte 9 is the first digit of the status code after the version text "HTTP/1.x ": a '2'
        // (50) means success and any other code is an error. A status line shorter than 10 bytes
        // throws, and the catch reports it as a firewall error.
        if (statusLine[9] == 50) {
          OnRemoteConnected();
        }
        else {
          throw new iph80bd(118, "Firewall error. " + iph80dj.e(statusLine) + ".");
        }
      }
      catch (Exception) {
        throw new iph80bd(118, "Firewall error. " + iph80dj.e(statusLine) + ".");
      }
    }
  }

  /// <summary>
  /// Builds a SOCKS4 CONNECT request: version 4, command 1, port high byte then low byte, four IPv4
  /// bytes, the user name, and a terminating zero. Its length is the user name length plus 9. A
  /// host name is first resolved through DNS, and remoteHost is replaced with the first address
  /// found.
  /// </summary>
  private void SendSocks4Request()
  {
    byte[] address = EncodeSocksAddress(remoteHost);
    // A leading byte other than 1 means EncodeSocksAddress did not parse a dotted number, so the
    // name has to be resolved first.
    if (address[0] != 1) {
      try {
        remoteHost = System.Net.Dns.GetHostByName(remoteHost).AddressList[0].ToString();
        address = EncodeSocksAddress(remoteHost);
      }
      catch (Exception) {
        throw new iph80bd(118, "Firewall error. Only resolved ip addresses are accepted.");
      }
    }
    byte[] user = iph80dj.d(q.d());
    byte[] request = new byte[user.Length + 9];
    request[0] = 4;
    request[1] = 1;
    request[2] = (byte)(remotePort >> 8);
    request[3] = (byte) (remotePort & 255);
    Array.Copy((System.Array)address, 1, (System.Array)request, 4, 4);
    Array.Copy((System.Array)user, 0, (System.Array)request, 8, user.Length);
    request[request.Length-1] = 0;
    p.b(request);
  }

  /// <summary>
  /// Reply byte 1 holds the result code, and 90 means the request was granted.
  /// </summary>
  private void HandleSocks4Response(byte[] A_0, bool A_1)
  {
    string message;
    if (A_0[1] == 90) {
      OnRemoteConnected();
    }
    else {
      try {
        message = A_0[1] + ": " + socks4Errors[A_0[1] - 90];
      }
      catch (Exception) {
        message = A_0[1] + ": <not known>";
      }
      throw new iph80bd(118, "Firewall error. " + message + ".");
    }
  }

  /// <summary>
  /// Tries a plain SOCKS4 request first. Only when that fails with code 118, as when DNS resolution
  /// fails, is the host name sent to the proxy. Any other error is rethrown.
  /// </summary>
  private void SendSocks4aRequest()
  {
    try {
      SendSocks4Request();
    }
    catch (iph80bd ex) {
      if (ex.b() == 118) {
        byte[] user = iph80dj.d(q.d());
        byte[] host = EncodeSocksAddress(remoteHost);
        int hostLength = host.Length;
        // The SOCKS4a layout uses 8 header bytes, then the user name and a zero, then the host
        // name and a zero. The host copy skips the type and length bytes that EncodeSocksAddress
        // puts in front of the name.
        byte[] request = new byte[8 + user.Length + 1 + (hostLength - 2) + 1];
        request[0] = 4;
        request[1] = 1;
        request[2] = (byte)(remotePort >> 8);
        request[3] = (byte)(remotePort & 255);
        request[4] = request[5] = request[6] = 0;
        request[7] = 1;
        Array.Copy((System.Array)user, 0, (System.Array)request, 8, user.Length);
        request[8 + user.Length] = 0;

        Array.Copy((System.Array)host, 2, (System.Array)request, 9 + user.Length, hostLength - 2);
        request[request.Length - 1] = 0;

        p.b(request);
      }
      else
        throw ex;
    }
  }

  /// <summary>
  /// Offers two SOCKS5 methods: 0 for no authentication and 2 for user name and password. The
  /// server's choice is read in stage 1.
  /// </summary>
  private void SendSocks5Greeting()
  {
    byte[] greeting;
    greeting = new byte[4];
    greeting[0] = 5;
    greeting[1] = 2;
    greeting[2] = 0;
    greeting[3] = 2;
    p.b(greeting);
  }

  /// <summary>
  /// Builds the user name and password request: version 1, then a length byte followed by the user
  /// name, then a length byte followed by the password. The length casts to byte wrap above 255.
  /// </summary>
  private void SendSocks5Credentials()
  {
    byte[] user = iph80dj.d(q.d());
    byte[] password = iph80dj.d(q.g());
    byte[] request = new byte[3 + user.Length + password.Length];
    
    request[0] = 1;
    request[1] = (byte)user.Length;
    Array.Copy((System.Array)user, 0, (System.Array)request, 2, user.Length);
    request[2 + user.Length] = (byte)password.Length;
    Array.Copy((System.Array)password, 0, (System.Array)request, 3 + user.Length, password.Length);

    p.b(request);
  }

  private byte[] EncodeSocksAddress(string A_0)
  {
    nsoftware.core.j2cs.iph80h parts = new nsoftware.core.j2cs.iph80h(A_0, ".");
    byte[] address = new byte[5];
    byte length;
    address[0] = 1;
    int index = 1;
    while (parts.c()) {
      try {
        // A fifth part or a non-numeric part sets index to 6, which forces the domain-name form.
        // Index 1 means no part was read.
        if (index > 4) {
          index = 6;
          break;
        }

        address[index++] = (byte)int.Parse(parts.b());
      }
      catch (System.FormatException) {
        index = 6;
      }
    }

    // regular ip address was parsed
    if (index != 1 && index != 6)
      return address;

    length = (byte)A_0.Length;
    address = new byte[length + 2];
    address[0] = 3;
    address[1] = length;
    Array.Copy((System.Array)iph80dj.d(A_0), 0, (System.Array)address, 2, (int)length);
    return address;
  }

  /// <summary>
  /// Before the command is sent, p.b(5) is passed the size of a SOCKS5 reply header, counting the
  /// first address byte. In listener mode the local and remote endpoints are cleared so the BIND
  /// replies can fill them.
  /// </summary>
  private void SendSocks5Command()
  {
    boundAddress = null;
    p.b(5);

    if (firewallListener) {
      ir = iph80q.ho;
      iq = 0;
      remoteHost = iph80q.ho;
      remotePort = 0;
      SendSocks5Bind();
    }
    else
      SendSocks5Connect();
  }

  /// <summary>
  /// Builds the CONNECT request: version 5, command 1, a reserved zero, the encoded address of
  /// remoteHost, and the port high byte then low byte.
  /// </summary>
  private void SendSocks5Connect()
  {
    byte[] address;
    address = EncodeSocksAddress(remoteHost);
    int addressLength = address.Length;
    byte[] request = new byte[addressLength + 5];
    request[0] = 5;
    request[1] = 1;
    request[2] = 0;
    Array.Copy((System.Array)address, 0, (System.Array)request, 3, addressLength);
    request[3 + addressLength] = (byte) (remotePort >> 8);
    request[4 + addressLength] = (byte) (remotePort & 255);
    p.b(request);
  }

  /// <summary>
  /// Builds the BIND request, command 2, with port 0.
  /// </summary>
  private void SendSocks5Bind()
  {
    byte[] address;
    address = EncodeSocksAddress(iph80q.ho);
    int addressLength = address.Length;
    byte[] request = new byte[addressLength + 5];
    request[0] = 5;
    request[1] = 2;
    request[2] = 0;
    Array.Copy((System.Array)address, 0, (System.Array)request, 3, addressLength);
    request[3 + addressLength] = 0;
    request[4 + addressLength] = 0;
    p.b(request);
  }

  /// <summary>
  /// Works out how many reply bytes are left, given that the address type and the first address
  /// byte are already read. IPv4 needs 3 more address bytes plus 2 port bytes, which is 5. A domain
  /// name needs its length plus 2. IPv6 needs 15 plus 2, which is 17. The count goes to p.b, and
  /// stage 4 reads the rest.
  /// </summary>
  private void ReadSocks5AddressHeader(byte A_0, byte A_1)
  {
    int remaining;
    string address;
    switch (A_0) {
    case 1:
      address = ((int)A_1 & 255) + ".";
      remaining = 5;

      break;
    case 3:
      address = iph80q.ho;
      remaining = (byte)(A_1 + 2);

      break;
    case 4:
      address = iph80dj.c((int)A_1) + ":";
      remaining = 17;

      break;
    default:
      throw new iph80bd(118, "Firewall error. " + iph80dj.e(statusLine) + ".");
    }

    // Address text is collected only for BIND, so boundAddress stays null during a CONNECT.
    if (firewallListener)
      boundAddress = address;

    socks5Stage = 4;
    p.b(remaining);
  }

  /// <summary>
  /// Completes a SOCKS5 reply address. A null boundAddress means CONNECT, and the connection is
  /// finished at once. For BIND, the address and the following big-endian port are parsed from the
  /// offset set by the address type.
  /// </summary>
  private void ReadSocks5Address(byte[] A_0)
  {
    int port;
    int offset;

    if (boundAddress == null) {
      OnRemoteConnected();
      return;
    }

    try {
      if (boundAddress.EndsWith ("."))  {
        offset = 3;
        boundAddress = boundAddress + (A_0[0] & 255) + "." + (A_0[1] & 255) + "." + (A_0[2] & 255);
      }
      else if (boundAddress.Length == 0) {
        offset = A_0.Length - 2;
        boundAddress = iph80dj.b(A_0, 0, offset);

      }
      else {
        offset = 0;
        while (offset < 15) {
          boundAddress += iph80dj.c((int)A_0[offset]);

          if (offset < 14)
            boundAddress += ":";

          offset++;
        }
      }

      port = (((int)A_0[offset] & 255) << 8) | ((int)A_0[offset + 1] & 255);
    }
    catch (Exception) {
      throw new iph80bd(118, "Firewall error. " + iph80dj.e(statusLine) + ".");
    }

    // An empty ir marks the first BIND reply, which gives the proxy's listening endpoint, stores
    // it as the local endpoint and returns to stage 3. The second reply gives the peer that
    // connected and finishes the connection.
    if (ir.Length == 0) {
      ir = boundAddress;
      iq = port;
      socks5Stage = 3;
    }
    else {
      remoteHost = boundAddress;
      remotePort = port;
      OnRemoteConnected();
    }
    boundAddress = null;
  }

  /// <summary>
  /// Dispatches each SOCKS5 reply by socks5Stage. Byte 1 holds the chosen method or the result
  /// code, and bytes 3 and 4 hold the address type and the first address byte.
  /// </summary>
  private void HandleSocks5Response(byte[] A_0, bool A_1)
  {
    string message;
    switch (socks5Stage) {
    case 1:
      if (A_0[1] == 2) {
        socks5Stage = 2;
        SendSocks5Credentials();
      }
      else if (A_0[1] == 0) {
        socks5Stage = 3;
        SendSocks5Command();
      }
      else if (A_0[1] == 255) {
        socks5Stage = 0;
        throw new iph80bd(118, "Firewall error. Authentication method not accepted by server.");
      }
      else
        throw new iph80bd(118, "Firewall error. Authentication method not accepted by server.");
      break;
    case 2:
      if (A_0[1] == 0) {
        socks5Stage = 3;
        SendSocks5Command();
      }
      else {
        socks5Stage = 0;
        throw new iph80bd(118, "Firewall error. User " + q.d() + " not accepted.");
      }
      break;
    case 3:
      if (A_0[1] == 0) {
        ReadSocks5AddressHeader(A_0[3], A_0[4]);
      }
      else {
        try {
          message = A_0[1] + ": " + socks5Errors[A_0[1]];
        }
        catch (Exception) {
          message = A_0[1] + ": Unassigned";
        }
        socks5Stage = 0;
        throw new iph80bd(118, "Firewall error." + message + ".");
      }
      break;
    case 4:
      ReadSocks5Address(A_0);
      break;
    }
  }

  /// <summary>
  /// Pushes the stored line settings to p, since their setters skip p while not connected.
  /// </summary>
  private void ApplyLineSettings()
  {
    p.c(eol);
    p.b(maxLineLength);
    p.c(singleLineMode);
  }

  /// <summary>
  /// Socket connect callback. A non-null error is reported as a failed connection. On success, the
  /// handshake for the chosen firewall type starts, or the connection completes at once when no
  /// firewall is set. Handshake send errors are reported and the socket is closed.
  /// </summary>
  internal void g(iph80bd A_0)
  {
    if (A_0 != null) {
      a("Remote host disconnected.", A_0);
      a(A_0);
      f(base.r);
    }
    else {
      if (q.e() != FirewallNone)
        a("Firewall connection complete.", null);
      try {
        switch (q.e()) {
        case FirewallNone:
          OnRemoteConnected();
          break;
        case FirewallTunnel:
          p.c(iph80q.k);
          responseBuffer.b();
          statusLine = null;
          SendTunnelRequest();
          break;
        case FirewallSocks4:
          // 8 is the size of a SOCKS4 reply, and 2 is the size of a SOCKS5 method reply.
          p.b(8);
          SendSocks4Request();
          break;
        case FirewallSocks4a:
          p.b(8);
          SendSocks4aRequest();
          break;
        case FirewallSocks5:
          socks5Stage = 1;
          p.b(2);
          SendSocks5Greeting();
          break;
        }
      }
      catch (iph80bd ex) {
        a(ex);
        if (connectMode == ModeBlocking)
          state = StateDisconnected;

        try {
          p.a(false, false);
        }
        catch (iph80bd) {}
      }
    }
  }

  /// <summary>
  /// Receive callback. Data is ignored once base.r is set. While connected, the first chunk goes to
  /// base.q.a when aa is null and stops data acceptance. Later chunks are copied to dataStream and
  /// passed to bm. Before the connection completes, data goes to the firewall handler.
  /// </summary>
  internal void d(byte[] A_0, bool A_1)
  {
    object socket;
    if (base.r != null)
      return;

    if (state == StateConnected) {
      if (aa == null) {
        aa = base.q.a(A_0);
        k(false);
      } else {
        try {
          if (dataStream != null)
            dataStream.@as(A_0);
        }
        catch (Exception ex) {
          a(ex);
        }
        bm(A_0, A_1);
      }
      return;
    }

    try {
      switch (q.e()) {
      // Without a firewall, data can arrive before CompleteConnection sets Connected. The loop
      // repeats iph80u.a(base.t, 100) until Connected, then handles the chunk again. It gives up
      // when the state becomes Disconnecting or when p.c() no longer returns the object captured
      // before the loop.
      case FirewallNone:
        socket = p.c();

        while ((socket == p.c()) && (state != StateDisconnecting)) {
          iph80u.a(base.t, 100);

          if (state == StateConnected) {
            d(A_0, A_1);
            break;
          }
        }
        break;
      case FirewallTunnel:
        HandleTunnelResponse(A_0, A_1);
        break;
      case FirewallSocks4:
      case FirewallSocks4a:
        HandleSocks4Response(A_0, A_1);
        break;
      case FirewallSocks5:
        HandleSocks5Response(A_0, A_1);
        break;
      }
    }
    catch (iph80bd ex) {
      // Handshake failures are reported. In blocking mode the state goes straight to Disconnected
      // so the wait loop in a(bool, bool) ends before p closes the socket.
      a(ex);
      if (connectMode == ModeBlocking)
        state = StateDisconnected;

      try {
        p.a(false, false);
      }
      catch (iph80bd) {}
    }
  }

  /// <summary>
  /// Socket close callback. A close during Connecting is reported as a failed connection through f,
  /// using base.r or a generic error 0. A close from another state other than Disconnected is
  /// reported as a disconnect.
  /// </summary>
  internal void e(iph80bd A_0)
  {
    if (A_0 != null)
      a(A_0);

    if (state == StateConnecting)
      f(base.r == null ? new iph80bd(0, "Could not establish connection.") : base.r);
    else if (state != StateDisconnected)
      d(base.r);

    if (q != null)
      q.a(false);
  }

  internal void c(iph80bd A_0)
  {
    if (state == StateConnected)
      h(A_0);
  }

  internal void bk()
  {
    if (state == StateConnected)
      an();
  }

  private void OnRemoteConnected()
  {
    a("Remote host connection complete.", null);
    CompleteConnection();
  }

  /// <summary>
  /// p.g is set to false while the line settings are applied and the connected event fires, and it
  /// is restored from acceptData afterwards. If any step throws, the connection is reported as
  /// failed and the socket closed.
  /// </summary>
  private void CompleteConnection()
  {
    try {
      p.g(false);
      ApplyLineSettings();
      f((iph80bd)null);
      p.g(acceptData);

      iph80u.a(base.t);
    }
    catch (iph80bd ex) {
      a(ex);
      f(ex);
      try {
        p.a(false, false);
      }
      catch (iph80bd) {}
    }
  }

  /// <summary>
  /// Waits until the dispatcher reports the queued event as handled or base.r becomes set, polling
  /// every 100 ms.
  /// </summary>
  internal void a2()
  {
    iph80u.a(base.t);
    while (base.r == null && !dispatcher.a())
      iph80u.a(base.t, 100);
  }

  /// <summary>
  /// Runs base.ag() and then a non-blocking disconnect while holding base.t. A failure to
  /// disconnect is ignored.
  /// </summary>
  internal override void ag()
  {
    lock(base.t) {
      base.ag();

      try {
        a(false, false);
      }
      catch (iph80bd) {}
    }
  }

  /// <summary>
  /// Status messages are marshalled to base.g only when fireStatusFromMainThread is set. Otherwise
  /// they go straight to u, with code 0 and "OK" when there is no error.
  /// </summary>
  public void a(string A_0, iph80bd A_1)
  {
    if (fireStatusFromMainThread && base.g != null && iph80u.b() != base.g) {
      dispatcher.a(A_0, A_1);
      a2();
    }
    else if (A_1 == null)
      u(A_0, 0, "OK", iph80q.ho);
    else
      u(A_0, A_1.b(), A_1.aw(), iph80q.ho);
  }

  /// <summary>
  /// Sets Connected when A_0 is null and Disconnected otherwise, and fires ao with the matching
  /// code. Called from a thread other than base.g, it queues the event and waits in a2 instead.
  /// </summary>
  public void f(iph80bd A_0)
  {
    if (base.g != null && iph80u.b() != base.g) {
      dispatcher.a(A_0);
      a2();
    }
    else {
      state = (A_0 == null) ? StateConnected : StateDisconnected;
      q.a(state == StateConnected);

      if (A_0 != null)
        ao(A_0.b(), A_0.aw());
      else
        ao(0, "OK");
    }
  }

  /// <summary>
  /// Sets Disconnected, sends the "Remote host disconnected." status, then fires ap. From a thread
  /// other than base.g, it goes through the dispatcher as well.
  /// </summary>
  public void d(iph80bd A_0)
  {
    if (base.g != null && iph80u.b() != base.g) {
      dispatcher.b(A_0);
      a2();
    }
    else {
      state = StateDisconnected;
      q.a(false);
      a("Remote host disconnected.", A_0);

      if (A_0 != null)
        ap(A_0.b(), A_0.aw());
      else
        ap(0, "OK");
    }
  }

  /// <summary>
  /// These hooks pass each event to owner when one was given and do nothing otherwise. Subclasses
  /// may override them.
  /// </summary>
  public virtual void ao(int A_0, string A_1)
  {
    if (owner != null) {
      owner.a(A_0, A_1);
    }
  }

  public virtual void u(string A_0, int A_1, string A_2, string A_3)
  {
    if (owner != null) {
      owner.a(A_0, A_1, A_2);
    }
  }

  public virtual void bm(byte[] A_0, bool A_1)
  {
    if (owner != null) {
      owner.a(A_0, A_1);
    }
  }

  public virtual void a(int A_0, byte[] A_1)
  {
  }

  public override void aq(int A_0, string A_1)
  {
    if (owner != null)
      owner.c(A_0, A_1);
  }

  public virtual void an()
  {
    if (owner != null) {
      owner.a();
    }
  }

  public virtual void ap(int A_0, string A_1)
  {
    if (owner != null) {
      owner.b(A_0, A_1);
    }
  }
}

}
