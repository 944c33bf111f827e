using System;
using System.Net.Sockets;

namespace nsoftware.core
{
	/// <summary>
	/// Holds values read for the remote side, with each string set to empty and each number set to
	/// zero until they are filled in.
	/// </summary>
	internal class iph80cb : System.ICloneable
	{
		protected internal string remoteForward;
    protected internal string remoteHeloName;
    protected internal bool remoteEq;
    protected internal long remoteLogin;
    protected internal string remoteProto;

		public iph80cb()
		{			
			remoteForward = "";			
			remoteHeloName = "";
			remoteEq = false;
			remoteLogin = 0;
			remoteProto = "";
		}
		
		public string GetRemoteAsXForward()
		{
			return remoteForward;
		}
		
		public string GetRemoteAsXHeloName()
		{
			return remoteHeloName;
		}

		public bool GetRemoteAsXEq()
		{
			return remoteEq;
		}

		public long GetRemoteAsXLogin()
		{
			return remoteLogin;
		}
		
		public string GetRemoteAsXProto()
		{
			return remoteProto;
		}
		
		/// <summary>
		/// Object clone method. Part of .NET framework's ICloneable interface.			
		/// Due to the simple nature of this object type, this method simply calls MemberwiseClone
		/// and returns it. 
		/// </summary>
		/// <returns>The cloned object (behind the ICloneable interface)</returns>		
		public Object Clone()
		{      	
			// Every field is a string, a bool or a long, so a shallow copy leaves no shared
			// mutable state.
			return MemberwiseClone();
		}
	}
}
