/*
 * Event argument classes, each holding its data in internal fields that code inside the assembly
 * fills in, and exposing it through read-only public properties. Byte-array payloads are also
 * offered as strings, converted afresh on every read.
 */
using System;
using System.ComponentModel;
using nsoftware.core;
using nsoftware.core.j2cs;


namespace nsoftware.IPWorksSSH {
	/// <summary>
	/// Until the internal fields are set, StatusCode reads 0 and Description null; the other
	/// classes here keep the same defaults.
	/// </summary>
	public class SshellConnectedEventArgs : EventArgs {
		internal int _StatusCode = 0;
		internal String _Description = null;
	
		public int StatusCode { get { return _StatusCode; } }
		public String Description { get { return _Description; } }
	
		public SshellConnectedEventArgs() {}
	}
	public class SshellConnectionStatusEventArgs : EventArgs {
		internal String _ConnectionEvent = null;
		internal int _StatusCode = 0;
		internal String _Description = null;
	
		public String ConnectionEvent { get { return _ConnectionEvent; } }
		public int StatusCode { get { return _StatusCode; } }
		public String Description { get { return _Description; } }
	
		public SshellConnectionStatusEventArgs() {}
	}
	public class SshellDisconnectedEventArgs : EventArgs {
		internal int _StatusCode = 0;
		internal String _Description = null;
	
		public int StatusCode { get { return _StatusCode; } }
		public String Description { get { return _Description; } }
	
		public SshellDisconnectedEventArgs() {}
	}
	public class SshellErrorEventArgs : EventArgs {
		internal int _ErrorCode = 0;
		internal String _Description = null;
	
		public int ErrorCode { get { return _ErrorCode; } }
		public String Description { get { return _Description; } }
	
		public SshellErrorEventArgs() {}
	}
	public class SshellSSHServerAuthenticationEventArgs : EventArgs {
		/// <summary>
		/// HostKey converts these bytes on every get rather than caching the result, so repeated
		/// reads repeat the conversion.
		/// </summary>
		internal byte[] _HostKeyB = null;
		internal String _Fingerprint = null;
		internal String _KeyAlgorithm = null;
		/// <summary>
		/// Starts false; its setter is the only writable member across these classes, so it is how
		/// a handler changes data held in the arguments.
		/// </summary>
		internal bool _Accept = false;
	
		public byte[] HostKeyB { get { return _HostKeyB; } }
		public String HostKey { get { return iph80e.a(HostKeyB); } }
		public String Fingerprint { get { return _Fingerprint; } }
		public String KeyAlgorithm { get { return _KeyAlgorithm; } }
		public bool Accept { get { return _Accept; } set { _Accept = value; } }
	
		public SshellSSHServerAuthenticationEventArgs() {}
	}
	public class SshellSSHStatusEventArgs : EventArgs {
		internal String _Message = null;
	
		public String Message { get { return _Message; } }
	
		public SshellSSHStatusEventArgs() {}
	}
	public class SshellStderrEventArgs : EventArgs {
		/// <summary>
		/// Stderr and Stdout arguments share one shape: the raw bytes in TextB and a string view of
		/// them in Text.
		/// </summary>
		internal byte[] _TextB = null;
	
		public byte[] TextB { get { return _TextB; } }
		public String Text { get { return iph80e.a(TextB); } }
	
		public SshellStderrEventArgs() {}
	}
	public class SshellStdoutEventArgs : EventArgs {
		internal byte[] _TextB = null;
	
		public byte[] TextB { get { return _TextB; } }
		public String Text { get { return iph80e.a(TextB); } }
	
		public SshellStdoutEventArgs() {}
	}
}
