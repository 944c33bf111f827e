/*
 * Presents the engine object held in obj as a designer-friendly Component, with properties,
 * methods and events. The constructor seeds obj with defaults and then validates a license through
 * LicenseManager, using a temporary license context when running inside a web request. Property
 * setters and public methods forward to obj and mostly rethrow its iph80bd exceptions as
 * IPWorksSSHSshellException. All public methods except SetStdin first make a one-time license
 * call, shared through rtk and rtk_pass. Callbacks reach the explicit interface members, which
 * build event args and raise the public events, marshalling onto InvokeThrough's thread when
 * needed and sending handler failures to OnError. Dispose releases the license and obj.
 */
using System;
using System.ComponentModel;
using System.Threading;
using nsoftware.core;
using nsoftware.core.j2cs;
using System.Windows.Forms;
using System.Web;




namespace nsoftware.IPWorksSSH {
  /// <summary>
  /// The LicenseProvider attribute is what LicenseManager.Validate consults in the constructor, so
  /// validation for this type goes through SshellExtraValues. DefaultEvent names OnStdout as the
  /// event a designer opens by default.
  /// </summary>
  [DefaultEvent("OnStdout")]
  [LicenseProvider(typeof(SshellExtraValues))]
  public class Sshell : System.ComponentModel.Component, iph80b7 {
    /// <summary>
    /// Every property, method and callback path below goes through this one instance. It is created
    /// in the constructor and disposed in MyDispose.
    /// </summary>
    internal iph80bu obj;
    /// <summary>
    /// Holds the value assigned through RuntimeLicense or fetched by its getter. Null and empty
    /// both count as unset, and the one-time call in the public methods receives it as it stands.
    /// </summary>
    private string rtk;
    /// <summary>
    /// Set only when LicenseManager.Validate runs in the constructor's non-web branch. MyDispose
    /// disposes it and then clears it, so a second dispose skips it.
    /// </summary>
    private System.ComponentModel.License lob = null;

    /// <summary>
    /// Reads HttpContext.Current, which is null outside an ASP.NET request.
    /// </summary>
    static private object GetHttpContextBase()
    {
      return HttpContext.Current;
    }
    /// <summary>
    /// Any exception from reading the context is turned into null, so such a host takes the
    /// ordinary licensing path. The access sits in a separate method, so a failure to load
    /// System.Web surfaces at the call inside this try rather than when this method is compiled.
    /// </summary>
    static private object GetHttpContext()
    {
      try {
        return GetHttpContextBase();
      } catch {
        return null;
      }
    }

    #region Construction
    
