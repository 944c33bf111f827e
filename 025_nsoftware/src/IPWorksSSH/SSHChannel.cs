using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using nsoftware.core.j2cs;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  /// <summary>
  ///   The SSHChannel class represents an SSH2 Channel as defined in the RFC.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class SSHChannel: ICloneable, iph80c5 {

    /// <summary>
    /// Only created internally, around an existing channel object.
    /// </summary>
    iph80ao obj = null;
    internal SSHChannel(iph80ao obj) { this.obj = obj; }
    internal iph80ao Unwrap() { return obj;}

    /// <summary>
    ///   The ChannelId identifies the channel.
    /// </summary>
    [DefaultValue("")]
    public String ChannelId { get { return obj.g(); } }

    /// <summary>
    ///   Data to be sent from the component to the server.
    /// </summary>
    /// <remarks>
    ///   Use this property to set the data to be transmitted over the channel.
    /// </remarks>
    public Byte[] DataToSendB
    {
      set
      {
        // The data is copied before it is queued on the channel. A null array is passed on as
        // null.
        try { obj.a(value != null ? (byte[]) value.Clone() : null); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   Data to be sent from the component to the server.
    /// </summary>
    /// <remarks>
    ///   Use this property to set the data to be transmitted over the channel.
    /// </remarks>
    public String DataToSend
    {
      set
      {
        // The string is converted to bytes and takes the same path as DataToSendB.
        try { obj.a(iph80e.a(value)); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   Data to be sent from the component to the server.
    /// </summary>
    /// <remarks>
    ///   Use this method to set the data to be transmitted over the channel.
    /// </remarks>
    public void SetDataToSend(Byte[] dataToSend, int offset, int length)
    {
      // Passes the slice without copying. Offset and length are not checked here.
      try { obj.a(dataToSend, offset, length); }
      catch (iph80bd e) { throw new IPWorksSSHException(e); }
    }

    /// <summary>
    ///   Creates a copy of this object.
    /// </summary>
    /// <remarks>
    ///   This object can be used to make a deep copy of this object.
    /// </remarks>
    public object Clone() { return new SSHChannel((iph80ao)this.obj.Clone());  }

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
