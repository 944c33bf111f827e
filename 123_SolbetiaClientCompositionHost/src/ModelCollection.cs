/*
 * Collection of models bound to the content of one named child device of the owner's device. Items
 * come from a bound entity whose factory builds each model with the owner as its parent. Add
 * attaches a new device, runs the post-add steps, and then returns the entity's model for that
 * device.
 */
using System;
using System.Reflection;
using NreAPI;

namespace Solbetia.Client.CompositionHost
{
    internal class ModelCollection<TItemType> : ModelCollectionBase<TItemType>
        where TItemType : class
    {
        #region Members
        private String _deviceName;
        private IDevice _collectionDevice;
        private NreAPI.BoundEntity2<TItemType> _entity;
        #endregion

        #region Constructors

        public ModelCollection(IModelBase owner, PropertyInfo propertyInfo, string deviceName)
            : base(owner, propertyInfo)
        {
            _deviceName = deviceName;
            _collectionDevice = this.Owner.Device.Find(deviceName);            
            ModelObjectFacotry<TItemType> objFactory = new ModelObjectFacotry<TItemType>(owner);
            _entity = BoundEntity2<TItemType>.CreateEntity(objFactory, this.Owner.Device.Find(deviceName).SourceDevice);
            Items = _entity.Content;
        }

        #endregion

        #region Methods

        public override TItemType Add()
        {
            IDevice newDevice = _collectionDevice.Attach(this.ItemDeviceName);
            // Post-add runs before the model is fetched, so the returned model sees the device
            // after the post-add actions.
            base.PostAdd(newDevice);
            TItemType item = _entity.GetItem(newDevice.SourceDevice); 
            return item;
        }
        #endregion
    }
}
