/*
 * A four-step customizer wizard for the SharePoint adapter, built on FormCustomizerBase and kept
 * as one static form instance. Init has to run before InitCustomizer, because the data manager,
 * every screen and the stored credentials are taken from the manager and Context it saves.
 * GetInstance creates the form on first use. If creation fails, it undoes the attempt, closes the
 * wait window and returns null. InitCustomizer builds the four screens, registers them by step
 * index and records the site URL and credentials in static CustomizerDataManager fields.
 * CloseCustomizer either rebuilds the screens or clears all static state, so the next GetInstance
 * creates a new form.
 */
namespace SharePointConnectorDesktopUtils.ui.customizer
{
    using QuaraVo.ui;
    using QuaraVo.ui.customizer;
    using RenveRix.common;
    using RenveRix.common.xml;
    using JalreTix;
    using JalreTix.Analytics;
    using SharePointConnector;
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Consts = RenveRix.common.Consts;

    public class FormCustomizer : FormCustomizerBase
    { 
        /*--------------------------Variables Region--------------------------*/

        private CustomizerDataManager _dataManager;


        /// <summary>
        /// The single form instance. It is null before the first successful GetInstance, after a
        /// failed creation and after CloseCustomizer(false).
        /// </summary>
        private static FormCustomizer _me;

        /// <summary>
        /// The screens are static so the static accessors below can hand them to other code without
        /// a form reference. InitCustomizer sets them and CloseCustomizer(false) clears them.
        /// </summary>
        private static GeneralSettingsScreen _generalSettingsScreen;

        private static AttachmentsScreen _attachments;

        private static AdvancedScreen _advanced;

        private static SummaryScreen _summary;

        /// <summary>
        /// Set only by Init. It is shared by the data manager, the first three screens and each
        /// XmlGenerator.
        /// </summary>
        private static SharePointECMImpl _manager;

        /*----------------------------AccessorsRegion-------------------------*/

        public static GeneralSettingsScreen GeneralSettingsScreen
        {
            get { return _generalSettingsScreen; }
        }

        public static AttachmentsScreen AttachmentsScreen
        {
            get { return _attachments; }
        }

        public static AdvancedScreen AdvancedScreen
        {
            get { return _advanced; }
        }
        public static SummaryScreen SummaryScreen
        {
            get { return _summary; }
        }

        /*--------------------------Static Methods Region-----------------------*/

        public static void Init(SharePointECMImpl manager, Context ctx)
        {
            // Context is a static member reached from a static method, so this value applies to
            // whichever form instance is created later.
            _manager = manager;
            Context = ctx;
        }

        /*--------------------------Constructor Region---------------------------*/

        private FormCustomizer(string ecmXmlPath): base(ecmXmlPath, "Solbetia adapter for SharePoint", SharePointInfra.HandleSharePointException, Consts.ConnectorType.ECM, true)
        {
            UpdateZOrder();
        }


        /*--------------------------Methods Region------------------------------*/

        #region Initialize Form Region

        public static bool IsInit()
        {
            // True from a successful GetInstance until CloseCustomizer(false) or a failed creation
            // resets _me.
            return (_me != null);
        }


        public static FormCustomizer GetInstance(string sysXmlPath)
        {
            try
            {
                // sysXmlPath is used only on the call that creates the form. Later calls return
                // the existing instance whatever path they pass.
                if (_me == null)
                {
                    _me = new FormCustomizer(sysXmlPath);
                }

                return _me;
            }
            catch (Exception ex)
            {
                // Resetting _me lets the next GetInstance try to create the form again instead of
                // returning a half-built one.
                _me = null;
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                if (_waitWindowMsg != null)
                {
                    // WinForms controls must be touched from the thread that owns them, so Close
                    // is marshalled through Invoke when the wait window belongs to another thread.
                    if (!_waitWindowMsg.InvokeRequired)
                    {
                        _waitWindowMsg.Close();
                    }
                    else
                    {
                        _waitWindowMsg.Invoke(new WaitWindowCloseDelegate(_waitWindowMsg.Close));
                    }
                }
                string errorMessage = @"Failed to open Customizer of Solbetia adapter for SharePoint" + ".\n" +
                                        "Note: Please check your internet connection.";
                // MessageBox with Error and Ok buttons
                MessageBox.Show(Helper.Instance.ForgroundWindow, errorMessage, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

                ElterixLogger.Instance.DefaultLogger.WriteError("Close the Customizer");
                // Callers must handle null, which means the customizer did not open.
                return null;
            }
        }

        #endregion

        public override void ClearCache(string sysXmlPath)
        {
        }

        public override void InitCustomizer()
        {
            try
            {
                // The data manager is created before the screens, from the same system XML path,
                // manager and Context.
                _dataManager = new CustomizerDataManager(_sysXmlPath, _manager, Context);

                _generalSettingsScreen = new GeneralSettingsScreen(_sysXmlPath, _manager);
                _generalSettingsScreen.Initialize("General Settings", "(Step 1 of 4)");

                _attachments = new AttachmentsScreen(_sysXmlPath, _manager, Context);
                _attachments.Initialize("Attachments", "(Step 2 of 4)");

                _advanced = new AdvancedScreen(_sysXmlPath, _manager, Context);
                _advanced.Initialize("Advanced", "Step 3 of 4");

                _summary = new SummaryScreen(_sysXmlPath, Context);
                _summary.Initialize("Summary", "(Step 4 of 4)");

                // Keys 0 to 3 give the wizard order: general settings, attachments, advanced,
                // summary.
                _screens.Add(0, _generalSettingsScreen);
                _screens.Add(1, _attachments);
                _screens.Add(2, _advanced);
                _screens.Add(3, _summary);

                // The site URL is read once and stored as both the original and the current URL,
                // so the two start out equal.
                string sharePointSiteUrl = new ECMXml(_sysXmlPath).TargetUrl;
                SharePointConnectorDesktopUtils.ui.customizer.CustomizerDataManager.OriginalSharePointURL = sharePointSiteUrl;
                SharePointConnectorDesktopUtils.ui.customizer.CustomizerDataManager.CurrentSharePointURL = sharePointSiteUrl;
                SharePointConnectorDesktopUtils.ui.customizer.CustomizerDataManager.OriginalCredentials = _manager.UserCredentials;

                FormClosing += FormCustomizer_FormClosing;
            }
            catch (Exception ex)
            {
                // Failures are logged and passed on to the caller, so the wizard never opens with screens unset.
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                throw;
            }
        }

        void FormCustomizer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close with an undetermined reason is cancelled and the dialog result cleared. Any
            // other close reason ends the dialog with OK.
            if (e.CloseReason == CloseReason.None)
            {
                e.Cancel = true;
                DialogResult = DialogResult.None;
            }
            else
            {
                DialogResult = DialogResult.OK;
            }
        }