    /// <summary>
    /// Chains to the container overload with null, so the component is added to no container.
    /// </summary>
    public Sshell() : this(null) {
    }
    /// <summary>
    /// Becomes true after the first license call returns in Config, DoEvents, Execute, Send,
    /// SSHLogoff or SSHLogon. It is per instance and stays false if that call throws, so the next
    /// method call repeats it.
    /// </summary>
    bool rtk_pass = false;
    /// <summary>
    /// Registers with the container, seeds obj with defaults, then validates the license in one of
    /// two ways depending on the host.
    /// </summary>
    public Sshell(System.ComponentModel.IContainer container) {

// Adding to a container makes the container's disposal dispose this component too.
if (container != null) container.Add(this);

      
      // An iph80bd thrown by obj's constructor or by any of these calls is swallowed, and the
      // calls after it are not made. Construction still goes on to licensing, while exceptions of
      // other types propagate.
      try{
        
        // obj receives this component twice as constructor arguments.
        obj = new iph80bu(this, this);
        
        
        // These go through the same members the property setters call, so the defaults match the
        // DefaultValue attributes. The int g is LocalPort's setter, f is SSHAuthMode, p is
        // SSHCompressionAlgorithms, z is SSHEncryptionAlgorithms, u is SSHHost, m is SSHPassword,
        // h is SSHPort with 22, o is SSHUser, and af is Timeout with 0.
        obj.g(0);
        
        obj.f(((int) SshellSSHAuthModes.amPassword));
        
        obj.p("none");
        
        obj.z("aes256-cbc,3des-cbc");
        
        obj.u("");
        
        obj.m("");
        
        obj.h(22);
        
        obj.o("");
        
        obj.af(0);
        
      }catch(iph80bd ){
      }

      
      // The context-swapping branch runs only when a web request context exists and LicenseManager
      // reports runtime usage. For example, an ASP.NET page at runtime takes it, while a desktop
      // application or a designer session goes to the else branch.
      if (!((GetHttpContext() == null) || (System.ComponentModel.LicenseManager.CurrentContext.UsageMode != System.ComponentModel.LicenseUsageMode.Runtime))) {
        // CurrentContext is static, so locking on the LicenseManager type serialises this swap
        // across every instance being constructed at the same moment.
        Monitor.Enter(typeof(System.ComponentModel.LicenseManager));
        // The previous context is saved so the outer finally can restore it even when validation
        // throws.
        System.ComponentModel.LicenseContext licenseContext = System.ComponentModel.LicenseManager.CurrentContext;
        try{
          // A fresh LicenseContext replaces the current one for the duration of this validation
          // only.
          System.ComponentModel.LicenseManager.CurrentContext = new System.ComponentModel.LicenseContext();
          // LockContext with the private lock object stops other code from changing CurrentContext
          // until the matching UnlockContext in the finally below.
          System.ComponentModel.LicenseManager.LockContext(licenseManagerLock);
          try {
            // In this branch the returned license is not kept in lob, and any validation exception
            // is discarded, so construction continues.
            System.ComponentModel.LicenseManager.Validate(typeof(Sshell), this);
          }
          catch(System.Exception ) {
          }
          finally {
            // Must use the same object that was passed to LockContext; unlocking with a different
            // object throws.
            System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
          }
        }finally{

          // Restored before Monitor.Exit, so no other thread that takes the lock sees the
          // temporary context.
          System.ComponentModel.LicenseManager.CurrentContext = licenseContext;
          Monitor.Exit(typeof(System.ComponentModel.LicenseManager));
        }
      }
      else {
        // Here Validate throws a LicenseException when no license is granted, which fails
        // construction. The license it returns is held in lob until disposal.
        lob = System.ComponentModel.LicenseManager.Validate(typeof(Sshell), this);
      }
    }
    /// <summary>
    /// One static key shared by every instance for the LockContext and UnlockContext pair.
    /// </summary>
    private static readonly object licenseManagerLock = new object();

    /// <summary>
    /// Releases the held license first, then obj. lob is nulled so a repeated call does not dispose
    /// it again, while obj.Dispose is called on every call.
    /// </summary>
    private void MyDispose() {
      if (lob != null) {
        lob.Dispose();
        lob = null;
      }
      obj.Dispose();
    }
    #endregion
    
    #region Properties

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [DefaultValue("")]
    [Description("Runtime license key (derived automatically from the development license).")]
    [Category("SShell")]
    public string RuntimeLicense {
      // A non-empty stored value is returned directly. Otherwise iph80dr.a is called for a value
      // on each such read, its exceptions are ignored, and a null result becomes an empty string,
      // so callers never receive null.
      get {
        if (!((rtk == null) || (rtk.Length <= 0))) return rtk;
        
        try {
          int res = 0;
          rtk = iph80dr.a(63, typeof(Sshell), ref res);
        }
        catch (Exception) {
        }finally { 
          
        }
        return (rtk == null) ? "" : rtk;
      }
      // Null or empty assignments leave the stored value unchanged, and the single string "-"
      // clears it. Tracing "-": its length is 1, so the first line stores it, then the next line
      // resets rtk to null, and the following read fetches a value again.
      set {
        if ((value != null) && (value.Length > 0)) rtk = value;
        if (value == "-") rtk = null;
      }
    }
    #endregion
    
    #region Dispose
    
    /// <summary>
    /// MyDispose runs inside try, so base.Dispose still runs if it throws; base.Dispose removes the
    /// component from its container and raises Disposed.
    /// </summary>
    protected override void Dispose(bool disposing) {
      try {
        MyDispose();
      }
      finally {
        base.Dispose(disposing);
      }
    }
    #endregion
    
    #region About
    
