using System.Linq;
using System.Reflection;
using NreAPI;

namespace Solbetia.Client.CompositionHost
{
    /// <summary>
    /// DeviceContentModelCollection is responsible of Adding new Device to the collection when
    /// Add method is invoked.
    /// </summary>
    internal class DeviceContentModelCollection<TItemType> : ModelCollectionBase<TItemType> where TItemType : class
    {

        string _addToScope;

        BoundEntity2<TItemType> _entity;

        public DeviceContentModelCollection(IModelBase owner, PropertyInfo propertyInfo, DeviceCollectionType collectionType, string addToScope)
            : base(owner, propertyInfo)
        {
            _addToScope = addToScope;

            // The entity keeps only child devices whose name matches the item's
            // DeviceNameAttribute name.
            var entityBuilder = new ModelObjectFacotry<TItemType>( owner );

            var device = this.Owner.Device;

            _entity = BoundEntity2<TItemType>.CreateEntity(entityBuilder, device.SourceDevice, collectionType, x => x.Name == this.ItemDeviceName);

            this.Items = _entity.Content;
        }

        /// <summary>
        /// The new device is attached under the scope device, and the post-add actions run before
        /// the matching model item is looked up.
        /// </summary>
        public override TItemType Add()
        {
            IDevice deviceScope;

            // With no scope name, the owner's device is the parent.
            if (!string.IsNullOrEmpty(_addToScope))
            {
                // If scope name is not null, 
                deviceScope = FindScopeDevice();
            }
            else
            {
                deviceScope = this.Owner.Device;
            }

            // Get the Device Proxy that is available for child
            System.Diagnostics.Debug.Assert(deviceScope != null);

            IDevice newDevice = deviceScope.Attach(this.ItemDeviceName );

            this.PostAdd( newDevice );

            TItemType newItem = _entity.GetItem(newDevice.SourceDevice);

            return newItem;
        }

        /// <summary>
        /// This helper method search from the current Device to the parent
        /// to find the parent who has the name that is same as _addToScope.
        /// </summary>
        /// <returns></returns>
        private IDevice FindScopeDevice()
        {
            var mo = Owner;

            // The walk up the parents stops at the first model marked as a scope or whose device
            // name matches; it returns null when neither is found.
            while (mo != null && !mo.IsScope && mo.Device.Name != _addToScope)
            {
                mo = mo.Parent;
            }

            if (mo != null)
            {
                return mo.Device;
            }

            return null;
        }
    }
}
