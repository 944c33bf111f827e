/*
 * Supplies the Sexec component's license, its designer value editor and the argument classes for
 * its Sftp events. At runtime, GetLicense builds a license object from a key saved in the license
 * context and copies that key onto the component. Otherwise it looks up a key, saves it in the
 * context and returns an object built from null. Each event-argument class exposes internal
 * fields, filled inside the assembly, through read-only properties; Accept is the one exception
 * and can be set.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Resources;
using System.ComponentModel.Design;
using nsoftware.core;

namespace nsoftware.IPWorksSSH {
	class SexecExtraValues : LicenseProvider // Delegate for licensing
	{
		public override License GetLicense(LicenseContext context, Type type, Object instance, bool allowExceptions) {
			System.Int32 key = 0;
			iph80b0 ctl = null;
			String loadedKey;
			Sexec component;
			
			// A null context yields no license at all, which differs from the fallthrough at the
			// end, where an iph80b0 built from null is returned.
			if (context == null) return null;
			if (context.UsageMode == LicenseUsageMode.Runtime) {
				loadedKey = context.GetSavedLicenseKey(type, null);
				// With a saved key, the key plus a trailing "\0" goes through iph80dj.d into a new
				// iph80b0. The cast then throws InvalidCastException if instance is not a Sexec,
				// and a null instance throws NullReferenceException when RuntimeLicense is set.
				if (loadedKey != null)
				{
					ctl = new iph80b0(iph80dj.d(loadedKey + "\0"));
															
					component = (Sexec)instance;
					component.RuntimeLicense = loadedKey;
				}

				// Returning here skips the key lookup and saving below.
				if (ctl != null) return ctl;
			}
			
			if (ctl == null) {
				
				loadedKey = null;
				// Any exception from the lookup is swallowed, so loadedKey stays null and nothing
				// is saved in the context.
				try {
					loadedKey = iph80dr.a(63, type, ref key);
				} catch (Exception) { }
				
				// Saving the key lets a later runtime call find it through GetSavedLicenseKey.
				if (loadedKey != null) context.SetSavedLicenseKey(type, loadedKey);
			}
			// Whether or not a key was found, the result is an iph80b0 built from null.
			return new iph80b0(null);
		}
	}

	[System.Runtime.InteropServices.ComVisible(false)]
	public class AboutSexecTypeEditor : iph80cz {
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			// Passes 63 and the same three arguments to the inherited a method and returns its
			// result unchanged.
			return this.a(63, context, provider, value);
		}
	}
	
	/// <summary>
	/// Fields are internal so code in this assembly can set them before raising the event, while
	/// handlers can only read them.
	/// </summary>
	public class SftpConnectedEventArgs : EventArgs {
	
		internal int _StatusCode = 0;
		public int StatusCode {
			get { return _StatusCode; }
		}
	
		internal string _Description = null;
		public string Description {
			get { return _Description; }
		}
	
	}
	
	
	public class SftpConnectionStatusEventArgs : EventArgs {
	
		internal string _ConnectionEvent = null;
		public string ConnectionEvent {
			get { return _ConnectionEvent; }
		}
	
		internal int _StatusCode = 0;
		public int StatusCode {
			get { return _StatusCode; }
		}
	
		internal string _Description = null;
		public string Description {
			get { return _Description; }
		}
	
	}
	
	
	public class SftpDirListEventArgs : EventArgs {
	
		internal string _DirEntry = null;
		public string DirEntry {
			get { return _DirEntry; }
		}
	
		internal string _FileName = null;
		public string FileName {
			get { return _FileName; }
		}
	
		internal bool _IsDir = false;
		public bool IsDir {
			get { return _IsDir; }
		}
	
		internal long _FileSize = 0;
		public long FileSize {
			get { return _FileSize; }
		}
	
		internal string _FileTime = null;
		public string FileTime {
			get { return _FileTime; }
		}
	
	}
	
	
	public class SftpDisconnectedEventArgs : EventArgs {
	
		internal int _StatusCode = 0;
		public int StatusCode {
			get { return _StatusCode; }
		}
	
		internal string _Description = null;
		public string Description {
			get { return _Description; }
		}
	
	}
	
	
	public class SftpEndTransferEventArgs : EventArgs {
	
		internal int _Direction = 0;
		public int Direction {
			get { return _Direction; }
		}
	
	}
	
	
	public class SftpErrorEventArgs : EventArgs {
	
		internal int _ErrorCode = 0;
		public int ErrorCode {
			get { return _ErrorCode; }
		}
	
		internal string _Description = null;
		public string Description {
			get { return _Description; }
		}
	
	}
	
	
	public class SftpSSHServerAuthenticationEventArgs : EventArgs {
	
		internal byte[] _HostKeyB = null;
		public byte[] HostKeyB {
			get { return _HostKeyB; }
		}
		/// <summary>
		/// Computed on every read by passing HostKeyB to iph80e.a, with no caching.
		/// </summary>
		public string HostKey {
			get { return nsoftware.core.j2cs.iph80e.a(this.HostKeyB); }
		}
	
		internal string _Fingerprint = null;
		public string Fingerprint {
			get { return _Fingerprint; }
		}
	
		internal string _KeyAlgorithm = null;
		public string KeyAlgorithm {
			get { return _KeyAlgorithm; }
		}
	
		/// <summary>
		/// A handler sets this to answer the event; it stays false unless a handler changes it.
		/// </summary>
		internal bool _Accept = false;
		public bool Accept {
			get { return _Accept; }
			set { _Accept = value; }
		}
	
	}
	
	
	public class SftpSSHStatusEventArgs : EventArgs {
	
		internal string _Message = null;
		public string Message {
			get { return _Message; }
		}
	
	}
	
	
	public class SftpStartTransferEventArgs : EventArgs {
	
		internal int _Direction = 0;
		public int Direction {
			get { return _Direction; }
		}
	
	}
	
	
	public class SftpTransferEventArgs : EventArgs {
	
		internal int _Direction = 0;
		public int Direction {
			get { return _Direction; }
		}
	
		internal long _BytesTransferred = 0;
		public long BytesTransferred {
			get { return _BytesTransferred; }
		}
	
		/// <summary>
		/// Read-only like the other fields here, so its range depends entirely on the code that
		/// fills it.
		/// </summary>
		internal int _PercentDone = 0;
		public int PercentDone {
			get { return _PercentDone; }
		}
	
		internal byte[] _TextB = null;
		public byte[] TextB {
			get { return _TextB; }
		}
		/// <summary>
		/// Converted from TextB on every read through iph80e.a, the same way HostKey is converted
		/// from HostKeyB.
		/// </summary>
		public string Text {
			get { return nsoftware.core.j2cs.iph80e.a(this.TextB); }
		}
	
	}
	
} // nsoftware.IPWorksSSH namespace
