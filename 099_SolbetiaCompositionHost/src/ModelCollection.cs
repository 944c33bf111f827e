/*
 * Shows the children of a named child device of the owner as a live list of model objects. Add
 * attaches a device of the item type's name to that same child. The child is looked up twice at
 * construction: once kept for Add, once to bind the entity.
 */
using System.Reflection;

using NreAPI;

namespace Solbetia.CompositionHost
{
    internal class ModelCollection<TItemType> : ModelCollectionBase<TItemType> where TItemType : class
    {
        private string _deviceName;

        private IDevice _collectionDevice;

        private BoundEntity2<TItemType> _entity;

        public ModelCollection(IModelBase owner, PropertyInfo propertyInfo, string deviceName)
            : base(owner, propertyInfo)
        {
            _deviceName = deviceName;

            _collectionDevice = Owner.Device.Find(deviceName);

            ModelObjectFacotry<TItemType> factory = new ModelObjectFacotry<TItemType>(owner);
            _entity = BoundEntity2<TItemType>.CreateEntity(factory, Owner.Device.Find(deviceName).SourceDevice);

            Items = _entity.Content;
        }

        public override TItemType Add()
        {
            // always create in the right device (the device that has the collection)
            IDevice newDevice = _collectionDevice.Attach(ItemDeviceName); 
            // Post-add actions run before the new device's model object is fetched from the
            // entity.
            PostAdd(newDevice);
            return _entity.GetItem(newDevice.SourceDevice);
        }
    }

        
}
