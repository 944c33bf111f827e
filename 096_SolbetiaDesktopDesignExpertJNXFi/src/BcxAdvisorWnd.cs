using DotNetBrowser;
using DotNetBrowser.WinForms;
using Solbetia.DXHubDAL;
using System;
using System.Linq;
using System.Windows.Forms;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    // windows form to display the browser and interact with it
    public partial class BcxAdvisorWnd : Form
    {
        public BrowserView BrowserView { get; set; } // browser view, allows us to interact with the browser

        private string URL; // URL for the BCX Advisor
        private string _auth; // authorization header retrieved from HubDAL

        // constructor, takes in the auth header as a parameter for use with the network delegate
        public BcxAdvisorWnd(string auth)
        {
            _auth = auth;
            
            InitializeComponent();

            URL = HubDAL.GetInstance().GetBcxAdvisorUrl();

            // sets the chromium switch for debugging
#if DEBUG
            BrowserPreferences.SetChromiumSwitches("--remote-debugging-port=9222");
#endif

            BrowserContext context = BrowserContext.DefaultContext;
            context.NetworkService.NetworkDelegate = new BcxAdvisorNetDelegate(_auth); // network delegate

            Browser browser = BrowserFactory.Create(context);
            browser.CacheStorage.ClearCache();
            browser.GetLocalWebStorage().Clear();
            browser.CookieStorage.DeleteAll();

            var dataDir = context.DataDir;
            var cacheDir = context.CacheDir;

            // constructs the actual view
            BrowserView = new WinFormsBrowserView(browser);
            this.Controls.Add((System.Windows.Forms.Control)BrowserView);

        }

        // called when the form is loaded, loads the url
        private void BcxAdvisorWnd_Load(object sender, EventArgs e)
        {
            BrowserView.Browser.LoadURL(URL);
            var debugURL = BrowserView.Browser.GetRemoteDebuggingURL();
        }

        private void BcxAdvisorWnd_FormClosing(object sender, FormClosingEventArgs e)
        {

        }

        private void BcxAdvisorWnd_FormClosed(object sender, FormClosedEventArgs e)
        {

        }

        public static BrowserType BrowserType = BrowserType.HEAVYWEIGHT;
    }
}
