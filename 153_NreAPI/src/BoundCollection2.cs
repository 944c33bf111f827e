/*
 * Exposes a list of T to data-binding consumers but lets only engine-side code change it. The
 * items live in an inner ObservableCollection. The constructor subscribes to that list's property
 * and collection events and re-raises each one with this wrapper as sender. Public reads (count,
 * indexer, enumeration, IndexOf, Contains) delegate to the inner list, and the public mutators
 * throw. Changes go through AddInternal and RemoveInternal, which also keep each BoundObject's
 * list of the collections that hold it up to date.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace NreAPI
{
    public class BoundCollection2<T> : IList<T>, IList, INotifyCollectionChanged, INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// MyPropertyChange calls this. It is virtual so a subclass can intercept forwarded
        /// notifications, and it does nothing when there are no subscribers.
        /// </summary>
        protected virtual void raise_PropertyChanged(object sender, PropertyChangedEventArgs info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(sender, info);
            }
        }

        #endregion
        #region INotifyCollectionChanged Members

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        protected virtual void raise_CollectionChanged(object sender, NotifyCollectionChangedEventArgs arg)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(sender, arg);
            }
        }
        #endregion


        /// <summary>
        /// The constructor attaches its event hooks to this instance, so assigning a new list here
        /// would leave the wrapper forwarding events from the old one.
        /// </summary>
        public ObservableCollection<T> m_content;
	    /// <summary>
	    /// BoundEntity2.GetItem compares this field by reference with itself to find which
	    /// collection a bound object belongs to.
	    /// </summary>
	    public BoundEntityBase m_BoundEntity;
               
        #region IList<T> Members

        public int Count
        {
            get 
            {
                return m_content.Count;
            }
        }

        public bool IsReadOnly
        {
            get { throw new Exception("Not Supported"); }
        }

        /// <summary>
        /// These back the non-generic IList indexer: the getter reads the inner list and the setter
        /// always throws NotSupportedException.
        /// </summary>
        public object get_IListItems(Int32 index) { return m_content[index]; }
        public void set_IListItems(Int32 index, object item) { throw new NotSupportedException("Not Supported"); }

        object IList.this[int index]
        {
            get { return get_IListItems(index); }
            set { set_IListItems(index, value); }
        }
 
        public T this[int index]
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

        // IList support
        public bool IsFixedSize { get { return false; } }
        public object SyncRoot { get { return this; } }
        public bool IsSynchronized { get { return false; } }

        public IEnumerator<T> GetEnumerator()
        {
            return m_content.GetEnumerator();
        }

        /// <summary>
        /// The explicit IEnumerable implementation uses this. Both enumerators come from the inner
        /// list, so changing that list during enumeration invalidates them.
        /// </summary>
        public IEnumerator GetEnumerator_NonGeneric()
        {
            return m_content.GetEnumerator();
        }

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator_NonGeneric();
        }

        #endregion

        public int Add(object o) { throw new NotSupportedException("No Supported"); }
        public void Add(T item)
        {
            throw new Exception("Not Supported");
        }

        public void Remove(object o) { throw new NotSupportedException("No Supported"); }
        public bool Remove(T item)
        {
            throw new Exception("Not Supported");
        }

        public void Insert(int i, object o) { throw new NotSupportedException("No Supported"); }
        public void Insert(int index, T item)
        {
            throw new Exception("Not Supported");
        }

        public void CopyTo(Array array, int arrayIndex) { throw new NotSupportedException("No Supported"); }
        public void CopyTo(T[] array, int arrayIndex)
        {
            throw new Exception("Not Supported");
        }
        /// <summary>
        /// The object overloads cast to T, so an argument of another type throws
        /// InvalidCastException instead of returning -1 or false.
        /// </summary>
        public int IndexOf(object item) { return m_content.IndexOf((T)item); }

        public int IndexOf(T o) { return m_content.IndexOf(o); }

        public bool Contains(object item) { return m_content.Contains((T)item); }
        public bool Contains(T o) { return m_content.Contains(o); }

        public void RemoveAt(int index)
        {
            throw new Exception("Not Supported");
        }

        public void Clear()
        {
            throw new Exception("Not Supported");
        }

        #endregion

        #region constructor
        public BoundCollection2()
        {
		    // The inner list must exist before the handlers are attached. Its PropertyChanged is
		    // reached through the interface because ObservableCollection declares that event as
		    // protected.
		    m_content = new ObservableCollection<T>();

		    ((INotifyPropertyChanged)m_content).PropertyChanged += new PropertyChangedEventHandler(MyPropertyChange);
		    m_content.CollectionChanged += new NotifyCollectionChangedEventHandler(MyCollectionChange);
        }
        #endregion


        #region handlers for change
        internal void MyPropertyChange(object sender, PropertyChangedEventArgs info)
        {
            raise_PropertyChanged(this, info);
        }

        internal void MyCollectionChange(object sender, NotifyCollectionChangedEventArgs arg)
        {
            raise_CollectionChanged(this, arg);
        }
        #endregion

          
        /// <summary>
        /// Only BoundObject items are added; any other item is ignored with no error. The item is
        /// marked as engine-created and appended to the inner list, which raises CollectionChanged
        /// through the wrapper. Then this collection is appended to the item's m_Collections, which
        /// is created on first use. Adding the same item twice stores it twice and links this
        /// collection twice.
        /// </summary>
        internal void AddInternal(T item)
        {
            BoundObject as_boundobject = item as BoundObject;
            if (as_boundobject != null)
            {
                as_boundobject.m_bCreatedByEngine = true;
                m_content.Add(item);

                if (as_boundobject.m_Collections == null)
                {
                    as_boundobject.m_Collections = new LinkedList<IList>();
                }
                as_boundobject.m_Collections.AddLast(this);
            }
        }

        /// <summary>
        /// Reverses AddInternal by removing the first matching item from the inner list and the
        /// first link to this collection from the item's m_Collections. If either is not present,
        /// that list is left unchanged.
        /// </summary>
        internal void RemoveInternal(T item)
        {
            BoundObject as_boundobject = (BoundObject)(object)item;
            
            if (as_boundobject != null)
            {
                m_content.Remove(item);

                LinkedList<IList> collections = as_boundobject.m_Collections;

                if (collections != null)
                {
                    collections.Remove(this);
                }
            }
        }

        internal void RemoveInternalObject(T bo)
        {
            RemoveInternal(bo);
        }

        internal BoundEntityBase GetEntity()
        {
            return m_BoundEntity;
        }

    }
}
