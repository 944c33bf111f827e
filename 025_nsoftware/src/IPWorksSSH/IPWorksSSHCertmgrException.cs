/*
 * Exception type for the Certmgr component; every constructor forwards its arguments unchanged to
 * IPWorksSSHException, which holds the Code value and writes it during serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using nsoftware.Sys.Internal.Private;

namespace nsoftware.IPWorksSSH
{
	[Serializable()]
	public class IPWorksSSHCertmgrException : IPWorksSSHException
	{
    public IPWorksSSHCertmgrException() : base()
    {
    }

    public IPWorksSSHCertmgrException(string msg) : base(msg)
    {
    }
    public IPWorksSSHCertmgrException(String msg, Exception e) : base(msg, e)
    {
    }

    protected IPWorksSSHCertmgrException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    [SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
    public override void GetObjectData(SerializationInfo info, StreamingContext context) 
    { 
      base.GetObjectData(info,context);
    }

    /// <summary>
    /// Lets internal code wrap an iph80bd directly; the base constructor takes the message, inner
    /// exception and code from it.
    /// </summary>
    internal IPWorksSSHCertmgrException(nsoftware.core.iph80bd e) : base(e)
    {
    }
	}

}
