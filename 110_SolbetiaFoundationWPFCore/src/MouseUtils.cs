/*
 * SetWaitCursor shows the wait cursor until the returned object is disposed.
 */
using System;
using System.Windows.Input;

namespace Solbetia.Foundation.WPF.Core {
    public static class MouseUtils {
        public static IDisposable SetWaitCursor() { return new MouseMonitor(); }

        #region nested classes
        class MouseMonitor : IDisposable {
            Cursor oldCursor;

            public MouseMonitor() {
                // The saved override may be null. Restoring it on dispose lets nested scopes
                // unwind correctly when they are disposed in reverse order.
                oldCursor = Mouse.OverrideCursor;
                Mouse.OverrideCursor = Cursors.Wait;
            }

            public void Dispose() {
                Mouse.OverrideCursor = oldCursor;
                oldCursor = null;
            }
        }
        #endregion
    }
}
