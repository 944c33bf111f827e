/*
 * Holds at most one LayoutConstraintsControl in a lazily created shared instance and forwards a
 * LayoutManager to it for callback subscription. A control must be registered with
 * Subscribe(control, true) before Subscribe(layoutManager) has any effect; while none is
 * registered, that call does nothing.
 */
namespace SynoFen
{
    internal class LayoutManagerInvoker
    {
        private static LayoutManagerInvoker _Instance = null;
        public static LayoutManagerInvoker Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new LayoutManagerInvoker();
                }
                return _Instance;
            }

        }

        private LayoutManagerInvoker()
        {
            this._ConstraintsControl = null;
        }
        private LayoutConstraintsControl _ConstraintsControl { get; set; } = null;
        /// <summary>
        /// Passing false clears the registration whatever control is given, so later layout
        /// managers are no longer forwarded to any control.
        /// </summary>
        public void Subscribe(LayoutConstraintsControl layoutConstraints, bool bVal)
        {
            if (bVal == true)
            {
                this._ConstraintsControl = layoutConstraints;
            }
            else
            {
                this._ConstraintsControl = null;
            }

        }
        public void Subscribe(LayoutManager layoutManager)
        {
            if (this._ConstraintsControl != null)
            {
                this._ConstraintsControl.SubscribeToCallbacks(layoutManager);
            }
        }

    }
}
