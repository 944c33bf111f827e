using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using nsoftware.core.j2cs;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  /// <summary>
  ///   The class used to represent a firewall.
  /// </summary>
  /// <remarks>
  ///   <para>The Firewall class is used to pass firewalls as properties of other objects in the toolkit.</para>
  /// </remarks>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class Firewall: ICloneable, iph80c5 {

    /// <summary>
    /// Holds the firewall settings. Each setter forwards to the inner object and rethrows errors as
    /// IPWorksSSHException.
    /// </summary>
    iph80b1 obj = null;
    /// <summary>
    ///   <para>The default constructor for the Firewall class.</para>
    /// </summary>
    public Firewall() { obj = new iph80b1(); }


    internal Firewall(iph80b1 obj) { this.obj = obj; }
    internal iph80b1 Unwrap() { return obj; }

    /// <summary>
    ///   Whether the firewall should be automatically detected based on system settings.
    /// </summary>
    /// <remarks>
    ///   <para>When set to True, the component will attempt to automatically detect the Firewall settings
    ///   according to the operating system configuration.</para>
    /// </remarks>
    [DefaultValue(false)]
    public bool AutoDetect
    {
      // When on, the settings are detected from the operating system configuration instead of the
      // values set here.
      get { return obj.h(); }
      set
      {
        try { obj.b(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The type of the firewall.
    /// </summary>
    /// <remarks>
    ///   <para>Use the FirewallType property to specify the
    ///   type of firewall. The available firewall types are:</para>
    ///   <list type="table">
    ///     <listheader>
    ///       <term>
    ///         Value
    ///       </term>
    ///       <description>
    ///         Type of Firewall
    ///       </description>
    ///     </listheader>
    ///     <item>
    ///       <term>
    ///         fwNone
    ///       </term>
    ///       <description>
    ///         No firewall (default setting).
    ///       </description>
    ///     </item>
    ///     <item>
    ///       <term>
    ///         fwTunnel
    ///       </term>
    ///       <description>
    ///         The component establishes a connection to the firewall by tunneling through
    ///         the firewall's HTTP proxy.
    ///       </description>
    ///     </item>
    ///     <item>
    ///       <term>
    ///         fwSOCKS4
    ///       </term>
    ///       <description>
    ///         The component connects through a SOCKS version 4 compliant firewall.
    ///       </description>
    ///     </item>
    ///     <item>
    ///       <term>
    ///         fwSOCKS5
    ///       </term>
    ///       <description>
    ///         The component connects through a SOCKS version 5 compliant firewall.
    ///       </description>
    ///     </item>
    ///   </list>
    /// </remarks>
    [DefaultValue(FirewallTypes.fwNone)]
    public FirewallTypes FirewallType
    {
      // Stored as an int inside. The getter casts without validation and the setter passes the
      // enum's integer value.
      get { return (FirewallTypes)obj.e(); }
      set
      {
        try { obj.b((int) value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The name or IP address of the firewall.
    /// </summary>
    /// <remarks>
    ///   The Host property must be set to the name  or the IP address of the firewall to be used to connect to the Internet.
    /// </remarks>
    [DefaultValue("")]
    public String Host
    {
      get { return obj.b(); }
      set
      {
        // Host has no default, so it must be set for any type other than fwNone.
        try { obj.a(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The password to be used for authenticating to the firewall.
    /// </summary>
    /// <remarks>
    ///   <para>Use the Password property to specify the password of the firewall account.</para>
    /// </remarks>
    [DefaultValue("")]
    public String Password
    {
      get { return obj.g(); }
      set
      {
        // The password is held as plain text and returned unchanged by the getter.
        try { obj.b(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The port for the firewall.
    /// </summary>
    [DefaultValue(0)]
    public int Port
    {
      // The default is 0. No range check is done in this wrapper.
      get { return obj.c(); }
      set
      {
        try { obj.a(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The username to be used for authenticating to the firewall.
    /// </summary>
    /// <remarks>
    ///   <para>Use the User property to specify the name of the firewall account.</para>
    /// </remarks>
    [DefaultValue("")]
    public String User
    {
      get { return obj.d(); }
      set
      {
        try { obj.c(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   Creates a copy of this object.
    /// </summary>
    /// <remarks>
    ///   This object can be used to make a deep copy of this object.
    /// </remarks>
    public object Clone() { return new Firewall((iph80b1)this.obj.Clone());  }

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
