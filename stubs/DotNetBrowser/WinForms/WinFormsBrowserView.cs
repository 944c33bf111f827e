// Stands in for DotNetBrowser's Windows Forms view: a plain control over the browser; nothing is drawn.
using System.Windows.Forms;

namespace DotNetBrowser.WinForms
{
    public class WinFormsBrowserView : UserControl, BrowserView
    {
        public WinFormsBrowserView(Browser browser)
        {
            Browser = browser;
            Dock = DockStyle.Fill;
        }

        public Browser Browser { get; }
    }
}
