/*
 * Button that sets DefaultStyleKey to its own type so it gets its own style.
 */
using System.Windows.Controls;

namespace DevExpress.Xpf.WindowsUI.Internal {
    public class HamburgerSubMenuPaneBackButton : Button {
        public HamburgerSubMenuPaneBackButton() {
            DefaultStyleKey = typeof(HamburgerSubMenuPaneBackButton);
        }
    }
}
