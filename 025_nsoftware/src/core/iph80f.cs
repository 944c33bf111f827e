/*
 * Wraps one native certificate context and derives readable values from it: subject and issuer
 * names, validity dates, serial number, hashes, public key, key usage, extensions, PEM text and an
 * exported private key. The constructors open an iph80cs store from a type, bytes or text, and a
 * password. For store types 6 and above they take the store's own context and key; below 6 they
 * look a certificate up by subject or encoded data. Every context change goes through SetContext,
 * which frees the reference held so far, takes its own duplicate and refreshes subjectText and
 * pemData, while getters read the context's info structure and fall back to cached fields when no
 * context is held. CertException turns CryptoAPI error codes into messages.
 */
using System;

namespace nsoftware.core {
  internal unsafe partial class Cert : iph80g, ICloneable, iph80c5 {
    /// <summary>
    /// Lists the property names in the same order as the constructor's storeType, store,
    /// storePassword and subject parameters.
    /// </summary>
    string[] iph80c5.a() {
      string[] z = new string[4];
      z[0] = "StoreType";
      z[1] = "Store";
      z[2] = "StorePassword";
      z[3] = "Subject";
      return z;
    }

    bool iph80c5.b() {
      return true;
    }

    /// <summary>
    /// Owned reference: SetContext frees it before replacing it and Clone duplicates it, so each
    /// instance frees only the pointer it holds.
    /// </summary>
    internal iph80a4* certContext = null;

    private int contextFlags = 0;



    protected internal byte[] privateKey = iph80q.b; // private key raw
    protected internal byte[] pemData = iph80q.b;
    protected internal string subjectText = iph80q.ho;

    private iph80cs store = null;





    private int keyType = 1; // 0 none, 1 RSA, 2 DSA

    private int validityDays = 365;
    private int keySize = 1024;

    private string providerName = iph80q.ho;
    private string serialNumber = iph80q.ho;

    private string issuerText = iph80q.ho;
    private string requestedSubject = iph80q.ho;


    /// <summary>
    /// GetUsageFlags overwrites this from the context when one is held and returns it unchanged
    /// otherwise.
    /// </summary>
    private int keyUsage = 0; // usage

    private int publicKeyLength = 1024;

    private string publicKeyAlgorithm = iph80q.ho;

    private byte[] publicKey = iph80q.b;

    private string keyContainer = iph80q.ho; // key container name

    private byte[] extraData = iph80q.b;

    private byte[] extraKeyData = iph80q.b;


    /// <summary>
    /// Stays null until the first GetExtension call, which calls ah() before scanning it.
    /// </summary>
    private nsoftware.core.j2cs.iph80n extensions = null;



    /// <summary>
    /// Every other constructor chains here, so each instance starts from ResetDefaults.
    /// </summary>
    internal Cert() : base(new object()) {
      this.ResetDefaults();
    }

    /// <summary>
    /// Store types below 6 look a certificate up by subject or encoded data, while 6 and above take
    /// the private key and context straight from the store. For example, Cert(byte[]) passes 9, so
    /// its subject "*" is never used for a lookup.
    /// </summary>
    internal Cert(int storeType, byte[] storeBytes, string storePassword, string subject, byte[] certData) : this() {
      store = new iph80cs(storeType, storeBytes, storePassword, t);
      bool check = storeType < 6;
      if (!check) {
        privateKey = store.a();
        this.SetContext(store.g());
        return;
      }

      iph80a4* found = store.a(subject, certData);
      // SetContext takes its own duplicate, so the reference returned by the lookup is freed here.
      // When nothing matched, found is null and the instance ends up with no context and default
      // values.
      this.SetContext(found);
      check = found == null;

      if (!check) {
        CryptoApi.CertFreeCertificateContext(found);
      }

    }


    internal Cert(int storeType, byte[] storeBytes, string storePassword, string subject) : this(storeType, storeBytes, storePassword, subject, iph80q.b) {
    }

    internal Cert(int storeType, string storeText, string storePassword, string subject) : this(storeType, iph80dj.d(storeText), storePassword, subject, iph80q.b) {
    }


