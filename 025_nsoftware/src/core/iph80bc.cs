/*
 * Runs a TCP listening server. SetListening binds a socket and starts a thread running
 * AcceptConnections. That thread accepts each socket and lets the event sink approve or refuse it
 * through OFireConnectionRequest. Each approved socket is wrapped by OAccepted, stored in
 * ConnectionPool under a key made from the socket's hash code, and started. The connection objects
 * call back into the Internal* methods, which forward events to the sink and keep ConnectionPool
 * and connectionCount current. A non-null Listener is the listening flag. Starting and stopping
 * are serialized on t, and pool changes are serialized on ConnectionPool.SyncRoot.
 */
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
  internal class iph80bc : iph80ch
  {
    //Max number of simultaneous connections.
    protected internal int maxConnections = 100000;

    //Number of connections established.
    protected internal int connectionCount = 0;

    //Backlog for incoming connections.
    protected internal int backlog = 0;

    //Exclusive listening checker
    protected internal bool bindExclusively = true;

    //Thread that listens for new connections.
    public Thread Listener = null;

    //Collection of all client connections.
    public Hashtable ConnectionPool = new Hashtable();

    // Socket to accept connections.
    private Socket listenSocket = null;

    //Address space
    private byte[] address = iph80q.b;
    /// <summary>
    /// Copied, with address, addressFamily and bufferSize, into every connection that iph80cr
    /// creates.
    /// </summary>
    private bool addressInToAddress = false;

    private int addressFamily = 0;

    private int bufferSize = 2048;

    //Listener that will receive events from all connections.
    private iph80an eventSink = null;

    /// <summary>
    /// Events reach a sink only when the owner implements iph80an; otherwise every O* method below
    /// does nothing.
    /// </summary>
    public iph80bc(Object owner, Object key) : base(owner, key)
    {
      if (owner is iph80an)
        eventSink = (iph80an)owner;

      af(0);
    }
    
    /// <summary>
    /// Listening stops and every connection closes through checkactive before the base setter runs.
    /// </summary>
    public override void bp(bool value)
    {
      checkactive();

      base.bp(value);
    }

    // Completely frees up a connection socket.
    public void FreeConnection(object key)
    {
      // GetConnection throws error 126 for an unknown key, so freeing an ID that is not in the
      // pool fails instead of doing nothing.
      GetConnection(key).b(false);
    }

    public void StopAllConnections()
    {
      checkactive();
    }

    // Stops listening and closes every client connection.
    public void checkactive()
    {
      // Iterates over a clone because connections can remove their own keys while a8 runs.
      // ContainsKey is checked again under the key's lock so that an entry that has already gone
      // is skipped.
      lock (t)
      {
        try
        {
          // A failure to stop listening is swallowed so that the open connections are still closed
          // and the pool is still cleared.
          SetListening(false);
        }
        catch (iph80bd e)
        {
          e.GetBaseException();
        }

        Hashtable copy = (Hashtable)ConnectionPool.Clone();

        IEnumerator keys = iph80u.a(copy);
        while (keys.MoveNext())
        {
          object key = keys.Current;

          lock (key)
          {
            if (ConnectionPool.ContainsKey(key))
              GetConnection(key).a8();
          }
        }

        lock (ConnectionPool.SyncRoot)
        {
          connectionCount = 0;
          ConnectionPool.Clear();
        }
      }
    }

    // Configuration settings.
    protected internal override string bo(iph80de a_0)
    {
      // For each known name, the current value is returned as text when a_0.a() is true; otherwise
      // the value carried by a_0 is applied.
      if (a_0.a("MaxConnections"))
      {
        if (a_0.a())
            return iph80q.ho + GetMaxConnections();
        SetMaxConnections(a_0.b());
        return iph80q.ho;
      }
      if (a_0.a("InBufferSize"))
      {
        if (a_0.a())
          return iph80q.ho + a4();
        i(a_0.b());
        return iph80q.ho;
      }
      if (a_0.a("OutBufferSize"))
      {
        if (a_0.a())
          return iph80q.ho + bg();
        k(a_0.b());
        return iph80q.ho;
      }
      if (a_0.a("BindExclusively"))
      {
        if (a_0.a())
            return iph80q.ho + GetBindExclusively();
        SetBindExclusively(a_0.d());
        return iph80q.ho;

      }
      // MaxLineLength gets error 202, the same error as an unknown name, instead of being passed
      // to the base class.
      if (a_0.a("MaxLineLength"))
      {
        throw new iph80bd(202, "Unknown config property name \"" + a_0.g() + "\".");
      }
      return base.bo(a_0);
    }

    internal void OCheckListening()
    {
      if (Listener != null)
        throw new iph80bd(105, "IPDaemon is already listening.");
    }

    /// <summary>
    /// The socket can only be replaced while not listening, because OCheckListening throws error
    /// 105 otherwise.
    /// </summary>
    public override void l(object value)
    {
      OCheckListening();

      listenSocket = (Socket)value;
    }

		public override object m()
		{
			return listenSocket;
		}

    public void SetBindExclusively(bool a)
    {
      bindExclusively = a;
    }

    public bool GetBindExclusively()
    {
      return bindExclusively;
    }

    public byte[] GetAddress()
    {
      return address;
    }

    public void SetAddress(byte[] value)
    {
      address = value;
    }

    public bool GetAddressInToAddress()
    {
      return addressInToAddress;
    }

    public void SetAddressInToAddress(bool value)
    {
      addressInToAddress = value;
    }

    public int GetAddressFamily()
    {
      return addressFamily;
    }

    public void SetAddressFamily(int value)
    {
      addressFamily = value;
    }

    public int GetBufferSize()
    {
      return bufferSize;
    }

    // Starts or stops listening to incoming connections.
    public void SetListening(bool a_0)
    {
      // Holding t here makes start and stop exclusive with SetLocalPort and SetLocalHost, which
      // also lock t.
      lock (t)
      {
        if (a_0)
        {
          OCheckListening();
          if (Listener == null)
          {
            string hostname = ir;
            int port = GetLocalPort();

            try
            {
              //see if we can figure out a proper address/family for ipv4
              IPAddress addr = p.w() ? IPAddress.IPv6Any : IPAddress.Any;
              // With no host or "localhost", the wildcard address of the preferred family is kept.
              // Otherwise the loop takes the first resolved address of that family, or the last
              // address when none matches. Example: p.w() false and the list [v6, v4] stops at v4;
              // the list [v6] alone yields v6.
              if (hostname.Length > 0 && string.Compare(hostname, "localhost", true) != 0)
              {
                IPHostEntry ipe = Dns.GetHostByName(hostname);
                if (ipe.AddressList.Length > 0)
                {
                  for (int i = 0; i < ipe.AddressList.Length; ++i)
                  {
                    addr = ipe.AddressList[i];
                    if (ipe.AddressList[i].AddressFamily == (p.w() ? AddressFamily.InterNetworkV6 : AddressFamily.InterNetwork))
                      break;
                  }
                }
              }

              listenSocket = new Socket(addr.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
              // ExclusiveAddressUse blocks other sockets from sharing the port, while ReuseAddress
              // allows a bind even when the address is still in use.
              if (bindExclusively)
              {
                listenSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ExclusiveAddressUse, 1);
              }
              else
              {
                listenSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
              }
              listenSocket.Bind(new IPEndPoint(addr, port));
              // A backlog of 0 means the queue length 50 is used.
              listenSocket.Listen(((backlog == 0) ? 50 : backlog));

            }
            catch (Exception e)
            {
              // A failure with a host name set is rethrown wrapped. Without a host name,
              // listenSocket is left null so that the fallback below gets a try.
              e.GetBaseException();
              listenSocket = null;
              if (hostname != null && hostname.Length > 0)
                throw new iph80bd(e);
            }
            //if we didn't manage to open a socket with the IPv4 address, let the next call
            //try to get one for us.
            try
            {
              // The fallback bind is tried only when no local host is set. A named host that fails
              // to bind has already thrown above.
              if (listenSocket == null && (hostname == null || hostname.Length == 0))
              {
                //IPv6 in this case for IPDaemon
                IPAddress ip = nsoftware.core.j2cs.iph80i.a();
                listenSocket = new Socket(ip.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                if (bindExclusively)
                {
                  listenSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ExclusiveAddressUse, 1);
                }
                else
                {
                  listenSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, 1);
                }
                listenSocket.Bind(new IPEndPoint(ip, port));
                listenSocket.Listen(((backlog == 0) ? 50 : backlog));
              }
            }
            catch (Exception e)
            {
              // A failure in the fallback always propagates, so Listener is never started without
              // a bound socket.
              listenSocket = null;
              throw new iph80bd(e);
            }
          }
          Listener = new Thread(new ThreadStart(AcceptConnections));
          Listener.Start();
          ae(50);
        }
        else
        {
          // Clearing Listener first ends the accept loop. Closing the socket then unblocks the
          // pending Accept, whose exception that loop swallows.
          Listener = null;

          if (listenSocket != null)
          {
            try
            {
              listenSocket.Shutdown(SocketShutdown.Receive);
            }
            catch (SocketException e)
            {
              e.GetBaseException();
            }

            try
            {
              listenSocket.Close();
            }
            catch (System.IO.IOException e)
            {
              e.GetBaseException();
            }
            // Calls br() until the accept thread has left its loop and set listenSocket to null.
            while (listenSocket != null)
              br();
          }
        }
      }
    }

		public bool IsListening()
		{
			return !(Listener == null);
		}

    // Wait for new connections and hand them off
    // to the appropriate Connection instance.
    public void AcceptConnections()
    {
      // Any exception, including the one a closed socket raises from Accept, is swallowed, and the
      // loop re-checks Listener.
      while (Listener != null)
      {
        try
        {
          // blocks until a connection comes in
          OAcceptConnection(listenSocket.Accept());

          // If there are too many connections,
          // wait for some connections to die.
          lock (t)
          {
            // While the pool is full, the thread keeps calling iph80u.a(t, 0) and re-checking the
            // count, so no further Accept is issued.
            while (ConnectionPool.Count >= maxConnections)
              iph80u.a(t, 0);
          }
        }
        catch (nsoftware.core.j2cs.iph80c e)
        {
          e.GetBaseException();
        }
        catch (Exception e)
        {
          e.GetBaseException();
        }

      }
      // Clearing listenSocket under t releases the wait loop in SetListening(false).
      lock (t)
      {
        listenSocket = null;
        iph80u.a(t);
      }
    }

    // Creates a new Connection object to handle a new connection.
    private void OAcceptConnection(Socket newConnection)
    {
      // Defaults to accepting only while the pool is below maxConnections; the sink may overwrite
      // accept[0]. Example: maxConnections 100 and Count 100 refuse the socket unless the handler
      // sets true.
      bool[] accept = { ConnectionPool.Count < maxConnections };

      // Determine whether or not to accept this new connection.
      OFireConnectionRequest(iph80u.b(newConnection), iph80u.a(newConnection), accept);

      // If the connection is refused, close this socket.
      if (!accept[0])
      {
        try
        {
          newConnection.Shutdown(SocketShutdown.Both);
        }
        catch (SocketException e)
        {
          e.GetBaseException();
        }

        try
        {
          newConnection.Close();
        }
        catch (Exception e)
        {
          e.GetBaseException();
        }
        return;
      }

      // The key string is the connection ID that every event reports.
      string newkey = iph80q.ho + newConnection.GetHashCode();

      // The connection is added to the pool before it is started with b(true). The Internal*
      // callbacks ignore keys that are not in the pool, so starting first could drop its first
      // events.
      iph80ch c = OAccepted(newConnection, newkey);
      lock (ConnectionPool.SyncRoot)
      {
        iph80u.a(ConnectionPool, newkey, c);
      }
      c.b(true);
    }

    /// <summary>
    /// Virtual factory, so a subclass can supply its own connection type.
    /// </summary>
    protected internal virtual iph80ch OAccepted(Socket a_Socket, object a_1)
    {
      return new iph80cr(this, a_Socket, a_1);
    }
    
    /// <summary>
    /// Runs the base step first, then stops listening and closes all connections.
    /// </summary>
    internal override void ag()
    {
      base.ag();
      
      checkactive();
    }

    //Set local port
		public void SetLocalPort(int value)
		{
			// Throws error 106 while listening; the port can only change when the daemon is
			// stopped.
			lock (t)
			{
				if (IsListening())
					throw new iph80bd(106, "Cannot change LocalPort when IPDaemon is listening.");

				base.g(value);
			}
		}

		public int GetLocalPort()
		{
			// While listening, the port is read from the bound socket through iph80u.c rather than
			// from the configured value.
			return (IsListening()) ? iph80u.c(listenSocket) : base.aj();
		}

    //Set local host
    public void SetLocalHost(string value)
    {
      lock (t)
      {
        if (IsListening())
          throw new iph80bd(106, "Cannot change LocalHost when IPDaemon is listening.");

        ir = value;
      }
    }

    public string GetLocalHost()
    {
      lock (t)
      {
        // An empty configured host reports iph80u.a() instead.
        return (ir.Length > 0) ? ir : iph80u.a();
      }
    }


    //Set the backlog for new connections
    public void SetBacklog(int value)
    {
      // Values of 0 or less are stored as 0, which SetListening turns into 50.
      backlog = (value > 0) ? value : 0;
    }

    //Get the backlog for new connections
    public int GetBacklog()
    {
      return backlog;
    }

    //Set the max number of connections allowed.
    public void SetMaxConnections(int value)
    {
      maxConnections = value;
    }

    //Get the max number of connections allowed.
    public int GetMaxConnections()
    {
      return maxConnections;
    }
    
    public Hashtable GetConnections()
    {
      // Returns the live pool, not a copy; callers iterating it can race with connections being
      // added or removed.
      return ConnectionPool;
    }

    protected internal iph80ch GetConnection(object key)
    {
      Object conn = iph80u.a(ConnectionPool, key);
      if (conn == null)
        throw new iph80bd(126, "Invalid connectionID.");
      return (iph80ch)conn;
    }

    /// <summary> Fires the ConnectionRequest event.</summary>
    protected internal virtual void OFireConnectionRequest(string a_0, int a_1, bool[] a_2)
    {
      if (eventSink != null)
        eventSink.a(a_0, a_1, a_2);
    }

    /// <summary>
    /// Keys not in the pool are ignored. Only status 0 counts as a connection. With a nonzero
    /// status the entry is removed after the event, so handlers can still look it up.
    /// </summary>
    public void InternalConnected(object key, int status, string description)
    {
      if (ConnectionPool.ContainsKey(key))
      {
        if (status == 0)
          lock (ConnectionPool.SyncRoot)
          {
            connectionCount++;
          }
        OConnected((string)key, status, description);

        lock (ConnectionPool.SyncRoot)
        {
          if (status != 0 && ConnectionPool.ContainsKey(key))
            ConnectionPool.Remove(key);
        }
      }

    }

    /// <summary> Fires the Connected event.</summary>
    protected internal virtual void OConnected(string a_0, int a_1, string a_2)
    {
      if (eventSink != null)
        eventSink.a(a_0, a_1, a_2);
    }

    public virtual void InternalDataIn(object key, byte[] data, bool fin)
    {
      if (eventSink != null)
        eventSink.a((string)key, data, fin);
    }

    /// <summary>
    /// The event fires before removal. ContainsKey is checked again under SyncRoot so that a
    /// concurrent removal cannot decrement connectionCount twice.
    /// </summary>
    public void InternalDisconnected(object key, int status, string description)
    {
      if (ConnectionPool.ContainsKey(key))
      {
        ODisconnected((string)key, status, description);
        lock (ConnectionPool.SyncRoot)
        {
          if (ConnectionPool.ContainsKey(key))
          {
            connectionCount--;
            ConnectionPool.Remove(key);
          }
        }
      }
    }

    /// <summary> Fires the Disconnected event.</summary>
    protected internal virtual void ODisconnected(string key, int status, string description)
    {
      if (eventSink != null)
        eventSink.b(key, status, description);
    }

    public void InternalReadyToSend(object key)
    {
      if (eventSink != null)
        eventSink.a((string)key);
    }

    public void InternalError(object key, int a_0, string a_1)
    {
      OError((string)key, a_0, a_1);
    }

    /// <summary> Fires the Error event.</summary>
    protected internal virtual void OError(string a_0, int a_1, string a_2)
    {
      // The sink receives the code and a message in the form "connectionID: description".
      if (eventSink != null)
        eventSink.a(a_1, a_0 + ": " + a_2);
    }
  }
}
