/*
 * Base for wrappers with a value: until overridden, Value reads null and ignores writes. Disposal
 * releases managed state, or unmanaged state on the finalizer path, and runs the base disposal in
 * a finally.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ElterixAPI;

namespace NreAPI
{
	public class ValuedObject : ElterixObject
	{
		public virtual object Value
		{
			get
			{
				return null;
			}
			set
			{
			}
		}

		internal unsafe ValuedObject()
			: base((CObject*)null)
		{
		}

		private void ReleaseManaged()
		{
			ReleaseUnmanaged();
		}

		private void ReleaseUnmanaged()
		{
		}

		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					ReleaseManaged();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			try
			{
				ReleaseUnmanaged();
			}
			finally
			{
				base.Dispose(false);
			}
		}
	}
}
