/*
 * Base exception for the library that carries an integer Code alongside the message and inner
 * exception and keeps that code across serialization. Code stays -1 unless the exception is built
 * from an iph80bd.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using nsoftware.Sys.Internal.Private;

namespace nsoftware.IPWorksSSH
{
	[Serializable()]
	public class IPWorksSSHException : System.SystemException
	{
		protected IPWorksSSHException(SerializationInfo si, StreamingContext sc) : base(si, sc) 
		{
			// Reads the value GetObjectData stored under "code"; the two key names must match or
			// deserialization throws.
			code = (int)si.GetValue("code", typeof(int));
		}

		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData (info, context);
			info.AddValue("code", code);
		}

    public IPWorksSSHException() : base()
    {
    }

    public IPWorksSSHException(string msg) : base(msg)
    {
    }
    /// <summary>
    /// Given an iph80bd, its own inner exception becomes the inner exception and its ms field
    /// becomes Code, so the wrapper itself drops out of the chain.
    /// </summary>
    public IPWorksSSHException(String msg, Exception e) : 
        base(msg, e is nsoftware.core.iph80bd ? e.InnerException : e)
    {
        if (e is nsoftware.core.iph80bd)
            code = ((nsoftware.core.iph80bd)e).ms;
    }

    internal IPWorksSSHException(nsoftware.core.iph80bd e) :
      base(e.aw(), e.a())
    {
      code = e.ms;
    }

    int code = -1;
    public int Code
    {
      get
      {
        return code;
      }
    }

	}
}
