/*
 * Hosts the SharePoint customizer wizard as one shared form with three screens: general settings,
 * attachments and summary. Init must be called first to store the manager and context. GetInstance
 * then creates or returns the one form, and InitCustomizer builds the data manager and screens and
 * records the site URL and credentials in CustomizerDataManager's static properties. The screens
 * are exposed statically so the data manager and other screens can reach them. CloseCustomizer
 * either rebuilds everything for another run or clears the static references so the next
 * GetInstance starts fresh.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

using JalreTix;
using JalreTix.ElterixSecurity;
using JalreTix.Analytics;
using RenveRix.common;
using RenveRix.common.xml;
using static RenveRix.common.xml.ECMXml;
using QuaraVo;
using QuaraVo.ui.customizer;
using QuaraVo.ui.customizer.AgentsMappingScreen;

namespace SharePointConnector.ui.customizer
{
    public class FormCustomizer : FormCustomizerBase
    {
        /// <summary>
        /// The single form instance; it is reset to null after a failed creation or a final close.
        /// </summary>
        private static FormCustomizer _me = null;
        // General Settings Screen
        private static GeneralSettingsScreen _generalSettingsScreen = null;
        private static AttachmentsScreen _attachments = null;
        private static SummaryScreen _summary = null;

        private CustomizerDataManager _dataManager;
        /// <summary>
        /// Set by Init and passed on to the data manager, the screens and the XML generator.
        /// </summary>
        private static SharePointECMImpl _manager;

        public static GeneralSettingsScreen GeneralSettingsScreen { get { return _generalSettingsScreen; } }
        public static AttachmentsScreen AttachmentsScreen { get { return _attachments; } }
        public static SummaryScreen SummaryScreen { get { return _summary; } }

        public static void Init(SharePointECMImpl manager, Context ctx)
        {
            _manager = manager;
            Context = ctx;
        }

        /// <summary>
        /// Private, so instances come only from GetInstance.
        /// </summary>
        private FormCustomizer(string ecmXmlPath) : base(ecmXmlPath, "Solbetia adapter for SharePoint", SharePointInfra.HandleSharePointException, Consts.ConnectorType.ECM, true)
        {
            UpdateZOrder();
        }

        public static FormCustomizer GetInstance(string sysXmlPath)
        {
            try
            {
                // Creates the form lazily on the first call; later calls return the same instance
                // until CloseCustomizer clears it.
                if (_me == null)
                {
                    _me = new FormCustomizer(sysXmlPath);
                }

                return _me;
            }
            catch (Exception ex)
            {
                // A failed construction leaves no instance, so the next call tries again; this
                // call returns null, and callers must check for it.
                _me = null;
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                if (_waitWindowMsg != null)
                {
                    // The wait window may belong to another thread, so it is closed through Invoke
                    // when that is required.
                    if (_waitWindowMsg.InvokeRequired)
                    {
                        _waitWindowMsg.Invoke((WaitWindowCloseDelegate)_waitWindowMsg.Close);
                    }
                    else
                    {
                        _waitWindowMsg.Close();
                    }
                }

                string msg = "Failed to open Customizer of Solbetia adapter for SharePoint.\nNote: Please check your internet connection.";
                MessageBox.Show(Helper.Instance.ForgroundWindow, msg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ElterixLogger.Instance.DefaultLogger.WriteError("Close the Customizer");
                return null;
            }
        }

        public override void ClearCache(string sysXmlPath)
        {

        }

        /// <summary>
        /// Exceptions are logged and passed on to the caller, so the wizard never opens with some
        /// screens or static URLs unset.
        /// </summary>
        public override void InitCustomizer()
        {
            try
            {
                // The data manager is created before the screens; its constructor stores the
                // manager and context and clears the shared attribute collections that
                // GeneralSettingsData later fills.
                _dataManager = new CustomizerDataManager(_sysXmlPath, _manager, Context);

                // General Settings
                _generalSettingsScreen = new GeneralSettingsScreen(_sysXmlPath, _manager);
                _generalSettingsScreen.Initialize("General Settings", "(Step 1 of 3)");

                // Attachments
                _attachments = new AttachmentsScreen(_sysXmlPath, _manager, Context);
                _attachments.Initialize("Attachments", "(Step 2 of 3)");

                // Summary
                _summary = new SummaryScreen(_sysXmlPath, Context);
                _summary.Initialize("Summary", "(Step 3 of 3)");

                // Keys 0 to 2 give the wizard's step order, matching the step labels above.
                _screens.Add(0, _generalSettingsScreen);
                _screens.Add(1, _attachments);
                _screens.Add(2, _summary);

                // Read after the screens, so the static URLs are set only once every screen has
                // been built; CurrentSharePointURL starts equal to the original URL.
                SharePointXml sp = new SharePointXml(_sysXmlPath);

                // Update static members
                CustomizerDataManager.OriginalSharePointURL = sp.TargetUrl;
                CustomizerDataManager.CurrentSharePointURL = sp.TargetUrl;
                CustomizerDataManager.OriginalCredentials = _manager.UserCredentials;
            }
            catch (Exception ex)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
                // Rethrown after logging. CloseCustomizer catches the exception when it calls this
                // method, so a failed rebuild there is only logged.
                throw;
            }
        }

        public override void CloseCustomizer(bool init)
        {
            try
            {
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Close");

                // Usage events are sent only after a successful customization.
                if (WasCustomizeSuccess)
                {
                    // Send data to UsagaTracker
                    SendDataToUsageTracker();
                }

                Close();

                // With init true, the data manager and screens are rebuilt for another run of the
                // same form; with false, every static reference is dropped so the next GetInstance
                // builds a new form.
                if (init)
                {
                    InitCustomizer();
                }
                else
                {
                    //Set all static references to null before closing'
                    _wizardManager = null;
                    _dataManager = null;
                    _generalSettingsScreen = null;
                    _attachments = null;
                    _summary = null;
                    _screens = null;
                    _me = null;
                }
            }
            catch (Exception ex)
            {
                // Errors here are logged and not rethrown, and the finally block restores the
                // cursor either way.
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Records five fixed one-time events in the Collaboration category, one per settings area,
        /// with the same names on every call.
        /// </summary>
        private void SendDataToUsageTracker()
        {
            GeneralSettingsData genSet = null;
            _generalSettingsScreen.ExchangeData(ref genSet, false);

            UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "SharePoint settings - Project path fields");
            UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "SharePoint settings - CheckIn type");
            UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "SharePoint settings - Configset");
            UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "SharePoint settings - Reports");
            UsageTracker.Instance.TrackOneTimeEvent("Collaboration", "SharePoint settings - Project metadata");
        }

        public override DataManagerBase DataManager
        {
            get
            {
                return _dataManager;
            }
        }

        public override string DefaultWaitMessage 
        { 
            get
            {
                return "Connecting to SharePoint.";
            }
        }

        public override string HelpHtmlPage
        {
            get 
            {
                return "";
            }
        }

        public override void InitSystemXmlObject()
        {
        }

        public override XmlGeneratorBase XmlGenerator 
        {
            get
            {
                // A new generator is created on each read, built from the current Context and
                // manager.
                return new XmlGenerator(Context, _manager);
            }
        }

        /// <summary>
        /// Designer layout for a 645 by 486 client area. Each SetChildIndex call with 0 moves a
        /// control to the front, so the control set last, the protected-password checkbox, ends up
        /// front-most.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FormCustomizer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(645, 486);
            this.Name = "FormCustomizer";
            this.TopMost = false;
            this.Controls.SetChildIndex(this.PanelMain, 0);
            this.Controls.SetChildIndex(this.ButtonNext, 0);
            this.Controls.SetChildIndex(this.ButtonBack, 0);
            this.Controls.SetChildIndex(this.checkBoxProtectedPassword, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public static void EnableRefreshButton(bool enable)
        {
            // Static, so screens can toggle the base form's refresh button without holding the
            // form instance.
            ButtonRefresh.Enabled = enable;
        }

        public void HandleErrorException(Exception ex)
        {
            ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            string errMsg = "";
            Consts.ReturnCode rc = Consts.ReturnCode.Success;
            // HandleSharePointException turns the exception into a message and a return code; if
            // it yields no message, the exception's own message is shown instead.
            SharePointInfra.HandleSharePointException(ex, ref errMsg, ref rc, "");
            if (String.IsNullOrEmpty(errMsg))
            {
                errMsg = ex.Message;
            }
            // The message box appears only while a form instance exists; otherwise the error is
            // only logged.
            if (_me != null)
            {
                MessageBox.Show(this, errMsg, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ElterixLogger.Instance.DefaultLogger.WriteError("Close the Customizer");
            }
        }
   }
}
