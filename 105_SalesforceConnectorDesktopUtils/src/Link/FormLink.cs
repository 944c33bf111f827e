/*
 * Hosts an embedded browser under a button bar and forwards every click and every completed
 * navigation to a LinkPresenter. The presenter decides what happens and calls back through the
 * ILinkView members. Initialize must run before the dialog is shown, because each handler calls
 * the presenter stored there and the first page comes from the starting Uri it saves.
 * ShowLinkDialog blocks until CloseDialog closes the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SalesforceConnectorDesktopUtils.Link
{
    /// <summary>
    /// The link dialog: a browser on the CRM where the user opens a record and presses Select.
    /// </summary>
    public class FormLink : Form, ILinkView
    {
        /// <summary>
        /// Script errors raised by the CRM pages are suppressed so they do not interrupt browsing
        /// with error dialogs.
        /// </summary>
        private readonly WebBrowser _browser = new WebBrowser { Dock = DockStyle.Fill, ScriptErrorsSuppressed = true };
        /// <summary>
        /// Starts with no text, tooltip or set enabled state; Initialize supplies all three.
        /// </summary>
        private readonly Button _buttonSelect = new Button { Name = "buttonSelect", AutoSize = true };
        private readonly ToolTip _toolTip = new ToolTip();
        private LinkPresenter _presenter;
        private Uri _startingUri;

        public FormLink()
        {
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(900, 650);
            Text = "Link to salesforce.com";
            FlowLayoutPanel bar = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 34 };
            Button back = new Button { Text = "Back" }, forward = new Button { Text = "Forward" }, help = new Button { Text = "Help" }, cancel = new Button { Text = "Cancel" };
            back.Click += (s, e) => _presenter.OnBack();
            forward.Click += (s, e) => _presenter.OnForward();
            help.Click += (s, e) => _presenter.OnHelp();
            cancel.Click += (s, e) => _presenter.OnCancel();
            _buttonSelect.Click += (s, e) => _presenter.OnSelect();
            bar.Controls.AddRange(new Control[] { back, forward, _buttonSelect, help, cancel });
            // Each completed navigation hands the new URL to the presenter, which enables or
            // disables Select for that page.
            _browser.Navigated += (s, e) => _presenter.OnNavigated(e.Url);
            Controls.Add(_browser);
            Controls.Add(bar);
            // The first page loads only once the dialog is on screen, using the Uri that
            // Initialize stored; with none stored the browser stays blank.
            Shown += (s, e) => { if (_startingUri != null) _browser.Navigate(_startingUri); };
        }

        public void Initialize(LinkPresenter presenter, string selectButtonText, string selectButtonTooltip, Uri startingUri, bool enableButton)
        {
            _presenter = presenter;
            SelectedButtonText = selectButtonText;
            SelectedButtonTooltip = selectButtonTooltip;
            _startingUri = startingUri;
            EnableSelectedButton = enableButton;
        }

        public void ShowLinkDialog() { ShowDialog(); }
        public bool EnableSelectedButton { set { _buttonSelect.Enabled = value; } }
        public string SelectedButtonTooltip { set { _toolTip.SetToolTip(_buttonSelect, value); } }
        public string SelectedButtonText { set { _buttonSelect.Text = value; } }
        /// <summary>
        /// Reading gives the browser's current address; setting starts a navigation whose Navigated
        /// event later reaches the presenter.
        /// </summary>
        public Uri URI { get { return _browser.Url; } set { _browser.Navigate(value); } }
        public void GoBack() { _browser.GoBack(); }
        public void GoForward() { _browser.GoForward(); }
        public void ShowErrorMessage(string text, string caption) { MessageBox.Show(this, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error); }
        public void CloseDialog() { Close(); }
        public void RunHelp(string binPath) { DaldeTix.HelpManager.RunHelp("Salesforce Link"); }
    }
}