    internal Cert(int storeType, byte[] storeBytes, string storePassword, byte[] certData) : this(storeType, storeBytes, storePassword, iph80q.ho, certData) {
    }

    internal Cert(int storeType, string storeText, string storePassword, byte[] certData) : this(storeType, iph80dj.d(storeText), storePassword, iph80q.ho, certData) {
    }

    internal Cert(byte[] storeBytes) : this(9, storeBytes, iph80q.ho, "*", iph80q.b) {
    }


    internal Cert(string storeText) : this(8, iph80dj.d(storeText), iph80q.ho, "*", iph80q.b) {
    }


    public byte[] GetStoreBytes() {
      return store.f();
    }

    public string GetStoreText() {
      return store.c();
    }

    public int GetStoreType() {
      return store.d();
    }

    /// <summary>
    /// The store is shared rather than reopened, and the caller's context is duplicated, so the
    /// caller still owns and must free its own reference.
    /// </summary>
    internal Cert(iph80cs certStore, iph80a4* context) : this() {
      store = certStore;
      this.SetContext(context);
    }


    /// <summary>
    /// Dropping the context first releases the native reference and restores defaults before the
    /// value reaches the base class.
    /// </summary>
    public override void bp(bool value) {
      this.SetContext((iph80a4*)0);
      base.bp(value);
    }

    /// <summary>
    /// Runs from the constructor and whenever SetContext receives null, so a cleared instance
    /// reports an empty subject.
    /// </summary>
    private void ResetDefaults() {
      contextFlags = 65537;
      subjectText = iph80q.ho;
    }




    /// <summary>
    /// Passes the context to the store and clears the field without calling
    /// CertFreeCertificateContext, so a later SetContext or bp call won't free that pointer a
    /// second time.
    /// </summary>
    internal void ReleaseToStore() {
      if (store != null) {
        store.a(certContext);
      }
      certContext = null;
    }




    internal byte[] GetPem() {
      if (certContext == null) {
        return iph80q.b;
      }

      byte[] encoded = iph80dj.a(1, aa());
      iph80af buffer = new iph80af();
      buffer.a(iph80dj.d("-----BEGIN CERTIFICATE-----\r\n"));
      buffer.d(encoded);
      // The separator is appended only when the encoded body doesn't already end with it, so it
      // isn't added twice.
      if (!iph80af.c(encoded, iph80q.l)) {
        buffer.d(iph80q.l);
      }

      buffer.d(iph80dj.d("-----END CERTIFICATE-----\r\n"));
      return buffer.c();
    }


    /// <summary>
    /// Order matters: subjectText is cleared first so a failed name conversion leaves it empty, and
    /// the old reference is freed before the new one is duplicated.
    /// </summary>
    public void SetContext(iph80a4* context) {
      subjectText = "";
      if (certContext != null) {
        CryptoApi.CertFreeCertificateContext(certContext);
      }

      if (context != null) {
        certContext = CryptoApi.CertDuplicateCertificateContext(context);
        char[] name = new char[1001];
        fixed (char* namePtr = name) {
          // The buffer holds 1001 chars and its length is passed in, so longer names are cut to
          // fit; a zero return means the conversion failed and subjectText stays empty.
          if (0 == CryptoApi.CertNameToStr((*certContext).a, ref (*(*certContext).d).g, 536870915u, namePtr, name.Length)) {
          } else {
            subjectText = new string(namePtr);
          }
        }

        // pemData is rebuilt on every context change, so it never describes a previous
        // certificate.
        pemData = GetPem();
        return;
      }

      certContext = null;
      this.ResetDefaults();
    }

