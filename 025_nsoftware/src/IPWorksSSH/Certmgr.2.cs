/*
 * Certmgr is a designer-ready component that forwards every property and action to an internal
 * engine held in obj, and turns engine exceptions of type iph80bd into IPWorksSSHCertmgrException.
 * The engine reports results back through the iph80ak callbacks, which raise the public events.
 * Those events run on the InvokeThrough control's thread when one is set. The constructor
 * validates a license through LicenseManager, which calls the CertmgrExtraValues provider. The
 * action methods also run a license routine once, with the key from RuntimeLicense, before their
 * first forward.
 */
using System;
using System.Web;

namespace nsoftware.IPWorksSSH {
using nsoftware.core;
using nsoftware.core.j2cs;

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
[DefaultEvent("OnStoreList")]
[LicenseProviderAttribute(typeof(CertmgrExtraValues))]
public class Certmgr : System.ComponentModel.Component, iph80ak {
  /// <summary>
  /// Passed to LockContext and UnlockContext so that nothing else can change the swapped-in license
  /// context while Validate runs.
  /// </summary>
  private static readonly Object licenseManagerLock = new Object();

  /// <summary>
  /// Reads HttpContext.Current; GetHttpContext is the only caller.
  /// </summary>
  static private object GetHttpContextBase(){
    return HttpContext.Current;
  }

  /// <summary>
  /// Returns null both outside a web request and when reading the context throws, so the
  /// constructor treats either case as not running in a web host.
  /// </summary>
  static private object GetHttpContext(){
    try {
      return GetHttpContextBase();
    } catch (Exception ) {
      return null;
    }
  }

  /// <summary>
  /// Engine behind every property and method; created in the constructor and disposed in MyDispose.
  /// </summary>
  internal iph80b5 obj;
	/// <summary>
	/// Runtime key; null or empty means the RuntimeLicense getter derives it again.
	/// </summary>
	private string rtk;
  // Summary:
  // Initializes a new instance of the Certmgr class.
  public Certmgr() : this((IContainer)null) {
  }
  /// <summary>
  /// Set once an action method has run the license routine; later calls skip it.
  /// </summary>
  private bool rtk_pass= false;
  public Certmgr(IContainer container) {
    if (container != null)
      container.Add(this);
		
    // Seeds the engine with store "MY", an empty password and store type 0, matching the
    // DefaultValue attributes on CertStore and CertStorePassword; an iph80bd here is ignored and
    // construction carries on.
    try { obj = new iph80b5(this, this); obj.b(iph80dj.d("MY")); obj.a("");
    obj.a((int) 0); }
    catch (iph80bd) { }

        // In a web host at runtime, validation runs under a fresh LicenseContext, any failure is
        // swallowed and lob stays null; otherwise Validate's license goes to lob and its
        // exceptions escape the constructor.
        if (!(GetHttpContext()==null) && (System.ComponentModel.LicenseManager.CurrentContext.UsageMode == System.ComponentModel.LicenseUsageMode.Runtime)) {
          // Locking the LicenseManager type serializes the context swap among threads in this
          // process that take the same lock.
          lock (typeof(System.ComponentModel.LicenseManager)) {
            System.ComponentModel.LicenseContext savedLicenseContext = System.ComponentModel.LicenseManager.CurrentContext;
            try {
              System.ComponentModel.LicenseManager.CurrentContext = new System.ComponentModel.LicenseContext();
              System.ComponentModel.LicenseManager.LockContext(licenseManagerLock);

              System.ComponentModel.LicenseManager.Validate(typeof(Certmgr), this);
            } catch (Exception) {
            } finally {
              System.ComponentModel.LicenseManager.UnlockContext(licenseManagerLock);
              // Runs in finally, so the saved context comes back even when Validate throws.
              System.ComponentModel.LicenseManager.CurrentContext = savedLicenseContext;
            }
          }
        }
        else {
          // The license is kept so that MyDispose can release it.
          this.lob = System.ComponentModel.LicenseManager.Validate(typeof(Certmgr), this);
        }
  }

  /// <summary>
  /// Releases the license first, then the engine; lob is nulled so a second call does not dispose
  /// it again.
  /// </summary>
  private void MyDispose() {
    if (this.lob != null) {
        this.lob.Dispose();
        this.lob = null;
    }
    obj.Dispose();
  }

