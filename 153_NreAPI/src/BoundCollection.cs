/*
 * Read-only, observable view over a list of BoundObject items. Outside callers can count, index,
 * search and enumerate it, but every public mutator throws "Not Supported", so only the internal
 * AddInternal and RemoveInternal change the content. Those two keep a two-way link: each item
 * records in its m_Collections every collection that holds it, which is what lets
 * BoundObject.Disconnect remove it everywhere. Change notifications are re-raised with this
 * collection as the sender, and BoundEnumerator adapts the BoundObject enumerator to the typed
 * view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace NreAPI
{
	/// <summary>
	/// Typed enumerator over the wrapped BoundObject enumerator; the (T)(object) cast throws
	/// InvalidCastException for an item that is not a T.
	/// </summary>
	internal class BoundEnumerator<T> : IEnumerator<T>, IEnumerator, IDisposable
	{
		public IEnumerator<BoundObject> m_Content;

		T IEnumerator<T>.Current => (T)(object)m_Content.Current;

		object IEnumerator.Current => m_Content.Current;

		public BoundEnumerator(IEnumerator<BoundObject> iter)
		{
			m_Content = iter;
		}

		private void ReleaseContent()
		{
			m_Content?.Dispose();
		}

		private void ReleaseManaged()
		{
			ReleaseContent();
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool MoveNext()
		{
			return m_Content.MoveNext();
		}

		public virtual void Reset()
		{
			m_Content.Reset();
		}

		/// <summary>
		/// Disposing releases the wrapped enumerator; the disposing flag is not consulted.
		/// </summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			ReleaseContent();
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
	/// <summary>
	/// Non-generic base that lets BoundObject.Disconnect remove itself from a collection without
	/// knowing the collection's element type.
	/// </summary>
	public abstract class IBoundCollection
	{
		internal abstract void RemoveInternalObject(BoundObject bo);

		internal abstract BoundEntityBase GetEntity();
	}
	public class BoundCollection<T> : IBoundCollection, ICollection<T>, IEnumerable<T>, IEnumerable, IList, INotifyCollectionChanged, INotifyPropertyChanged
	{
		private PropertyChangedEventHandler propertyChanged;

		private NotifyCollectionChangedEventHandler collectionChanged;

		/// <summary>
		/// Holds BoundObject rather than T, so typed access goes through casts.
		/// </summary>
		public ObservableCollection<BoundObject> m_content;

		public BoundEntityBase m_BoundEntity;

		public virtual int Count => m_content.Count;

		public virtual bool IsReadOnly
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				throw new Exception("Not Supported");
			}
		}

		public virtual object this[int index]
		{
			get
			{
				return m_content[index];
			}
			set
			{
				throw new Exception("Not Supported");
			}
		}

		public virtual bool IsFixedSize
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

		public virtual object SyncRoot => this;

		public virtual bool IsSynchronized
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return false;
			}
		}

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

		public virtual event NotifyCollectionChangedEventHandler CollectionChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				collectionChanged = (NotifyCollectionChangedEventHandler)Delegate.Combine(collectionChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				collectionChanged = (NotifyCollectionChangedEventHandler)Delegate.Remove(collectionChanged, value);
			}
		}

		[SpecialName]
		protected virtual void raise_CollectionChanged(object value0, NotifyCollectionChangedEventArgs value1)
		{
			NotifyCollectionChangedEventHandler notifyCollectionChangedEventHandler = collectionChanged;
			notifyCollectionChangedEventHandler?.Invoke(value0, value1);
		}

		public virtual IEnumerator<T> GetEnumerator()
		{
			// Wraps the content enumerator so items come out typed as T; the non-generic path
			// below returns the BoundObject items without wrapping.
			return new BoundEnumerator<T>(m_content.GetEnumerator());
		}

		public virtual IEnumerator GetEnumerator_NonGeneric()
		{
			return m_content.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator_NonGeneric();
		}

		public virtual void Add(T item)
		{
			throw new Exception("Not Supported");
		}

		public virtual int Add(object item)
		{
			throw new Exception("Not Supported");
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool Contains(T o)
		{
			// The cast throws for a value that is not a BoundObject; a null is searched for like
			// any other item.
			return m_content.Contains((BoundObject)(object)o);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool Contains(object o)
		{
			return m_content.Contains((BoundObject)o);
		}

		public virtual void CopyTo(T[] array, int arrayIndex)
		{
			throw new Exception("Not Supported");
		}

		public virtual void CopyTo(Array array, int index)
		{
			throw new Exception("Not Supported");
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool Remove(T item)
		{
			throw new Exception("Not Supported");
		}

		public virtual void Remove(object item)
		{
			throw new Exception("Not Supported");
		}

		public virtual int IndexOf(T o)
		{
			return m_content.IndexOf((BoundObject)(object)o);
		}

		public virtual int IndexOf(object o)
		{
			return m_content.IndexOf((BoundObject)o);
		}

		public virtual void Insert(int index, T item)
		{
			throw new Exception("Not Supported");
		}

		public virtual void Insert(int index, object item)
		{
			throw new Exception("Not Supported");
		}

		public virtual void RemoveAt(int index)
		{
			throw new Exception("Not Supported");
		}

		public virtual void Clear()
		{
			throw new Exception("Not Supported");
		}

		/// <summary>
		/// Re-raises a change with this collection as the sender, so listeners see the collection
		/// instead of the original sender.
		/// </summary>
		internal void MyPropertyChange(object sender, PropertyChangedEventArgs info)
		{
			raise_PropertyChanged(this, info);
		}

		internal void MyCollectionChange(object sender, NotifyCollectionChangedEventArgs arg)
		{
			raise_CollectionChanged(this, arg);
		}

		/// <summary>
		/// Null items are ignored. Each added item is marked as created by the engine, so
		/// BindToDevice refuses it afterwards. There is no duplicate check: adding the same item
		/// twice stores it twice here and also records this collection twice in the item's
		/// m_Collections.
		/// </summary>
		internal void AddInternal(T item)
		{
			BoundObject boundObject = (BoundObject)(object)item;
			if (boundObject != null)
			{
				boundObject.m_bCreatedByEngine = true;
				m_content.Add(boundObject);
				if (boundObject.m_Collections == null)
				{
					boundObject.m_Collections = new LinkedList<IList>();
				}
				boundObject.m_Collections.AddLast(this);
			}
		}

		/// <summary>
		/// Removes one occurrence of the item and one back-reference to this collection; a null
		/// item, or one not present, leaves both lists untouched.
		/// </summary>
		internal void RemoveInternal(T item)
		{
			BoundObject boundObject = (BoundObject)(object)item;
			if (boundObject != null && m_content.Contains(boundObject))
			{
				m_content.Remove(boundObject);
				LinkedList<IList> collections = boundObject.m_Collections;
				if (collections != null && collections.Contains(this))
				{
					boundObject.m_Collections.Remove(this);
				}
			}
		}

		internal override void RemoveInternalObject(BoundObject bo)
		{
			RemoveInternal((T)(object)bo);
		}

		/// <summary>
		/// Returns the entity this collection was bound for; BoundEntity.GetItem compares that
		/// entity against itself.
		/// </summary>
		internal override BoundEntityBase GetEntity()
		{
			return m_BoundEntity;
		}
	}
}
