using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using nsoftware.core.j2cs;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  /// <summary>
  ///   The class used to represent a connection.
  /// </summary>
  /// <remarks>
  ///   The Connection class is used to pass connections as properties of other objects in the toolkit.
  /// </remarks>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class Connection: ICloneable, iph80c5 {

    /// <summary>
    /// No public constructor: connections are only created internally, around an existing inner
    /// object.
    /// </summary>
    iph80cr obj = null;
    internal Connection(iph80cr obj) { this.obj = obj; }
    internal iph80cr Unwrap() { return obj;}

    /// <summary>
    ///   Data can be accepted or refused from the remote host.
    /// </summary>
    /// <remarks>
    ///   If AcceptData is true, the component will deliver any data received to the DataIn event.
    ///   
    ///   If AcceptData is set to false, any data received from the remote host will be rejected. 
    ///   The component will not deliver any data to the DataIn event.
    /// </remarks>
    [DefaultValue(true)]
    public bool AcceptData {
      get { return obj.a3(); }
      set {
        // Setter errors are rethrown as IPWorksSSHException, as for every setter in this class.
        try { obj.k(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   Returns the number of bytes sent.
    /// </summary>
    /// <remarks>
    ///   This returns the number of bytes sent.
    /// </remarks>
    [DefaultValue(0)]
    public int BytesSent { get { return obj.bb(); } }

    /// <summary>
    ///   True if the client has completed its connection.
    /// </summary>
    /// <remarks>
    ///   This property reflects the status of the client connection.  
    /// </remarks>
    [DefaultValue(false)]
    public bool Connected {
      get { return obj.ba(); }
      set {
        // Connected is writable, and setting it is forwarded to the inner object.
        try { obj.b(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   Uniquely identifies the connection.
    /// </summary>
    /// <remarks>
    ///   This property is used to uniquely identify the connection.
    /// </remarks>
    [DefaultValue("")]
    public String ConnectionId { get { return obj.b(); } }

    /// <summary>
    ///   Data to be sent from the component to the connection.
    /// </summary>
    /// <remarks>
    ///   Use this property to set the data to be transmitted to the client. 
    /// </remarks>
    public Byte[] DataToSendB
    {
      // Write-only. The array is copied before being queued, so the caller may reuse its buffer.
      set
      {
        try { obj.d(value != null ? (byte[]) value.Clone() : null); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   Data to be sent from the component to the connection.
    /// </summary>
    /// <remarks>
    ///   Use this property to set the data to be transmitted to the client. 
    /// </remarks>
    public String DataToSend
    {
      set
      {
        // The string form is converted to bytes first and goes through the same setter as the byte
        // form.
        try { obj.d(iph80e.a(value)); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   Data to be sent from the component to the connection.
    /// </summary>
    /// <remarks>
    ///   Use this property to set the data to be transmitted to the client. 
    /// </remarks>
    public void SetDataToSend(Byte[] dataToSend, int offset, int length)
    {
      // Hands over the slice without copying. Offset and length are not checked here.
      try { obj.b(dataToSend, offset, length); }
      catch (iph80bd e) { throw new IPWorksSSHException(e); }
    }

    /// <summary>
    ///   The end-of-line string for the connection.
    /// </summary>
    /// <remarks>
    ///   EOL is used when SingleLineMode is true.
    /// </remarks>
    public Byte[] EOLB
    {
      get { return obj.a9(); }
      set
      {
        // The EOL bytes are copied. EOL and EOLB read and write the same value.
        try { obj.f(value != null ? (byte[]) value.Clone() : null); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The end-of-line string for the connection.
    /// </summary>
    /// <remarks>
    ///   EOL is used when SingleLineMode is true.
    /// </remarks>
    public String EOL
    {
      get { return iph80e.a(obj.a9()); }
      set
      {
        try { obj.f(iph80e.a(value)); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The end-of-line string for the connection.
    /// </summary>
    /// <remarks>
    ///   EOL is used when SingleLineMode is true.
    /// </remarks>
    public void SetEOL(Byte[] EOL, int offset, int length)
    {
      // Sets EOL from a slice of the given array. The slice is not copied here.
      try { obj.d(EOL, offset, length); }
      catch (iph80bd e) { throw new IPWorksSSHException(e); }
    }

    /// <summary>
    ///   Address of the local endpoint.
    /// </summary>
    /// <remarks>
    ///   This is a read-only property that contains the local IP address of the connection.
    /// </remarks>
    [DefaultValue("")]
    public String LocalAddress { get { return obj.c(); } }

    /// <summary>
    ///   Returns the maximum line length.
    /// </summary>
    /// <remarks>
    ///   When SingleLineMode is true, MaxLineLength is the maximum length of a line that the Connection can process. The default value is 2,048.
    /// </remarks>
    [DefaultValue(2048)]
    public int MaxLineLength
    {
      get { return obj.bi(); }
      set
      {
        // Limits line length when SingleLineMode is on. The default is 2048.
        try { obj.j(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The remote host at the other end of this connection.
    /// </summary>
    /// <remarks>
    ///   This read-only string returns the host address of the connected client.
    /// </remarks>
    [DefaultValue("")]
    public String RemoteHost { get { return obj.bd(); } }

    /// <summary>
    ///   The port on the remote host to which the connection is connected.
    /// </summary>
    /// <remarks>
    ///   This is a read-only property that contains the remote port to which the client connection is connected.
    /// </remarks>
    [DefaultValue(0)]
    public int RemotePort { get { return obj.bh(); } }

    /// <summary>
    ///   Whether the connection processes data line by line.
    /// </summary>
    [DefaultValue(false)]
    public bool SingleLineMode
    {
      get { return obj.bl(); }
      set
      {
        try { obj.f(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   A timeout for the connection.
    /// </summary>
    [DefaultValue(0)]
    public int Timeout
    {
      get { return obj.bo(); }
      set
      {
        try { obj.af(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   A stream for the data to be sent to the remote host.
    /// </summary>
    /// <remarks>
    ///   Use this property to supply the source of the outgoing data.
    /// </remarks>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public System.IO.Stream UploadStream
    {
      set
      {
        // The stream is wrapped before being given to the connection. Write-only and hidden from
        // the designer.
        try { obj.a(iph80d.a(value)); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   Creates a copy of this object.
    /// </summary>
    /// <remarks>
    ///   This object can be used to make a deep copy of this object.
    /// </remarks>
    public object Clone() { return new Connection((iph80cr)this.obj.Clone());  }

    string[] iph80c5.a() {
      if (this.obj is iph80c5) {
        return ((iph80c5)this.obj).a();
      }

      return new String[0];
    }

    bool iph80c5.b() {
      if (this.obj is iph80c5) {
        return ((iph80c5)this.obj).b();
      }

      return false;
    }

  }
}
