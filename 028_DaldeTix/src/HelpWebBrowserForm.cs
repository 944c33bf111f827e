using System.IO;
using System.Windows.Forms;

namespace DaldeTix
{
    /// <summary>
    /// Help window: shows one topic of the user help, opened inside the help's main page
    /// (main page#topic), read from the local help folder or from the help server.
    /// </summary>
    public class HelpWebBrowserForm : Form
    {
        private readonly WebBrowser m_browser;

        public HelpWebBrowserForm(string htmPath, Consts.HelpMode mode)
        {
            string mainPage = mode == Consts.HelpMode.Local
                ? Path.Combine(HelpUtility.RelativePathForHelpFile, Consts.MAIN_HELPFILE_LOCATION.Replace('\\', Path.DirectorySeparatorChar))
                : Consts.SERVER_HELPFILE_LOCATION;
            Address = string.IsNullOrEmpty(htmPath) ? mainPage : mainPage + "#" + htmPath;

            Text = "Help";
            Width = 1000;
            Height = 750;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            m_browser = new WebBrowser { Dock = DockStyle.Fill };
            Controls.Add(m_browser);
            Load += (s, e) => m_browser.Navigate(Address);
        }

        /// <summary>
        /// The page the window shows.
        /// </summary>
        public string Address { get; private set; }
    }
}
