using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using nsoftware.core.j2cs;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  /// <summary>
  ///   <para>The class used to represent a single directory entry.</para>
  /// </summary>
  /// <remarks>
  ///   <para>The DirEntry class is used to pass directory entries
  ///   as properties of other objects in the toolkit.</para>
  /// </remarks>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class DirEntry: ICloneable, iph80c5 {

    /// <summary>
    /// Each instance wraps one inner entry. All properties are read-only.
    /// </summary>
    iph80cb obj = null;
    /// <summary>
    ///   <para>The default constructor for the DirEntry class.</para>
    /// </summary>
    public DirEntry() { obj = new iph80cb(); }


    /// <summary>
    /// Wraps without copying, for entries produced internally.
    /// </summary>
    internal DirEntry(iph80cb obj) { this.obj = obj; }
    internal iph80cb Unwrap() { return obj; }

    /// <summary>
    ///   The raw entry as received for the object.
    /// </summary>
    [DefaultValue("")]
    public String Entry { get { return obj.b(); } }

    /// <summary>
    ///   The name of the file or sub-directory.
    /// </summary>
    [DefaultValue("")]
    public String FileName { get { return obj.c(); } }

    /// <summary>
    ///   The size of the file, in bytes.
    /// </summary>
    [DefaultValue(0)]
    public long FileSize { get { return obj.e(); } }

    /// <summary>
    ///   The time the file was last modified.
    /// </summary>
    [DefaultValue("")]
    public String FileTime { get { return obj.a(); } }

    /// <summary>
    ///   Whether the entry is a directory.
    /// </summary>
    /// <remarks>
    ///   This is true if the entry is a directory, and false otherwise.
    /// </remarks>
    [DefaultValue(false)]
    public bool IsDir { get { return obj.d(); } }

    /// <summary>
    ///   Creates a copy of this object.
    /// </summary>
    /// <remarks>
    ///   This object can be used to make a deep copy of this object.
    /// </remarks>
    public object Clone() { return new DirEntry((iph80cb)this.obj.Clone());  }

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
