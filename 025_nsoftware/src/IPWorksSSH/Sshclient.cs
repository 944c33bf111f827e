namespace nsoftware.IPWorksSSH {
  using System;
  using System.ComponentModel;
  using System.Runtime.CompilerServices;

  using nsoftware.core;

  using System.Drawing.Design;

  [DefaultEvent("OnSSHStatus")]
  [LicenseProvider(typeof(SshclientExtraValues))]
  public class Sshclient : Component, iph80bt {
    internal iph80bs obj;              // the class which implements the component logic
    private String rtk;                // the runtime key
    private License lob;
    void iph80bt.br(int statusCode, string description) { // connected event
      if(OnConnected != null) {
        SshclientConnectedEventArgs e = new SshclientConnectedEventArgs();
        e._StatusCode = statusCode; e._Description = description;
        try {
          if(invoker != null && invoker.InvokeRequired) { // we were invoked; the app is expecting synchronization through this control.
            IAsyncResult ar = invoker.BeginInvoke(OnConnected, new object[] {this, e});
            while(!ar.IsCompleted ) { // wait while the event is still being processed
              iph80u.a(this, 10);
            } // while 
            invoker.EndInvoke(ar);
          }
          else OnConnected(this, e); // no synchronization needed; fire it directly and handle possible app exception
        } catch (System.Exception ex) {
          iph80bd obje = new iph80bd(ex, -1, "External application error: " + ex.Message);
          obj.a(obje);
          if(OnError != null) {
            SshclientErrorEventArgs eventargs = new SshclientErrorEventArgs();
            eventargs._ErrorCode = -1; eventargs._Description = obje.Message;
            OnError(this, eventargs);
          }
        } // try
      }  // OnConnected non-null
    }

    void iph80bt.bs(string connectionEvent, int statusCode, string description) { // connectionstatus event
      if(OnConnectionStatus != null) {
        SshclientConnectionStatusEventArgs e = new SshclientConnectionStatusEventArgs();
        e._ConnectionEvent = connectionEvent; e._StatusCode = statusCode; e._Description = description;
        try {
          if(invoker != null && invoker.InvokeRequired) { // we were invoked; the app is expecting synchronization through this control.
            IAsyncResult ar = invoker.BeginInvoke(OnConnectionStatus, new object[] {this, e});
            while(!ar.IsCompleted ) { // wait while the event is still being processed
              iph80u.a(this, 10);
            } // while 
            invoker.EndInvoke(ar);
          }
          else OnConnectionStatus(this, e); // no synchronization needed; fire it directly and handle possible app exception
        } catch (System.Exception ex) {
          iph80bd obje = new iph80bd(ex, -1, "External application error: " + ex.Message);
          obj.a(obje);
          if(OnError != null) {
            SshclientErrorEventArgs eventargs = new SshclientErrorEventArgs();
            eventargs._ErrorCode = -1; eventargs._Description = obje.Message;
            OnError(this, eventargs);
          }
        } // try
      }  // OnConnectionStatus non-null
    }

    void iph80bt.bt(int statusCode, string description) { // disconnected event
      if(OnDisconnected != null) {
        SshclientDisconnectedEventArgs e = new SshclientDisconnectedEventArgs();
        e._StatusCode = statusCode; e._Description = description;
        try {
          if(invoker != null && invoker.InvokeRequired) { // we were invoked; the app is expecting synchronization through this control.
            IAsyncResult ar = invoker.BeginInvoke(OnDisconnected, new object[] {this, e});
            while(!ar.IsCompleted ) { // wait while the event is still being processed
              iph80u.a(this, 10);
            } // while 
            invoker.EndInvoke(ar);
          }
          else OnDisconnected(this, e); // no synchronization needed; fire it directly and handle possible app exception
        } catch (System.Exception ex) {
          iph80bd obje = new iph80bd(ex, -1, "External application error: " + ex.Message);
          obj.a(obje);
          if(OnError != null) {
            SshclientErrorEventArgs eventargs = new SshclientErrorEventArgs();
            eventargs._ErrorCode = -1; eventargs._Description = obje.Message;
            OnError(this, eventargs);
          }
        } // try
      }  // OnDisconnected non-null
    }

    void iph80bt.bu(int errorCode, string description) { // error event
      if(OnError != null) {
        SshclientErrorEventArgs e = new SshclientErrorEventArgs();
        e._ErrorCode = errorCode; e._Description = description;
        try {
          if(invoker != null && invoker.InvokeRequired) { // we were invoked; the app is expecting synchronization through this control.
            IAsyncResult ar = invoker.BeginInvoke(OnError, new object[] {this, e});
            while(!ar.IsCompleted ) { // wait while the event is still being processed
              iph80u.a(this, 10);
            } // while 
            invoker.EndInvoke(ar);
          }
          else OnError(this, e); // no synchronization needed; fire it directly and handle possible app exception
        } catch (System.Exception ex) {
          iph80bd obje = new iph80bd(ex, -1, "External application error: " + ex.Message);
          obj.a(obje);
        } // try
      }  // OnError non-null
    }

    void iph80bt.bx(string channelId, byte[] channelData) { // sshchanneldata event
      if(OnSSHChannelData != null) {
        SshclientSSHChannelDataEventArgs e = new SshclientSSHChannelDataEventArgs();
        e._ChannelId = channelId; e._ChannelDataB = channelData;
        try {
          if(invoker != null && invoker.InvokeRequired) { // we were invoked; the app is expecting synchronization through this control.
            IAsyncResult ar = invoker.BeginInvoke(OnSSHChannelData, new object[] {this, e});
            while(!ar.IsCompleted ) { // wait while the event is still being processed
              iph80u.a(this, 10);
            } // while 
            invoker.EndInvoke(ar);
          }
          else OnSSHChannelData(this, e); // no synchronization needed; fire it directly and handle possible app exception
        } catch (System.Exception ex) {
          iph80bd obje = new iph80bd(ex, -1, "External application error: " + ex.Message);
          obj.a(obje);
          if(OnError != null) {
            SshclientErrorEventArgs eventargs = new SshclientErrorEventArgs();
            eventargs._ErrorCode = -1; eventargs._Description = obje.Message;
            OnError(this, eventargs);
          }
        } // try
      }  // OnSSHChannelData non-null
    }

    void iph80bt.by(string channelId, string type, bool reply, byte[] requestData) { // sshchannelrequest event
      if(OnSSHChannelRequest != null) {
        SshclientSSHChannelRequestEventArgs e = new SshclientSSHChannelRequestEventArgs();
        e._ChannelId = channelId; e._Type = type; e._Reply = reply; e._RequestDataB = requestData;
        try {
          if(invoker != null && invoker.InvokeRequired) { // we were invoked; the app is expecting synchronization through this control.
            IAsyncResult ar = invoker.BeginInvoke(OnSSHChannelRequest, new object[] {this, e});
            while(!ar.IsCompleted ) { // wait while the event is still being processed
              iph80u.a(this, 10);
            } // while 
            invoker.EndInvoke(ar);
          }
          else OnSSHChannelRequest(this, e); // no synchronization needed; fire it directly and handle possible app exception
        } catch (System.Exception ex) {
          iph80bd obje = new iph80bd(ex, -1, "External application error: " + ex.Message);
          obj.a(obje);
          if(OnError != null) {
            SshclientErrorEventArgs eventargs = new SshclientErrorEventArgs();
            eventargs._ErrorCode = -1; eventargs._Description = obje.Message;
            OnError(this, eventargs);
          }
        } // try
      }  // OnSSHChannelRequest non-null
    }

    void iph80c4.bw(byte[] hostKey, string fingerprint, string keyAlgorithm, bool[] accept) { // sshserverauthentication event
      if(OnSSHServerAuthentication != null) {
        SshclientSSHServerAuthenticationEventArgs e = new SshclientSSHServerAuthenticationEventArgs();
        e._HostKeyB = hostKey; e._Fingerprint = fingerprint; e._KeyAlgorithm = keyAlgorithm; e._Accept = accept[0];
        try {
          if(invoker != null && invoker.InvokeRequired) { // we were invoked; the app is expecting synchronization through this control.
            IAsyncResult ar = invoker.BeginInvoke(OnSSHServerAuthentication, new object[] {this, e});
            while(!ar.IsCompleted ) { // wait while the event is still being processed
              iph80u.a(this, 10);
            } // while 
            invoker.EndInvoke(ar);
          }
          else OnSSHServerAuthentication(this, e); // no synchronization needed; fire it directly and handle possible app exception
        } catch (System.Exception ex) {
          iph80bd obje = new iph80bd(ex, -1, "External application error: " + ex.Message);
          obj.a(obje);
          if(OnError != null) {
            SshclientErrorEventArgs eventargs = new SshclientErrorEventArgs();
            eventargs._ErrorCode = -1; eventargs._Description = obje.Message;
            OnError(this, eventargs);
          }
        } // try
        accept[0] = e._Accept;
      }  // OnSSHServerAuthentication non-null
    }

    void iph80c4.bv(string message) { // sshstatus event
      if(OnSSHStatus != null) {
        SshclientSSHStatusEventArgs e = new SshclientSSHStatusEventArgs();
        e._Message = message;
        try {
          if(invoker != null && invoker.InvokeRequired) { // we were invoked; the app is expecting synchronization through this control.
            IAsyncResult ar = invoker.BeginInvoke(OnSSHStatus, new object[] {this, e});
            while(!ar.IsCompleted ) { // wait while the event is still being processed
              iph80u.a(this, 10);
            } // while 
            invoker.EndInvoke(ar);
          }
          else OnSSHStatus(this, e); // no synchronization needed; fire it directly and handle possible app exception
        } catch (System.Exception ex) {
          iph80bd obje = new iph80bd(ex, -1, "External application error: " + ex.Message);
          obj.a(obje);
          if(OnError != null) {
            SshclientErrorEventArgs eventargs = new SshclientErrorEventArgs();
            eventargs._ErrorCode = -1; eventargs._Description = obje.Message;
            OnError(this, eventargs);
          }
        } // try
      }  // OnSSHStatus non-null
    }
    [Category("SSHClient")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Browsable(true)]
    [Description("A set of properties related to firewall access.")]
    public Firewall Firewall {
      get { 
        iph80b1 val = obj.be();
        return val != null ? new Firewall(val) : null;
      }
      set { 
        try {
          obj.a(value != null ? value.Unwrap() : (iph80b1)null);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    private bool ShouldSerializeFirewall() {
      return this.Firewall == null ? false : true;
    }

    private System.Windows.Forms.Control invoker;

    /// <summary>If set to a valid Control, all event calls are synchronized through it.</summary>
    [DefaultValue(null), Browsable(true)]
    [Description("If set to a valid Control, all event calls are synchronized through it.")]
    public System.Windows.Forms.Control InvokeThrough { get { return invoker; } set { invoker = value; } }
    
    private static readonly object licenseManagerLock = new object();

    private static object GetHttpContextBase()
    {
      return System.Web.HttpContext.Current;
    }

    private static object GetHttpContext()
    {
      try
      {
        return GetHttpContextBase();
      }
      catch 
      { // GetHttpContextBase() will throw an exception if HttpContext.Current is null and in the base Component.DesignMode property
        return null;
      } 
    }

    /// <summary>Synchronization object through which the component's operations can be controlled.</summary>
    [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("Gets or sets an object that can be used to synchronize access to this component.")]
    public object SyncRoot { get{ return obj.bz(); } set { obj.d(value); } }

    /// <summary>A collection of currently open channels.</summary>
    [Category("SSHClient")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Browsable(true)]
    [Description("A collection of currently open channels.")]
    public SSHChannelMap Channels {
      get { return new SSHChannelMap(obj.ap()); }
    }

    /// <summary>Triggers a connection or disconnection.</summary>
    [Category("SSHClient")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    [DefaultValue(false)]
    [Description("Triggers a connection or disconnection.")]
    public bool Connected {
      get { return obj.ba(); }
      set {
        try {
          obj.b(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>The name of the local host or user-assigned IP interface through which connections are initiated or accepted.</summary>
    [Category("SSHClient")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
    public string LocalHost {
      get { return obj.ai(); }
      set {
        try {
          obj.g(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>The TCP port in the local host where IPPort binds.</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue(0)]
    [Description("The TCP port in the local host where IPPort binds.")]
    public int LocalPort {
      get { return obj.aj(); }
      set {
        try {
          obj.g(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>The authentication method to be used the component when performing an SSHLogon .</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue(SshclientSSHAuthModes.amPassword)]
    [Description("The authentication method to be used the component when performing an SSHLogon .")]
    public SshclientSSHAuthModes SSHAuthMode {
      get { return (SshclientSSHAuthModes) obj.ad(); }
      set {
        try {
          obj.f((int)value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>Instructs the component to accept the server host key that matches the supplied key.</summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Editor(typeof(CertificateUITypeEditor), typeof(UITypeEditor))]
    [Category("SSHClient")]
    [Browsable(true)]
    [Description("Instructs the component to accept the server host key that matches the supplied key.")]
    public Certificate SSHAcceptServerHostKey {
      get { 
        iph80f val = obj.ae();
        return val != null ? new Certificate(val) : null;
      }
      set { 
        try {
          obj.a(value != null ? value.Unwrap() : (iph80f)null);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    private bool ShouldSerializeSSHAcceptServerHostKey() {
      return SSHAcceptServerHostKey == null ? false : true;
    }
    /// <summary>A comma-separated list containing all allowable compression algorithms.</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue("none")]
    [Description("A comma-separated list containing all allowable compression algorithms.")]
    public string SSHCompressionAlgorithms {
      get { return obj.a1(); }
      set {
        try {
          obj.p(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>A certificate to be used for authenticating the SSHUser .</summary>
    [Category("SSHClient")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Editor(typeof(CertificateUITypeEditor), typeof(UITypeEditor))]
    [Browsable(true)]
    [Description("A certificate to be used for authenticating the SSHUser .")]
    public Certificate SSHCert {
      get { 
        iph80f val = obj.aw();
        return val != null ? new Certificate(val) : null;
      }
      set { 
        try {
          obj.b(value != null ? value.Unwrap() : (iph80f)null);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    [EditorBrowsable(EditorBrowsableState.Never)]
    private bool ShouldSerializeSSHCert() {
      return SSHCert == null ? false : true;
    }
    /// <summary>A comma-separated list containing all allowable encryption algorithms.</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue("aes256-cbc,3des-cbc")]
    [Description("A comma-separated list containing all allowable compression algorithms.")]
    public string SSHEncryptionAlgorithms {
      get { return obj.ao(); }
      set {
        try {
          obj.z(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>The address of the SSH host.</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("The address of the SSH host.")]
    public string SSHHost {
      get { return obj.av(); }
      set {
        try {
          obj.u(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>A comma-separated list containing all allowable key exchange algorithms.</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue("diffie-hellman-group14-sha1,diffie-hellman-group1-sha1")]
    [Description("A comma-separated list containing all allowable key exchange algorithms.")]
    public string SSHKeyExchangeAlgorithms {
      get { return obj.@as(); }
      set {
        try {
          obj.w(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>A comma-separated list containing all allowable message authentication algorithms.</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue("hmac-sha1,hmac-sha1-96,hmac-md5,hmac-md5-96")]
    [Description("A comma-separated list containing all allowable message authentication algorithms.")]
    public string SSHMacAlgorithms {
      get { return obj.ay(); }
      set {
        try {
          obj.r(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>The password for SSH password-based authentication.</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("The password for SSH password-based authentication.")]
    public string SSHPassword {
      get { return obj.ah(); }
      set {
        try {
          obj.m(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>The port on the SSH server where the SSH service is running; by default, 22.</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue(22)]
    [Description("The port on the SSH server where the SSH service is running; by default, 22.")]
    public int SSHPort {
      get { return obj.ax(); }
      set {
        try {
          obj.h(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>A comma-separated list containing all allowable public key authentication algorithms.</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue("ssh-rsa,ssh-dss")]
    [Description("A comma-separated list containing all allowable public key authentication algorithms.")]
    public string SSHPublicKeyAlgorithms {
      get { return obj.ar(); }
      set {
        try {
          obj.x(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>The username for SSH authentication.</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("The username for SSH authentication.")]
    public string SSHUser {
      get { return obj.ac(); }
      set {
        try {
          obj.o(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    /// <summary>A timeout for the component.</summary>
    [Category("SSHClient")]
    [Browsable(true)]
    [DefaultValue(60)]
    [Description("A timeout for the component.")]
    public int Timeout {
      get { return obj.bo(); }
      set {
        try {
          obj.af(value);
        } catch (iph80bd e) {
          throw new IPWorksSSHSshclientException(e);
        }
      }
    }
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Category("SSHClient")]
    [DefaultValue("")]
    [Description("Runtime license key (derived automatically from the development license).")]
    public string RuntimeLicense {
      get {
        if (rtk == null || rtk.Length <= 0) {
          try {
            int keyLength = 0;
            rtk = iph80dr.a(92, typeof(Sshclient), ref keyLength);  
          } catch {}
        }
        return rtk == null ? "" : rtk; 
      }
      set {  
        if (value != null && value.Length > 0) rtk = value; 
        if (value == "-") rtk = null; 
      }
    }

    private bool rtk_pass = false;
    /// <summary>
    ///  Creates an instance of Sshclient.
    /// </summary>
    public Sshclient() : this(null) {}
    /// <summary>
    ///  Creates an instance of Sshclient with a container.
    /// </summary>
    public Sshclient(System.ComponentModel.IContainer container) {
      if (container != null) container.Add(this);

      try {
        obj = new iph80bs(this, this);
        obj.g(0);
        obj.f(2);
        obj.p("none");
        obj.z("aes256-cbc,3des-cbc");
        obj.u("");
        obj.w("diffie-hellman-group14-sha1,diffie-hellman-group1-sha1");
        obj.r("hmac-sha1,hmac-sha1-96,hmac-md5,hmac-md5-96");
        obj.m("");
        obj.h(22);
        obj.x("");
        obj.o("");
        obj.af(60);
      } catch (iph80bd) {
        // Can't happen
      }  

      if (GetHttpContext() != null && System.ComponentModel.LicenseManager.CurrentContext.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime) 
      {
        lock(typeof(System.ComponentModel.LicenseManager)) 
        {
          LicenseContext licenseContext = System.ComponentModel.LicenseManager.CurrentContext;
          try 
          {
            System.ComponentModel.LicenseManager.CurrentContext = new System.ComponentModel.LicenseContext();
            System.ComponentModel.LicenseManager.LockContext(licenseManagerLock);
            System.ComponentModel.LicenseManager.Validate(typeof(Sshclient), this);
          } 
          catch (System.Exception) {}
          finally 
          {
            System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
            System.ComponentModel.LicenseManager.CurrentContext = licenseContext;
          } 
        }
      }
      else 
      {
        lob = System.ComponentModel.LicenseManager.Validate(typeof(Sshclient), this);
      }
    }

    /// <summary>
    ///  Dispose the Sshclient.
    /// </summary>
    protected override void Dispose(bool disposing) {
      try {
        MyDispose();
      } finally {
        base.Dispose(disposing);
      }
    }
    private void MyDispose() {
      if (lob != null) {
        lob.Dispose();
        lob = null;
      }
      obj.Dispose();
    }

    /// <summary>
    ///  Information about the component. Click to visit the product web page.
    /// </summary>
    [ParenthesizePropertyName(true)]
    [Description("Information about the component. Click to visit the product web page.")]
    [DefaultValue("IP*Works! SSH V8 - www.sshvendor.example")]
    [Editor(typeof(AboutSshclientTypeEditor), typeof(UITypeEditor))]
    public string About {
      get { return "IP*Works! SSH V8 - www.sshvendor.example"; }
      set {}
    }

    /// <summary>Sets or retrieves configuration settings.</summary>
    public string Config(string configurationString) {
      if (!rtk_pass) {
        iph80dr.a(92, typeof(Sshclient), rtk);
        rtk_pass = true;
      }
      
      try {
        return obj.ad(configurationString);
      } catch (iph80bd e) {
        throw new IPWorksSSHSshclientException(e);
      }
    }

    
    /// <summary>Processes events from the internal message queue.</summary>
    public void DoEvents() {
      if (!rtk_pass) {
        iph80dr.a(92, typeof(Sshclient), rtk);
        rtk_pass = true;
      }
      
      try {
        obj.bn();
      } catch (iph80bd e) {
        throw new IPWorksSSHSshclientException(e);
      }
    }

    
    /// <summary>Exchanges keys with the server.</summary>
    public void ExchangeKeys() {
      if (!rtk_pass) {
        iph80dr.a(92, typeof(Sshclient), rtk);
        rtk_pass = true;
      }
      
      try {
        obj.ab();
      } catch (iph80bd e) {
        throw new IPWorksSSHSshclientException(e);
      }
    }


    /// <summary>Tries to open a secure session with the SSH host.</summary> 
    public string OpenChannel(string channelType) {
      if (!rtk_pass) {
        iph80dr.a(92, typeof(Sshclient), rtk);
        rtk_pass = true;
      }
      
      try {
        return obj.n(channelType);
      } catch (iph80bd e) {
        throw new IPWorksSSHSshclientException(e);
      }
    }

    
    /// <summary>Opens a secure tunnel from the SSH host to the specified destination host.</summary> 
    public string OpenTcpIpChannel(string destHost, int destPort, string srcHost, int srcPort) {
      if (!rtk_pass) {
        iph80dr.a(92, typeof(Sshclient), rtk);
        rtk_pass = true;
      }
      
      try {
        return obj.a(destHost, destPort, srcHost, srcPort);
      } catch (iph80bd e) {
        throw new IPWorksSSHSshclientException(e);
      }
    }

    
    /// <summary>Attempts to open a secure shell (SSH) with the SSH host.</summary> 
    public void OpenTerminal(string channelId, string type, int width, int height, bool usePixels, string modes) {
      if (!rtk_pass) {
        iph80dr.a(92, typeof(Sshclient), rtk);
        rtk_pass = true;
      }
      
      try {
        obj.a(channelId, type, width, height, usePixels, modes);
      } catch (iph80bd e) {
        throw new IPWorksSSHSshclientException(e);
      }
    }

    
    /// <summary>Logs off and closes the SSH session with the SSH host.</summary>
    public void SSHLogoff() {
      if (!rtk_pass) {
        iph80dr.a(92, typeof(Sshclient), rtk);
        rtk_pass = true;
      }
      
      try {
        obj.af();
      } catch (iph80bd e) {
        throw new IPWorksSSHSshclientException(e);
      }
    }
    /// <summary>Connects to the specified SSH host.</summary> 
    public void SSHLogon(string SSHHost, int SSHPort) {
      if (!rtk_pass) {
        iph80dr.a(92, typeof(Sshclient), rtk);
        rtk_pass = true;
      }
      
      try {
        obj.a(SSHHost, SSHPort);
      } catch (iph80bd e) {
        throw new IPWorksSSHSshclientException(e);
      }
    }

    
    /// <summary>Attempts to start the given service with the SSH host.</summary> 
    public void StartService(string channelId, string service, string parameter) {
      if (!rtk_pass) {
        iph80dr.a(92, typeof(Sshclient), rtk);
        rtk_pass = true;
      }
      
      try {
        obj.a(channelId, service, parameter);
      } catch (iph80bd e) {
        throw new IPWorksSSHSshclientException(e);
      }
    }

    [System.ComponentModel.Description("Fired immediately after a connection completes (or fails).")]
    public event OnConnectedHandler OnConnected;
    public delegate void OnConnectedHandler(object sender, SshclientConnectedEventArgs e);
    [System.ComponentModel.Description("Fired to indicate changes in connection state.")]
    public event OnConnectionStatusHandler OnConnectionStatus;
    public delegate void OnConnectionStatusHandler(object sender, SshclientConnectionStatusEventArgs e);
    [System.ComponentModel.Description("Fired when a connection is closed.")]
    public event OnDisconnectedHandler OnDisconnected;
    public delegate void OnDisconnectedHandler(object sender, SshclientDisconnectedEventArgs e);
    [System.ComponentModel.Description("Information about errors during data delivery.")]
    public event OnErrorHandler OnError;
    public delegate void OnErrorHandler(object sender, SshclientErrorEventArgs e);
    [System.ComponentModel.Description("Fired when the SSHHost sends channel data to the client.")]
    public event OnSSHChannelDataHandler OnSSHChannelData;
    public delegate void OnSSHChannelDataHandler(object sender, SshclientSSHChannelDataEventArgs e);
    [System.ComponentModel.Description("Fired when the SSHHost sends a channel request to the client.")]
    public event OnSSHChannelRequestHandler OnSSHChannelRequest;
    public delegate void OnSSHChannelRequestHandler(object sender, SshclientSSHChannelRequestEventArgs e);
    [System.ComponentModel.Description("Fired after the server presents its public key to the client.")]
    public event OnSSHServerAuthenticationHandler OnSSHServerAuthentication;
    public delegate void OnSSHServerAuthenticationHandler(object sender, SshclientSSHServerAuthenticationEventArgs e);
    [System.ComponentModel.Description("Shows the progress of the secure connection.")]
    public event OnSSHStatusHandler OnSSHStatus;
    public delegate void OnSSHStatusHandler(object sender, SshclientSSHStatusEventArgs e);
  }

}
