/*
 * Hosts the Salesforce settings wizard as one shared form. GetCustomizer builds that form on first
 * use and returns it until CloseCustomizer or a failed build clears it. Init must run first,
 * because it stores the CRM connection and the Context that InitCustomizer, ClearCache and the
 * error handler read. InitCustomizer builds the five screens into static fields and registers them
 * by key. It passes one CustomizerDataManager to the attribute and advanced screens so both work
 * on the same data.
 */
using System;
using System.Windows.Forms;
using QuaraVo;
using RenveRix.common;
using RenveRix.common.interfaces;
using QuaraVo.ui.customizer;
using System.Collections.Generic;
using RenveRix.common.xml;
using QuaraVo.ui;
using JalreTix;
using SalesforceConnector;
using static RenveRix.common.Consts;
using JalreTix.Analytics;

namespace SalesforceConnectorDesktopUtils.Customizer
{
    public partial class FormCustomizer : FormCustomizerBase
    {
        /// <summary>
        /// The screens are static, so the accessors below return whatever the last InitCustomizer
        /// or CloseCustomizer stored. After CloseCustomizer(false), every one of them is null.
        /// </summary>
        private static GeneralSettingsUserControl _settingsUC;

        private static SynchAttributesUserControl _synchAttributes;

        private static AttachmentsUserControl _attachments;

        private static AdvancedUserControl _advanced;

        private static SummaryUserControl _summary;

        /// <summary>
        /// Unlike the screens, this belongs to the instance, and the same object is handed to
        /// SynchAttributesUserControl and AdvancedUserControl. CloseCustomizer(false) sets it to
        /// null.
        /// </summary>
        private CustomizerDataManager _dataManager;

        /// <summary>
        /// GetCustomizer reads and fills this slot. HandleErrorException checks it for null to
        /// decide whether there is a form to show an error over and close.
        /// </summary>
        private static FormCustomizer _me;

        /// <summary>
        /// Set by Init. ClearCache, HandleErrorException and LandevoUserControl reach the
        /// SalesforceCore behind it through CRMUnderlineObject.
        /// </summary>
        internal static ICRM CRM;

        public override QuaraVo.ui.customizer.DataManagerBase DataManager
        {
            get
            {
                return this._dataManager;
            }
        }

        public override string DefaultWaitMessage
        {
            get
            {
                return "Retrieving data from salesforce.com.";
            }
        }

        /// <summary>
        /// Must run before InitCustomizer, which reads Context.SystemXmlPath.
        /// </summary>
        public static void Init(ICRM crm, ref Context context)
        {
            CRM = crm;
            FormCustomizerBase.Context = context;
        }

        /// <summary>
        /// The path argument is not used. Only a SalesforceCore behind CRM has its cache cleared;
        /// any other underlying object is left alone.
        /// </summary>
        public override void ClearCache(string sysXmlPath)
        {
            if (CRM.CRMUnderlineObject is SalesforceCore)
            {
                (CRM.CRMUnderlineObject as SalesforceCore).ClearCache();
            }
        }

