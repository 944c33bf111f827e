using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using nsoftware.core.j2cs;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
  /// <summary>
  ///   The SFTPFileAttributes class represents file attributes as defined in the RFC for SFTP.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class SFTPFileAttributes: ICloneable, iph80c5 {

    /// <summary>
    /// Only created internally. Setters change the attributes sent back to the server.
    /// </summary>
    iph80bw obj = null;
    internal SFTPFileAttributes(iph80bw obj) { this.obj = obj; }
    internal iph80bw Unwrap() { return obj;}

    /// <summary>
    ///   A POSIX timestamp indicating the last time that the file was accessed.
    /// </summary>
    /// <remarks>
    ///   Represents the number of seconds since the Unix epoch, 00:00:00 UTC on 1 January 1970.
    /// </remarks>
    [DefaultValue(0)]
    public long AccessTime
    {
      // Whole seconds since the Unix epoch. The sub-second part is kept separately in
      // AccessTimeNanos.
      get { return obj.c(); }
      set
      {
        try { obj.b(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The number of nanoseconds in addition to the second portion of accessTime to represent the last time that the file was accessed.
    /// </summary>
    [DefaultValue(0)]
    public int AccessTimeNanos
    {
      get { return obj.l(); }
      set
      {
        // Nanoseconds add to AccessTime. For example, 1700000000 seconds and 500000000 nanoseconds
        // mean half a second after that second.
        try { obj.c(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The Access Control List (ACL) for the file.
    /// </summary>
    /// <remarks>
    ///   An ACL on a file is a sequence of access control entries (ACEs).
    /// </remarks>
    [DefaultValue("")]
    public String ACL
    {
      get { return obj.j(); }
      set
      {
        try { obj.b(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The actual space occupied on the disk by the file.
    /// </summary>
    [DefaultValue(0)]
    public long AllocationSize { get { return obj.m(); } }

    /// <summary>
    ///   A bitmask representing the attributes set for a file.
    /// </summary>
    [DefaultValue(0)]
    public int AttributeBits { get { return obj.p(); } }

    /// <summary>
    ///   Which attribute bits are valid.
    /// </summary>
    /// <remarks>
    ///   If AttributeBitsValid has a bit set that corresponds to those of AttributeBits, those bits will have been returned by the server.
    /// </remarks>
    [DefaultValue(0)]
    public int AttributeBitsValid { get { return obj.h(); } }

    /// <summary>
    ///   Time of file creation.
    /// </summary>
    /// <remarks>
    ///   Represents the number of seconds since the Unix epoch, 00:00:00 UTC on 1 January 1970.
    /// </remarks>
    [DefaultValue(0)]
    public long CreationTime
    {
      // Creation time in epoch seconds. Its nanoseconds are kept in CreationTimeNanos.
      get { return obj.s(); }
      set
      {
        try { obj.a(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The number of nanoseconds in addition to the second portion of creationTime to represent the time that the file was created.
    /// </summary>
    [DefaultValue(0)]
    public int CreationTimeNanos
    {
      get { return obj.e(); }
      set
      {
        try { obj.d(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   Specifies the type of the file.
    /// </summary>
    [DefaultValue(SFTPFileTypes.ftUnknown)]
    public SFTPFileTypes FileType { get { return (SFTPFileTypes)obj.g(); } }

    /// <summary>
    ///   Flags of the file attributes.
    /// </summary>
    [DefaultValue(0)]
    public int Flags
    {
      get { return obj.i(); }
      set
      {
        // Flags is writable and forwarded to the inner object.
        try { obj.a(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The name of the group associated with the file.
    /// </summary>
    [DefaultValue("")]
    public String GroupId
    {
      // Holds a group name string, not a numeric id.
      get { return obj.v(); }
      set
      {
        try { obj.c(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   If the file is a directory.
    /// </summary>
    /// <remarks>
    ///   True if file is a directory.
    /// </remarks>
    [DefaultValue(false)]
    public bool IsDir { get { return obj.f(); } }

    /// <summary>
    ///   The number of names the file is referred to on the file system.
    /// </summary>
    [DefaultValue(0)]
    public int LinkCount { get { return obj.k(); } }

    /// <summary>
    ///   The MIME-type of the file.
    /// </summary>
    [DefaultValue("")]
    public String MIMEType
    {
      get { return obj.o(); }
      set
      {
        try { obj.d(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The POSIX timestamp of the last time that the file was modified.
    /// </summary>
    /// <remarks>
    ///   Represents the number of seconds since the Unix epoch, 00:00:00 UTC on 1 January 1970.
    /// </remarks>
    [DefaultValue(0)]
    public long ModifiedTime
    {
      // Epoch seconds. Pair with ModifiedTimeNanos for sub-second precision.
      get { return obj.q(); }
      set
      {
        try { obj.c(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The number of nanoseconds in addition to the second portion of modifiedTime to represent the last time that the file was modified.
    /// </summary>
    [DefaultValue(0)]
    public int ModifiedTimeNanos
    {
      get { return obj.d(); }
      set
      {
        try { obj.e(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The name of the user associated with the file.
    /// </summary>
    [DefaultValue("")]
    public String OwnerId
    {
      get { return obj.t(); }
      set
      {
        try { obj.a(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The permissions of the file.
    /// </summary>
    /// <remarks>
    ///   The permissions field follows POSIX file system semantics.
    /// </remarks>
    [DefaultValue(0)]
    public int Permissions
    {
      // POSIX permission bits. For example, 0x1A4 is octal 644, owner read and write and others
      // read only.
      get { return obj.u(); }
      set
      {
        try { obj.b(value); }
        catch (iph80bd e) { throw new IPWorksSSHException(e); }
      }
    }

    /// <summary>
    ///   The length of the file in bytes.
    /// </summary>
    [DefaultValue(0)]
    public long Size { get { return obj.n(); } }

    /// <summary>
    ///   Indicates whether the opaque file contents are text or binary.
    /// </summary>
    [DefaultValue(0)]
    public int TextHint { get { return obj.r(); } }

    /// <summary>
    ///   The name in its native character set that the attributes are for.
    /// </summary>
    [DefaultValue("")]
    public String UntranslatedName { get { return obj.b(); } }

    /// <summary>
    ///   Creates a copy of this object.
    /// </summary>
    /// <remarks>
    ///   This object can be used to make a deep copy of this object.
    /// </remarks>
    public object Clone() { return new SFTPFileAttributes((iph80bw)this.obj.a());  }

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