    internal string GetSubjectAltNames() {
      string names = iph80q.ho;
      byte[] extension = GetExtension("2.5.29.17");
      if (extension.Length > 0) {
        iph80c3 reader = new iph80c3(extension);
        reader.f();
        // How far the reader skips ahead depends on what reader.a() and reader.c() report: an
        // extra f() call is made when a() returns 4, and another when the OID equals
        // 1.3.6.1.4.1.311.20.2.3.
        if (reader.a() == 4) {
          reader.f();
        }

        reader.f();
        string oid = reader.c();
        if (oid.Equals("1.3.6.1.4.1.311.20.2.3")) {
          reader.f();
        }

        byte[] value = reader.g();
        int length = 0;
        // The value is cut at its first zero byte, e.g. {0x61, 0x62, 0x00, 0x63} gives length 2,
        // so only bytes 0 and 1 reach iph80dj.c.
        while (length < value.Length && value[length] != 0) {
          length++;
        }

        if (names.Length > 0) {
          names += ",";
        }

        names += iph80dj.c(value, 0, length);
      }

      return names;
    }


    // looks for the requested x509v3 extension with caching
    internal byte[] GetExtension(string oid) {
      if (extensions == null) {
        ah();
      }

      // Linear scan that returns the first entry whose OID string matches exactly; if nothing
      // matches, iph80q.b is returned.
      int index = 0;
      while (index < extensions.Count) {
        iph80m extension = (iph80m)extensions.b(index);
        if (oid.Equals(extension.b())) {
          return extension.a();
        }

        index++;
      }

      return iph80q.b;
    }



    internal void SetSubject(string value) {
    }

    internal string GetSubject() {
      return subjectText;
    }


    internal string GetEffectiveDate() {
      if (certContext == null || (*certContext).d == null) {
        return iph80q.ho;
      }

      // GetExpirationDate below is identical except that it formats the info structure's field f
      // instead of field e.
      return nsoftware.Sys.Internal.Private.iph80e.a((*(*certContext).d).e, "{0:D2}-{1}-{2:D4} {3:D2}:{4:D2}:{5:D2}");
    }

    internal string GetExpirationDate() {
      if (certContext == null || (*certContext).d == null) {
        return iph80q.ho;
      }

      return nsoftware.Sys.Internal.Private.iph80e.a((*(*certContext).d).f, "{0:D2}-{1}-{2:D4} {3:D2}:{4:D2}:{5:D2}");
    }

    /// <summary>
    /// Returns issuerText, or "" when that is null, if there is no context or CertNameToStr fails;
    /// otherwise it converts the info structure's d name with the same flags and 1001-char buffer
    /// as SetContext.
    /// </summary>
    internal string GetIssuer() {
      iph80bo* info = certContext == null ? null : (*certContext).d;
      if (info == null) {
        return !((object)issuerText == null) ? issuerText : "";
      }

      char[] name = new char[1001];
      fixed (char* namePtr = name) {
        if (CryptoApi.CertNameToStr((*certContext).a, ref (*info).d, 536870915u, namePtr, name.Length) == 0) {
        } else {
          return new string(namePtr);
        }
      }

      return !((object)issuerText == null) ? issuerText : "";
    }






    internal string GetPrivateKeyPem() {
      // ExportPrivateKey runs first so privateKey and keyType reflect the current context, and
      // while a context is held any export failure surfaces here as a CertException. keyType
      // becomes 1 only when the key's algorithm OID starts with 1.2.840.113549; otherwise it stays
      // 0 and this returns iph80q.ho.
      ExportPrivateKey();
      if (keyType == 0 || privateKey == null || privateKey.Length == 0) {
        return iph80q.ho;
      }

      if (keyType == 2) {
        return iph80dj.b(iph80dj.c(privateKey, "DSA PRIVATE KEY"));
      }

      return iph80dj.b(iph80dj.c(privateKey, "RSA PRIVATE KEY"));
    }


    internal bool HasPrivateKey() {
      // Without a context, the answer depends only on privateKey being non-null.
      if (certContext == null || (*certContext).d == null) {
        return privateKey != null;
      }

      int size = 0;
      // The property is probed with a null buffer, so only its size is requested, and a positive
      // size counts as a key being present.
      CryptoApi.CertGetCertificateContextProperty(certContext, 6, System.IntPtr.Zero, ref size);
      return size > 0;
    }



