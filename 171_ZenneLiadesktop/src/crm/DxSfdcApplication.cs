/*
 * Provides a singleton front end for Salesforce CRM operations. Each operation checks the xml for
 * manual edits and updates the context for the given project id and xml path through
 * UpdateContext. It then puts the caller's window handle on Context, records a usage-tracking
 * event when tracking is enabled, and forwards to the CRMServices object together with the
 * CRMConnector. The connector, services and helper are created on first use, and the services and
 * helper can be replaced through their setters. GenerateDefaultXml copies a bundled sample xml to
 * a target path and then upgrades it. Exceptions are logged and returned as false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using SolreTo.classes.crm;
using static RenveRix.common.Consts;
using JalreTix;
using Consts = RenveRix.common.Consts;

namespace ZenneLia.desktop.crm
{
    public class DxSfdcApplication : DxConnectorApplicationBase, IDXSalesforceConnectorAPI
    {
        /// <summary>
        /// These are instance fields, not static ones as in DxQuoteXpertApplication, but Instance
        /// only ever creates one object, so they still act as shared state.
        /// </summary>
        private ICRMServices _crmServices                                   = null;
        private SolreTo.classes.crm.CRMConnector _connector = null;
        /// <summary>
        /// Lock used by Instance when it creates the singleton.
        /// </summary>
        private static object _lock                                         = new object();
        protected IDxConnectorAppHelper _dxConnectorAppHelper               = null;

        /// <summary>
        /// Returns the Dx Salesforce application
        /// </summary>
        #region public_interface
        private static DxSfdcApplication Me = null;
        [ExcludeFromCodeCoverage]
        public static IDXSalesforceConnectorAPI Instance
        {
            get
            {
                lock (_lock)
                {
                    // The object is created once, and all later reads return it.
                    if (Me == null)
                    {
                        Me = new DxSfdcApplication();
                    }
                    return Me;
                }
            }
        }
        #endregion public_interface

        [ExcludeFromCodeCoverage]
        private DxSfdcApplication() { ; }

        [ExcludeFromCodeCoverage]
        private CRMConnector CRMConnector
        {
            get
            {
                // The connector is built on first use from the current Context and then kept for
                // every later call. While Context is null the getter returns null.
                if ((_connector == null) && (Context != null))
                {
                    _connector = new SolreTo.classes.crm.CRMConnector(Context, null);

                }
                return _connector;
            }
        }

        [ExcludeFromCodeCoverage]
        internal IDxConnectorAppHelper DxConnectorAppHelper
        {
            get 
            { 
                if (_dxConnectorAppHelper == null)
                    _dxConnectorAppHelper = new DxConnectorAppHelper();
                return _dxConnectorAppHelper; 
            }
            set {_dxConnectorAppHelper = value;}
        }

        [ExcludeFromCodeCoverage]
        internal ICRMServices CRMServices
        {
            get
            {
                // Init runs only when the object is created here. A services object supplied
                // through the setter is used as given, without Init.
                if (_crmServices == null)
                {
                    _crmServices = new CRMServices();
                    _crmServices.Init(Context);
                }
                return _crmServices;
            }
            set { _crmServices = value; }
        }

        #region public_interface
        /// <summary>
        /// Every operation follows the same order: xml check, context update, window handle,
        /// tracking, then the services call. Because the connector getter runs after UpdateContext,
        /// the first connector sees the updated Context.
        /// </summary>
        public bool Login(int projectId, string crmXmlPath, long mainWindowHandle)
        {
            bool               ret;

            try
            {
                DxConnectorAppHelper.WarnIfXmlChangedManually(crmXmlPath);

                UpdateContext(projectId, crmXmlPath, Consts.ConnectorType.CRM);

                if (Context != null)
                    Context.Application.MainWindowHandle = mainWindowHandle;

                // When tracking is disabled no event is sent at all.
                if (UsageTracker.IsUsageTrackerEnabled())
                    UsageTracker.TrackEvent("Collaboration", "Login to SFDC");

                ret = CRMServices.Login(CRMConnector, Context);
                return ret;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                return false;
            }
        }

        public bool ShowDetails(int projectId, string crmXmlPath, long mainWindowHandle)
        {
            bool               ret;

            try
            {
                DxConnectorAppHelper.WarnIfXmlChangedManually(crmXmlPath); 

                UpdateContext(projectId, crmXmlPath, Consts.ConnectorType.CRM);

                if (Context != null)
                    Context.Application.MainWindowHandle = mainWindowHandle;

                if (UsageTracker.IsUsageTrackerEnabled())
                    UsageTracker.TrackEvent("Collaboration", "Show SFDC Attributes");

                ret = CRMServices.ShowDetails();
                return ret;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                return false;
            }
        }

        public bool Link(int projectId, string crmXmlPath, string objectTypeName, out bool result, long mainWindowHandle)
        {
            try
            {
                DxConnectorAppHelper.WarnIfXmlChangedManually(crmXmlPath);

                UpdateContext(projectId, crmXmlPath, Consts.ConnectorType.CRM);

                if (Context != null)
                    Context.Application.MainWindowHandle = mainWindowHandle;

                if (UsageTracker.IsUsageTrackerEnabled())
                    UsageTracker.TrackEventValue("Collaboration", "Link to SFDC object", objectTypeName);

                result = CRMServices.Link(objectTypeName, CRMConnector, Context);
              
                return result;
            }
            catch (Exception e)
            {
                result = false;
                Logger.WriteError(e);
                return false;
            }
        }

        public bool Detach(int projectId, string crmXmlPath, out bool result, long mainWindowHandle)
        {
            try
            {
                // Unlike the Detach in DxQuoteXpertApplication, this one runs the manual-edit
                // check before detaching.
                DxConnectorAppHelper.WarnIfXmlChangedManually(crmXmlPath);

                UpdateContext(projectId, crmXmlPath, Consts.ConnectorType.CRM);

                if (Context != null)
                    Context.Application.MainWindowHandle = mainWindowHandle;

                if (UsageTracker.IsUsageTrackerEnabled())
                    UsageTracker.TrackEvent("Collaboration", "Detach from SFDC");

                result = false;
                Logger.WriteDebug("Call Detach. ProjectId: " + projectId);

                result = CRMServices.Detach(CRMConnector, Context);
                return result;
            }
            catch (Exception e)
            {
                result = false;
                Logger.WriteError(e);
                return false;
            }
        }

        public bool Synchronize(int projectId, string crmXmlPath, long mainWindowHandle)
        {
            bool               ret;

            try
            {
                DxConnectorAppHelper.WarnIfXmlChangedManually(crmXmlPath);

                Logger.WriteDebug("Call Synchronize. ProjectId: " + projectId);

                UpdateContext(projectId, crmXmlPath, Consts.ConnectorType.CRM);

                if (Context != null)
                    Context.Application.MainWindowHandle = mainWindowHandle;

                if (UsageTracker.IsUsageTrackerEnabled())
                    UsageTracker.TrackEvent("Collaboration", "Synchronize SFDC object");

                ret = CRMServices.Synchronize(CRMConnector, Context);
                return ret;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                return false;
            }
        }

        public bool Customize(int projectId, string crmXmlPath, long mainWindowHandle)
        {
            bool               ret;

            try
            {
                DxConnectorAppHelper.WarnIfXmlChangedManually(crmXmlPath);

                Logger.WriteDebug("Call Customize.");

                UpdateContext(projectId, crmXmlPath, Consts.ConnectorType.CRM);

                if (Context != null)
                    Context.Application.MainWindowHandle = mainWindowHandle;

                // Here Customize receives the connector and the context, and no usage event is
                // recorded.
                ret = CRMServices.Customize(CRMConnector, Context);
                return ret;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                return false;
            }
        }

        /// <summary>
        /// Looks up the sample file relative to the helper's bin directory. Example: with
        /// BinDirectoryPath "bin", the source is
        /// "bin\db\files\common\Salesforce\samples\Salesforce.default.xml". If that file is
        /// missing, a warning is logged and false is returned without touching sfFilePath.
        /// Otherwise the file is copied to sfFilePath and then upgraded.
        /// </summary>
        public bool GenerateDefaultXml(string sfFilePath)
        {
            try
            {
                string filePath = @"db\files\common\Salesforce\samples\Salesforce.default.xml";
                string binPath  = DxConnectorAppHelper.BinDirectoryPath;
                if (!DxConnectorAppHelper.IsFileExist(binPath + @"\" + filePath))
                {
                    Logger.WriteWarning("Could not find file " + binPath + @"\" + filePath);
                    return false;
                }

                Logger.WriteInfo("Generating default Salesforce.xml.\nExist in " + binPath + @"\" + filePath);
                Logger.WriteInfo("Going to copy file " + binPath + @"\" + filePath + " to " + sfFilePath);

                DxConnectorAppHelper.CopyFile(binPath + @"\" + filePath, sfFilePath);
                // UpgradeXml's result is not checked. true is returned once the copy and the
                // upgrade call finish, and an exception from either step gives false.
                UpgradeXml(-1, sfFilePath);
                return true;
            }
            catch (Exception e)
            {
                Logger.WriteError(e);
                return false;
            }
        }

        [ExcludeFromCodeCoverage]
        public bool UpgradeXml(int projectId,  string crmXmlPath)
        {
            // Delegates to the helper with "salesforce.com" as the CRM name. GenerateDefaultXml
            // calls this method with project id -1.
            return DxConnectorAppHelper.UpgradeXml(projectId, crmXmlPath, "salesforce.com");
        }
        #endregion public_interface
    }
}
