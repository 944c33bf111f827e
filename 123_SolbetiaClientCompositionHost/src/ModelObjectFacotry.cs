/*
 * Object factory for the bound entity: each model it generates is created with no device and given
 * the owner model as its parent, so items can reach the collection's owner.
 */
using NreAPI;

namespace Solbetia.Client.CompositionHost
{
    internal class ModelObjectFacotry<T> : BoundObjectFactory2<T>
        where T : class
    {
        #region Members
        private IModelBase _owner;
        #endregion

        #region Constructors

        public ModelObjectFacotry(IModelBase owner)
        {
            _owner = owner;
        }

        #endregion

        #region BoundObjectFactory2 Overrides

        protected override T GenerateObject()
        {
            IDevice device = null;
            T item = RuntimeModelFactory.Create<T>(device);
            (item as IModelBase).Parent = _owner;
            return item;
        }

        #endregion
    }
}