        public override void CloseCustomizer(bool init)
        {
            try
            {
                // The wait cursor is put back in the finally block, so it is restored even when
                // closing or rebuilding fails.
                Cursor.Current = Cursors.WaitCursor;

                ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Close");

                // Usage is reported only for a successful customization, and before Close runs.
                if (WasCustomizeSuccess)
                {
                    SendDataToUsageTracker();
                }

                Close();

                // With init true, the screens are rebuilt on the same instance. Otherwise every
                // static reference is dropped, and IsInit then returns false.
                if (init)
                {
                    InitCustomizer();
                }
                else
                {
                    _wizardManager = null;
                    _dataManager = null;
                    _generalSettingsScreen = null;
                    _attachments = null;
                    _advanced = null;
                    _summary = null;
                    _screens = null;
                    _me = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so callers of CloseCustomizer see no
                // exception.
                ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void SendDataToUsageTracker()
        {
            if (UsageTracker.Instance.IsUsageTrackerEnabled() == false)
            {
                return;
            }

            GeneralSettingsData generalSettings = null;
            // The screen fills generalSettings through the ref parameter, and the next line reads
            // it without a null check.
            _generalSettingsScreen.ExchangeData(ref generalSettings, false);
            if (generalSettings.AutomaticPathCreationData != null) // Check if this is automatic way
            {
                // A non-null automatic block means automatic path creation, which reports two
                // events. Manual mode reports the landing-page event instead, and the last three
                // events are sent in both modes.
                UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "SharePoint settings - Project path fields");
                UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "SharePoint settings - CheckIn type");
            }
            else
            {
                UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "SharePoint settings - landing page url");
            }

            UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "SharePoint settings - Configset");
            UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "SharePoint settings - Reports");
            UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "SharePoint settings - Project metadata");
        }

        /*-------------------------Properties Region-------------------------*/

        public override DataManagerBase DataManager
        {
            get { return _dataManager; }
        }

        public override string DefaultWaitMessage
        {
            get { return "Connecting to SharePoint."; }
        }

        public override string HelpHtmlPage
        {
            get { return "/techguide/Solbetia_Adapter_for_SharePoint.htm"; }
        }

        public override void InitSystemXmlObject()
        {
        }

        public override XmlGeneratorBase XmlGenerator
        {
            // Each read creates a new generator bound to the current Context and manager.
            get { return new XmlGenerator(Context, _manager); }
        }

        /*-------------------------Designer Methods Region-------------------*/

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormCustomizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(645, 486);
            this.Name = "FormCustomizer";
            this.Controls.SetChildIndex(this.PanelMain, 0);
            this.Controls.SetChildIndex(this.ButtonNext, 0);
            this.Controls.SetChildIndex(this.ButtonBack, 0);
            this.Controls.SetChildIndex(this.checkBoxProtectedPassword, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public static void EnableRefreshButton(bool enable)
        {
            // ButtonRefresh is reached from a static method, so it is a static member shared by
            // every form instance.
            ButtonRefresh.Enabled = enable;
        }

        public void HandleErrorException(System.Exception ex)
        {
            ElterixLogger.Instance.DefaultLogger.WriteError(ex);

            string msgToDisplay = "";
            // HandleSharePointException may overwrite both the message and the return code through
            // the ref parameters.
            Consts.ReturnCode errCode = 0;

            SharePointInfra.HandleSharePointException(ex, ref msgToDisplay, ref errCode, "");

            // If SharePointInfra produced no text, the raw exception message is shown instead.
            if (string.IsNullOrEmpty(msgToDisplay))
            {
                msgToDisplay = ex.Message;
            }

            // The error is always logged, but the message box appears only while a form instance
            // exists.
            if (_me != null)
            {
                MessageBox.Show(this, msgToDisplay, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ElterixLogger.Instance.DefaultLogger.WriteError("Close the Customizer");
            }
        }
    }
}