        /// <summary>
        /// Later calls return the same form whatever path they pass. If construction throws, the
        /// slot is cleared, the error logged, the wait window closed and a top-most error box
        /// shown, and null comes back, so callers must check for null.
        /// </summary>
        public static FormCustomizer GetCustomizer(string sfXmlPath)
        {
            try
            {
                if (FormCustomizer._me == null)
                {
                    FormCustomizer._me = new FormCustomizer(sfXmlPath);
                }
                return FormCustomizer._me;
            }
            catch (Exception value)
            {
                FormCustomizer._me = null;
                ElterixLogger.Instance.DefaultLogger.WriteError(value);
                if (FormCustomizerBase._waitWindowMsg != null)
                {
                    // Close has to run on the wait window's own UI thread. From another thread it
                    // is marshalled with Invoke, which blocks until Close has run.
                    if (!FormCustomizerBase._waitWindowMsg.InvokeRequired)
                    {
                        FormCustomizerBase._waitWindowMsg.Close();
                    }
                    else
                    {
                        FormCustomizerBase._waitWindowMsg.Invoke(new FormCustomizerBase.WaitWindowCloseDelegate(FormCustomizerBase._waitWindowMsg.Close));
                    }
                }
                string message = "Failed to open Customizer of Solbetia adapter for salesforce.com.\nNote: Please check your internet connection.";
                // This is an exact, case-sensitive match on the whole message. Any other wording
                // gets the general connection hint.
                if (value.Message == "INVALID_OPERATION_WITH_EXPIRED_PASSWORD: The users password has expired, you must call SetPassword before attempting any other API operations")
                {
                    message = "Failed to open Customizer of Solbetia adapter for salesforce.com.\nYour salesforce.com password has expired. Please contact your administrator.";
                }
                TopMostMessageBox.Show(0L, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ElterixLogger.Instance.DefaultLogger.WriteError("Close the Customizer");
                return null;
            }
        }

        /// <summary>
        /// This method and GetSalesforceXml build a new object on every call; nothing is cached
        /// between calls.
        /// </summary>
        public static CRMXml GetCRMXmlObject(string sysXmlPath)
        {
            return new CRMXml(sysXmlPath);
        }

        public static SalesforceXml GetSalesforceXml(string sysXmlPath)
        {
            return new SalesforceXml(sysXmlPath);
        }

        public static GeneralSettingsUserControl GeneralSettingsScreen
        {
            get
            {
                return FormCustomizer._settingsUC;
            }
        }

        public static SynchAttributesUserControl SyncAttributesScreen
        {
            get
            {
                return FormCustomizer._synchAttributes;
            }
        }

        public static AttachmentsUserControl AttachmentsScreen
        {
            get
            {
                return FormCustomizer._attachments;
            }
        }

        public static AdvancedUserControl AdvancedScreen
        {
            get
            {
                return FormCustomizer._advanced;
            }
        }

        public static SummaryUserControl SummaryScreen
        {
            get
            {
                return FormCustomizer._summary;
            }
        }

        /// <summary>
        /// The data manager is built first because two of the screens take it in their
        /// constructors.
        /// </summary>
        public override void InitCustomizer()
        {
            ElterixLogger.Instance.DefaultLogger.WriteDebug("[Customizer] - Initializing Customizer");
            this._dataManager = new CustomizerDataManager(FormCustomizerBase.Context.SystemXmlPath);
            FormCustomizer._settingsUC = new GeneralSettingsUserControl();
            FormCustomizer._settingsUC.Init();
            FormCustomizer._synchAttributes = new SynchAttributesUserControl(this._dataManager);
            FormCustomizer._attachments = new AttachmentsUserControl(FormCustomizerBase.Context.SystemXmlPath);
            FormCustomizer._advanced = new AdvancedUserControl(FormCustomizerBase.Context.SystemXmlPath, this._dataManager);
            FormCustomizer._summary = new SummaryUserControl(FormCustomizerBase.Context.SystemXmlPath, this);
            this._wizardManager = null;
            FormCustomizer._me = null;
            // The dictionary is new on each call, so the Add calls cannot hit a duplicate key.
            // SortedDictionary enumerates by key, from 0 (general settings) to 4 (summary).
            this._screens = new SortedDictionary<int, UserControl>();
            this._screens.Add(0, FormCustomizer._settingsUC);
            this._screens.Add(1, FormCustomizer._synchAttributes);
            this._screens.Add(2, FormCustomizer._attachments);
            this._screens.Add(3, FormCustomizer._advanced);
            this._screens.Add(4, FormCustomizer._summary);
        }

        /// <summary>
        /// The wait cursor is restored in finally even when closing throws, and the exception is
        /// logged and rethrown. With init true, the screens and the data manager are rebuilt so the
        /// next open starts clean; with false, they are released. Both paths reset the wizard
        /// manager and the path and clear the singleton.
        /// </summary>
        public override void CloseCustomizer(bool init)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                ElterixLogger.Instance.DefaultLogger.WriteInfo("[Customizer] - Close");
                if (WasCustomizeSuccess)
                {
                    SendDataToUsageTracker();
                }
                base.Close();
                if (init)
                {
                    // Unlike InitCustomizer, this rebuild keeps the existing AdvancedUserControl
                    // and does not call Init on the new general settings screen.
                    FormCustomizer._settingsUC = new GeneralSettingsUserControl();
                    FormCustomizer._synchAttributes = new SynchAttributesUserControl(this._dataManager);
                    FormCustomizer._attachments = new AttachmentsUserControl(FormCustomizerBase.Context.SystemXmlPath);
                    FormCustomizer._summary = new SummaryUserControl(FormCustomizerBase.Context.SystemXmlPath, this);
                    if (this._wizardManager != null)
                    {
                        this._wizardManager.Init();
                    }
                    this._wizardManager = null;
                    this._sysXmlPath = "";
                    this._dataManager = new CustomizerDataManager(FormCustomizerBase.Context.SystemXmlPath);
                    FormCustomizer._me = null;
                }
                else
                {
                    FormCustomizer._settingsUC = null;
                    FormCustomizer._synchAttributes = null;
                    FormCustomizer._attachments = null;
                    FormCustomizer._advanced = null;
                    FormCustomizer._summary = null;
                    if (this._wizardManager != null)
                    {
                        this._wizardManager.Init();
                    }
                    this._wizardManager = null;
                    this._sysXmlPath = "";
                    this._dataManager = null;
                    FormCustomizer._me = null;
                }
            }
            catch (Exception value)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(value);
                throw;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        
        private void SendDataToUsageTracker()
        {

            // Nothing is sent while tracking is off, and the only caller reaches this after a
            // successful customization.
            if (!UsageTracker.Instance.IsUsageTrackerEnabled())
            {
                return;
            }

            UsageTracker.Instance.TrackOneTimeEvent("Salesforce", "Salesforce.com Settings - Repository configured");
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            this._wizardManager.Back();
        }