  [BrowsableAttribute(false)]
  [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
  [DefaultValueAttribute("")]
  [DescriptionAttribute("Runtime license key (derived automatically from the development license).")]
  [CategoryAttribute("CertMgr")]
  public String RuntimeLicense {	
    // Returns a cached non-empty key; otherwise asks iph80dr.a, caches what it returns and gives
    // "" when nothing comes back or it throws.
    get {
      if (rtk != null && rtk.Length > 0) return rtk;
      try { int x = 0;
        rtk=iph80dr.a(57, typeof(Certmgr), ref x); } catch (System.Exception) { }
      return rtk == null ? "" : rtk;
    }
    // Null or empty input leaves rtk unchanged; "-" is first stored, then cleared to null, so the
    // next get derives the key again.
    set {
      if (value != null && value.Length > 0) rtk = value;
      if (value == "-") rtk = null;
    }
  }

  /// <summary>
  /// MyDispose is inside try, so base.Dispose still runs if the engine's disposal throws.
  /// </summary>
  protected override void Dispose(bool disposing) {
    try {
      MyDispose();
    } finally {
      base.Dispose(disposing);
    }
  }

  private System.ComponentModel.License lob;

  [DefaultValueAttribute("IP*Works! SSH V8 - www.vendor.example")]
  [DescriptionAttribute("Information about the component. Click to visit the product web page.")]
  [EditorAttribute(typeof(AboutCertmgrTypeEditor),typeof(UITypeEditor))]
  [ParenthesizePropertyNameAttribute(true)]
  public String About {
    // Constant text; the setter discards any value.
    get { return "IP*Works! SSH V8 - www.vendor.example"; }
    set { return; }
  }

  // Summary:
  // Shows the certificate chain for the certificate (see the ShowCertificateChain method).
  public delegate void OnCertChainHandler(object sender, CertmgrCertChainEventArgs e);
  [DescriptionAttribute("Shows the certificate chain for the certificate (see the ShowCertificateChain method)."
  )]
  public event OnCertChainHandler OnCertChain;
  // Summary:
  // Lists the certificates in a store (see the ListStoreCertificates method).
  public delegate void OnCertListHandler(object sender, CertmgrCertListEventArgs e);
  [DescriptionAttribute("Lists the certificates in a store (see the ListStoreCertificates method).")]
  public event OnCertListHandler OnCertList;
  // Summary:
  // Information about errors during data delivery.
  public delegate void OnErrorHandler(object sender, CertmgrErrorEventArgs e);
  [DescriptionAttribute("Information about errors during data delivery.")]
  public event OnErrorHandler OnError;
  // Summary:
  // Lists the keysets in a CSP (see the ListKeys method).
  public delegate void OnKeyListHandler(object sender, CertmgrKeyListEventArgs e);
  [DescriptionAttribute("Lists the keysets in a CSP (see the ListKeys method).")]
  public event OnKeyListHandler OnKeyList;
  // Summary:
  // Lists the system certificate stores (see the ListCertificateStores and ListMachineStores methods).
  public delegate void OnStoreListHandler(object sender, CertmgrStoreListEventArgs e);
  [DescriptionAttribute("Lists the system certificate stores (see the ListCertificateStores and ListMachineStores methods).")]
  public event OnStoreListHandler OnStoreList;

  /// <summary>
  /// When set and the raising thread is not the control's thread, the event handlers are marshalled
  /// onto it.
  /// </summary>
  [DefaultValueAttribute(null)]
  [BrowsableAttribute(true)]
  [DescriptionAttribute("If set to a valid Control, all event calls are synchronized through it.")]
  public System.Windows.Forms.Control InvokeThrough {
    get {
      return invoker;
    }
    set {
      invoker = value;
    }
  }

  private System.Windows.Forms.Control invoker;

  // Summary:
  // Gets or sets an object that can be used to synchronize access to this component.
  [DescriptionAttribute("Gets or sets an object that can be used to synchronize access to this component.")]
  [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
  [BrowsableAttribute(false)]
  public object SyncRoot {
    get {
      // Both accessors delegate to the engine.
      return obj.bz();
    }
    set {
      obj.d(value);
    }
  }

  /// <summary>
  /// Engine callback for one certificate in a chain. It raises OnCertChain on the invoker's thread
  /// when needed, polling iph80u.a(this, 10) until the call completes. EndInvoke rethrows a handler
  /// exception. Any such exception goes to the engine as an iph80bd with code -1, and OnError is
  /// then raised directly on the current thread.
  /// </summary>
  void iph80ak.a(byte[] certEncoded, string certSubject, string certIssuer, string certSerialNumber, int trustStatus, int trustInfo) {
    if (OnCertChain != null) {
      CertmgrCertChainEventArgs e = new CertmgrCertChainEventArgs();
      e._CertEncodedB = certEncoded;
      e._CertSubject = certSubject;
      e._CertIssuer = certIssuer;
      e._CertSerialNumber = certSerialNumber;
      e._TrustStatus = trustStatus;
      e._TrustInfo = trustInfo;
      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult ar = invoker.BeginInvoke(OnCertChain, new object[] {this, e});
          // Polls instead of blocking on the wait handle; iph80u.a runs between checks.
          while (!ar.IsCompleted)
            iph80u.a(this, 10);
          invoker.EndInvoke(ar);
        } else {
          OnCertChain(this, e);
        }
      }
      catch (Exception ex) {
        iph80bd exception = new iph80bd(ex, (int) -1, "External application error: " + ex.Message);
        obj.a(exception);
        if (OnError != null) {
          CertmgrErrorEventArgs ex2 = new CertmgrErrorEventArgs();
          ex2._ErrorCode = -1;
          ex2._Description = exception.Message;
          OnError(this, ex2);
        }
      }
    }
  }