    [ParenthesizePropertyName(true)]
    [DefaultValue("IP*Works! SSH V8 - www.nsoftware.com")]
    [Description("Information about the component. Click to visit the product web page.")]
    [Editor(typeof(AboutSshellTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
    public string About {
      // The getter returns fixed text, and the setter discards whatever is assigned.
      get { return "IP*Works! SSH V8 - www.nsoftware.com"; }
      set {}
    }
    #endregion
    

    
    #region Events

    /// <summary>
    /// Each event has its own delegate type. The explicit interface members further down build the
    /// matching args object and raise it.
    /// </summary>
    public delegate void OnConnectedHandler(object sender, SshellConnectedEventArgs e);

    [Description("Fired immediately after a connection completes (or fails).")]
    public event OnConnectedHandler OnConnected;

    public delegate void OnConnectionStatusHandler(object sender, SshellConnectionStatusEventArgs e);

    [Description("Fired to indicate changes in connection state.")]
    public event OnConnectionStatusHandler OnConnectionStatus;

    public delegate void OnDisconnectedHandler(object sender, SshellDisconnectedEventArgs e);

    [Description("Fired when a connection is closed.")]
    public event OnDisconnectedHandler OnDisconnected;

    public delegate void OnErrorHandler(object sender, SshellErrorEventArgs e);

    [Description("Information about errors during data delivery.")]
    public event OnErrorHandler OnError;

    public delegate void OnSSHServerAuthenticationHandler(object sender, SshellSSHServerAuthenticationEventArgs e);

    [Description("Fired after the server presents its public key to the client.")]
    public event OnSSHServerAuthenticationHandler OnSSHServerAuthentication;

    public delegate void OnSSHStatusHandler(object sender, SshellSSHStatusEventArgs e);

    [Description("Shows the progress of the secure connection.")]
    public event OnSSHStatusHandler OnSSHStatus;

    public delegate void OnStderrHandler(object sender, SshellStderrEventArgs e);

    [Description("Fired when data (complete lines) come in through stderr.")]
    public event OnStderrHandler OnStderr;

    public delegate void OnStdoutHandler(object sender, SshellStdoutEventArgs e);

    [Description("Fired when data (complete lines) come in through stdout.")]
    public event OnStdoutHandler OnStdout;

    
    #endregion
    
    #region Events Implementation
    /// <summary>
    /// When this is null, or the caller is already on the control's thread, events are raised
    /// directly on the calling thread.
    /// </summary>
    private Control invoker = null;

    /// <summary> If set to a valid Control, all event calls are synchronized through it. </summary>
    [Browsable(true)]
    [DefaultValue(null)]
    [Description("If set to a valid Control, all event calls are synchronized through it.")]
    public Control InvokeThrough {
      get { return invoker; }
      set { invoker = value; }
    }


    /// <summary> Gets or sets an object that can be used to synchronize access to this component.</summary>
    [Browsable(false)]
    [Description("Gets or sets an object that can be used to synchronize access to this component.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public object SyncRoot { 
      // The value is handed over through obj cast to iph80q, and the getter reads through obj.bz.
      set { 
        ((iph80q)obj).d(value);
      }
      get {
        return obj.bz();
      }
    }

    /// <summary>
    /// Raises OnConnected with the status code and description; with no subscriber, no args are
    /// built. If InvokeThrough needs marshalling, the call is posted with BeginInvoke and this
    /// thread polls until it completes, calling iph80u.a with this and 10 between checks.
    /// </summary>
    void iph80b7.g(int statusCode, string description) {
      if (OnConnected != null) {
        SshellConnectedEventArgs e = new SshellConnectedEventArgs();
        e._StatusCode = statusCode;
        e._Description = description;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            
            // Waiting on IsCompleted keeps this member from returning before the handler has
            // finished on the control's thread. EndInvoke then rethrows any handler exception
            // here, where the catch picks it up.
            IAsyncResult result = invoker.BeginInvoke(OnConnected, new object[] {this, e});
            while (!result.IsCompleted) {
              iph80u.a(this, 10); 
              
             }
            invoker.EndInvoke(result);
          }
          else
            OnConnected(this, e);
        }
        catch (Exception exception) {
          // A handler exception is wrapped with code -1 and an "External application error: "
          // prefix, passed to obj through iph80q.a, and reported through OnError. For example, a
          // handler throwing "boom" produces an OnError with ErrorCode -1 and a Description taken
          // from the wrapper's Message, built from "External application error: boom".
          iph80bd wrapper = new iph80bd(exception, -1, "External application error: " + exception.Message);
           ((iph80q)obj).a(wrapper);
          if (OnError != null) {
            SshellErrorEventArgs ee = new SshellErrorEventArgs();
            ee._ErrorCode = -1;
            ee._Description = wrapper.Message;
            // OnError is raised directly on this thread even when InvokeThrough is set, and an
            // exception from it is not caught here.
            OnError(this, ee);
          }
        }
        finally {
        }
      }
    }
    
    /// <summary>
    /// Same dispatch and error routing as the connected callback, for OnDisconnected.
    /// </summary>
    void iph80b7.h(int statusCode, string description) {
      if (OnDisconnected != null) {
        SshellDisconnectedEventArgs e = new SshellDisconnectedEventArgs();
        e._StatusCode = statusCode;
        e._Description = description;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            
            IAsyncResult result = invoker.BeginInvoke(OnDisconnected, new object[] {this, e});
            while (!result.IsCompleted) {
              iph80u.a(this, 10); 
              
             }
            invoker.EndInvoke(result);
          }
          else
            OnDisconnected(this, e);
        }
        catch (Exception exception) {
          iph80bd wrapper = new iph80bd(exception, -1, "External application error: " + exception.Message);
           ((iph80q)obj).a(wrapper);
          if (OnError != null) {
            SshellErrorEventArgs ee = new SshellErrorEventArgs();
            ee._ErrorCode = -1;
            ee._Description = wrapper.Message;
            OnError(this, ee);
          }
        }
        finally {
        }
      }
    }

