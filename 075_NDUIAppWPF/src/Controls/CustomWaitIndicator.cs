/*
 * Defines a bare control whose whole appearance comes from a default style keyed to its own type.
 */
using DevExpress.Xpf.Utils;
using System.Windows;
using System.Windows.Controls;

namespace NDUIApp.WPF.Controls
{
    public class CustomWaitIndicator : Control
    {
        public CustomWaitIndicator()
        {
            ControlExtensions.SetDefaultStyleKey(this, typeof(CustomWaitIndicator));
        }
    }
}