    internal string GetKeyContainer() {
      keyContainer = "";
      // The property is read into a fixed 1000-byte buffer, and any failed call, including one
      // that needs more room, leaves both keyContainer and the result as "". On success the buffer
      // is viewed as an iph80n, and its a field is read as a null-terminated string.
      int size = 1000;
      byte[] buffer = new byte[size];
      fixed (byte* bufferPtr = buffer) {
        if (!CryptoApi.CertGetCertificateContextProperty(certContext, 2, (IntPtr)bufferPtr, ref size)) {
          return "";
        }

        iph80n* provInfo = (iph80n*)bufferPtr;
        keyContainer = new string((*provInfo).a);
      }

      return keyContainer;
    }





    /// <summary>
    /// Throws CertException carrying the last Win32 error when acquiring, opening or exporting the
    /// key fails. Blob type 7 requests a private key blob, and the 2000-byte buffer is enlarged
    /// when the export reports that the key needs more room.
    /// </summary>
    internal byte[] ExportPrivateKey() {
      if (certContext == null) {
        return privateKey;
      }

      IntPtr keyHandle = System.IntPtr.Zero;
      bool callerFree = false;
      IntPtr provider = System.IntPtr.Zero;
      int keySpec = 0;
      int length = 2000;
      byte[] blob = new byte[length];
      // privateKey and keyType are cleared before the first native call, so a thrown CertException
      // leaves no key from an earlier export.
      privateKey = iph80q.b;
      keyType = 0;
      try {
        if (!CryptoApi.CryptAcquireCertificatePrivateKey(certContext, 1, null, ref provider, ref keySpec, ref callerFree)) {
          throw new CertException(nsoftware.Sys.Internal.Private.iph80e.b(), nsoftware.Sys.Internal.Private.iph80e.a());
        }

        if (!CryptoApi.GetUserKey(provider, keySpec, ref keyHandle)) {
          throw new CertException(nsoftware.Sys.Internal.Private.iph80e.b(), nsoftware.Sys.Internal.Private.iph80e.a());
        }

        if (!CryptoApi.ExportKey(keyHandle, System.IntPtr.Zero, 7, 0, blob, ref length)) {
          // A false return with length still within the buffer is a real error. A larger length
          // means the buffer was too small; e.g. a reported 2324 bytes makes a 2324-byte buffer
          // and one more attempt.
          if (length <= blob.Length) {
            throw new CertException(nsoftware.Sys.Internal.Private.iph80e.b(), nsoftware.Sys.Internal.Private.iph80e.a());
          }

          blob = new byte[length];
          if (!CryptoApi.ExportKey(keyHandle, System.IntPtr.Zero, 7, 0, blob, ref length)) {
            throw new CertException(nsoftware.Sys.Internal.Private.iph80e.b(), nsoftware.Sys.Internal.Private.iph80e.a());
          }
        }

        // length now holds the bytes actually written, which can be fewer than blob.Length.
        privateKey = iph80dj.g(blob, 0, length);
        // The public key's algorithm OID is read as a null-terminated byte string; OIDs under
        // 1.2.840.113549 mark the key as RSA.
        string algorithm = new string((sbyte*)(*(*certContext).d).h.a.a);
        if (algorithm.StartsWith("1.2.840.113549")) {
          keyType = 1;
        }

        return privateKey;
      } finally {
        // The key handle is destroyed on both success and failure once GetUserKey has filled it.
        if (keyHandle != System.IntPtr.Zero) {
          CryptoApi.DestroyKey(keyHandle);
        }
      }
    }




    internal string GetPublicKeyHex() {
      iph80bo* info = certContext == null ? null : (*certContext).d;
      if (info == null) {
        return "";
      }

      string hex = "";
      // Every byte but the last is printed as two uppercase hex digits. The last byte is first
      // shifted right once per unit in field c, e.g. 0xF0 with c = 4 prints as 0F.
      int count = (*info).h.b.a;
      int index = 0;
      while (index < count - 1) {
        string prefix = hex;
        int value = (*info).h.b.b[index];
        hex = prefix + value.ToString("X2");
        index++;
      }

      int last = (*info).h.b.b[count - 1];
      int unusedBits = (*info).h.b.c;
      while (unusedBits > 0) {
        last >>= 1;
        unusedBits--;
      }

      return hex + last.ToString("X2");
    }




