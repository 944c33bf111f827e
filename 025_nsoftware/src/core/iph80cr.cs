using System;
using System.Net.Sockets;
using nsoftware.core.j2cs;

namespace nsoftware.core
{
  /// <summary>
  /// Server-side connection made by iph80bc for each accepted socket; it takes the daemon's
  /// settings and sends its events back to it.
  /// </summary>
  internal class iph80cr : iph80ch, ICloneable
  {
    //Number of header bytes still expected at the start of the stream
    private int pendingHeader = 0;

    private iph80bc daemon = null;

    protected internal string connectionId = null;

    //The constructor
    internal iph80cr(iph80bc parent, Socket socket, object key) : base(null, socket, key)
    {
      daemon = parent;
      af(parent.GetAddressFamily());
      f(parent.GetAddress());
      f(parent.GetAddressInToAddress());
      j(parent.GetBufferSize());
      h(parent.bj());
      i(parent.bf());
      g(parent.a5());
      k(parent.bg());
      i(parent.a4());
      j(parent.a7());

      // first thing read from socket will be the header
      pendingHeader = ac ? 16 : 0;
      // The key given by the daemon is a string, and the same value is used to find this
      // connection in ConnectionPool.
      connectionId = (string)key;
    }

    public void SetLastException(nsoftware.core.j2cs.iph80d value)
    {
      c(value);
    }
    
    public string GetConnectionID()
    {
      return connectionId;
    }

    // kills socket and removes connection from pool
    private void KillSocket()
    {
      a8();
      lock (daemon.ConnectionPool.SyncRoot)
      {
        daemon.ConnectionPool.Remove(t);
      }
    }

    // returns the remote host name
    public string GetRemoteHost()
    {
      return ai();
    }

    // called when the connection is ready to send
    public override void an()
    {
      // Once the daemon has stopped listening, every callback except disconnect closes the socket
      // and drops it from the pool rather than firing an event.
      if (daemon.Listener == null)
      {
        KillSocket();
      }
      else
        daemon.InternalReadyToSend(t);
    }

    // called every time new data have been read
    public override void bm(byte[] readBuffer, bool final)
    {
      if (daemon.Listener == null)
      {
        KillSocket();
        return;
      }

      // Only the first read after the constructor can be treated as a header, and only when it
      // starts with bytes 0x14 0x00 0x00 0x0C. Buffers shorter than 4 bytes are never treated as
      // a header.
      bool isHeader = (pendingHeader > 0 && readBuffer.Length >= 4 && readBuffer[0] == (byte)0x14 && readBuffer[1] == (byte)0x0 && readBuffer[2] == (byte)0x0 && (readBuffer[3] == (byte)0xc));
      if (isHeader)
      {
        // The header is discarded; any bytes after it are passed on as data.
        int headerLength = pendingHeader;
        pendingHeader = 0;
        if (readBuffer.Length <= headerLength)
          return;
        byte[] rest = new byte[readBuffer.Length - headerLength];
        Array.Copy(readBuffer, headerLength, rest, 0, rest.Length);
        daemon.InternalDataIn(t, rest, final);
        return;
      }

      // Any first read that is not the header clears the expectation too, so a later buffer
      // starting with the same bytes is passed on as data.
      pendingHeader = 0;

      daemon.InternalDataIn(t, readBuffer, final);
    }

    // called when the connection has been established
    public override void ao(int status, string description)
    {
      if (daemon.Listener == null)
      {
        KillSocket();
        return;
      }
      daemon.InternalConnected(t, status, description);
    }

    //Fire the Disconnected on behalf of the connection.
    public override void ap(int status, string description)
    {
      // Disconnect is always forwarded, even after listening stopped, so the pool entry and
      // connection count can be settled.
      daemon.InternalDisconnected(t, status, description);
    }

    //Fire the Error on behalf of the connection.
    public override void aq(int code, string description)
    {
      if (daemon.Listener == null)
      {
        KillSocket();
        return;
      }
      daemon.InternalError(t, code, description);
    }

    #region ICloneable Members

    public Object Clone()
    {
      // Connections hold a live socket and cannot be duplicated, so cloning always throws.
      throw new iph80bd(702, "Clone is not supported by Connection.");
    }

    #endregion
  }
}