    /// <summary>
    /// Raises OnStdout with the received bytes. The array is stored without copying, so the handler
    /// sees the same instance passed to this member.
    /// </summary>
    void iph80b7.d(byte[] text) {
      if (OnStdout != null) {
        SshellStdoutEventArgs e = new SshellStdoutEventArgs();
        e._TextB = text;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            
            IAsyncResult result = invoker.BeginInvoke(OnStdout, new object[] {this, e});
            while (!result.IsCompleted) {
              iph80u.a(this, 10); 
              
             }
            invoker.EndInvoke(result);
          }
          else
            OnStdout(this, e);
        }
        catch (Exception exception) {
          iph80bd wrapper = new iph80bd(exception, -1, "External application error: " + exception.Message);
           ((iph80q)obj).a(wrapper);
          if (OnError != null) {
            SshellErrorEventArgs ee = new SshellErrorEventArgs();
            ee._ErrorCode = -1;
            ee._Description = wrapper.Message;
            OnError(this, ee);
          }
        }
        finally {
        }
      }
    }

    /// <summary>
    /// Mirrors the stdout path, but raises OnStderr.
    /// </summary>
    void iph80b7.c(byte[] text) {
      if (OnStderr != null) {
        SshellStderrEventArgs e = new SshellStderrEventArgs();
        e._TextB = text;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            
            IAsyncResult result = invoker.BeginInvoke(OnStderr, new object[] {this, e});
            while (!result.IsCompleted) {
              iph80u.a(this, 10); 
              
             }
            invoker.EndInvoke(result);
          }
          else
            OnStderr(this, e);
        }
        catch (Exception exception) {
          iph80bd wrapper = new iph80bd(exception, -1, "External application error: " + exception.Message);
           ((iph80q)obj).a(wrapper);
          if (OnError != null) {
            SshellErrorEventArgs ee = new SshellErrorEventArgs();
            ee._ErrorCode = -1;
            ee._Description = wrapper.Message;
            OnError(this, ee);
          }
        }
        finally {
        }
      }
    }

    /// <summary>
    /// Unlike the other callbacks, a handler exception here is only wrapped and passed to obj. It
    /// is not fed back into OnError, which would call the failing handler again.
    /// </summary>
    void iph80b7.i(int errorCode, string description) {
      if (OnError != null) {
        SshellErrorEventArgs e = new SshellErrorEventArgs();
        e._ErrorCode = errorCode;
        e._Description = description;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            
            IAsyncResult result = invoker.BeginInvoke(OnError, new object[] {this, e});
            while (!result.IsCompleted) {
              iph80u.a(this, 10); 
              
             }
            invoker.EndInvoke(result);
          }
          else
            OnError(this, e);
        }
        catch (Exception exception) {
          iph80bd wrapper = new iph80bd(exception, -1, "External application error: " + exception.Message);
           ((iph80q)obj).a(wrapper);
        }
        finally {
        }
      }
    }

    /// <summary>
    /// Declared on iph80c4, which the class can only implement through iph80b7, so iph80b7 includes
    /// it. accept is a one-element array used as an in/out flag: its first element seeds the args,
    /// and the handler's final choice is written back.
    /// </summary>
    void iph80c4.bw(byte[] hostKey, string fingerprint, string keyAlgorithm, bool[] accept) {
      if (OnSSHServerAuthentication != null) {
        SshellSSHServerAuthenticationEventArgs e = new SshellSSHServerAuthenticationEventArgs();
        e._HostKeyB = hostKey;
        e._Fingerprint = fingerprint;
        e._KeyAlgorithm = keyAlgorithm;
        e._Accept = accept[0];
        try {
          if (invoker != null && invoker.InvokeRequired) {
            
            IAsyncResult result = invoker.BeginInvoke(OnSSHServerAuthentication, new object[] {this, e});
            while (!result.IsCompleted) {
              iph80u.a(this, 10); 
              
             }
            invoker.EndInvoke(result);
          }
          else
            OnSSHServerAuthentication(this, e);
        }
        catch (Exception exception) {
          iph80bd wrapper = new iph80bd(exception, -1, "External application error: " + exception.Message);
           ((iph80q)obj).a(wrapper);
          if (OnError != null) {
            SshellErrorEventArgs ee = new SshellErrorEventArgs();
            ee._ErrorCode = -1;
            ee._Description = wrapper.Message;
            OnError(this, ee);
          }
        }
        // This runs after the catch as well, so a value set before a handler threw still counts.
        // For example, with accept[0] false on entry and a handler that sets the flag true,
        // accept[0] is true on return; with no subscriber, the array is left untouched.
        accept[0] = e._Accept;
      }
    }

    /// <summary>
    /// Passes each status message to OnSSHStatus, with the same marshalling and error routing.
    /// </summary>
    void iph80c4.bv(string message) {
      if (OnSSHStatus != null) {
        SshellSSHStatusEventArgs e = new SshellSSHStatusEventArgs();
        e._Message = message;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            
            IAsyncResult result = invoker.BeginInvoke(OnSSHStatus, new object[] {this, e});
            while (!result.IsCompleted) {
              iph80u.a(this, 10); 
              
             }
            invoker.EndInvoke(result);
          }
          else
            OnSSHStatus(this, e);
        }
        catch (Exception exception) {
          iph80bd wrapper = new iph80bd(exception, -1, "External application error: " + exception.Message);
           ((iph80q)obj).a(wrapper);
          if (OnError != null) {
            SshellErrorEventArgs ee = new SshellErrorEventArgs();
            ee._ErrorCode = -1;
            ee._Description = wrapper.Message;
            OnError(this, ee);
          }
        }
        finally {
        }
      }
    }

    /// <summary>
    /// Unlike the interface callbacks this is private. It raises OnConnectionStatus with the event
    /// name, code and description, using the same marshalling and the same OnError reporting.
    /// </summary>
    private void FireConnectionStatus(string connectionEvent, int statusCode, string description) {
      if (OnConnectionStatus != null) {
        SshellConnectionStatusEventArgs e = new SshellConnectionStatusEventArgs();
        e._ConnectionEvent = connectionEvent;
        e._StatusCode = statusCode;
        e._Description = description;
        try {
          if (invoker != null && invoker.InvokeRequired) {
            
            IAsyncResult result = invoker.BeginInvoke(OnConnectionStatus, new object[] {this, e});
            while (!result.IsCompleted) {
              iph80u.a(this, 10); 
              
             }
            invoker.EndInvoke(result);
          }
          else
            OnConnectionStatus(this, e);
        }
        catch (Exception exception) {
          iph80bd wrapper = new iph80bd(exception, -1, "External application error: " + exception.Message);
           ((iph80q)obj).a(wrapper);
          if (OnError != null) {
            SshellErrorEventArgs ee = new SshellErrorEventArgs();
            ee._ErrorCode = -1;
            ee._Description = wrapper.Message;
            OnError(this, ee);
          }
        }
        finally {
        }
      }
    }    
    #endregion
    
    
    #region Firewall

    /// <summary> A set of properties related to firewall access. </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("A set of properties related to firewall access.")]
    [Category("SShell")]
    public nsoftware.IPWorksSSH.Firewall Firewall {
      // A new Firewall wrapper is built on each read, so two reads give distinct objects; a null
      // from obj stays null.
      get {
        iph80b1 val = obj.be();  // Firewall
        return (val != null) ? new nsoftware.IPWorksSSH.Firewall(val) : null;
      }
      // Unwrap hands the inner object to obj through the iph80ch interface, and null is passed as
      // null.
      set {
        try {
          ((iph80ch)obj).a(value != null ? value.Unwrap() : null);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }
    // Determines whether or not the value provided for the property should be serialized during design-time.
    [EditorBrowsable(EditorBrowsableState.Never)]
    private bool ShouldSerializeFirewall() {
      // The designer finds this method by naming convention and serialises Firewall only when it
      // returns true, that is, when the getter yields a non-null value.
      return !(Firewall == null);
    }
    #endregion    
    #region SSHAcceptServerHostKey Property (Sshell Class)
    /// <summary>
    /// Instructs the component to accept the server host key that matches the supplied key.
    /// 
    /// </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("Instructs the component to accept the server host key that matches the supplied key.")]
    [Category("SShell")]
    [Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      public Certificate SSHAcceptServerHostKey {
      // Each read wraps obj's value in a new Certificate.
      get {
        iph80f val = obj.ae();  // SSHAcceptServerHostKey
        return (val != null) ? new Certificate(val) : null;
      }
      // Writes pass the unwrapped value, or null, through the iph80bs interface.
      set {
        try {
          ((iph80bs)obj).a(value != null ? value.Unwrap() : null); // SSHAcceptServerHostKey
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }
    // Determines whether or not the value provided for the property should be serialized during design-time.
    [EditorBrowsable(EditorBrowsableState.Never)]
    private bool ShouldSerializeSSHAcceptServerHostKey() {
      return !(SSHAcceptServerHostKey == null);
    }
    #endregion    
    #region SSHCert Property (Sshell Class)
    /// <summary>
    /// A certificate to be used for authenticating the SSHUser .
    /// 
    /// </summary>
    [Browsable(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    [Description("A certificate to be used for authenticating the SSHUser .")]
    [Category("SShell")]
    [Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
      public Certificate SSHCert {
      get {
        // Same wrapping as SSHAcceptServerHostKey, but writes go through iph80df.b.
        iph80f val = obj.aw();  // SSHCert
        return (val != null) ? new Certificate(val) : null;
      }
      set {
        try {
          ((iph80df)obj).b(value != null ? value.Unwrap() : null); // SSHCert
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }
    // Determines whether or not the value provided for the property should be serialized during design-time.
    [EditorBrowsable(EditorBrowsableState.Never)]
    private bool ShouldSerializeSSHCert() {
      return !(SSHCert == null);
    }
    #endregion

    /// <summary> The command to be sent to the remote host. </summary>
    [Category("SShell")]
    [DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("The command to be sent to the remote host.")]
    [Browsable(true)]
    public string Command {
      get {
        return obj.c();
      }
      // As in the other setters, an iph80bd from obj is rethrown as IPWorksSSHSshellException
      // wrapping the original, so callers catch the component's own exception type.
      set {
        try {
          obj.a(value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }
    
    /// <summary> Triggers a connection or disconnection. </summary>
    [Category("SShell")]
    [Browsable(false)]
    [Description("Triggers a connection or disconnection.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [DefaultValue(false)]
    public bool Connected {
      get {
        return obj.ba();
      }
      // Both true and false go through iph80bs.b, like the SSHAcceptServerHostKey setter, rather
      // than through obj directly.
      set {
        try {
          ((iph80bs)obj).b(value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }

    /// <summary> The error message returned when any of the steps prior to command execution fail. </summary>
    [Category("SShell")]
    [ReadOnly(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(true)]
    [DefaultValue("")]
    [Description("The error message returned when any of the steps prior to command execution fail.")]
    public string ErrorMessage {
      get {
        return obj.a();
      }
    }

    /// <summary> The name of the local host or user-assigned IP interface through which connections are initiated or accepted. </summary>
    [Browsable(true)]
    [DefaultValue("")]
    [Category("SShell")]
    [Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string LocalHost {
      get {
        return obj.ai();
      }
      // LocalHost and LocalPort both call obj.g, and the overload is picked by the string or int
      // argument.
      set {
        try {
          obj.g(value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }

    /// <summary> The TCP port in the local host where IPPort binds. </summary>
    [Browsable(true)]
    [Category("SShell")]
    [Description("The TCP port in the local host where IPPort binds.")]
    [DefaultValue(0)]
    public int LocalPort {
      get {
        return obj.aj();
      }
      set {
        try {
          obj.g(value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }

    /// <summary> The authentication method to be used the component when performing an SSHLogon . </summary>
    [Category("SShell")]
    [Description("The authentication method to be used the component when performing an SSHLogon .")]
    [Browsable(true)]
    [DefaultValue(SshellSSHAuthModes.amPassword)]
    public SshellSSHAuthModes SSHAuthMode {
      // The enum travels as its int value in both directions. An int outside the enum's members
      // still casts without error, because enum casts in C# are unchecked.
      get {
        return (SshellSSHAuthModes) obj.ad();
      }
      set {
        try {
          obj.f((int) value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }

    /// <summary> A comma-separated list containing all allowable compression algorithms. </summary>
    [Category("SShell")]
    [Description("A comma-separated list containing all allowable compression algorithms.")]
    [Browsable(true)]
    [DefaultValue("none")]
    public string SSHCompressionAlgorithms {
      get {
        return obj.a1();
      }
      // The comma-separated list is passed to obj as given; the constructor seeds "none".
      set {
        try {
          obj.p(value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }

    /// <summary> A comma-separated list containing all allowable compression algorithms. </summary>
    [Description("A comma-separated list containing all allowable compression algorithms.")]
    [Category("SShell")]
    [DefaultValue("aes256-cbc,3des-cbc")]
    [Browsable(true)]
    public string SSHEncryptionAlgorithms {
      get {
        return obj.ao();
      }
      // Seeded with "aes256-cbc,3des-cbc" by the constructor.
      set {
        try {
          obj.z(value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }

    /// <summary> The address of the SSH host. </summary>
    [DefaultValue("")]
    [Category("SShell")]
    [Description("The address of the SSH host.")]
    [Browsable(true)]
    public string SSHHost {
      get {
        return obj.av();
      }
      set {
        try {
          obj.u(value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }

    /// <summary> The password for SSH password-based authentication. </summary>
    [DefaultValue("")]
    [Category("SShell")]
    [Description("The password for SSH password-based authentication.")]
    [Browsable(true)]
    public string SSHPassword {
      get {
        return obj.ah();
      }
      set {
        try {
          obj.m(value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }

    /// <summary> The port on the SSH server where the SSH service is running; by default, 22. </summary>
    [Category("SShell")]
    [Browsable(true)]
    [DefaultValue(22)]
    [Description("The port on the SSH server where the SSH service is running; by default, 22.")]
    public int SSHPort {
      get {
        return obj.ax();
      }
      // Seeded with 22 by the constructor; no range check is made at this level.
      set {
        try {
          obj.h(value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }

    /// <summary> The username for SSH authentication. </summary>
    [Browsable(true)]
    [Description("The username for SSH authentication.")]
    [DefaultValue("")]
    [Category("SShell")]
    public string SSHUser {
      get {
        return obj.ac();
      }
      set {
        try {
          obj.o(value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }

    /// <summary> A string of data to be sent to the remote host while connected. </summary>
    [Description("A string of data to be sent to the remote host while connected.")]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Category("SShell")]
    public byte[] StdinB {
      // Reads always return a new empty array, not the data last written.
      get { 
        return new byte[]{};
      }
      // The array is cloned before it reaches obj, so later changes to the caller's array do not
      // alter what was handed over; null passes through as null.
      set {
        try {
          obj.a(value != null ? (byte[])value.Clone() : null);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }

    /// <summary> A string of data to be sent to the remote host while connected. </summary>
    [Browsable(false)]
    [Category("SShell")]
    [DefaultValue("")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Description("A string of data to be sent to the remote host while connected.")]
    public string Stdin {
      // Reads always yield an empty string. Writes are converted by iph80e.a and then handed to
      // obj.a.
      get { 
        return "";
      }
      set {
        try {
          obj.a(nsoftware.core.j2cs.iph80e.a(value));
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }
    /// <summary>
    /// Hands value, offset and length to iph80dj.g and its result to obj.a. Unlike the other public
    /// methods, it skips the one-time license call.
    /// </summary>
    public void SetStdin(byte[] value, int offset, int length) {
      try {
        obj.a(iph80dj.g(value, offset, length));
      }
      catch (iph80bd ex) {
        throw new IPWorksSSHSshellException(ex);
      }
    }

    /// <summary> A timeout for the component. </summary>
    [Browsable(true)]
    [Description("A timeout for the component.")]
    [DefaultValue(0)]
    [Category("SShell")]
    public int Timeout {
      get {
        return obj.bo();
      }
      // Seeded with 0 by the constructor through the same obj.af call.
      set {
        try {
          obj.af(value);
        }
        catch (iph80bd ex) {
          throw new IPWorksSSHSshellException(ex);
        }
      }
    }
    #region Methods
    
    /// <summary>
    /// Set or retrieve a configuration setting.
    ///
    ///<i>Syntax: Config(ConfigurationString)</i>
    ///</summary>
    /// <param name="configurationString"> A string representing the configuration to be set. </param>
    public string Config(string configurationString) {
      // This guard makes the license call with the stored rtk on the first use of any guarded
      // method per instance. rtk_pass is set only after the call returns, so a call that throws is
      // retried next time. The configuration string goes to obj.ad, and its result is returned
      // unchanged.
      if (!rtk_pass) { iph80dr.a(63, typeof(Sshell), rtk); rtk_pass = true; }
      try {
        return obj.ad(configurationString);
      }
      catch (iph80bd ex) {
        throw new IPWorksSSHSshellException(ex);
      }
    }

    /// <summary>
    /// This method processes events for all asynchronous operations currently in progress.
    ///
    ///<i>Syntax: DoEvents()</i>
    ///</summary>
    public void DoEvents() {
      // After the same one-time guard, delegates to obj.bn.
      if (!rtk_pass) { iph80dr.a(63, typeof(Sshell), rtk); rtk_pass = true; }
      try {
        obj.bn();
      }
      catch (iph80bd ex) {
        throw new IPWorksSSHSshellException(ex);
      }
    }

    /// <summary>
    /// Sends the command to the server and reports results.
    ///
    ///<i>Syntax: Execute(Command)</i>
    ///</summary>
    /// <param name="command"> The command to be executed on the server. </param>
    public void Execute(string command) {
      // The argument, not the Command property, is what this method passes to obj.aa.
      if (!rtk_pass) { iph80dr.a(63, typeof(Sshell), rtk); rtk_pass = true; }
      try {
        obj.aa(command);
      }
      catch (iph80bd ex) {
        throw new IPWorksSSHSshellException(ex);
      }
    }

    /// <summary>
    /// Sends a block of data to the remote host.
    ///
    ///<i>Syntax: Send(Text)</i>
    ///</summary>
    /// <param name="text"> A block of data to send. </param>
    public void Send(byte[] text) {
      // The array goes to obj.b without being cloned, unlike in the StdinB setter.
      if (!rtk_pass) { iph80dr.a(63, typeof(Sshell), rtk); rtk_pass = true; }
      try {
        obj.b(text);
      }
      catch (iph80bd ex) {
        throw new IPWorksSSHSshellException(ex);
      }
    }

    /// <summary>
    /// Terminates an SSH session.
    ///
    ///<i>Syntax: SSHLogoff()</i>
    ///</summary>
    public void SSHLogoff() {
      // Calls the parameterless obj.af, a different overload from the one Timeout's setter uses.
      if (!rtk_pass) { iph80dr.a(63, typeof(Sshell), rtk); rtk_pass = true; }
      try {
        obj.af();
      }
      catch (iph80bd ex) {
        throw new IPWorksSSHSshellException(ex);
      }
    }

    /// <summary>
    /// Starts an SSH session using the parameters configured on this component.
    ///
    ///<i>Syntax: SSHLogon(SSHHost, SSHPort)</i>
    ///</summary>
    public void SSHLogon(string SSHHost, int SSHPort){
      // The parameters shadow the SSHHost and SSHPort properties inside this method, so obj.a
      // receives the arguments rather than the property values.
      if (!rtk_pass) { iph80dr.a(63, typeof(Sshell), rtk); rtk_pass = true; }
      try {
        obj.a(SSHHost, SSHPort);
      }
      catch (iph80bd ex) {
        throw new IPWorksSSHSshellException(ex);
      }
    }
    #endregion
    

  }
}
