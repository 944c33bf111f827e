using System.Runtime.InteropServices;

namespace DxAPI
{
	/// <summary>
	/// The other half of PersistentObject: the native object a wrapper is made on, its database id,
	/// the key two wrappers of one object share, and the release of the native reference.
	/// </summary>
	public partial class PersistentObject
	{
		public unsafe PersistentObject(NXIBase* pSource)
		{
			m_pSource = pSource;
		}

		/// <summary>The object's id in the project database; 0 when the wrapper holds no object.</summary>
		public unsafe int DBID
		{
			get { return m_pSource == null ? 0 : Module1.NXIBase_GetDBID(m_pSource); }
		}

		/// <summary>The same for every wrapper of one native object; null for a wrapper of none.</summary>
		public unsafe string LookupKey
		{
			get { return m_pSource == null ? null : GetType().Name + ":" + ((long)m_pSource).ToString("X"); }
		}

		/// <summary>
		/// The native object, or null when the wrapper holds none or the object no longer exists in
		/// the project (it was deleted).
		/// </summary>
		protected unsafe NXIBase* GetSourceObject(NXIOriginator* originator)
		{
			if (m_pSource == null || !Module1.NXIBase_IsAlive(m_pSource))
			{
				return null;
			}
			return m_pSource;
		}

		/// <summary>Releases the wrapper's reference to its native object.</summary>
		private unsafe void DropSource()
		{
			m_pSource = null;
		}
	}
}
