// Stands in for DevExpress.Xpf.WindowsUI.Automation peers of the hamburger menu: plain framework-element peers.
using System.Windows;
using System.Windows.Automation.Peers;

namespace DevExpress.Xpf.WindowsUI.Automation
{
    public class HamburgerMenuSelectableButtonAutomationPeer<T> : FrameworkElementAutomationPeer where T : FrameworkElement
    {
        public HamburgerMenuSelectableButtonAutomationPeer(T owner) : base(owner)
        {
        }
    }

    public class HamburgerSubMenuAutomationPeer : FrameworkElementAutomationPeer
    {
        public HamburgerSubMenuAutomationPeer(FrameworkElement owner) : base(owner)
        {
        }
    }

    public class HamburgerSubMenuPaneAutomationPeer : FrameworkElementAutomationPeer
    {
        public HamburgerSubMenuPaneAutomationPeer(FrameworkElement owner) : base(owner)
        {
        }
    }
}
