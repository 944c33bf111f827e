/*
 * Provides one process-wide entry point for CRM operations on a project, identified by a project
 * id and a CRM xml path: login, show details, link, detach, synchronize and customize. Each public
 * method first calls SetContext to bring the shared context in line with the requested project and
 * xml. It then puts the caller's window handle on that context and forwards to a lazily built
 * CRMServices object, passing a lazily built CRMConnector where the call takes one. This state
 * lives in static fields, so every call shares one context, one connector and one services object.
 * Any exception is logged and returned as false.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using SolreTo.classes.crm;
using SolreTo.interfaces.crm;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;
using JalreTix;
using Consts = RenveRix.common.Consts;

namespace ZenneLia.desktop.crm
{
    [ExcludeFromCodeCoverage]
    public class DxQuoteXpertApplication : IDXQuoteXpertConnectorAPI
    {
        /// <summary>
        /// These static fields are shared by all callers. SetContext replaces _context, while
        /// _connector and _crmClientObject are built once, from whatever context exists when they
        /// are first used.
        /// </summary>
        private static DxProject _dxProject                                  = null;
        private static DxContext _context                                    = null;
        private static CRMServices _crmClientObject                          = null;
        /// <summary>
        /// This is an instance field behind DxConnectorAppHelper, which creates it on first read
        /// unless a value was assigned before that.
        /// </summary>
        protected IDxConnectorAppHelper _dxConnectorAppHelper                = null;
        private static SolreTo.interfaces.crm.ICRMConnector _connector = null;
        /// <summary>
        /// Guards creation of the singleton, so concurrent first reads of Instance all get the same
        /// object.
        /// </summary>
        private static object _lock = new object();

        #region public_interface
        private static DxQuoteXpertApplication Me = null;

        [ExcludeFromCodeCoverage]
        public static IDXQuoteXpertConnectorAPI Instance
        {
            get
            {
                lock (_lock)
                {
                    // The object is created only on the first access, and every later read returns
                    // that same object.
                    if (Me == null)
                    {
                        Me = new DxQuoteXpertApplication();
                    }
                    return Me;
                }
            }
        }
        #endregion public_interface
        [ExcludeFromCodeCoverage]
        internal IDxConnectorAppHelper DxConnectorAppHelper
        {
            get 
            { 
                // The first read creates a DxConnectorAppHelper, unless the setter has already
                // supplied one.
                if (_dxConnectorAppHelper == null)
                    _dxConnectorAppHelper = new DxConnectorAppHelper();
                return _dxConnectorAppHelper; 
            }
            set {_dxConnectorAppHelper = value;}
        }

        [ExcludeFromCodeCoverage]
        private DxQuoteXpertApplication()
        {
        }

        private CRMConnector CRMConnector
        {
            get
            {
                // The connector is built only once, and only after a context exists. While
                // _context is null the getter returns null, and a later replacement of _context
                // does not rebuild it.
                if ((_connector == null) && (_context != null))
                {
                    _connector = new CRMConnector(_context, null);

                }
                return (CRMConnector)_connector;
            }
        }

        private CRMServices CRMClientObject
        {
            get
            {
                // Created and initialised with the current _context on first access only. Init is
                // not repeated when SetContext later swaps the context.
                if (_crmClientObject == null)
                {
                    _crmClientObject = new CRMServices();
                    _crmClientObject.Init(_context);
                }
                return _crmClientObject;
            }
        }

        /// <summary>
        /// Keeps _context matching the requested project and xml. If there is no context yet, a new
        /// one is initialised without credentials. Otherwise the old credentials are carried over,
        /// and a fresh context is created when either the xml path or the project id differs.
        /// Example: with a context for project 5 and a.xml, a call with (7, a.xml) builds a
        /// DxProject for 7; the ids differ, so a new context for 7 is initialised with the old
        /// credentials. A call with (5, a.xml) changes nothing.
        /// </summary>
        private void SetContext(int projectId, string crmXmlPath)
        {
            if (_context == null)
            {
                _context = new DxContext();
                _context.Init(Consts.ConnectorType.CRM, crmXmlPath, null, projectId);
            }
            else
            {
                IConnectorsCredentials credentials = _context.Credentials;
                DxProject project = _context.Project as DxProject;
                // The context stores the project id as a string, so the int argument is compared
                // through ToString.
                if (_context.Project.ProjectId != projectId.ToString())
                {
                    project = new DxProject(projectId, _context);
                }
                if ((crmXmlPath != _context.SystemXmlPath) || (_context.Project.ProjectId != projectId.ToString()))
                {
                    _context = new DxContext();
                    // This is reached only when the path or the id changed. project holds the
                    // requested id when the ids differed and the current id when they matched, so
                    // in both cases this parses to projectId.
                    _context.Init(Consts.ConnectorType.CRM, crmXmlPath, credentials, Int32.Parse(project.ProjectId));
                }
            }
        }

        public bool Login(int projectId, string crmXmlPath, long mainWindowHandle)
        {
            bool               ret;
        
            try
            {
                // Login, Link, Synchronize and Customize run this check; ShowDetails and Detach do
                // not.
                DxConnectorAppHelper.WarnIfXmlChangedManually(crmXmlPath);

                SetContext(projectId, crmXmlPath);

                // The handle is written on every call, so the shared context always holds the
                // window of the latest caller.
                if (_context != null)
                    _context.Application.MainWindowHandle = mainWindowHandle;

                // The connector getter runs here, so on the first call it is built from the
                // context that SetContext has just set up.
                ret = CRMClientObject.Login(CRMConnector, _context);
                return ret;
            }
            catch (Exception e)
            {
                // A failure in any step, including SetContext, is logged and reported as false
                // instead of being thrown to the caller.
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
        }

        public bool ShowDetails(int projectId, string crmXmlPath, long mainWindowHandle)
        {
            bool result;

            try
            {
                SetContext(projectId, crmXmlPath);

                if (_context != null)
                    _context.Application.MainWindowHandle = mainWindowHandle;

                result = CRMClientObject.ShowDetails();
                return result;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
        }

        /// <summary>
        /// The return value and the out result always carry the same flag. The catch also sets
        /// result, because C# requires an out parameter to be assigned before the method leaves.
        /// </summary>
        public bool Link(int projectId, string crmXmlPath, string objectTypeName, out bool result, long mainWindowHandle)
        {
            try
            {
                DxConnectorAppHelper.WarnIfXmlChangedManually(crmXmlPath);

                SetContext(projectId, crmXmlPath);

                if (_context != null)
                    _context.Application.MainWindowHandle = mainWindowHandle;

                result = CRMClientObject.Link(objectTypeName, CRMConnector, _context);

                return result;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                result = false;
                return false;
            }
        }

        public bool Detach(int projectId, string crmXmlPath, out bool result, long mainWindowHandle)
        {
            try
            {
                SetContext(projectId, crmXmlPath);

                if (_context != null)
                    _context.Application.MainWindowHandle = mainWindowHandle;

                result = false;
                ElterixLogger.Instance.DefaultLogger.WriteDebug("Call Detach. ProjectId: " + projectId);
                result = CRMClientObject.Detach(CRMConnector, _context);

                return result;
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                result = false;
                return false;
            }
        }

        public bool Synchronize(int projectId, string crmXmlPath, long mainWindowHandle)
        {
            try
            {
                DxConnectorAppHelper.WarnIfXmlChangedManually(crmXmlPath);

                ElterixLogger.Instance.DefaultLogger.WriteDebug("Call Synchronize. ProjectId: " + projectId);

                SetContext(projectId, crmXmlPath);

                if (_context != null)
                    _context.Application.MainWindowHandle = mainWindowHandle;

                return CRMClientObject.Synchronize(CRMConnector, _context);
            }
            catch (Exception e)
            {
                ElterixLogger .Instance.DefaultLogger.WriteError(e);
                return false;
            }
        }

        /// <summary>
        /// Unlike the other operations, Customize sets no window handle, and CRMServices.Customize
        /// receives neither the connector nor the context.
        /// </summary>
        public bool Customize(int projectId, string crmXmlPath)
        {
            try
            {
                DxConnectorAppHelper.WarnIfXmlChangedManually(crmXmlPath);

                ElterixLogger.Instance.DefaultLogger.WriteDebug("Call Customize.");

                SetContext(projectId, crmXmlPath);

                return CRMClientObject.Customize();
            }
            catch (Exception e)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError(e);
                return false;
            }
        }
    }
}
