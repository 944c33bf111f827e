/*
 * Shows the site content or physical children of the owner's device as a live list of model
 * objects, keeping only devices whose name equals the item type's device name. The base
 * constructor resolves that name before this constructor builds the bound entity. Add attaches a
 * device either to the owner's device or to an ancestor scope, runs the post-add actions, then
 * returns the entity's model object for it.
 */
using System.Reflection;

using ElterixAPI;
using NreAPI;

namespace Solbetia.CompositionHost
{
    internal class DeviceContentModelCollection<TItemType> : ModelCollectionBase<TItemType> where TItemType : class
    {
        private string _addToScope;

        private BoundEntity2<TItemType> _entity;

        public DeviceContentModelCollection(
            IModelBase owner, 
            PropertyInfo propertyInfo, 
            DeviceCollectionType collectionType,
            string addToScope)
            : base(owner, propertyInfo)
        {
            _addToScope = addToScope;
            ModelObjectFacotry<TItemType> factory = new ModelObjectFacotry<TItemType>(owner);
            IDevice device = Owner.Device;
            // Any collection type other than SiteContent selects physical children.
            BoundEntityType entityType = collectionType == DeviceCollectionType.SiteContent ? BoundEntityType.BoundEntityTypeSiteContent : BoundEntityType.BoundEntityTypePhysicalChildren;
            // The predicate drops sibling devices of other kinds, so only items named per
            // DeviceNameAttribute appear.
            _entity = BoundEntity2<TItemType>.CreateEntity(factory, device.SourceDevice, entityType, x => x.Name == ItemDeviceName);
            Items = _entity.Content;
        }

        public override TItemType Add()
        {
            IDevice scopeDevice;
            if (!string.IsNullOrEmpty(_addToScope))
            {
                scopeDevice = FindScopeDevice();
            }
            else
            {
                scopeDevice = Owner.Device;
            }

            IDevice newDevice = scopeDevice.Attach(ItemDeviceName);
            base.PostAdd(newDevice);

            TItemType item = _entity.GetItem(newDevice.SourceDevice);
            return item;
        }

        /// <summary>
        /// Follows Parent links up from the owner and stops at the first model that is a scope or
        /// whose device name equals the requested scope, even if a scope with another name is met
        /// first. It returns null when the chain ends before that.
        /// </summary>
        private IDevice FindScopeDevice()
        {
            IModelBase owner = this.Owner;
            while (owner != null &&
                !owner.IsScope && 
                owner.Device.Name != _addToScope)
            {
                owner = owner.Parent;
            }
            if (owner != null)
            {
                return owner.Device;
            }
            return null;
        }
    }
}
