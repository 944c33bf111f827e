using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using nsoftware.core.j2cs;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  /// <summary>
  ///   The class used to represent a Certificate.
  /// </summary>
  /// <remarks>
  ///   The Certificate class is used to pass certificates as properties of other objects in the toolkit.
  /// </remarks>
  [DesignerSerializer(typeof(ObjectIstanceSerializer), typeof(CodeDomSerializer))]
  [TypeConverter(typeof(ObjectInstanceConverter))]
  public class Certificate: ICloneable, iph80c5 {

    /// <summary>
    /// Each constructor assigns this field. Library errors are rethrown as IPWorksSSHException.
    /// </summary>
    iph80f obj = null;
    /// <summary>
    ///   The default constructor for the Certificate class. 
    /// </summary>
    /// <remarks>
    ///   The default constructor.  You may optionally use one of the overloads.
    /// </remarks>
    public Certificate() { obj = new iph80f(); }


    /// <summary>
    ///   A simple constructor for the Certificate class. 
    /// </summary>
    /// <remarks>
    ///   Simple constructor that loads the certificate from the CertificateFile specified.
    /// </remarks>
    public Certificate(String certificateFile) 
    {
      try { obj = new iph80f(certificateFile); }
      catch (iph80bd e) { throw new IPWorksSSHException(e); }
    }


    /// <summary>
    ///   A constructor for the Certificate class. 
    /// </summary>
    /// <remarks>
    ///   A constructor that takes in an array containing a certificate, parses it, and sets the resulting certificate fields.
    /// </remarks>
    public Certificate(byte[] certificateData) 
    {
      // Input byte arrays are copied before parsing, so the caller may reuse its buffer. A null
      // array is passed on as null.
      try { obj = new iph80f(certificateData != null ? (byte[]) certificateData.Clone() : null); }
      catch (iph80bd e) { throw new IPWorksSSHException(e); }
    }


    /// <summary>
    ///   An additional constructor for the Certificate class. 
    /// </summary>
    /// <remarks>
    ///   This constructor takes in the certificate store type, store, store password, and subject.
    /// </remarks>
    public Certificate(CertStoreTypes certStoreType, String store, String storePassword, String subject) 
    {
      // The store type enum is passed as its integer value, so enum values must match the inner
      // object's codes.
      try { obj = new iph80f((int)certStoreType, store, storePassword, subject); }
      catch (iph80bd e) { throw new IPWorksSSHException(e); }
    }


    /// <summary>
    ///   An additional constructor for the Certificate class. 
    /// </summary>
    /// <remarks>
    ///   Additional constructor that takes in the certificate store type, store, store password, and encoded certificate (as an array of bytes).
    /// </remarks>
    public Certificate(CertStoreTypes certStoreType, String store, String storePassword, byte[] encoded) 
    {
      try { obj = new iph80f((int)certStoreType, store, storePassword, encoded != null ? (byte[]) encoded.Clone() : null); }
      catch (iph80bd e) { throw new IPWorksSSHException(e); }
    }


    /// <summary>
    ///   An additional constructor for the Certificate class. 
    /// </summary>
    /// <remarks>
    ///   Additional constructor that takes in the certificate store type, store, store password, and subject.
    /// </remarks>
    public Certificate(CertStoreTypes certStoreType, Byte[] storeBlob, String storePassword, String subject) 
    {
      // Store blob and encoded data are each copied independently. Either may be null.
      try { obj = new iph80f((int)certStoreType, storeBlob != null ? (byte[]) storeBlob.Clone() : null, storePassword, subject); }
      catch (iph80bd e) { throw new IPWorksSSHException(e); }
    }


    /// <summary>
    ///   An additional constructor for the Certificate class. 
    /// </summary>
    /// <remarks>
    ///   An additional constructor that takes in the certificate store type, store, store password, 
    ///   and encoded certificate (as an array of bytes).
    /// </remarks>
    public Certificate(CertStoreTypes certStoreType, Byte[] storeBlob, String storePassword, Byte[] encoded) 
    {
      try { obj = new iph80f((int)certStoreType, storeBlob != null ? (byte[]) storeBlob.Clone() : null, storePassword, encoded != null ? (byte[]) encoded.Clone() : null); }
      catch (iph80bd e) { throw new IPWorksSSHException(e); }
    }


    /// <summary>
    /// Wraps an existing inner object without copying. Used by Clone and by internal callers.
    /// </summary>
    internal Certificate(iph80f obj) { this.obj = obj; }
    internal iph80f Unwrap() { return obj; }

    /// <summary>
    ///   The effective date.
    /// </summary>
    /// <remarks>
    ///   This is a read-only property.  It contains the starting date the certificate becomes applicable.
    /// </remarks>
    [DefaultValue("")]
    public String EffectiveDate { get { return obj.b(); } }

    /// <summary>
    ///   The complete encoded certificate.
    /// </summary>
    /// <remarks>
    ///   This is a read-only property.  This may be useful when the Store property has been set to a group of certificates, such as a PFX file.
    /// </remarks>
    public Byte[] EncodedB
    {
      // Returned as is, with no defensive copy.
      get { return obj.u(); }
    }

    /// <summary>
    ///   The complete encoded certificate.
    /// </summary>
    /// <remarks>
    ///   This is a read-only property.  This may be useful when the Store property has been set to a group of certificates, such as a PFX file.
    /// </remarks>
    public String Encoded
    {
      // Same data as EncodedB, converted to a string.
      get { return iph80e.a(obj.u()); }
    }

    /// <summary>
    ///   The date through which the certificate is valid.
    /// </summary>
    /// <remarks>
    ///   This is a read-only property.  It contains the date through which the certificate is valid, if specified.
    /// </remarks>
    [DefaultValue("")]
    public String ExpirationDate { get { return obj.f(); } }

    /// <summary>
    ///   If specified, the certificate extension(s) used to refine the purposes for which the certificate can be used.
    /// </summary>
    /// <remarks>
    ///   This is an optional string containing one or more comma-delimited object identifiers (OIDs). Each OID specifies a
    ///   purpose for which the certificate may be used.  Validation will fail if the target certificate has not been
    ///   authorized for any of the purposes specified.
    /// </remarks>
    [DefaultValue("")]
    public String ExtendedKeyUsage
    {
      // The only settable certificate property. The setter rethrows library errors as
      // IPWorksSSHException.
      get { return obj.ae(); }
      set {
        try { obj.a(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The name of the issuer of the certificate.
    /// </summary>
    /// <remarks>
    ///   This is a read-only field that contains the distinguished name of the authority that issued the certificate. A
    ///   distinguished name is a string that contains fields that identify the issuer.
    /// </remarks>
    [DefaultValue("")]
    public String Issuer { get { return obj.h(); } }

    /// <summary>
    ///   The private key associated with this certificate.
    /// </summary>
    /// <remarks>
    ///   This contains the private key associated with this certificate.  This can be used to retrieve the private key after loading
    ///   the certificate from an external source.
    /// </remarks>
    [DefaultValue("")]
    public String PrivateKey { get { return obj.af(); } }

    /// <summary>
    ///   Whether the certificate has a private key associated with it.
    /// </summary>
    /// <remarks>
    ///   This returns whether or not the certificate has a private key associated with it that could be used to create digital signatures.
    /// </remarks>
    [DefaultValue(false)]
    public bool PrivateKeyAvailable { get { return obj.v(); } }

    /// <summary>
    ///   The container that holds the specified certificate's private key in CAPIStore.
    /// </summary>
    /// <remarks>
    ///   This setting is read-only, and indicates the name of the container that holds the certificate's private key
    ///   in CAPIStore, if a key container has been specified.  If no key container is specified, this setting is empty.
    /// </remarks>
    [DefaultValue("")]
    public String PrivateKeyContainer { get { return obj.i(); } }

    /// <summary>
    ///   The public key associated with this certificate.
    /// </summary>
    /// <remarks>
    ///   This contains the public key of the corresponding certificate.
    /// </remarks>
    [DefaultValue("")]
    public String PublicKey { get { return obj.c(); } }

    /// <summary>
    ///   The algorithm that the public key is used with.
    /// </summary>
    /// <remarks>
    ///   This setting returns the name of the public key algorithm that this certificate is used with, such as "RSA" or "DSA".
    ///   For example, an RSA certificate will return "RSA" in this setting.
    /// </remarks>
    [DefaultValue("")]
    public String PublicKeyAlgorithm { get { return obj.al(); } }

    /// <summary>
    ///   The length (in bits) of the key associated with this certificate.
    /// </summary>
    /// <remarks>
    ///   This is a read-only property that contains the length (in bits) of the key.
    /// </remarks>
    [DefaultValue(0)]
    public int PublicKeyLength { get { return obj.ac(); } }

    /// <summary>
    ///   The certificate serial number string.
    /// </summary>
    /// <remarks>
    ///   This is a read-only field that contains the serial number of the certificate. The serial number
    ///   is a numeric identifier for the certificate and is unique for any given issuer.
    /// </remarks>
    [DefaultValue("")]
    public String SerialNumber { get { return obj.q(); } }

    /// <summary>
    ///   The algorithm that this certificate's key is used with.
    /// </summary>
    /// <remarks>
    ///   This is a read-only property that contains the signature algorithm (e.g. SHA1withRSA) the certificate was signed with.
    /// </remarks>
    [DefaultValue("")]
    public String SignatureAlgorithm { get { return obj.g(); } }

    /// <summary>
    ///   The certificate store of this certificate.
    /// </summary>
    /// <remarks>
    ///   This is a read-only property.
    /// </remarks>
    public Byte[] StoreB
    {
      // Store as raw bytes. Store returns the same data converted to a string.
      get { return obj.ai(); }
    }

    /// <summary>
    ///   The certificate store of this certificate.
    /// </summary>
    /// <remarks>
    ///   This is a read-only property.
    /// </remarks>
    public String Store
    {
      get { return iph80e.a(obj.ai()); }
    }

    /// <summary>
    ///   The password associated with the certificate store.
    /// </summary>
    /// <remarks>
    ///   This is the password to the private key, if PrivateKeyAvailable is true, in the certificate store.
    /// </remarks>
    [DefaultValue("")]
    public String StorePassword { get { return obj.ad(); } }

    /// <summary>
    ///   The type of certificate store for this certificate.
    /// </summary>
    /// <remarks>
    ///   This returns the type of the certificate store being used with this certificate.
    /// </remarks>
    [DefaultValue(CertStoreTypes.cstUser)]
    public CertStoreTypes StoreType { get { return (CertStoreTypes)obj.n(); } }

    /// <summary>
    ///   The subject of the certificate.
    /// </summary>
    /// <remarks>
    ///   This is a read-only string containing the distinguished name of the certificate holder.
    /// </remarks>
    [DefaultValue("")]
    public String Subject { get { return obj.x(); } }

    /// <summary>
    ///   The values of the SubjectAltName extension.
    /// </summary>
    /// <remarks>
    ///   The SubjectAltName extension allows various values to be associated with the security certificate. It may accompany or replace a subject's name.
    /// </remarks>
    [DefaultValue("")]
    public String SubjectAltNames { get { return obj.d(); } }

    /// <summary>
    ///   The MD5 hash of the certificate.
    /// </summary>
    /// <remarks>
    ///   This is a read-only string containing a hash of the entire certificate, based on the MD5 algorithm.
    ///   This does not correlate with the hash that may be stored in the certificate's signature.
    /// </remarks>
    [DefaultValue("")]
    public String ThumbprintMD5 { get { return obj.aj(); } }

    /// <summary>
    ///   The SHA-1 hash of the certificate.
    /// </summary>
    /// <remarks>
    ///   This is a read-only string containing a hash of the entire certificate, based on the SHA-1 algorithm.
    ///   This does not correlate with the hash that may be stored in the certificate's signature.
    /// </remarks>
    [DefaultValue("")]
    public String ThumbprintSHA1 { get { return obj.k(); } }

    /// <summary>
    ///   This certificate's desired usages.
    /// </summary>
    /// <remarks>
    ///   This setting contains a string of letters representing the usages that the certificate was set up for.
    /// </remarks>
    [DefaultValue("")]
    public String Usage { get { return obj.ak(); } }

    /// <summary>
    ///   This certificate's desired usages.
    /// </summary>
    /// <remarks>
    ///   This setting is a combination of bit flags representing the desired usages of the certificate. It takes the values of the following flags:
    ///   <list type="table">
    ///     <listheader>
    ///       <term>Value</term>
    ///       <description>Description</description>
    ///     </listheader>
    ///     <item>
    ///       <term> digitalSignature (0x80) </term>
    ///       <description> Indicating that the key can be used for digital signatures. </description>
    ///     </item>
    ///     <item>
    ///       <term> nonRepudiation (0x40) </term>
    ///       <description> Usage meant to prevent the signing entity from denying their signature at a later time. </description>
    ///     </item>
    ///     <item>
    ///       <term> keyEncipherment (0x20) </term>
    ///       <description> Indicating that the key can be used for enciphering private or secret keys. </description>
    ///     </item>
    ///     <item>
    ///       <term> dataEncipherment (0x10) </term>
    ///       <description> Indicating that the key can be used for encrypting raw data. </description>
    ///     </item>
    ///     <item>
    ///       <term> keyCertSign (0x08) </term>
    ///       <description> Indicates that the key can be used for signing certificates. </description>
    ///     </item>
    ///     <item>
    ///       <term> cRLSign (0x04) </term>
    ///       <description> Indicates that the key can be used for signing certificate revocation lists. </description>
    ///     </item>
    ///     <item>
    ///       <term> encipherOnly (0x02) </term>
    ///       <description> Indicates that the key will only be used for enciphering. </description>
    ///     </item>
    ///     <item>
    ///       <term> decipherOnly (0x01) </term>
    ///       <description> Indicates that the key will only be used for deciphering. </description>
    ///     </item>
    ///   </list>
    /// </remarks>
    [DefaultValue(0)]
    public int UsageFlags { get { return obj.ab(); } }

    /// <summary>
    ///   The X509 format version field of the certificate.
    /// </summary>
    /// <remarks>
    ///   This setting returns the X509 format version field of the certificate. Typical values are "V1", "V2", and "V3".
    /// </remarks>
    [DefaultValue("")]
    public String Version { get { return obj.l(); } }

    /// <summary>
    ///   Creates a copy of this object.
    /// </summary>
    /// <remarks>
    ///   This object can be used to make a deep copy of this object.
    /// </remarks>
    public object Clone() { return new Certificate((iph80f)this.obj.Clone());  }

    string[] iph80c5.a() {
      // Unlike the other wrappers, this checks only for null and casts directly. The cast throws
      // if the inner object does not implement the interface.
      if (this.obj != null) {
        return ((iph80c5)this.obj).a();
      }

      return new String[0];
    }

    bool iph80c5.b() {
      if (this.obj != null) {
        return ((iph80c5)this.obj).b();
      }

      return false;
    }

  }
}
