/*
 * Wraps a native property object. ID, Rank and GetLength read it through Module1 and fall back to
 * 0 when there is no pointer; Rank and GetLength also return 0 unless IsKindOf reports a property
 * array. Copy copies a value from another property. GC.KeepAlive(this) after each native call
 * keeps the wrapper from being collected while its pointer is in use.
 */
using System;
using System.Runtime.InteropServices;
using ElterixAPI;

namespace NreAPI
{
	public class Property : ManagedMemoryObject
	{
		public unsafe int ID
		{
			get
			{
				NXIBaseObject* ptr = m_pBaseObj;
				if (ptr == null)
				{
					return 0;
				}
				int result = Module1.GetPropertyId((NreApiProperty*)ptr);
				GC.KeepAlive(this);
				return result;
			}
		}

		public virtual unsafe int Rank
		{
			get
			{
				if (m_pBaseObj == null)
				{
					return 0;
				}
				if (Module1.IsKindOf((CObject*)m_pBaseObj, Module1.NreApiPropArrayClass()) == 0)
				{
					GC.KeepAlive(this);
					return 0;
				}
				int result = Module1.GetRank((NreApiPropArray*)m_pBaseObj);
				GC.KeepAlive(this);
				return result;
			}
		}

		public unsafe int GetLength(int nDimension)
		{
			if (m_pBaseObj == null)
			{
				return 0;
			}
			if (Module1.IsKindOf((CObject*)m_pBaseObj, Module1.NreApiPropArrayClass()) == 0)
			{
				GC.KeepAlive(this);
				return 0;
			}
			int result = Module1.GetLength((NreApiPropArray*)m_pBaseObj, nDimension);
			GC.KeepAlive(this);
			return result;
		}

		/// <summary>
		/// Returns false when source is null, when either side has no native object, or when the
		/// native copy reports 0; returns true otherwise.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Copy(Property source)
		{
			if (source == null)
			{
				return false;
			}
			NXIBaseObject* targetObj = m_pBaseObj;
			if (targetObj == null)
			{
				return false;
			}
			NXIBaseObject* sourceObj = source.m_pBaseObj;
			if (sourceObj == null)
			{
				return false;
			}
			if (Module1.CopyValue((NreApiProperty*)targetObj, (NreApiProperty*)sourceObj) == 0)
			{
				GC.KeepAlive(this);
				return false;
			}
			GC.KeepAlive(this);
			return true;
		}

		public unsafe Property(NXIBaseObject* pSorceObj)
			: base(pSorceObj)
		{
		}
	}
}
