using System;

namespace Solbetia.Client.CompositionHost
{
    #region Enums
    /// <summary>
    /// Numbering starts at 1, so default(DeviceCollectionType) is not a defined member.
    /// </summary>
    public enum DeviceCollectionType
    {
        /// <summary>
        /// Indicates that the owner entity should be based on all of the children of an entity.
        /// </summary>
        PhysicalChildren = 1,

        /// <summary>
        /// Indicates that the owner entity should be based on all the content of a scope device. Note that the owner
        /// object should be decorated with a DeviceScopeAttribute.
        /// </summary>
        SiteContent = 2
    }

    #endregion

    /// <summary>
    /// Either a device name, for a named child collection, or a collection type, for device
    /// content. ModelBase checks the name first.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = false)]
    public class DeviceCollectionAttribute : Attribute
    {
        #region Members

        private String _deviceName;
        private Nullable<DeviceCollectionType> _collectionType;
        private Type _filter;
        private string _scope;
        private string _parentProperty;
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the parent property.
        /// </summary>
        /// <value>The parent property.</value>
        public string ParentProperty
        {
            get { return _parentProperty; }
            set { _parentProperty = value; }
        }

        public String DeviceName
        {
            get
            {
                return _deviceName;
            }
        }

        public Nullable<DeviceCollectionType> CollectionType
        {
            get
            {
                return _collectionType;
            }
        }

        public Type Filter
        {
            get
            {
                return _filter;
            }
        }

        public string AddToScope
        {
            get
            {
                return _scope;
            }
            set
            {
                _scope = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves CollectionType null, so the name must be non-empty for ModelBase to take the
        /// named path.
        /// </summary>
        public DeviceCollectionAttribute(String deviceName)
            : base()
        {
            _deviceName = deviceName;
        }

        public DeviceCollectionAttribute(DeviceCollectionType collectionType)
            : this(collectionType, null)
        { 
        }

        /// <summary>
        /// The filter must be public and implement IDeviceFilter, matched by interface name. A null
        /// filter is accepted.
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


        #endregion
    }
}
