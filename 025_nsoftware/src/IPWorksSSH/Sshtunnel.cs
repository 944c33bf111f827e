/*
 * Wraps a tunneling engine object (iph80cp) as a licensed .NET component. The constructor creates
 * that object, gives it its starting settings and validates the license. Each public property or
 * method then forwards to the engine and turns its iph80bd exceptions into
 * IPWorksSSHSshtunnelException. In the other direction, the engine calls back through the explicit
 * iph80bk members, which copy the values into the event-args classes and raise the matching public
 * events, marshalling them onto the InvokeThrough control when one is set. Exceptions thrown by a
 * handler are wrapped, handed back to the engine and, except inside OnError itself, reported again
 * through OnError.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using nsoftware.core;
using nsoftware.core.j2cs;    

namespace nsoftware.IPWorksSSH {
  #region Event Args Classes

  /// <summary>
  /// Arguments for OnConnected. The internal fields are filled by the callback in Sshtunnel before
  /// the event is raised, and handlers see them only through read-only properties.
  /// </summary>
  public class SshtunnelConnectedEventArgs : EventArgs {

    internal string _ConnectionId;
    internal int _StatusCode;
    internal string _Description;
    public string ConnectionId {
      get {
        return _ConnectionId;
      }
    }

    public int StatusCode {
      get {
        return _StatusCode;
      }
    }

    public string Description {
      get {
        return _Description;
      }
    }
  }

  /// <summary>
  /// Arguments for OnConnectionRequest. Unlike the other values here, Accept is writable: the
  /// callback seeds it from the engine's proposed answer and copies the handler's final value back.
  /// </summary>
  public class SshtunnelConnectionRequestEventArgs : EventArgs {

    internal string _Address;
    internal int _Port;
    internal bool _Accept;
    public string Address {
      get {
        return _Address;
      }
    }

    public int Port {
      get {
        return _Port;
      }
    }

    /// <summary>
    /// Setting this in a handler decides the request; the value is read back after the handler
    /// returns, and also after it throws.
    /// </summary>
    public bool Accept {
      get {
        return _Accept;
      }
      set {
        _Accept = value;
      }
    }
  }

  /// <summary>
  /// Arguments for OnDataIn, holding the received buffer exactly as the callback was given it (the
  /// reference is stored, not a copy), plus the connection id and the EOL flag.
  /// </summary>
  public class SshtunnelDataInEventArgs : EventArgs {

    internal string _ConnectionId;
    internal byte[] _TextB;

    /// <summary>
    /// Decodes TextB with StringUtilities.FromBytes on every read, so repeated reads build new
    /// strings; a null buffer yields null rather than an empty string.
    /// </summary>
    public string Text {
      get {
        return _TextB == null ? null : StringUtilities.FromBytes(_TextB); 
      }
    }
    public byte[] TextB {
      get {
        return _TextB;
      }
    }
    internal bool _EOL;
    public string ConnectionId {
      get {
        return _ConnectionId;
      }
    }

    public bool EOL {
      get {
        return _EOL;
      }
    }
  }

  /// <summary>
  /// Arguments for OnDisconnected, with the same three values as the connected arguments.
  /// </summary>
  public class SshtunnelDisconnectedEventArgs : EventArgs {

    internal string _ConnectionId;
    internal int _StatusCode;
    internal string _Description;
    public string ConnectionId {
      get {
        return _ConnectionId;
      }
    }

    public int StatusCode {
      get {
        return _StatusCode;
      }
    }

    public string Description {
      get {
        return _Description;
      }
    }
  }

  /// <summary>
  /// Arguments for OnError. When Sshtunnel raises this itself after a handler threw, only ErrorCode
  /// (-1) and Description are set and ConnectionId stays null.
  /// </summary>
  public class SshtunnelErrorEventArgs : EventArgs {

    internal string _ConnectionId;
    internal int _ErrorCode;
    internal string _Description;
    public string ConnectionId {
      get {
        return _ConnectionId;
      }
    }

    public int ErrorCode {
      get {
        return _ErrorCode;
      }
    }

    public string Description {
      get {
        return _Description;
      }
    }
  }

  /// <summary>
  /// Arguments for OnSSHServerAuthentication: the server's host key bytes, its fingerprint and key
  /// algorithm, and a writable Accept that is returned to the engine.
  /// </summary>
  public class SshtunnelSSHServerAuthenticationEventArgs : EventArgs {

    internal string _ConnectionId;
    internal string _Fingerprint;
    internal string _KeyAlgorithm;
    internal byte[] _HostKeyB;
    internal bool _Accept;
    public string ConnectionId {
      get {
        return _ConnectionId;
      }
    }

    public string Fingerprint {
      get {
        return _Fingerprint;
      }
    }

    public string KeyAlgorithm {
      get {
        return _KeyAlgorithm;
      }
    }

    public byte[] HostKeyB {
      get {
        return _HostKeyB;
      }
    }

    /// <summary>
    /// Starts as the engine's proposed answer; whatever a handler leaves here is written back into
    /// the engine's accept array.
    /// </summary>
    public bool Accept {
      get {
        return _Accept;
      }
      set {
        _Accept = value;
      }
    }
  }

  /// <summary>
  /// Arguments for OnSSHStatus: a connection id and a progress message.
  /// </summary>
  public class SshtunnelSSHStatusEventArgs : EventArgs {

    internal string _ConnectionId;
    internal string _Message;
    public string ConnectionId {
      get {
        return _ConnectionId;
      }
    }

    public string Message {
      get {
        return _Message;
      }
    }
  }

  #endregion
  #region Main Class
  /// <summary>
  /// DefaultEvent makes designers choose OnSSHStatus when generating a handler; LicenseProvider
  /// names the provider that LicenseManager.Validate consults for this type.
  /// </summary>
  [DefaultEvent("OnSSHStatus")]
  [LicenseProvider(typeof(SshtunnelExtraValues))]
public class Sshtunnel : System.ComponentModel.Component, iph80bk  {
    /// <summary>
    /// The engine instance that every property, method and callback goes through; created once in
    /// the constructor and disposed in MyDispose.
    /// </summary>
    internal iph80cp obj;
    /// <summary>
    /// Runtime license key, filled lazily by the RuntimeLicense getter or assigned by the caller,
    /// and passed to the check that the public methods run.
    /// </summary>
    private String rtk;
    /// <summary>
    /// Shared by Config, Disconnect, DoEvents and Shutdown, so only the first call among them that
    /// gets past the check runs it.
    /// </summary>
    private bool rtk_pass = false;
    /// <summary>
    /// License returned by the non-web validation path, kept so MyDispose can release it.
    /// </summary>
    private License lob;
public Sshtunnel() : this(null) {
}
/// <summary>
/// Registering with a container lets the container dispose the component later. The engine receives
/// this instance, which implements iph80bk, the interface whose members below raise the events.
/// </summary>
public Sshtunnel(IContainer container) {
    if (container != null) container.Add(this);
    try {
      obj = new iph80cp(this, this);
      // Each of these calls has the same form as one of the property setters below, so together
      // they set starting values: obj.c(22) is the SSHPort setter, obj.a("none") is
      // SSHCompressionAlgorithms, obj.h(true) is Linger, and the empty strings go to
      // SSHForwardHost, SSHHost, SSHPassword and SSHUser. An iph80bd thrown by any step ends the
      // sequence there and is not rethrown.
      obj.a(new byte[0]);
      ((iph80bc)obj).a(false);
      obj.f(0);
      ((iph80ch)obj).g(false);
      obj.h(true);
      obj.g(0);
      obj.b(2);
      obj.a("none");
      obj.b("aes256-cbc,3des-cbc");
      obj.d("");
      obj.a(0);
      obj.c("");
      obj.e("");
      obj.c(22);
      obj.f("");
    } catch (iph80bd e) {
    }
    // Under a running web application (a current HttpContext at runtime), validation uses a fresh
    // LicenseContext. The lock on typeof(LicenseManager) and LockContext keep the shared
    // CurrentContext from being swapped meanwhile, and the finally restores the previous context.
    // Exceptions on this path are dropped and the License is not kept, so lob stays null.
    // Elsewhere the License goes into lob, and a failed validation throws out of the constructor.
    if ((GetHttpContext() != null) && (LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime)) {
      lock(typeof(LicenseManager)) {
          LicenseContext prevContext = LicenseManager.CurrentContext;
          try {
            LicenseManager.CurrentContext = new LicenseContext();
            LicenseManager.LockContext(licenseManagerLock);
            LicenseManager.Validate(typeof(Sshtunnel), this);
          }
          catch (System.Exception e) {
          }
          finally{
          LicenseManager.UnlockContext(licenseManagerLock);
          LicenseManager.CurrentContext = prevContext;
        }
    }
} else         lob = LicenseManager.Validate(typeof(Sshtunnel), this);
}

/// <summary>
/// Returns the current ASP.NET request context, or null when no request is being served.
/// </summary>
private static object GetHttpContextBase() {
  return System.Web.HttpContext.Current; // reference to System.Web
}

/// <summary>
/// Turns any exception from the lookup into null, which the constructor reads as not running under
/// a web request.
/// </summary>
private static object GetHttpContext() {
  try {
    return GetHttpContextBase();
  } catch {
    return null;
  }
}

    /// <summary>
    /// Lock identity for LicenseManager.LockContext and UnlockContext; the same object must be
    /// passed to both calls.
    /// </summary>
    private static readonly object licenseManagerLock = new object();
    /// <summary>
    /// Releases the license at most once, nulling the field so a second call skips it, then
    /// disposes the engine.
    /// </summary>
    void MyDispose() {
      if (lob != null) {
        lob.Dispose();
        lob = null;
      }
    obj.Dispose();
  }

  [Browsable(false)]
  [Category("SSHTunnel")]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [DefaultValue("")]
  [Description("Runtime license key (derived automatically from the development license).")]
  public String RuntimeLicense {
    // A null or empty key triggers iph80dr.a(81, ...), and any exception from it is ignored, so
    // the getter returns "" rather than failing; later reads return the cached value.
    get {
      if (rtk == null || rtk.Length <= 0) {
        try {
          int ret_code = 0;
          rtk = iph80dr.a(81, typeof(Sshtunnel), ref ret_code);
        }
        catch (System.Exception e) {
        }
        return rtk == null ? "" : rtk;
      } else
        return rtk;
    }
    // Null or empty input leaves the key unchanged. "-" is first stored and then cleared, so the
    // next read derives the key again. Example: assigning "X" stores it, assigning "" keeps "X",
    // and assigning "-" resets it to null.
    set {
      if (value != null && value.Length > 0) rtk = value;
      if (value == "-") rtk = null;
    }
  }

  /// <summary>
  /// MyDispose runs inside try so that base.Dispose, which removes the component from its
  /// container, still runs if MyDispose throws; MyDispose runs whatever the disposing flag is.
  /// </summary>
  protected override void Dispose(bool disposing) {
      try {
    MyDispose();
    }
    finally {
    base.Dispose(disposing);
    }
  }



  [ParenthesizePropertyName(true)]
  [DefaultValue("IP*Works! SSH V8 - www.nsoftware.com")]
  [Editor(typeof(AboutSshtunnelTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
  [Description("Information about the component. Click to visit the product web page.")]
  public string About {
    // Always returns this constant; the setter discards any assigned value.
    get { 
      return "IP*Works! SSH V8 - www.nsoftware.com"; 
    }
    set {
    }
  }
  /// <summary>
  /// Each event has its own delegate type taking the sender and its args class; the callbacks pass
  /// these delegates straight to BeginInvoke.
  /// </summary>
  public delegate void OnConnectedHandler(object sender, SshtunnelConnectedEventArgs e);
  [Description("Fired immediately after a connection completes (or fails).")]
  public event OnConnectedHandler OnConnected;
  public delegate void OnConnectionRequestHandler(object sender, SshtunnelConnectionRequestEventArgs e);
  [Description("Fired when a request for connection comes from a remote host.")]
  public event OnConnectionRequestHandler OnConnectionRequest;
  public delegate void OnDataInHandler(object sender, SshtunnelDataInEventArgs e);
  [Description("Fired when data (complete lines) comes in.")]
  public event OnDataInHandler OnDataIn;
  public delegate void OnDisconnectedHandler(object sender, SshtunnelDisconnectedEventArgs e);
  [Description("Fired when a connection is closed.")]
  public event OnDisconnectedHandler OnDisconnected;
  public delegate void OnErrorHandler(object sender, SshtunnelErrorEventArgs e);
  [Description("Information about errors during data delivery.")]
  public event OnErrorHandler OnError;
  public delegate void OnSSHServerAuthenticationHandler(object sender, SshtunnelSSHServerAuthenticationEventArgs e);
  [Description("Fired after the server presents its public key to the client.")]
  public event OnSSHServerAuthenticationHandler OnSSHServerAuthentication;
  public delegate void OnSSHStatusHandler(object sender, SshtunnelSSHStatusEventArgs e);
  [Description("Shows the progress of the secure connection.")]
  public event OnSSHStatusHandler OnSSHStatus;
    /// <summary>
    /// Control used to marshal events. Null, or a control whose InvokeRequired is false, means
    /// handlers run on the thread that called back from the engine.
    /// </summary>
    private System.Windows.Forms.Control invoker;

[Browsable(true)]
[Description("If set to a valid Control, all event calls are synchronized through it.")]
[DefaultValue((string) null)]
    public System.Windows.Forms.Control InvokeThrough {
      get { return invoker; }
      set { invoker = value; }
    }



  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [Description("Gets or sets an object that can be used to synchronize access to this component.")]
  public Object SyncRoot {
    get { return obj.bz(); }
    set { ((iph80q)obj).d(value); }
  }

  /// <summary>
  /// Raises OnConnected. The args object is filled only when a handler exists, so with no
  /// subscribers the callback does nothing. With a marshalling control, the event is queued by
  /// BeginInvoke, and this thread keeps calling iph80u.a with the connection id and 10 until the
  /// result completes, then calls EndInvoke and returns. Otherwise the handler runs directly.
  /// </summary>
  void iph80bk.a(String connectionId, int statusCode, String description) {
    SshtunnelConnectedEventArgs e = new SshtunnelConnectedEventArgs();
    if (OnConnected != null) {
      e._ConnectionId = connectionId;
      e._StatusCode = statusCode;
      e._Description = description;

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult result = invoker.BeginInvoke(OnConnected, new object[] { this, e});
          while (!result.IsCompleted) iph80u.a((Object) connectionId, 10);
          invoker.EndInvoke(result);
          return;
        }

        // must invoke even if there is no invoker so that the user's exception handling works
        OnConnected(this, e);
      } catch (Exception ex) {
        // A handler exception is wrapped as an iph80bd with code -1 and the prefix "External
        // application error: ", then handed to the engine through iph80q. It is reported through
        // OnError with ErrorCode -1 on the current thread, without going through the marshalling
        // control.
        iph80bd ex2 = new iph80bd(ex, -1, "External application error: " + ex.Message);
        ((iph80q)obj).a(ex2);
        if (OnError != null) {
          SshtunnelErrorEventArgs ee = new SshtunnelErrorEventArgs();
          ee._ErrorCode = -1;
          ee._Description = ex2.Message;
          OnError(this, ee);
        }
      }
      
    }
  }
  /// <summary>
  /// Raises OnConnectionRequest, using accept as a one-element in/out slot: accept[0] seeds
  /// e.Accept and receives the handler's final choice. With no handler, accept[0] keeps the
  /// engine's value. This callback has no connection id, so the wait loop passes this instead.
  /// </summary>
  void iph80bk.a(String address, int port, bool[] accept) {
    SshtunnelConnectionRequestEventArgs e = new SshtunnelConnectionRequestEventArgs();
    if (OnConnectionRequest != null) {
      e._Address = address;
      e._Port = port;
      e._Accept = accept[0];

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult result = invoker.BeginInvoke(OnConnectionRequest, new object[] { this, e});
          while (!result.IsCompleted) iph80u.a((Object) this, 10);
          invoker.EndInvoke(result);
        } else {
          // must invoke even if there is no invoker so that the user's exception handling works
          OnConnectionRequest(this, e);
        }
      } catch (Exception ex) {
        iph80bd ex2 = new iph80bd(ex, -1, "External application error: " + ex.Message);
        ((iph80q)obj).a(ex2);
        if (OnError != null) {
          SshtunnelErrorEventArgs ee = new SshtunnelErrorEventArgs();
          ee._ErrorCode = -1;
          ee._Description = ex2.Message;
          OnError(this, ee);
        }
      }
      
      // Reached after the marshalled call, the direct call or a handler exception alike, because
      // the invoker branch here has no early return.
      accept[0] = e._Accept;
    }
  }
  /// <summary>
  /// Raises OnDataIn with the engine's buffer and the EOL flag passed through unchanged.
  /// Marshalling and exception handling follow the same steps as the connected callback.
  /// </summary>
  void iph80bk.a(String connectionId, byte[] text, bool EOL) {
    SshtunnelDataInEventArgs e = new SshtunnelDataInEventArgs();
    if (OnDataIn != null) {
      e._ConnectionId = connectionId;
      e._TextB = text;
      e._EOL = EOL;

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult result = invoker.BeginInvoke(OnDataIn, new object[] { this, e});
          while (!result.IsCompleted) iph80u.a((Object) connectionId, 10);
          invoker.EndInvoke(result);
          return;
        }

        // must invoke even if there is no invoker so that the user's exception handling works
        OnDataIn(this, e);
      } catch (Exception ex) {
        iph80bd ex2 = new iph80bd(ex, -1, "External application error: " + ex.Message);
        ((iph80q)obj).a(ex2);
        if (OnError != null) {
          SshtunnelErrorEventArgs ee = new SshtunnelErrorEventArgs();
          ee._ErrorCode = -1;
          ee._Description = ex2.Message;
          OnError(this, ee);
        }
      }
      
    }
  }
  /// <summary>
  /// Raises OnDisconnected, with the same dispatch and exception handling as OnConnected.
  /// </summary>
  void iph80bk.b(String connectionId, int statusCode, String description) {
    SshtunnelDisconnectedEventArgs e = new SshtunnelDisconnectedEventArgs();
    if (OnDisconnected != null) {
      e._ConnectionId = connectionId;
      e._StatusCode = statusCode;
      e._Description = description;

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult result = invoker.BeginInvoke(OnDisconnected, new object[] { this, e});
          while (!result.IsCompleted) iph80u.a((Object) connectionId, 10);
          invoker.EndInvoke(result);
          return;
        }

        // must invoke even if there is no invoker so that the user's exception handling works
        OnDisconnected(this, e);
      } catch (Exception ex) {
        iph80bd ex2 = new iph80bd(ex, -1, "External application error: " + ex.Message);
        ((iph80q)obj).a(ex2);
        if (OnError != null) {
          SshtunnelErrorEventArgs ee = new SshtunnelErrorEventArgs();
          ee._ErrorCode = -1;
          ee._Description = ex2.Message;
          OnError(this, ee);
        }
      }
      
    }
  }
  /// <summary>
  /// Raises OnError for errors reported by the engine. If an OnError handler itself throws, the
  /// wrapped exception goes only to the engine, so OnError is never re-entered from its own
  /// exception.
  /// </summary>
  void iph80bk.c(String connectionId, int errorCode, String description) {
    if (OnError != null) {
      SshtunnelErrorEventArgs e = new SshtunnelErrorEventArgs();
      e._ConnectionId = connectionId;
      e._ErrorCode = errorCode;
      e._Description = description;

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult result = invoker.BeginInvoke(OnError, new object[] { this, e});
          while (!result.IsCompleted) iph80u.a((Object) connectionId, 10);
          invoker.EndInvoke(result);
          return;
        }

        // must invoke even if there is no invoker so that the user's exception handling works
        OnError(this, e);
      } catch (Exception ex) {
        iph80bd ex2 = new iph80bd(ex, -1, "External application error: " + ex.Message);
        ((iph80q)obj).a(ex2);
      }
      
    }
  }
  /// <summary>
  /// Raises OnSSHServerAuthentication with the host key, fingerprint and algorithm. As with
  /// connection requests, accept[0] is copied into e.Accept and back again after the handler,
  /// including after a handler exception. Without a handler, the engine's value stands.
  /// </summary>
  void iph80bk.a(String connectionId, byte[] hostKey, String fingerprint, String keyAlgorithm, bool[] accept) {
    SshtunnelSSHServerAuthenticationEventArgs e = new SshtunnelSSHServerAuthenticationEventArgs();
    if (OnSSHServerAuthentication != null) {
      e._ConnectionId = connectionId;
      e._HostKeyB = hostKey;
      e._Fingerprint = fingerprint;
      e._KeyAlgorithm = keyAlgorithm;
      e._Accept = accept[0];

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult result = invoker.BeginInvoke(OnSSHServerAuthentication, new object[] { this, e});
          while (!result.IsCompleted) iph80u.a((Object) connectionId, 10);
          invoker.EndInvoke(result);
        } else {
          // must invoke even if there is no invoker so that the user's exception handling works
          OnSSHServerAuthentication(this, e);
        }
      } catch (Exception ex) {
        iph80bd ex2 = new iph80bd(ex, -1, "External application error: " + ex.Message);
        ((iph80q)obj).a(ex2);
        if (OnError != null) {
          SshtunnelErrorEventArgs ee = new SshtunnelErrorEventArgs();
          ee._ErrorCode = -1;
          ee._Description = ex2.Message;
          OnError(this, ee);
        }
      }

      accept[0] = e._Accept;
    }
  }
  /// <summary>
  /// Raises OnSSHStatus with a progress message; dispatch matches OnConnected.
  /// </summary>
  void iph80bk.a(String connectionId, String message) {
    SshtunnelSSHStatusEventArgs e = new SshtunnelSSHStatusEventArgs();
    if (OnSSHStatus != null) {
      e._ConnectionId = connectionId;
      e._Message = message;

      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult result = invoker.BeginInvoke(OnSSHStatus, new object[] { this, e});
          while (!result.IsCompleted) iph80u.a((Object) connectionId, 10);
          invoker.EndInvoke(result);
          return;
        }

        // must invoke even if there is no invoker so that the user's exception handling works
        OnSSHStatus(this, e);
      } catch (Exception ex) {
        iph80bd ex2 = new iph80bd(ex, -1, "External application error: " + ex.Message);
        ((iph80q)obj).a(ex2);
        if (OnError != null) {
          SshtunnelErrorEventArgs ee = new SshtunnelErrorEventArgs();
          ee._ErrorCode = -1;
          ee._Description = ex2.Message;
          OnError(this, ee);
        }
      }
      
    }
  }
  [Category("SSHTunnel")]
  [Description("A collection of currently connected clients.")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
  public ConnectionMap Connections {
    // Builds a new ConnectionMap around obj.t() on every read, so each access allocates a fresh
    // wrapper.
    get { return new ConnectionMap(obj.t()); }
  }

  [Category("SSHTunnel")]
  [Description("A set of properties related to firewall access.")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  public Firewall Firewall { // property object
    // Wraps a non-null iph80b1 in a new Firewall on each read; a null engine value gives null.
    get{ 
      iph80b1 val = obj.be();
      return (val == null) ? null : new Firewall(val); 
    }
    // Null is passed to the engine as null, and any other value as its Unwrap() result. Engine
    // errors surface as IPWorksSSHSshtunnelException.
    set {
      try{
        ((iph80ch)obj).a((value == null) ? null : value.Unwrap());
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  private bool ShouldSerializeFirewall() { // property object
    return (this.Firewall == null) ? false: true;
  }

  [Category("SSHTunnel")]
  [Description("Instructs the component to accept the server host key that matches the supplied key.")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
  public Certificate SSHAcceptServerHostKey { // property object
    // Same wrap-on-read and Unwrap-on-write pattern as Firewall, applied to the accepted host key
    // certificate.
    get{ 
      iph80f val = obj.h();
      return (val == null) ? null : new Certificate(val); 
    }
    set {
      try{
        obj.b((value == null) ? null : value.Unwrap());
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  private bool ShouldSerializeSSHAcceptServerHostKey() { // property object
    return (this.SSHAcceptServerHostKey == null) ? false: true;
  }

  [Category("SSHTunnel")]
  [Description("A certificate to be used for authenticating the SSHUser .")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
  [Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
  public Certificate SSHCert { // property object
    // Same pattern again, here for the certificate used to authenticate SSHUser.
    get{ 
      iph80f val = obj.k();
      return (val == null) ? null : new Certificate(val); 
    }
    set {
      try{
        obj.a((value == null) ? null : value.Unwrap());
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [EditorBrowsable(EditorBrowsableState.Never)]
  private bool ShouldSerializeSSHCert() { // property object
    return (this.SSHCert == null) ? false: true;
  }

  [Category("SSHTunnel")]
  [Description("Triggers a connection or disconnection.")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [DefaultValue(false)]
  public bool Connected {
    // The getter reads the engine's value directly. Assigning true or false is forwarded through
    // the iph80ch interface, and an engine failure is rethrown as IPWorksSSHSshtunnelException.
    get { return obj.ba(); }
    set {
      try{
        ((iph80ch)obj).b(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("The maximum number of pending connections maintained by the TCP/IP subsystem.")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [DefaultValue(5)]
  public int ConnectionBacklog {
    get { return obj.ad(); }
    set {
      try {
        obj.d(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("A default EOL value to be used by incoming connections.")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  public byte[] DefaultEOLB {
    get{return obj.x();}
    // The setter stores a clone, so later edits to the array passed in do not change the stored
    // EOL; null is passed through as null.
    set{try {obj.a(value == null ? null : (byte[]) value.Clone());} catch (iph80bd e){ throw new IPWorksSSHSshtunnelException(e);}}
  }

  [Category("SSHTunnel")]
  [Description("A default EOL value to be used by incoming connections.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string DefaultEOL {
    // String view of the same EOL bytes, converted in each direction by iph80e.a.
    get{return iph80e.a(obj.x());}
    set{ try { obj.a(iph80e.a(value)); } catch (iph80bd e) { throw new IPWorksSSHSshtunnelException(e); }}
  }
  /// <summary>
  /// Sets the EOL from length bytes of value starting at offset, sliced by iph80dj.g; this method
  /// itself checks no bounds.
  /// </summary>
  public void SetDefaultEOL(byte[] value, int offset, int length) {
    try { obj.a(iph80dj.g(value, offset, length)); } catch (iph80bd e) { throw new IPWorksSSHSshtunnelException(e); }
  }

  [Category("SSHTunnel")]
  [Description("Tells the component whether or not to treat new connections as line-oriented.")]
  [Browsable(true)]
  [DefaultValue(false)]
  public bool DefaultSingleLineMode {
    get { return obj.ac(); }
    set {
      try{
        ((iph80bc)obj).a(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("An initial timeout value to be used by incoming connections.")]
  [Browsable(true)]
  [DefaultValue(0)]
  public int DefaultTimeout {
    get { return obj.ae(); }
    set {
      try {
        obj.f(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("When True, KEEPALIVE packets are enabled (for long connections).")]
  [Browsable(true)]
  [DefaultValue(false)]
  public bool KeepAlive {
    get { return obj.a5(); }
    set {
      try{
        ((iph80ch)obj).g(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("When set to True, connections are terminated gracefully.")]
  [Browsable(true)]
  [DefaultValue(true)]
  public bool Linger {
    get { return obj.bj(); }
    set {
      try {
        obj.h(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("If True, the component accepts incoming connections on LocalPort.")]
  [Browsable(false)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [DefaultValue(false)]
  public bool Listening {
    get { return obj.w(); }
    set {
      try{
        ((iph80bc)obj).c(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
  [Browsable(true)]
  [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
  [DefaultValue("")]
  public string LocalHost {
    get { return obj.ai(); }
    set {
      try {
        obj.g(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("The TCP port in the local host where IPPort binds.")]
  [Browsable(true)]
  [DefaultValue(0)]
  public int LocalPort {
    get { return obj.aj(); }
    set {
      try {
        obj.g(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("The authentication method to be used the component when performing an SSHLogon .")]
  [Browsable(true)]
  [DefaultValue(SshtunnelSSHAuthModes.amPassword)]
  public SshtunnelSSHAuthModes SSHAuthMode {
    // The engine keeps the mode as an int, and the getter casts it back to the enum without
    // checking the range, so a value outside the enum still comes through as a number.
    get { return (SshtunnelSSHAuthModes) obj.f(); }
    set {
      try{
        obj.b((int) value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("A comma-separated list containing all allowable compression algorithms.")]
  [Browsable(true)]
  [DefaultValue("none")]
  public string SSHCompressionAlgorithms {
    get { return obj.d(); }
    set {
      try{
        obj.a(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("A comma-separated list containing all allowable compression algorithms.")]
  [Browsable(true)]
  [DefaultValue("aes256-cbc,3des-cbc")]
  public string SSHEncryptionAlgorithms {
    get { return obj.a(); }
    set {
      try{
        obj.b(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("The address of the remote host.  Domain names are resolved to IP addresses.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string SSHForwardHost {
    get { return obj.o(); }
    set {
      try {
        obj.d(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("The TCP port in the remote host.")]
  [Browsable(true)]
  [DefaultValue(0)]
  public int SSHForwardPort {
    get { return obj.c(); }
    set {
      try {
        obj.a(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("The address of the SSH host.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string SSHHost {
    get { return obj.j(); }
    set {
      try {
        obj.c(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("The password for SSH password-based authentication.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string SSHPassword {
    get { return obj.q(); }
    set {
      try{
        obj.e(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("The port on the SSH server where the SSH service is running; by default, 22.")]
  [Browsable(true)]
  [DefaultValue(22)]
  public int SSHPort {
    get { return obj.g(); }
    set {
      try {
        obj.c(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }

  [Category("SSHTunnel")]
  [Description("The username for SSH authentication.")]
  [Browsable(true)]
  [DefaultValue("")]
  public string SSHUser {
    get { return obj.b(); }
    set {
      try {
        obj.f(value);
      }
      catch (iph80bd e){
        throw new IPWorksSSHSshtunnelException(e);
      }
    }
  }
  /// <summary>
  /// Before its engine call, this and the other public methods run iph80dr.a(81, typeof(Sshtunnel),
  /// rtk). rtk_pass is set only after that returns, so a check that throws is retried on the next
  /// call, and its exception is not wrapped. The configuration string is then handed to the engine
  /// and its reply returned.
  /// </summary>
  public string Config(string configurationString) {
    if (!rtk_pass) {
      iph80dr.a(81, typeof(Sshtunnel), rtk);
      rtk_pass = true;
    }
    try{
      return obj.ad(configurationString); 
    }
    catch (iph80bd e) {
      throw new IPWorksSSHSshtunnelException(e);
    }
  }

  /// <summary>
  /// After the shared check, hands the connection id to the engine as an object through the iph80bc
  /// interface.
  /// </summary>
  public void Disconnect(string connectionId) {
    if (!rtk_pass) {
      iph80dr.a(81, typeof(Sshtunnel), rtk);
      rtk_pass = true;
    }
    try{
      ((iph80bc)obj).a((Object) connectionId);
    }
    catch (iph80bd e) {
      throw new IPWorksSSHSshtunnelException(e);
    }
  }

  /// <summary>
  /// Runs the shared check, then calls the engine's bn(); engine errors come back as
  /// IPWorksSSHSshtunnelException.
  /// </summary>
  public void DoEvents() {
    if (!rtk_pass) {
      iph80dr.a(81, typeof(Sshtunnel), rtk);
      rtk_pass = true;
    }
    try{
      obj.bn(); 
    }
    catch (iph80bd e) {
      throw new IPWorksSSHSshtunnelException(e);
    }
  }

  /// <summary>
  /// Same sequence as DoEvents, ending in the engine's y() call instead.
  /// </summary>
  public void Shutdown() {
    if (!rtk_pass) {
      iph80dr.a(81, typeof(Sshtunnel), rtk);
      rtk_pass = true;
    }
    try{
      obj.y(); 
    }
    catch (iph80bd e) {
      throw new IPWorksSSHSshtunnelException(e);
    }
  }
}
#endregion
}
