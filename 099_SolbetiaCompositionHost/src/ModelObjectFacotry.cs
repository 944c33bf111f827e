/*
 * Supplies the bound entity with unbound model objects whose Parent is the owning model, so scope
 * lookups can climb from them.
 */
using NreAPI;
using ElterixAPI;

namespace Solbetia.CompositionHost
{
    // simply creates a new instance of the model object.
    internal class ModelObjectFacotry<T> : BoundObjectFactory2<T> where T : class
    {
        private IModelBase _owner;

        public ModelObjectFacotry(IModelBase owner)
        {
            _owner = owner;
        }

        protected override T GenerateObject()
        {
            // The typed null selects the IDevice overload of Create, so no DeviceProxy is built
            // around a null device.
            IDevice device = null;
            T modelObject = RuntimeModelFactory.Create<T>(device);

            ((IModelBase)modelObject).Parent = _owner;

            return modelObject;
        }
    }
}