  /// <summary>
  /// Engine callback for one certificate in a store listing; marshalling and handler-error
  /// reporting work as in the chain callback.
  /// </summary>
  void iph80ak.a(byte[] certEncoded, string certSubject, string certIssuer, string certSerialNumber, bool hasPrivateKey) {
    if (OnCertList != null) {
      CertmgrCertListEventArgs e = new CertmgrCertListEventArgs();
      e._CertEncodedB = certEncoded;
      e._CertSubject = certSubject;
      e._CertIssuer = certIssuer;
      e._CertSerialNumber = certSerialNumber;
      e._HasPrivateKey = hasPrivateKey;
      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult ar = invoker.BeginInvoke(OnCertList, new object[] {this, e});
          while (!ar.IsCompleted)
            iph80u.a(this, 10);
          invoker.EndInvoke(ar);
        } else {
          OnCertList(this, e);
        }
      }
      catch (Exception ex) {
        iph80bd exception = new iph80bd(ex, (int) -1, "External application error: " + ex.Message);
        obj.a(exception);
        if (OnError != null) {
          CertmgrErrorEventArgs ex2 = new CertmgrErrorEventArgs();
          ex2._ErrorCode = -1;
          ex2._Description = exception.Message;
          OnError(this, ex2);
        }
      }
    }
  }

  /// <summary>
  /// Raises OnError. A handler exception is passed only to the engine, so OnError is never raised
  /// again from inside itself.
  /// </summary>
  void iph80ak.a(int errorCode, string description) {
    if (OnError != null) {
      CertmgrErrorEventArgs e = new CertmgrErrorEventArgs();
      e._ErrorCode = errorCode;
      e._Description = description;
      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult ar = invoker.BeginInvoke(OnError, new object[] {this, e});
          while (!ar.IsCompleted)
            iph80u.a(this, 10);
          invoker.EndInvoke(ar);
        } else {
          OnError(this, e);
        }
      }
      catch (Exception ex) {
        iph80bd exception = new iph80bd(ex, (int) -1, "External application error: " + ex.Message);
        obj.a(exception);
      }
    }
  }

  /// <summary>
  /// Engine callback for one keyset; raises OnKeyList with the same marshalling and error handling.
  /// </summary>
  void iph80ak.a(string keyContainer, int keyType, string algId, int keyLen) {
    if (OnKeyList != null) {
      CertmgrKeyListEventArgs e = new CertmgrKeyListEventArgs();
      e._KeyContainer = keyContainer;
      e._KeyType = keyType;
      e._AlgId = algId;
      e._KeyLen = keyLen;
      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult ar = invoker.BeginInvoke(OnKeyList, new object[] {this, e});
          while (!ar.IsCompleted)
            iph80u.a(this, 10);
          invoker.EndInvoke(ar);
        } else {
          OnKeyList(this, e);
        }
      }
      catch (Exception ex) {
        iph80bd exception = new iph80bd(ex, (int) -1, "External application error: " + ex.Message);
        obj.a(exception);
        if (OnError != null) {
          CertmgrErrorEventArgs ex2 = new CertmgrErrorEventArgs();
          ex2._ErrorCode = -1;
          ex2._Description = exception.Message;
          OnError(this, ex2);
        }
      }
    }
  }

  /// <summary>
  /// Engine callback for one store name; raises OnStoreList with the same marshalling and error
  /// handling.
  /// </summary>
  void iph80ak.a(string certStore) {
    if (OnStoreList != null) {
      CertmgrStoreListEventArgs e = new CertmgrStoreListEventArgs();
      e._CertStore = certStore;
      try {
        if (invoker != null && invoker.InvokeRequired) {
          IAsyncResult ar = invoker.BeginInvoke(OnStoreList, new object[] {this, e});
          while (!ar.IsCompleted)
            iph80u.a(this, 10);
          invoker.EndInvoke(ar);
        } else {
          OnStoreList(this, e);
        }
      }
      catch (Exception ex) {
        iph80bd exception = new iph80bd(ex, (int) -1, "External application error: " + ex.Message);
        obj.a(exception);
        if (OnError != null) {
          CertmgrErrorEventArgs ex2 = new CertmgrErrorEventArgs();
          ex2._ErrorCode = -1;
          ex2._Description = exception.Message;
          OnError(this, ex2);
        }
      }
    }
  }

  [BrowsableAttribute(true)]
  [CategoryAttribute("CertMgr")]
  [DescriptionAttribute("The current selected certificate.")]
  [EditorAttribute(typeof(CertificateUITypeEditor),typeof(UITypeEditor))]
  [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
  public Certificate Cert {
    get {
      // Wraps the engine's certificate in a new Certificate on every read; null when none is
      // selected.
      iph80f cert_ = obj.f();
      return (cert_!=null) ? new Certificate(cert_) : null;
    }
    set {
      try {
      // A null value is passed through as null; otherwise the engine object held by the
      // Certificate is passed.
      obj.a(value!=null?value.Unwrap():null);
      }
      catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
    }
  }
  [EditorBrowsable(EditorBrowsableState.Never)]
  private bool ShouldSerializeCert() { return (Cert!=null); }
  [CategoryAttribute("CertMgr")]
  [BrowsableAttribute(false)]
  [DescriptionAttribute("A list of extensions used by the currently selected certificate.")]
  [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Content)]
  public CertExtensionList CertExtensions {
    get {
      // A new list is built on each read.
      return new CertExtensionList(obj.d(), false);
    }
  }
  [CategoryAttribute("CertMgr")]
  [BrowsableAttribute(false)]
  [DescriptionAttribute("The certificate store to search for certificates.")]
  [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
  public byte[] CertStoreB {
    get {
      // CertStoreB and CertStore are two views of the same engine value.
      return obj.g();
    }
    set {
      try {
      // The incoming array is cloned, so later changes to the caller's array do not reach the
      // engine.
      obj.b(value!=null?(byte[])value.Clone():null);
      }
      catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
    }
  }

  [CategoryAttribute("CertMgr")]
  [BrowsableAttribute(true)]
  [DefaultValueAttribute("MY")]
  [DescriptionAttribute("The certificate store to search for certificates.")]
  public String CertStore {
    get {
      // Converts the engine's store bytes to a string with iph80e.a; the setter converts back the
      // same way.
      return (String) iph80e.a(obj.g()); 
    }
    set {
      try {
        obj.b(iph80e.a(value)); 
      } catch (iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
    }
  }

  /// <summary>
  /// Passes the array, offset and length to iph80dj.g and stores the result. Unlike the action
  /// methods, this does not run the license routine.
  /// </summary>
  public void SetCertStore(byte[] value, int offset, int length) {
    try {
      obj.b(iph80dj.g(value, offset, length)); 
    } catch (iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  [DefaultValueAttribute("")]
  [DescriptionAttribute("The password for the certificate store (if any).")]
  [CategoryAttribute("CertMgr")]
  [BrowsableAttribute(true)]
  public String CertStorePassword {
    get {
      return obj.u();
    }
    set {
      try {
      obj.a(value);
      }
      catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
    }
  }

  [CategoryAttribute("CertMgr")]
  [BrowsableAttribute(true)]
  [DefaultValueAttribute(CertStoreTypes.cstUser)]
  [DescriptionAttribute("The type of certificate store for CertStore .")]
  public CertStoreTypes CertStoreType {
    get {
      // Engine integer cast straight to the enum; the setter casts back.
      return (CertStoreTypes) obj.h();
    }
    set {
      try {
      obj.a((int) value);
      }
      catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
    }
  }

	public String Config(String configurationString) {
    // The one-time license routine runs with rtk. rtk_pass is set only after it returns, so a
    // throw there makes the next call try again.
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      return obj.ad(configurationString);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public void CreateCertificate(String certSubject, int serialNumber) {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      obj.a(certSubject, serialNumber);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public void CreateKey(String keyName) {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      obj.e(keyName);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public void DeleteCertificate() {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      obj.c();
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public void DeleteKey(String keyName) {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      obj.c(keyName);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public void ExportCertificate(String PFXFile, String password) {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      obj.b(PFXFile, password);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public String GenerateCSR(String certSubject, String keyName) {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      return obj.a(certSubject, keyName);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public void ImportCertificate(String PFXFile, String password, String subject) {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      obj.a(PFXFile, password, subject);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public void ImportSignedCSR(byte[] signedCSR, String keyName) {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      obj.a(signedCSR, keyName);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public void IssueCertificate(String certSubject, int serialNumber) {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      obj.b(certSubject, serialNumber);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public String ListCertificateStores() {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      return obj.t();
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public String ListKeys() {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      return obj.v();
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public String ListMachineStores() {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      return obj.i();
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public String ListStoreCertificates() {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      return obj.l();
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public void ReadCertificate(String fileName) {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      obj.h(fileName);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public void Reset() {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      obj.j();
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public void SaveCertificate(String fileName) {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      obj.d(fileName);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public String ShowCertificateChain() {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      return obj.o();
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }

  public String SignCSR(byte[] CSR, int serialNumber) {
    if (!rtk_pass) { iph80dr.a(57, typeof(Certmgr), rtk); rtk_pass = true; }
    try {
      // The int serial number is widened to long for the engine.
      return obj.a(CSR, (long) serialNumber);
    }
    catch(iph80bd e) { throw new IPWorksSSHCertmgrException(e); }
  }
}
	
/// <summary>
/// License provider called by LicenseManager.Validate. At runtime it reuses a key saved in the
/// context and copies it into the instance's RuntimeLicense. Otherwise it derives a key and saves
/// it in the context for later runtime use.
/// </summary>
internal class CertmgrExtraValues : LicenseProvider {
  public CertmgrExtraValues() : base() {}
  
  public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
    int x = 0;
    iph80b0 key = null;
    string tup_;
    // A null license makes LicenseManager.Validate throw LicenseException.
    if (null == context) return null;

    if (context.UsageMode == LicenseUsageMode.Runtime) {
      tup_ = context.GetSavedLicenseKey(type, null);
      if (tup_ != null) {
        // The saved key string gets a trailing '\0' before conversion to bytes for iph80b0.
        key = new iph80b0(iph80dj.d(tup_+'\0'));
        // Assumes the instance is a Certmgr; any other type throws InvalidCastException.
        Certmgr comp = (Certmgr)instance;
        comp.RuntimeLicense = tup_;
      }

      if (key != null) return key;
    }
    // Reached at design time, or at runtime when no key was saved.
    if (key == null) {
      tup_ = null;
      try {
        tup_=iph80dr.a(57, type, ref x); } catch (System.Exception) { }

      if (tup_ != null) context.SetSavedLicenseKey(type, tup_);
    }
    // A license object is returned even when no key was derived or saved.
    return new iph80b0(null);
	}
}

[System.Runtime.InteropServices.ComVisible(false)]
public class AboutCertmgrTypeEditor : AboutTypeEditor {
  public override Object EditValue(ITypeDescriptorContext context, IServiceProvider provider, Object value) {
      // Passes the product number this component uses everywhere else.
      return ShowAbout(57, context, provider, value);
  }
}

} // namespace nsoftware.IPWorksSSH