    internal string GetSerialNumber() {
      iph80bo* info = certContext == null ? null : (*certContext).d;
      if (info == null) {
        // Without a context, the cached serialNumber is returned, or "" when it is null.
        return !((object)serialNumber == null) ? serialNumber : "";
      }

      string hex = "";
      byte* data = (byte*)(IntPtr)(*info).b.b;
      int index = (*info).b.a;
      // Bytes are read from the highest index down to zero, so they come out in reverse of their
      // stored order, e.g. stored {0x01, 0x02} gives "0201".
      while (index > 0) {
        string prefix = hex;
        int value = data[index = index - 1];
        hex = prefix + value.ToString("X2");
      }

      return hex;
    }


    internal string GetMd5Hash() {
      iph80bo* info = certContext == null ? null : (*certContext).d;
      if (info == null) {
        return "";
      }

      byte[] hash = new byte[100];
      // size goes in as the buffer's 100 bytes and comes back as the length written, so only those
      // bytes are printed as two uppercase hex digits each, e.g. {0x0A, 0xFF} gives "0AFF". A
      // failed lookup returns "". GetSha1Hash below works the same way with property 3 instead of
      // 4.
      int size = 100;
      fixed (byte* hashPtr = hash) {
        if (!CryptoApi.CertGetCertificateContextProperty(certContext, 4, (IntPtr)hashPtr, ref size)) {
          return "";
        }
      }

      string hex = "";
      int index = 0;
      while (index < size) {
        string prefix = hex;
        int value = hash[index];
        hex = prefix + value.ToString("X2");
        index++;
      }

      return hex;
    }

    internal string GetSha1Hash() {
      iph80bo* info = certContext == null ? null : (*certContext).d;
      if (info == null) {
        return "";
      }

      byte[] hash = new byte[100];
      int size = 100;
      fixed (byte* hashPtr = hash) {
        if (!CryptoApi.CertGetCertificateContextProperty(certContext, 3, (IntPtr)hashPtr, ref size)) {
          return "";
        }
      }

      string hex = "";
      int index = 0;
      while (index < size) {
        string prefix = hex;
        int value = hash[index];
        hex = prefix + value.ToString("X2");
        index++;
      }

      return hex;
    }

    /// <summary>
    /// Index 0 is blank so a month number indexes directly, e.g. 3 gives "Mar".
    /// </summary>
    static string[] MonthNames = new string[] {"", "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec"};

    /// <summary>
    /// Each matched bit is cleared from remaining, so GetUsageText can tell afterwards which bits
    /// had no name.
    /// </summary>
    private static void AppendUsage(int flag, string text, ref string list, ref int remaining) {
      if ((remaining & flag) == 0) {
        return;
      }

      remaining &= ~flag;
      if (list.Length > 0) {
        list += ", ";
      }

      list += text;
    }


    internal string GetUsageText() {
      // Bits are tested from 128 down to 2, so flags 0xA0 give "Digital Signatures, Key
      // Encryption"; any bits left over are appended as eight hex digits after "Other Purposes: ".
      int flags = GetUsageFlags();
      string list = "";
      AppendUsage(128, "Digital Signatures", ref list, ref flags);
      AppendUsage(64, "Key Authentication", ref list, ref flags);
      AppendUsage(32, "Key Encryption", ref list, ref flags);
      AppendUsage(16, "Data Encryption", ref list, ref flags);
      AppendUsage(8, "Key Agreement", ref list, ref flags);
      AppendUsage(4, "Certificate Signing", ref list, ref flags);
      AppendUsage(2, "Key Signing", ref list, ref flags);
      if (flags != 0) list += "Other Purposes: " + flags.ToString("X8");
      return list;
    }

