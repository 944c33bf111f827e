/*
 * Shared core of the model collections. At construction it reads the item type's
 * DeviceNameAttribute, failing if it is absent or empty, and creates one action object per
 * PostAddActionAttribute on the collection property. Subclasses assign Items, and the setter moves
 * the change subscription from the old list to the new one so CollectionChanged is re-raised with
 * this collection as sender. Subclasses implement Add and call PostAdd after attaching a device,
 * while Remove and enumeration delegate to the item model and inner list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Reflection;

using Solbetia.CompositionHost.Actions;

using ElterixAPI;

namespace Solbetia.CompositionHost
{
    internal abstract class ModelCollectionBase<TItemType> : IModelCollection<TItemType>
        where TItemType : class
    {
        private IModelBase _owner;

        private PropertyInfo _propInfo;
        private List<IPostAddAction> _postAddActions = new List<IPostAddAction>();

        private IList<TItemType> _innerList;

        private string _itemDeviceName;

        public event NotifyCollectionChangedEventHandler CollectionChanged;


        public abstract TItemType Add();


        protected IModelBase Owner
        {
            get { return _owner; }
        }

        protected string ItemDeviceName
        {
            get { return _itemDeviceName; }
        }

        /// <summary>
        /// Assigning the same reference does nothing. Otherwise the handler leaves the old list
        /// before joining the new one, so a replaced list stops forwarding events.
        /// </summary>
        protected IList<TItemType> Items
        {
            get { return _innerList; }
            set
            {
                if (_innerList != value)
                {
                    INotifyCollectionChanged notify = _innerList as INotifyCollectionChanged;
                    if (notify != null)
                    {
                        notify.CollectionChanged -= new NotifyCollectionChangedEventHandler(OnCollectionChanged);
                    }

                    notify = value as INotifyCollectionChanged;
                    if (notify != null)
                    {
                        notify.CollectionChanged += new NotifyCollectionChangedEventHandler(OnCollectionChanged);
                    }

                    _innerList = value;
                }
            }
        }

        /// <summary>
        /// The base constructor runs before the subclass body, so ItemDeviceName is already set
        /// when subclasses build their entity filter.
        /// </summary>
        public ModelCollectionBase(IModelBase owner, PropertyInfo propInfo)
        {
            _owner = owner;
            _propInfo = propInfo;

            // Every Add attaches a device under this name, so a missing attribute throws
            // ArgumentException up front.
            DeviceNameAttribute nameAttr = typeof(TItemType).GetCustomAttributes(typeof(DeviceNameAttribute), true).FirstOrDefault() as DeviceNameAttribute;
            if (nameAttr != null)
            {
                if (string.IsNullOrEmpty(nameAttr.Name))
                {
                    throw new ArgumentNullException(string.Format("An empty name was define in the DeviceNameAttribute on type '{0}'.", typeof(TItemType).Name));
                }
                _itemDeviceName = nameAttr.Name;
            }
            else
            {
                string message = string.Format("Type '{0}' is used in a collection but it doesn't define a DeviceNameAttribute attribute.", typeof(TItemType).Name);
                throw new ArgumentException(message);
            }

            CollectPostAddActions();
        }

        public TItemType this[int index]
        {
            get { return _innerList[index]; }
        }

        /// <summary>
        /// Reads only attributes declared directly on the property and creates a fresh instance for
        /// each one, which requires the action type to have a public parameterless constructor.
        /// </summary>
        private void CollectPostAddActions()
        {
            IEnumerable<PostAddActionAttribute> postAddActions = _propInfo.GetCustomAttributes(typeof(PostAddActionAttribute), false).Cast<PostAddActionAttribute>();
            foreach (var action in postAddActions)
            {
                IPostAddAction actionObject = Activator.CreateInstance(action.ActionType) as IPostAddAction;
                _postAddActions.Add(actionObject);
            }
        }

        /// <summary>
        /// Each action gets the new device and the owner's device, in the order the actions were
        /// collected.
        /// </summary>
        protected virtual void PostAdd(IDevice newDevice)
        {
            foreach (IPostAddAction action in _postAddActions)
            {
                action.OnPostAdd(newDevice, Owner.Device);
            }
        }

        /// <summary>
        /// Items that are not ModelBase&lt;TItemType&gt; are left in place without an error.
        /// </summary>
        public virtual void Remove(TItemType item)
        {
            ModelBase<TItemType> model = item as ModelBase<TItemType>;
            if (model != null)
            {
                model.Remove();
            }
        }

        #region IEnumerable<TItemType> Members

        public IEnumerator<TItemType> GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _innerList.GetEnumerator();
        }

        #endregion

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaiseCollectionChanged(e);
        }

        protected virtual void RaiseCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (CollectionChanged != null)
            {
                CollectionChanged(this, e);
            }
        }


    }
}
