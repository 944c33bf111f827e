// Stands in for DevExpress.Data.Utils.WeakEventHandler: an event handler that holds its owner weakly, calls the
// owner while it lives and detaches itself from the sender once the owner is gone.
using System;

namespace DevExpress.Data.Utils
{
    public class WeakEventHandler<TOwner, TEventArgs, THandler> where TOwner : class
    {
        private readonly WeakReference _owner;
        private readonly Action<TOwner, object, TEventArgs> _onEvent;
        private readonly Action<WeakEventHandler<TOwner, TEventArgs, THandler>, object> _onDetach;

        public WeakEventHandler(TOwner owner, Action<TOwner, object, TEventArgs> onEventAction,
            Action<WeakEventHandler<TOwner, TEventArgs, THandler>, object> onDetachAction,
            Func<WeakEventHandler<TOwner, TEventArgs, THandler>, THandler> createHandlerFunction)
        {
            _owner = new WeakReference(owner);
            _onEvent = onEventAction;
            _onDetach = onDetachAction;
            Handler = createHandlerFunction(this);
        }

        public THandler Handler { get; private set; }

        public void OnEvent(object sender, TEventArgs e)
        {
            var owner = (TOwner)_owner.Target;
            if (owner != null)
                _onEvent(owner, sender, e);
            else
                _onDetach(this, sender);
        }
    }
}
