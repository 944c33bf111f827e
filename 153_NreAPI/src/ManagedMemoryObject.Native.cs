namespace NreAPI
{
	public partial class ManagedMemoryObject
	{
		/// <summary>
		/// The value the native object holds (an attribute's, typed by its attribute type, or a
		/// property's); null without a native object, and writes are then ignored.
		/// </summary>
		public override unsafe object Value
		{
			get
			{
				if (m_pBaseObj == null)
				{
					return null;
				}
				object value = NativeDevices.GetValue(m_pBaseObj);
				System.GC.KeepAlive(this);
				return value;
			}
			set
			{
				if (m_pBaseObj != null)
				{
					NativeDevices.SetValue(m_pBaseObj, value);
				}
				System.GC.KeepAlive(this);
			}
		}

		/// <summary>
		/// The native object belongs to the host: only the wrapper's pointer is dropped.
		/// </summary>
		private unsafe void ReleaseUnmanaged()
		{
			m_pBaseObj = null;
		}
	}
}
