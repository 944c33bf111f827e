/*
 * Describes where a model collection property gets its items: either a named child device of the
 * owner, or the owner device's site content or physical children. A filter type and a scope name
 * for new items may also be given. ModelBase.InitializeCollection uses DeviceName when it is
 * non-empty and otherwise reads CollectionType.Value.
 */
using System;

namespace Solbetia.CompositionHost
{
   [AttributeUsage(AttributeTargets.Property, AllowMultiple=false, Inherited=false)]
    public class DeviceCollectionAttribute : Attribute
    {
        private string _deviceName;
        private DeviceCollectionType? _collectionType;
        private Type _filter;

        private string _scope;

        private string _parentProperty;

        public string ParentProperty
            {
            get { return _parentProperty; }
            set { _parentProperty = value; }
            }
        

        public string DeviceName
        {
            get { return _deviceName; }
        }

        public DeviceCollectionType? CollectionType
        {
            get { return _collectionType; }
        }

        public Type Filter
        {
            get { return _filter; }
        }

        /// <summary>
        /// Name of the ancestor device that DeviceContentModelCollection.Add attaches new items
        /// under, in place of the owner's device.
        /// </summary>
        public string AddToScope
        {
            get { return _scope; }
            set { _scope = value; }
        }

        /// <summary>
        /// Leaves CollectionType null. This form therefore needs a non-empty name, because with an
        /// empty one InitializeCollection reads CollectionType.Value and throws
        /// InvalidOperationException.
        /// </summary>
        public DeviceCollectionAttribute(string deviceName)
        {
            _deviceName = deviceName;
        }

        public DeviceCollectionAttribute(DeviceCollectionType collectionType)
            : this(collectionType, null)
        { }

        

        /// <summary>
        /// A filter type must expose an interface named IDeviceFilter and be public. Both checks
        /// run when reflection creates the attribute.
        /// </summary>
        public DeviceCollectionAttribute(DeviceCollectionType collectionType, Type filter)
        {
            if (filter != null)
            {
                if (filter.GetInterface("IDeviceFilter") == null)
                {
                    throw new ArgumentException("Filter must implement the IDeviceFilter interface.");
                }
                if (!filter.IsPublic)
                {
                    throw new ArgumentException("Filter class must be public.");
                }
            }

            _collectionType = collectionType;
            _filter = filter;
        }
    }
}
