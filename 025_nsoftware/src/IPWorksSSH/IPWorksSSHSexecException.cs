/*
 * IPWorksSSHSexecException is the exception type for the Sexec component. Its constructors pass
 * through to IPWorksSSHException, including the serialization constructor and an internal one that
 * wraps an engine iph80bd.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

using nsoftware.core.j2cs;

namespace nsoftware.IPWorksSSH {
[Serializable]
public class IPWorksSSHSexecException : IPWorksSSHException {
  public IPWorksSSHSexecException() : base() {
  }

  public IPWorksSSHSexecException(string msg) : base(msg) {
  }

  public IPWorksSSHSexecException(string msg, Exception e) : base(msg, e) {
  }

  protected IPWorksSSHSexecException(SerializationInfo info, StreamingContext context) : base(info, context) {
  }

  /// <summary>
  /// Adds no data of its own; it only requires the serialization formatter permission before
  /// delegating.
  /// </summary>
  [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
  public override void GetObjectData(SerializationInfo info, StreamingContext context) {
    base.GetObjectData(info, context);
  }

  internal IPWorksSSHSexecException(nsoftware.core.iph80bd e) : base(e){
  }
}
}
