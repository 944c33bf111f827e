/*
 * Base user control that gives itself the DevExpress Office2010Silver theme when constructed.
 */
using DevExpress.Xpf.Core;
using System.Windows.Controls;

namespace Solbetia.WpfControls.Base
{
    public class ElterixUserControl : UserControl
    {
        public ElterixUserControl()
        {
            ThemeManager.SetTheme(this, Theme.Office2010Silver);
        }
    }
}