    internal int GetUsageFlags() {
      if (certContext == null || (*certContext).d == null) {
        return keyUsage;
      }

      // Only one byte of usage bits is requested, so values above 0xFF are not read from the
      // context. The call's result is ignored, and keyUsage is returned either way.
      CryptoApi.CertGetIntendedKeyUsage((*certContext).a, (*certContext).d, ref keyUsage, 1);
      return keyUsage;
    }

    public object Clone() {
      // This is a shallow copy that shares the store, but the clone takes its own reference to
      // the certificate context so each copy frees only its own.
      Cert clone = (Cert)this.MemberwiseClone();
      if (certContext != null) {
        clone.certContext = CryptoApi.CertDuplicateCertificateContext(certContext);
      }

      return clone;
    }
  }

  /// <summary>
  /// Keeps the code and message in the base fields ms and mt, where aw reads them.
  /// </summary>
  internal class CertException : iph80bd {
    public CertException(int code, string message) : base(code, message) {
      ms = code;
      mt = message;
    }

    /// <summary>
    /// A message given to the constructor always wins. Otherwise each code from -2146893823 through
    /// -2146893791 maps to a fixed text and any other code falls back to base.aw(); the chosen text
    /// is cached in mt, so later calls skip the switch.
    /// </summary>
    public override string aw() {
      if (mt != null) {
        return mt;
      }

      switch (ms) {
        case -2146893823:
          mt = "Bad UID.";
          return mt;
        case -2146893822:
          mt = "Bad hash.";
          return mt;
        case -2146893821:
          mt = "Bad key.";
          return mt;
        case -2146893820:
          mt = "Bad length.";
          return mt;
        case -2146893819:
          mt = "Bad data.";
          return mt;
        case -2146893818:
          mt = "Invalid signature.";
          return mt;
        case -2146893817:
          mt = "Bad version of provider.";
          return mt;
        case -2146893816:
          mt = "Invalid algorithm specified.";
          return mt;
        case -2146893815:
          mt = "Invalid flags specified.";
          return mt;
        case -2146893814:
          mt = "Invalid type specified.";
          return mt;
        case -2146893813:
          mt = "Key not valid for use in specified state.";
          return mt;
        case -2146893812:
          mt = "Hash not valid for use in specified state.";
          return mt;
        case -2146893811:
          mt = "Key does not exist.";
          return mt;
        case -2146893810:
          mt = "Insufficient memory available for the operation.";
          return mt;
        case -2146893809:
          mt = "Object already exists.";
          return mt;
        case -2146893808:
          mt = "Access denied.";
          return mt;
        case -2146893807:
          mt = "Object was not found.";
          return mt;
        case -2146893806:
          mt = "Data already encrypted.";
          return mt;
        case -2146893805:
          mt = "Invalid provider specified.";
          return mt;
        case -2146893804:
          mt = "Invalid provider type specified.";
          return mt;
        case -2146893803:
          mt = "Provider's public key is invalid.";
          return mt;
        case -2146893802:
          mt = "Keyset does not exist";
          return mt;
        case -2146893801:
          mt = "Provider type not defined.";
          return mt;
        case -2146893800:
          mt = "Provider type as registered is invalid.";
          return mt;
        case -2146893799:
          mt = "The keyset is not defined.";
          return mt;
        case -2146893798:
          mt = "Keyset as registered is invalid.";
          return mt;
        case -2146893797:
          mt = "Provider type does not match registered value.";
          return mt;
        case -2146893796:
          mt = "The digital signature file is corrupt.";
          return mt;
        case -2146893795:
          mt = "Provider DLL failed to initialize correctly.";
          return mt;
        case -2146893794:
          mt = "Provider DLL could not be found.";
          return mt;
        case -2146893793:
          mt = "The keyset parameter is invalid.";
          return mt;
        case -2146893792:
          mt = "An internal error occurred.";
          return mt;
        case -2146893791:
          mt = "A base error occurred.";
          return mt;
      }

      mt = base.aw();
      return mt;
    }
  }
}