        public void HandleEnvironmentChanged()
        {
            this._dataManager.HandleEnvironmentChanged(this._sysXmlPath);
        }

        public void HandleSalesforceObjectChanged()
        {
            this._dataManager.HandleSalesforceObjectChanged(this._sysXmlPath);
        }

        /// <summary>
        /// HandleSalesforceError fills the message through its ref argument, and an empty result
        /// falls back to the exception's own text. The box and the close happen only while a form
        /// exists. The close passes false, so every static screen and the singleton end up null.
        /// </summary>
        public void HandleErrorException(Exception ex)
        {
            ElterixLogger.Instance.DefaultLogger.WriteError(ex);
            string messageStr = "";
            ReturnCode returnCode = default(ReturnCode);
            (CRM.CRMUnderlineObject as SalesforceCore).HandleSalesforceError(ex, ref messageStr, ref returnCode, "");
            if (string.IsNullOrEmpty(messageStr))
            {
                messageStr = ex.Message;
            }
            if (FormCustomizer._me != null)
            {
                MessageBox.Show(FormCustomizer.GetCustomizer(this._sysXmlPath), messageStr, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ElterixLogger.Instance.DefaultLogger.WriteError("Close the Customizer");
                FormCustomizer.GetCustomizer(this._sysXmlPath).CloseCustomizer(false);
            }
        }

        public override string HelpHtmlPage
        {
            get
            {
                return "/techguide/Solbetia_Adapter_for_Salesforce.htm";
            }
        }

        public override void InitSystemXmlObject()
        {
        }

        public override XmlGeneratorBase XmlGenerator
        {
            get
            {
                return new XmlGenerator();
            }
        }

        /// <summary>
        /// Each SetChildIndex(..., 0) moves its control to the front, so the last call wins. The
        /// password check box ends in front, then ButtonBack, ButtonNext and PanelMain.
        /// </summary>
        private void InitializeComponent()
        {
            base.SuspendLayout();
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.ClientSize = new System.Drawing.Size(645, 486);
            base.Name = "FormCustomizer";
            base.Controls.SetChildIndex(base.PanelMain, 0);
            base.Controls.SetChildIndex(base.ButtonNext, 0);
            base.Controls.SetChildIndex(base.ButtonBack, 0);
            base.Controls.SetChildIndex(this.checkBoxProtectedPassword, 0);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
