/*
 * Entities describing a kind of bound object attached to a device. BoundEntityBase supplies
 * do-nothing defaults. BoundEntity pairs a factory with a device, builds its collection lazily
 * through the factory, and registers itself in the device context's BoundEntityCompound when it is
 * created. GetItem finds an object already bound to a device that belongs to this entity, by
 * walking the context's bound-object list and each object's back-references.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace NreAPI
{
	public class BoundEntityBase
	{
		/// <summary>
		/// The default hooks do nothing, IsSupported rejects every device, and the entity type
		/// defaults to physical children.
		/// </summary>
		internal virtual void OnAdd(int devIndex)
		{
		}

		internal virtual void OnDelete(int devIndex)
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		internal virtual unsafe bool IsSupported(NreDevice* pDev, ref BoundObject bo)
		{
			return false;
		}

		internal virtual BoundEntityType GetEntityType()
		{
			return BoundEntityType.BoundEntityTypePhysicalChildren;
		}
	}
	public partial class BoundEntity<T, colType> : BoundEntityBase where T : BoundObject, colType, new()
	{
		public BoundObjectFactory<T, colType> m_Factory;

		public BoundCollection<colType> m_collection;

		public Device m_Device;

		public BoundEntityType m_Type;

		public Device.BoolDeviceMethod m_filterMethod;

		/// <summary>
		/// Built on the first read and cached. With no factory it returns null without caching, so
		/// a later read tries again.
		/// </summary>
		public BoundCollection<colType> Content
		{
			get
			{
				BoundCollection<colType> boundCollection;
				if (m_collection != null)
				{
					return m_collection;
				}
				BoundObjectFactory<T, colType> factory = m_Factory;
				if (factory == null)
				{
					return null;
				}
				boundCollection = factory.BindCollection(m_Device, this);
				m_collection = boundCollection;
				return boundCollection;
			}
		}

		public static BoundEntity<T, colType> CreateEntity(BoundObjectFactory<T, colType> factory, Device device)
		{
			return CreateEntity(factory, device, BoundEntityType.BoundEntityTypePhysicalChildren, null);
		}

		public static BoundEntity<T, colType> CreateEntity(BoundObjectFactory<T, colType> factory, Device device, BoundEntityType type)
		{
			return CreateEntity(factory, device, type, null);
		}

		/// <summary>
		/// Returns null when the device, its native device or its context is missing. The context's
		/// entity compound is created on first use. Each call appends a new entity, so two calls
		/// for the same device register two entities. The shorter overloads above pass physical
		/// children and no filter.
		/// </summary>
		public static unsafe BoundEntity<T, colType> CreateEntity(BoundObjectFactory<T, colType> factory, Device device, BoundEntityType type, Device.BoolDeviceMethod filterMethod)
		{
			if (device == null)
			{
				return null;
			}
			NreDevice* nreDevice = device.GetNreDevice();
			if (nreDevice == null)
			{
				return null;
			}
			NreApiContextWrapper* context = Module1.bej(nreDevice);
			if (context == null)
			{
				return null;
			}
			if (Module1.ToBoundEntityOrNull((BoundEntityHandle*)((long)context + 12L)) == null)
			{
				Module1.avw((BoundEntityHandle*)((long)context + 12L), new BoundEntityCompound());
			}
			BoundEntity<T, colType> boundEntity = new BoundEntity<T, colType>(factory, device, type, filterMethod);
			Module1.GetBoundEntityOrNull((BoundEntityHandle*)((long)context + 12L)).m_List.Add(boundEntity);
			return boundEntity;
		}

		/// <summary>
		/// Returns the first object in the device context's bound-object list that sits in a
		/// collection whose entity is this one. Returns null when the device, native device,
		/// context or list is missing, or when nothing matches.
		/// </summary>
		public unsafe T GetItem(Device device)
		{
			BoundObject boundObject = null;
			if (device == null)
			{
				return (T)(object)boundObject;
			}
			NreDevice* nreDevice = device.GetNreDevice();
			if (nreDevice == null)
			{
				return (T)(object)boundObject;
			}
			NreApiContextWrapper* context = (NreApiContextWrapper*)Module1.GetAttachedContext(nreDevice);
			if (context == null)
			{
				GC.KeepAlive(this);
				return (T)(object)boundObject;
			}
			List<BoundObject> list = Module1.GetBoundObjectsOrNull((BoundObjectsHandle*)((long)context + 8L));
			if (list == null)
			{
				GC.KeepAlive(this);
				return (T)(object)boundObject;
			}
			List<BoundObject>.Enumerator enumerator = list.GetEnumerator();
			while (enumerator.MoveNext())
			{
				BoundObject current = enumerator.Current;
				if (current == null)
				{
					continue;
				}
				LinkedList<IList> collections = current.m_Collections;
				if (collections == null)
				{
					continue;
				}
				LinkedList<IList>.Enumerator collectionEnumerator = collections.GetEnumerator();
				while (collectionEnumerator.MoveNext())
				{
					// Each back-reference is cast to this entity's collection type before its
					// entity is compared.
					BoundCollection<colType> collection = (BoundCollection<colType>)collectionEnumerator.Current;
					if (collection != null && collection.GetEntity() == this)
					{
						GC.KeepAlive(this);
						return (T)(object)current;
					}
				}
			}
			GC.KeepAlive(this);
			return (T)(object)boundObject;
		}

		internal override void OnDelete(int devIndex)
		{
		}

		internal override BoundEntityType GetEntityType()
		{
			return m_Type;
		}
	}
}
