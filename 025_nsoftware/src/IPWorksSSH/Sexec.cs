/*
 * Wraps an SSH remote command session as a Windows Forms designer component. Property getters and
 * setters, and the public methods, pass straight to the internal engine held in obj, and any
 * iph80bd the engine throws is rethrown as IPWorksSSHSexecException. Going the other way, the
 * engine calls back through the explicit iph80bq and iph80c4 interface methods, which become the
 * public On* events; they are marshalled onto InvokeThrough's UI thread when it is set. Licensing
 * is checked in the constructor, and again once per instance on the first call to any public
 * method, using the key cached in rtk.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using nsoftware.core;
using nsoftware.core.j2cs;
using System.Web;
namespace nsoftware.IPWorksSSH{
	/// <summary>
	/// LicenseManager.Validate in the constructor finds its license provider through this
	/// attribute, so changing the type here changes which provider validates Sexec.
	/// </summary>
	[LicenseProvider(typeof(SexecExtraValues))]
	[DefaultEvent("OnStdout")]
	public class Sexec : Component, iph80bq {

        /// <summary>
        /// HttpContext.Current is kept in its own method so that any failure to resolve or load
        /// System.Web happens when this method is called, inside the try in GetHttpContext, and not
        /// when the caller is compiled.
        /// </summary>
        private static object GetHttpContextBase ()
        {
			return HttpContext.Current;
		}
        /// <summary>
        /// Returns the current HTTP context, or null when there is none or when reading it throws
        /// for any reason; the constructor uses this to tell an ASP.NET host from a desktop one.
        /// </summary>
        private static object GetHttpContext ()
        {
			try
            {
				return GetHttpContextBase ();
			}
			catch
            {
				return null;
			}
		}

	/// <summary>
	/// MyDispose runs inside try so that base.Dispose still runs, and the container still releases
	/// this component, even if disposing the license or the engine throws.
	/// </summary>
	protected override void Dispose(bool disposing) {
		try {
			MyDispose();
		} finally {
			base.Dispose(disposing);
		}
	}
	/// <summary>
	/// Releases the License object kept from desktop validation and clears the field, so a second
	/// Dispose call skips it; the engine is disposed on every call.
	/// </summary>
	private void MyDispose() {
		if (lob != null) {
			lob.Dispose();
			lob = null;
		}
		obj.Dispose();
	}

	/// <summary>
	/// Private key passed to LicenseManager.LockContext and UnlockContext in the ASP.NET path, so
	/// only code holding this object can unlock the temporary context while validation runs.
	/// </summary>
	private static readonly Object licenseManagerLock = new Object();

	/// <include file='include_int/Sexec.xml' path='Component/RuntimeLicense/*' />
	[Browsable(false), DefaultValue(""), Category("SExec"), Description("Runtime license key (derived automatically from the development license)."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	public string RuntimeLicense {
		// A cached non-empty key is returned without asking the license routine again.
		get {
			if (rtk != null && rtk.Length > 0) return rtk;
			try {
                int status = 0;
                // The key is derived from the installed development license; any exception is
                // swallowed, so the getter never throws and returns "" when nothing could be
                // derived.
                rtk = nsoftware.core.iph80dr.a(63, typeof(Sexec), ref status);
			} catch(System.Exception) {}
			return rtk == null ? "" : rtk;
		}
		// Null or "" leaves the stored key unchanged. "-" is the only way to clear it: the first
		// line stores "-" because it is non-empty, and the second then sets rtk to null, so the
		// next get derives the key again.
		set {
            if (value != null && value.Length > 0) rtk = value;
            if (value == "-") rtk = null;
		}
		}

	//constructors
	public Sexec() : this(null) {
	}
    /// <summary>
    /// Set once the per-instance license check in a public method has returned; because it is set
    /// only after that call, a check that throws is repeated on the next public call.
    /// </summary>
    private bool rtk_pass = false;
	/// <summary>
	/// Builds the engine, seeds its defaults, and then validates the license, which differs for
	/// ASP.NET hosts and desktop hosts.
	/// </summary>
	public Sexec(System.ComponentModel.IContainer container) {
		// Registering with the container lets the designer or form dispose this component with the
		// container.
		if (container != null) container.Add(this);
		try
		{
			// The engine gets this instance twice, as its owner and as the sink for the callbacks
			// below that raise the public events.
			obj = new iph80bf(this, this);
			// Each seed call here is the same engine call that a property setter below makes: g(0)
			// for LocalPort, f(2) for SSHAuthMode, p for compression, z for encryption, u for
			// SSHHost, m for SSHPassword, h(22) for SSHPort, o for SSHUser and af(60) for Timeout.
			// Most values match those properties' DefaultValue attributes, so the designer writes
			// nothing for them until they change.
			obj.g(0);
			obj.f(2);
			obj.p("none");
			obj.z("aes256-cbc,3des-cbc");
			obj.u("");
			obj.m("");
			obj.h(22);
			obj.o("");
			obj.af(60);
		}
		catch (iph80bd)
		{
		}
		// Under ASP.NET at run time, validation runs in a fresh LicenseContext, and its result and
		// any exception are discarded; in every other case the returned License is kept in lob.
		if (GetHttpContext () != null && LicenseManager.CurrentContext.UsageMode == LicenseUsageMode.Runtime) {

			// Swapping LicenseManager.CurrentContext is process-wide, so it is done under a lock
			// on the LicenseManager type to keep concurrent constructions from seeing each other's
			// context.
			lock (typeof(LicenseManager)) {
				LicenseContext _savedLicenseContext = LicenseManager.CurrentContext;
				try {
					// A plain LicenseContext in place of the host's current context means
					// validation here does not depend on the license context that host has
					// installed.
					LicenseManager.CurrentContext = new LicenseContext();

					// While the context is locked, other code cannot replace CurrentContext during
					// Validate; the finally block unlocks first and then restores the saved
					// context, so the host's context comes back even when validation throws.
					LicenseManager.LockContext(licenseManagerLock);
					LicenseManager.Validate (typeof(Sexec), this);
				} catch (System.Exception) {
				} finally {
					LicenseManager.UnlockContext(licenseManagerLock);
					LicenseManager.CurrentContext = _savedLicenseContext;
				}
			}

		} else {
			// Outside that ASP.NET path, Validate throws a LicenseException when no valid license
			// is found, so construction fails; the License it returns is released in MyDispose.
			lob = LicenseManager.Validate(typeof(Sexec), this);
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/About/*' />
	[Editor(typeof(AboutSexecTypeEditor), typeof(System.Drawing.Design.UITypeEditor)), DefaultValue("IP*Works! SSH V8 - www.vendor.example"), Description("Information about the component. Click to visit the product web page."), ParenthesizePropertyName(true)]
	public string About {
		// Fixed text that matches the DefaultValue attribute, so the designer never writes it out.
		get { return
			"IP*Works! SSH V8 - www.vendor.example"; }
		// Assignments are ignored so that designer code which sets About still compiles and runs.
		set { ; }
	}

	/// <include file='include_int/Sexec.xml' path='Component/OnConnected/*' />
	public delegate void OnConnectedHandler(object sender, SexecConnectedEventArgs e);
	[Description("Fired immediately after a connection completes (or fails).")]
	public event OnConnectedHandler OnConnected;

	/// <include file='include_int/Sexec.xml' path='Component/OnConnectionStatus/*' />
	public delegate void OnConnectionStatusHandler(object sender, SexecConnectionStatusEventArgs e);
	[Description("Fired to indicate changes in connection state.")]
	public event OnConnectionStatusHandler OnConnectionStatus;

	/// <include file='include_int/Sexec.xml' path='Component/OnDisconnected/*' />
	public delegate void OnDisconnectedHandler(object sender, SexecDisconnectedEventArgs e);
	[Description("Fired when a connection is closed.")]
	public event OnDisconnectedHandler OnDisconnected;

	/// <include file='include_int/Sexec.xml' path='Component/OnError/*' />
	public delegate void OnErrorHandler(object sender, SexecErrorEventArgs e);
	[Description("Information about errors during data delivery.")]
	public event OnErrorHandler OnError;

	/// <include file='include_int/Sexec.xml' path='Component/OnSSHServerAuthentication/*' />
	public delegate void OnSSHServerAuthenticationHandler(object sender, SexecSSHServerAuthenticationEventArgs e);
	[Description("Fired after the server presents its public key to the client.")]
	public event OnSSHServerAuthenticationHandler OnSSHServerAuthentication;

	/// <include file='include_int/Sexec.xml' path='Component/OnSSHStatus/*' />
	public delegate void OnSSHStatusHandler(object sender, SexecSSHStatusEventArgs e);
	[Description("Shows the progress of the secure connection.")]
	public event OnSSHStatusHandler OnSSHStatus;

	/// <include file='include_int/Sexec.xml' path='Component/OnStderr/*' />
	public delegate void OnStderrHandler(object sender, SexecStderrEventArgs e);
	[Description("Fired when data (complete lines) come in through stderr.")]
	public event OnStderrHandler OnStderr;

	/// <include file='include_int/Sexec.xml' path='Component/OnStdout/*' />
	public delegate void OnStdoutHandler(object sender, SexecStdoutEventArgs e);
	[Description("Fired when data (complete lines) come in through stdout.")]
	public event OnStdoutHandler OnStdout;

	/// <include file='include_int/Sexec.xml' path='Component/InvokeThrough/*' />
	Control invoker = null;
	/// <summary>
	/// When set, every event handler runs on this control's thread; when null, or when the engine
	/// calls back on that thread already, handlers run directly on the calling thread.
	/// </summary>
	[DefaultValue(null), Browsable(true), Description("If set to a valid Control, all event calls are synchronized through it.")]
	public System.Windows.Forms.Control InvokeThrough {
		get { return invoker; }
		set { invoker = value; }
	}

	/// <include file='include_int/Sexec.xml' path='Component/SyncRoot/*' />
	[Browsable(false), Description("Gets or sets an object that can be used to synchronize access to this component."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object SyncRoot {
	  // Reads and writes go to the engine; the setter goes through the engine's iph80q interface,
	  // not a stored field.
	  get { return obj.bz(); }
	  set { ((iph80q)obj).d(value); }
	}

	/// <summary>
	/// Engine callback behind OnConnected. Like each event dispatcher below, it builds the args
	/// only when a handler is attached, so with no subscriber it does nothing.
	/// </summary>
	void iph80bq.d(int statusCode, string description) {
		if (OnConnected != null) {
			SexecConnectedEventArgs _ea = new SexecConnectedEventArgs();
			_ea._StatusCode = statusCode;
			_ea._Description = description;
			try {
				// InvokeRequired is true only when the caller is not on the control's thread, so a
				// callback from the engine's own thread is marshalled and a callback already on
				// the UI thread runs directly.
				if (invoker != null && invoker.InvokeRequired) {
					//controlInvoke to make sure the event gets fired from main UI thread
					IAsyncResult result = invoker.BeginInvoke(OnConnected, new object[]{this, _ea});
					// The engine's thread waits here until the UI thread has run the handler, so
					// events stay in order and the engine never runs ahead of its subscribers.
					while (!result.IsCompleted) {iph80u.a(this, 10);}
					// EndInvoke rethrows any exception the handler raised on the UI thread, so
					// marshalled and direct handlers fail into the same catch.
					invoker.EndInvoke(result);
				} else {
					OnConnected(this, _ea);
				}
			} catch (System.Exception _e) {
				// A handler failure is wrapped with code -1 and the prefix "External application
				// error: " and handed to the engine. OnError is then raised directly, without
				// InvokeThrough, with that same message, e.g. "External application error: boom"
				// for a handler that threw "boom".
				iph80bd _ex = new iph80bd(_e, -1, "External application error: " + _e.Message);
				((iph80q)obj).a(_ex);
				if (OnError != null) {
					SexecErrorEventArgs _eargs = new SexecErrorEventArgs();
					_eargs._ErrorCode = -1;
					_eargs._Description = _ex.Message;
					OnError(this, _eargs);
				}
			}
		}
	}

	void fireConnectionStatus(string connectionEvent, int statusCode, string description) {
		if (OnConnectionStatus != null) {
			SexecConnectionStatusEventArgs _ea = new SexecConnectionStatusEventArgs();
			_ea._ConnectionEvent = connectionEvent;
			_ea._StatusCode = statusCode;
			_ea._Description = description;
			try {
				if (invoker != null && invoker.InvokeRequired) {
					//controlInvoke to make sure the event gets fired from main UI thread
					IAsyncResult result = invoker.BeginInvoke(OnConnectionStatus, new object[]{this, _ea});
					while (!result.IsCompleted) {iph80u.a(this, 10);}
					invoker.EndInvoke(result);
				} else {
					OnConnectionStatus(this, _ea);
				}
			} catch (System.Exception _e) {
				iph80bd _ex = new iph80bd(_e, -1, "External application error: " + _e.Message);
				((iph80q)obj).a(_ex);
				if (OnError != null) {
					SexecErrorEventArgs _eargs = new SexecErrorEventArgs();
					_eargs._ErrorCode = -1;
					_eargs._Description = _ex.Message;
					OnError(this, _eargs);
				}
			}
		}
	}

	void iph80bq.e(int statusCode, string description) {
		if (OnDisconnected != null) {
			SexecDisconnectedEventArgs _ea = new SexecDisconnectedEventArgs();
			_ea._StatusCode = statusCode;
			_ea._Description = description;
			try {
				if (invoker != null && invoker.InvokeRequired) {
					//controlInvoke to make sure the event gets fired from main UI thread
					IAsyncResult result = invoker.BeginInvoke(OnDisconnected, new object[]{this, _ea});
					while (!result.IsCompleted) {iph80u.a(this, 10);}
					invoker.EndInvoke(result);
				} else {
					OnDisconnected(this, _ea);
				}
			} catch (System.Exception _e) {
				iph80bd _ex = new iph80bd(_e, -1, "External application error: " + _e.Message);
				((iph80q)obj).a(_ex);
				if (OnError != null) {
					SexecErrorEventArgs _eargs = new SexecErrorEventArgs();
					_eargs._ErrorCode = -1;
					_eargs._Description = _ex.Message;
					OnError(this, _eargs);
				}
			}
		}
	}

	/// <summary>
	/// Engine callback behind OnError. If this handler itself throws, the failure is passed to the
	/// engine but OnError is not raised again, so a faulty error handler cannot set off a recursive
	/// loop.
	/// </summary>
	void iph80bq.f(int errorCode, string description) {
		if (OnError != null) {
			SexecErrorEventArgs _ea = new SexecErrorEventArgs();
			_ea._ErrorCode = errorCode;
			_ea._Description = description;
			try {
				if (invoker != null && invoker.InvokeRequired) {
					//controlInvoke to make sure the event gets fired from main UI thread
					IAsyncResult result = invoker.BeginInvoke(OnError, new object[]{this, _ea});
					while (!result.IsCompleted) {iph80u.a(this, 10);}
					invoker.EndInvoke(result);
				} else {
					OnError(this, _ea);
				}
			} catch (System.Exception _e) {
				iph80bd _ex = new iph80bd(_e, -1, "External application error: " + _e.Message);
				((iph80q)obj).a(_ex);
			}
		}
	}

	/// <summary>
	/// accept is a one-element array used as an in/out flag. The engine's verdict seeds _Accept,
	/// the handler may change it, and it is copied back to accept[0] for the engine to read.
	/// </summary>
	void iph80c4.bw(byte[] hostKey, string fingerprint, string keyAlgorithm, bool[] accept) {
		if (OnSSHServerAuthentication != null) {
			SexecSSHServerAuthenticationEventArgs _ea = new SexecSSHServerAuthenticationEventArgs();
			_ea._HostKeyB = hostKey;
			_ea._Fingerprint = fingerprint;
			_ea._KeyAlgorithm = keyAlgorithm;
			_ea._Accept = accept[0];
			try {
				if (invoker != null && invoker.InvokeRequired) {
					//controlInvoke to make sure the event gets fired from main UI thread
					IAsyncResult result = invoker.BeginInvoke(OnSSHServerAuthentication, new object[]{this, _ea});
					while (!result.IsCompleted) {iph80u.a(this, 10);}
					invoker.EndInvoke(result);
				} else {
					OnSSHServerAuthentication(this, _ea);
				}
			} catch (System.Exception _e) {
				iph80bd _ex = new iph80bd(_e, -1, "External application error: " + _e.Message);
				((iph80q)obj).a(_ex);
				if (OnError != null) {
					SexecErrorEventArgs _eargs = new SexecErrorEventArgs();
					_eargs._ErrorCode = -1;
					_eargs._Description = _ex.Message;
					OnError(this, _eargs);
				}
			}
			// The copy back runs even if the handler threw, so any change the handler made to
			// _Accept before it failed still takes effect; with no handler attached, accept[0]
			// stays unchanged.
			accept[0] = _ea._Accept;
		}
	}

	/// <summary>
	/// Engine callback behind OnSSHStatus, carrying one progress message string per call.
	/// </summary>
	void iph80c4.bv(string message) {
		if (OnSSHStatus != null) {
			SexecSSHStatusEventArgs _ea = new SexecSSHStatusEventArgs();
			_ea._Message = message;
			try {
				if (invoker != null && invoker.InvokeRequired) {
					//controlInvoke to make sure the event gets fired from main UI thread
					IAsyncResult result = invoker.BeginInvoke(OnSSHStatus, new object[]{this, _ea});
					while (!result.IsCompleted) {iph80u.a(this, 10);}
					invoker.EndInvoke(result);
				} else {
					OnSSHStatus(this, _ea);
				}
			} catch (System.Exception _e) {
				iph80bd _ex = new iph80bd(_e, -1, "External application error: " + _e.Message);
				((iph80q)obj).a(_ex);
				if (OnError != null) {
					SexecErrorEventArgs _eargs = new SexecErrorEventArgs();
					_eargs._ErrorCode = -1;
					_eargs._Description = _ex.Message;
					OnError(this, _eargs);
				}
			}
		}
	}

	/// <summary>
	/// Engine callback behind OnStderr; the byte array is put into the args as it is, without a
	/// copy, so handlers and the engine share it.
	/// </summary>
	void iph80bq.a(byte[] text) {
		if (OnStderr != null) {
			SexecStderrEventArgs _ea = new SexecStderrEventArgs();
			_ea._TextB = text;
			try {
				if (invoker != null && invoker.InvokeRequired) {
					//controlInvoke to make sure the event gets fired from main UI thread
					IAsyncResult result = invoker.BeginInvoke(OnStderr, new object[]{this, _ea});
					while (!result.IsCompleted) {iph80u.a(this, 10);}
					invoker.EndInvoke(result);
				} else {
					OnStderr(this, _ea);
				}
			} catch (System.Exception _e) {
				iph80bd _ex = new iph80bd(_e, -1, "External application error: " + _e.Message);
				((iph80q)obj).a(_ex);
				if (OnError != null) {
					SexecErrorEventArgs _eargs = new SexecErrorEventArgs();
					_eargs._ErrorCode = -1;
					_eargs._Description = _ex.Message;
					OnError(this, _eargs);
				}
			}
		}
	}

	/// <summary>
	/// Engine callback behind OnStdout; it is the same as the stderr path except for the event it
	/// raises.
	/// </summary>
	void iph80bq.b(byte[] text) {
		if (OnStdout != null) {
			SexecStdoutEventArgs _ea = new SexecStdoutEventArgs();
			_ea._TextB = text;
			try {
				if (invoker != null && invoker.InvokeRequired) {
					//controlInvoke to make sure the event gets fired from main UI thread
					IAsyncResult result = invoker.BeginInvoke(OnStdout, new object[]{this, _ea});
					while (!result.IsCompleted) {iph80u.a(this, 10);}
					invoker.EndInvoke(result);
				} else {
					OnStdout(this, _ea);
				}
			} catch (System.Exception _e) {
				iph80bd _ex = new iph80bd(_e, -1, "External application error: " + _e.Message);
				((iph80q)obj).a(_ex);
				if (OnError != null) {
					SexecErrorEventArgs _eargs = new SexecErrorEventArgs();
					_eargs._ErrorCode = -1;
					_eargs._Description = _ex.Message;
					OnError(this, _eargs);
				}
			}
		}
	}



	/// <include file='include_int/Sexec.xml' path='Component/Firewall/*' />
	[Description("A set of properties related to firewall access."), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Category("SExec")]
	public Firewall Firewall {
		get {
			// Each read wraps the engine's current settings in a new Firewall object, so two reads
			// return different instances; null comes back when the engine holds no settings.
			iph80b1 _iph80b1 = obj.be();
			if (_iph80b1 != null)
				return new Firewall(_iph80b1);
			return null;
		}
		set {
			try {
				((iph80ch)obj).a(value != null ? value.Unwrap() : null);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}
	/// <summary>
	/// The designer writes Firewall into form code only when the getter returns an object; calling
	/// it creates a throwaway wrapper.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	private bool ShouldSerializeFirewall() {
		return (Firewall != null);
	}

	/// <include file='include_int/Sexec.xml' path='Component/SSHAcceptServerHostKey/*' />
	[Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("SExec"), Description("Instructs the component to accept the server host key that matches the supplied key."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true)]
	public Certificate SSHAcceptServerHostKey {
		get {
			// Like Firewall, each read wraps the engine's key in a new Certificate, and the setter
			// unwraps the value, so assigning null passes null on.
			iph80f _iph80f = obj.ae();
			if (_iph80f != null)
				return new Certificate(_iph80f);
			return null;
		}
		set {
			try {
				((iph80bs)obj).a(value != null ? value.Unwrap() : null);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}
	[EditorBrowsable(EditorBrowsableState.Never)]
	private bool ShouldSerializeSSHAcceptServerHostKey() {
		return (SSHAcceptServerHostKey != null);
	}

	/// <include file='include_int/Sexec.xml' path='Component/SSHCert/*' />
	[Editor(typeof(CertificateUITypeEditor), typeof(System.Drawing.Design.UITypeEditor)), Category("SExec"), Description("A certificate to be used for authenticating the SSHUser ."), DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Browsable(true)]
	public Certificate SSHCert {
		get {
			iph80f _iph80f = obj.aw();
			if (_iph80f != null)
				return new Certificate(_iph80f);
			return null;
		}
		set {
			try {
				((iph80df)obj).b(value != null ? value.Unwrap() : null);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}
	[EditorBrowsable(EditorBrowsableState.Never)]
	private bool ShouldSerializeSSHCert() {
		return (SSHCert != null);
	}

	/// <include file='include_int/Sexec.xml' path='Component/Command/*' />
	[Description("The command to be sent to the remote host."), Category("SExec"), Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue("")]
	public string Command {
		// The setter turns the engine's iph80bd into IPWorksSSHSexecException, so callers only
		// ever see the public exception type; every other setter and method does the same.
		get { return obj.c(); }
		set {
			try {
				 obj.a(value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/Connected/*' />
	[Browsable(false), Category("SExec"), Description("Triggers a connection or disconnection."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(false)]
	public bool Connected {
		// The setter goes through the engine's iph80bs interface, the same one
		// SSHAcceptServerHostKey uses, with a bool overload.
		get { return (obj.ba()); }
		set {
			try {
				 ((iph80bs)obj).b(value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}




	/// <include file='include_int/Sexec.xml' path='Component/ErrorMessage/*' />
	[ReadOnly(true), Browsable(true), Category("SExec"), Description("The error message returned when any of the steps prior to command execution fail."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue("")]
	public string ErrorMessage {
		// Read-only and live: each read asks the engine, so the value reflects the engine's state
		// at the moment of the call.
		get { return obj.a(); }
	}

	/// <include file='include_int/Sexec.xml' path='Component/ExitStatus/*' />
	[ReadOnly(true), Browsable(true), Category("SExec"), Description("The exit code for the last executed command."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue(0)]
	public int ExitStatus {
		// Also read from the engine on each access, with no caching here.
		get { return obj.b(); }
	}

	/// <include file='include_int/Sexec.xml' path='Component/LocalHost/*' />
	[Browsable(true), Category("SExec"), Description("The name of the local host or user-assigned IP interface through which connections are initiated or accepted."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue("")]
	public string LocalHost {
		get { return obj.ai(); }
		set {
			try {
				 obj.g(value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/LocalPort/*' />
	[Browsable(true), Category("SExec"), Description("The TCP port in the local host where IPPort binds."), DefaultValue(0)]
	public int LocalPort {
		get { return obj.aj(); }
		set {
			try {
				 // LocalHost and LocalPort both set through overloads named g, one taking a string
				 // and one an int; the constructor's g(0) is this int overload.
				 obj.g(value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/SSHAuthMode/*' />
	[Browsable(true), Category("SExec"), Description("The authentication method to be used the component when performing an SSHLogon ."), DefaultValue(SexecSSHAuthModes.amPassword)]
	public SexecSSHAuthModes SSHAuthMode {
		get { return (SexecSSHAuthModes) (obj.ad()); }
		set {
			try {
				// The enum travels to the engine as an int and comes back through a cast, so an
				// out-of-range int assigned by casting reaches the engine unchanged.
				obj.f((int) value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/SSHCompressionAlgorithms/*' />
	[Description("A comma-separated list containing all allowable compression algorithms."), Category("SExec"), Browsable(true), DefaultValue("none")]
	public string SSHCompressionAlgorithms {
		get { return obj.a1(); }
		set {
			try {
				 obj.p(value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/SSHEncryptionAlgorithms/*' />
	[Description("A comma-separated list containing all allowable compression algorithms."), Category("SExec"), Browsable(true), DefaultValue("aes256-cbc,3des-cbc")]
	public string SSHEncryptionAlgorithms {
		get { return obj.ao(); }
		set {
			try {
				 obj.z(value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/SSHHost/*' />
	[Description("The address of the SSH host."), Category("SExec"), Browsable(true), DefaultValue("")]
	public string SSHHost {
		get { return obj.av(); }
		set {
			try {
				 obj.u(value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/SSHPassword/*' />
	[Description("The password for SSH password-based authentication."), Category("SExec"), Browsable(true), DefaultValue("")]
	public string SSHPassword {
		get { return obj.ah(); }
		set {
			try {
				 obj.m(value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/SSHPort/*' />
	[Description("The port on the SSH server where the SSH service is running; by default, 22."), Category("SExec"), Browsable(true), DefaultValue(22)]
	public int SSHPort {
		get { return obj.ax(); }
		set {
			try {
				 obj.h(value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/SSHUser/*' />
	[Description("The username for SSH authentication."), Category("SExec"), Browsable(true), DefaultValue("")]
	public string SSHUser {
		get { return obj.ac(); }
		set {
			try {
				 obj.o(value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/StdinB/*' />
	[Browsable(false), Category("SExec"), Description("A string of data to be sent to the remote host while connected."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public byte[] StdinB {
		// The getter returns a new empty array on every read, so Stdin and StdinB act as
		// write-only properties and reading them tells nothing about data already sent.
		get { return new byte[0]; }
		set {
			try {
				// The array is cloned before it reaches the engine, so later changes to the
				// caller's array do not alter the data handed over; null is passed on as null.
				obj.a((byte[])((((byte[])value) == null) ? null : ((byte[])((byte[])value).Clone())));
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/Stdin/*' />
	[Browsable(false), Category("SExec"), Description("A string of data to be sent to the remote host while connected."), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DefaultValue("")]
	public string Stdin {
		// Reads always return "", in the same way as StdinB's getter.
		get { return ""; }
		set {
			try {
			 obj.a(iph80e.a(value));
			} catch (iph80bd _ex) {
			 throw new IPWorksSSHSexecException(_ex);
			}
		}
	}
	/// Sets the Stdin property to value. The bytes between offset and (offset + length - 1) will be used.
	/// throws: IPWorksSSHSexecException
	public void SetStdin(byte[] value, int offset, int length) {
		try {
			 // Like StdinB, only the chosen slice reaches the engine, with the conversion done by
			 // iph80dj.g.
			 obj.a(iph80dj.g(value, offset, length));
		} catch (iph80bd _ex) {
			 throw new IPWorksSSHSexecException(_ex);
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/Timeout/*' />
	[Description("A timeout for the component."), Category("SExec"), Browsable(true), DefaultValue(60)]
	public int Timeout {
		get { return obj.bo(); }
		set {
			try {
				 obj.af(value);
			} catch (iph80bd _ex) {
				throw new IPWorksSSHSexecException(_ex);
			}
		}
	}

	/// <include file='include_int/Sexec.xml' path='Component/Config/*' />
	/// throws: IPWorksSSHSexecException
	public string Config(string configurationString) {
		// Before its first engine call, each public method makes a one-time license check against
		// the cached key rtk. The rtk_pass flag is shared across all six methods, so after one
		// passes, the others skip the check.
		if (!this.rtk_pass) { 
             iph80dr.a(63, typeof(Sexec), rtk); 
			 this.rtk_pass = true; 
        }
		try {
			return obj.ad(configurationString);
		} catch (iph80bd _ex) {
			throw new IPWorksSSHSexecException(_ex);
		}
    }

	/// <include file='include_int/Sexec.xml' path='Component/DoEvents/*' />
	/// throws: IPWorksSSHSexecException
	public void DoEvents() {
		if (!this.rtk_pass) { 
             iph80dr.a(63, typeof(Sexec), rtk); 
			 this.rtk_pass = true; 
        }
		try {
			 obj.bn();
		} catch (iph80bd _ex) {
			throw new IPWorksSSHSexecException(_ex);
		}
    }

	/// <include file='include_int/Sexec.xml' path='Component/Execute/*' />
	/// throws: IPWorksSSHSexecException
	public void Execute(string command) {
		if (!this.rtk_pass) { 
             iph80dr.a(63, typeof(Sexec), rtk); 
			 this.rtk_pass = true; 
        }
		try {
			 // Runs the given command through the engine; Command, the property, is set separately
			 // through obj.a.
			 obj.aa(command);
		} catch (iph80bd _ex) {
			throw new IPWorksSSHSexecException(_ex);
		}
    }

	/// <include file='include_int/Sexec.xml' path='Component/Send/*' />
	/// throws: IPWorksSSHSexecException
	public void Send(byte[] text) {
		if (!this.rtk_pass) { 
             iph80dr.a(63, typeof(Sexec), rtk); 
			 this.rtk_pass = true; 
        }
		try {
			 // Unlike the StdinB setter, the caller's array is passed on without being cloned
			 // here.
			 obj.b(text);
		} catch (iph80bd _ex) {
			throw new IPWorksSSHSexecException(_ex);
		}
    }

	/// <include file='include_int/Sexec.xml' path='Component/SSHLogoff/*' />
	/// throws: IPWorksSSHSexecException
	public void SSHLogoff() {
		if (!this.rtk_pass) { 
             iph80dr.a(63, typeof(Sexec), rtk); 
			 this.rtk_pass = true; 
        }
		try {
			 // This is the engine's no-argument af; the one-argument af is the Timeout setter.
			 obj.af();
		} catch (iph80bd _ex) {
			throw new IPWorksSSHSexecException(_ex);
		}
    }

	/// <include file='include_int/Sexec.xml' path='Component/SSHLogon/*' />
	/// throws: IPWorksSSHSexecException
	public void SSHLogon(string SSHHost, int SSHPort) {
		if (!this.rtk_pass) { 
             iph80dr.a(63, typeof(Sexec), rtk); 
			 this.rtk_pass = true; 
        }
		try {
			 // The host and port arguments go straight to the engine and do not set the SSHHost or
			 // SSHPort properties in this class.
			 obj.a(SSHHost, SSHPort);
		} catch (iph80bd _ex) {
			throw new IPWorksSSHSexecException(_ex);
		}
    }

	/// <summary>
	/// The engine behind every property, method and callback in this class, created in the
	/// constructor and disposed in MyDispose.
	/// </summary>
	internal iph80bf obj;
    /// <summary>
    /// Runtime license key as a string; it is filled by the RuntimeLicense getter or setter and
    /// read by the one-time check in each public method.
    /// </summary>
    private System.String rtk;
    /// <summary>
    /// License returned by desktop validation and released in MyDispose; it stays null on the
    /// ASP.NET path.
    /// </summary>
    private System.ComponentModel.License lob;
}

}
