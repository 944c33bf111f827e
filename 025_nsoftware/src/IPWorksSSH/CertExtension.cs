using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using nsoftware.core.j2cs;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  /// <summary>
  ///   The class used to represent a certificate extension.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class CertExtension: ICloneable, iph80c5 {

    /// <summary>
    /// Wrapped inner object. Every property reads through it, so it must be set before use.
    /// </summary>
    iph80m obj = null;
    /// <summary>
    ///   Creates a certificate extension from its OID and encoded value.
    /// </summary>
    public CertExtension(String oid, byte[] value) { obj = new iph80m(oid, value != null ? (byte[]) value.Clone() : null); }


    /// <summary>
    /// Wraps an existing inner object without copying, so changes are shared with whoever else
    /// holds it.
    /// </summary>
    internal CertExtension(iph80m obj) { this.obj = obj; }
    internal iph80m Unwrap() { return obj; }

    /// <summary>
    ///   The object identifier of the extension.
    /// </summary>
    [DefaultValue("")]
    public String OID { get { return obj.b(); } }

    /// <summary>
    ///   The value of the extension.
    /// </summary>
    public Byte[] ValueB
    {
      // Returns whatever array the inner object gives. No copy is made here.
      get { return obj.a(); }
    }

    /// <summary>
    ///   The value of the extension.
    /// </summary>
    public String Value
    {
      // Same bytes as ValueB, converted to a string.
      get { return iph80e.a(obj.a()); }
    }

    /// <summary>
    ///   Creates a copy of this object.
    /// </summary>
    /// <remarks>
    ///   This object can be used to make a deep copy of this object.
    /// </remarks>
    public object Clone() { return new CertExtension((iph80m)this.obj.Clone());  }

    string[] iph80c5.a() {
      // Forwards only when the inner object also implements the interface. Otherwise it falls back
      // to an empty array or false.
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
