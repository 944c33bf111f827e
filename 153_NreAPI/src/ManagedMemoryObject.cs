/*
 * Valued object that holds a native object pointer and hands it out through GetActualObject.
 * Dispose releases it through ReleaseUnmanaged and always runs the base disposal in a finally,
 * even when the release throws.
 */
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using ElterixAPI;

namespace NreAPI
{
	public partial class ManagedMemoryObject : ValuedObject
	{
		protected unsafe NXIBaseObject* m_pBaseObj;

		public override unsafe void* GetActualObject()
		{
			if (m_pBaseObj == null)
			{
				return null;
			}
			return m_pBaseObj;
		}

		/// <summary>
		/// If storing the pointer throws, the object disposes itself before the exception leaves
		/// the constructor.
		/// </summary>
		internal unsafe ManagedMemoryObject(NXIBaseObject* obj)
		{
			bool constructed = false;
			try
			{
				this.m_pBaseObj = obj;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					this.Dispose(true);
				}
			}
		}

		private void ReleaseManaged()
		{
			ReleaseUnmanaged();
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
