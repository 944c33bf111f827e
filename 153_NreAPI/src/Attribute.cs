/*
 * Wrapper around a native attribute object; SafeValue hands out "" wherever Value would be null.
 */
using System;
using System.Runtime.ExceptionServices;
using ElterixAPI;

namespace NreAPI
{
	public class Attribute : ManagedMemoryObject
	{
		public object SafeValue
		{
			get
			{
				object value = Value;
				if (value == null)
				{
					value = "";
				}
				return value;
			}
		}

		internal unsafe Attribute(NXIBaseObject* pSorceObj)
			: base(pSorceObj)
		{
		}
	}
}
