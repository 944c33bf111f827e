/*
 * Ties a managed object to a native device and relays property reads and writes to it. The device
 * pointer lives in m_pNreSourceObj, and BindToDevice moves the object between the bound-object
 * lists of device contexts. GetValueByProp and SetValueByProp work out the calling property from
 * the stack, map its name, and call GetValue or SetValue. m_Collections records the collections
 * holding the object, so Disconnect can detach it from all of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using ElterixAPI;

namespace NreAPI
{
	public partial class BoundObject : INotifyPropertyChanged
	{
		private PropertyChangedEventHandler propertyChanged;

		internal unsafe NXIBaseObject* m_pNreSourceObj;

		/// <summary>
		/// Set by BoundCollection.AddInternal; while it is true, BindToDevice throws.
		/// </summary>
		internal bool m_bCreatedByEngine;

		internal Dictionary<string, List<string>> m_MapDxNameToNotifyName;

		internal LinkedList<IList> m_Collections;

		public virtual event PropertyChangedEventHandler PropertyChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(propertyChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(propertyChanged, value);
			}
		}

		[SpecialName]
		protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
		{
			PropertyChangedEventHandler propertyChangedEventHandler = propertyChanged;
			propertyChangedEventHandler?.Invoke(value0, value1);
		}

		public unsafe BoundObject()
		{
			m_pNreSourceObj = null;
			m_MapDxNameToNotifyName = null;
			m_bCreatedByEngine = false;
		}

		/// <summary>
		/// Must be called directly inside a property getter, because frame 1 of the stack is the
		/// caller. For a getter named get_Serial the attribute name is "Serial", unless Module1.bex
		/// maps it to another name.
		/// </summary>
		public string GetValueByProp()
		{
			StackTrace stackTrace = new StackTrace();
			return GetValueByMethodInfo(stackTrace.GetFrame(1).GetMethod());
		}

		public string GetValueByMethodInfo(MethodBase methodInfo)
		{
			if (methodInfo == null)
			{
				throw new Exception("GetValueByMethodInfo is not supported for nullptr");
			}
			string name = methodInfo.Name;
			// The method name must start with "get_"; any other caller, such as a plain method,
			// throws.
			if (name.IndexOf("get_") != 0)
			{
				throw new Exception("GetValueByMethodInfo is supported only inside property get");
			}
			string propertyName = name.Substring(4);
			string mappedName = Module1.bex(GetType(), propertyName);
			if (mappedName == null)
			{
				mappedName = propertyName;
			}
			GC.KeepAlive(this);
			return GetValue(mappedName);
		}

		/// <summary>
		/// Setter counterpart: called from set_Serial, it writes attrVal to the mapped name, or to
		/// "Serial" when there is no mapping.
		/// </summary>
		public void SetValueByProp(string attrVal)
		{
			StackTrace stackTrace = new StackTrace();
			SetValueByMethodInfo(stackTrace.GetFrame(1).GetMethod(), attrVal);
		}

		public void SetValueByMethodInfo(MethodBase methodInfo, string attrVal)
		{
			if (methodInfo == null)
			{
				throw new Exception("SetValueByMethodInfo is not supported for nullptr");
			}
			string name = methodInfo.Name;
			if (name.IndexOf("set_") != 0)
			{
				throw new Exception("SetValueByMethodInfo is supported only inside property set");
			}
			string propertyName = name.Substring(4);
			string mappedName = Module1.bex(GetType(), propertyName);
			if (mappedName == null)
			{
				mappedName = propertyName;
			}
			SetValue(mappedName, attrVal);
			GC.KeepAlive(this);
		}

		/// <summary>
		/// Engine-created objects throw. If the source has no native device, nothing changes.
		/// Otherwise every occurrence of this object is removed from its current device's list
		/// before the pointer is cleared, because GetNreDevice reads that pointer. The new
		/// context's list is created on first use. If no context comes back, the object is left
		/// unbound with a null pointer.
		/// </summary>
		public virtual unsafe void BindToDevice(Device source)
		{
			if (m_bCreatedByEngine)
			{
				throw new Exception("BindToDevice is not allowed to engine created object.");
			}
			Module1.bev(GetType());
			NreDevice* sourceDevice = source.GetNreDevice();
			if (sourceDevice == null)
			{
				GC.KeepAlive(this);
				return;
			}
			NreDevice* nreDevice = GetNreDevice();
			if (nreDevice != null)
			{
				NreApiContextWrapper* oldContext = (NreApiContextWrapper*)Module1.GetAttachedContext(nreDevice);
				if (oldContext != null)
				{
					List<BoundObject> list = Module1.GetBoundObjectsOrNull((BoundObjectsHandle*)((long)oldContext + 8L));
					if (list != null && list.Contains(this))
					{
						do
						{
							list.Remove(this);
						}
						while (list.Contains(this));
					}
				}
			}
			m_pNreSourceObj = null;
			NreApiContextWrapper* newContext = Module1.bej(sourceDevice);
			if (newContext != null)
			{
				List<BoundObject> contextObjects = Module1.GetBoundObjectsOrNull((BoundObjectsHandle*)((long)newContext + 8L));
				if (contextObjects == null)
				{
					contextObjects = new List<BoundObject>();
					Module1.awj((BoundObjectsHandle*)((long)newContext + 8L), contextObjects);
				}
				m_pNreSourceObj = (NXIBaseObject*)sourceDevice;
				contextObjects.Add(this);
			}
			GC.KeepAlive(this);
		}

		public virtual void RaisePropertyChanged(string propertyName)
		{
			raise_PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public void OnPropertyChanged(string info)
		{
			RaisePropertyChanged(info);
		}

		public bool CreatedByEngine
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return m_bCreatedByEngine;
			}
		}

		/// <summary>
		/// Builds a new Device wrapper on each read; returns null when the object is unbound or the
		/// pointer is not a device.
		/// </summary>
		public unsafe Device SourceDevice
		{
			get
			{
				NreDevice* nreDevice = GetNreDevice();
				if (nreDevice == null)
				{
					return null;
				}
				return new Device((NXIBase*)nreDevice);
			}
		}

		/// <summary>
		/// Returns the stored pointer only when IsKindOf confirms it is a native device; otherwise
		/// returns null.
		/// </summary>
		internal unsafe NreDevice* GetNreDevice()
		{
			if (m_pNreSourceObj == null)
			{
				return null;
			}
			if (Module1.IsKindOf((CObject*)m_pNreSourceObj, Module1.NreDeviceClass()) == 0)
			{
				GC.KeepAlive(this);
				return null;
			}
			GC.KeepAlive(this);
			return (NreDevice*)m_pNreSourceObj;
		}

		/// <summary>
		/// Clears the pointer without touching any list or collection.
		/// </summary>
		internal unsafe void Vanish()
		{
			m_pNreSourceObj = null;
		}

		/// <summary>
		/// Gathers the holding collections first and removes afterwards, because
		/// RemoveInternalObject edits m_Collections, and changing a LinkedList while enumerating it
		/// makes the enumerator throw. Each holder drops one occurrence of this object.
		/// </summary>
		internal void Disconnect()
		{
			if (m_Collections != null)
			{
				List<IList> list = new List<IList>();
				IEnumerator<IList> enumerator = m_Collections.GetEnumerator();
				if (enumerator != null && enumerator.MoveNext())
				{
					do
					{
						IList current = enumerator.Current;
						if (current != null && current.Contains(this))
						{
							list.Add(current);
						}
					}
					while (enumerator.MoveNext());
				}
				IEnumerator<IList> holderEnumerator = list.GetEnumerator();
				if (holderEnumerator != null && holderEnumerator.MoveNext())
				{
					do
					{
						IList holder = holderEnumerator.Current;
						if (holder != null)
						{
							((IBoundCollection)holder).RemoveInternalObject(this);
						}
					}
					while (holderEnumerator.MoveNext());
				}
			}
		}
	}
}
