using System;
using System.Windows.Forms;

namespace SharePointConnectorDesktopUtils.ui.customizer
{
    /// <summary>
    /// Loads a page in a browser that is never shown, so its document can be read. The dialog
    /// closes with OK once the page is loaded, or Abort when it cannot be loaded.
    /// </summary>
    public class HiddenSharePointWebBrowser : Form
    {
        public WebBrowser TheWebBrowser { get; private set; }

        public HiddenSharePointWebBrowser(Uri url)
        {
            ShowInTaskbar = false;
            Opacity = 0;
            WindowState = FormWindowState.Minimized;
            TheWebBrowser = new WebBrowser { ScriptErrorsSuppressed = true };
            TheWebBrowser.DocumentCompleted += (s, e) => DialogResult = DialogResult.OK;
            Controls.Add(TheWebBrowser);
            Load += (s, e) =>
            {
                try { TheWebBrowser.Navigate(url); }
                catch (Exception) { DialogResult = DialogResult.Abort; }
            };
        }
    }
}
