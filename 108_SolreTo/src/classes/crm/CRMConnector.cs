/*
 * Resolves and loads the CRM connector described by the system XML, then hands it to a handlers
 * factory that builds the login handler. The constructor calls Init once, which checks the
 * context, the configuration file and the implementation assembly before asking the connector
 * factory for the ICRM instance. The handlers factory is built after Init with whatever _crm Init
 * left, which is null when Init failed. IsConnectorInit is the way to learn whether any member
 * that reads _crm can be used.
 */
using System;
using System.IO;
using Consts = RenveRix.common.Consts;
using RenveRix.common;
using RenveRix.common.xml;


namespace SolreTo.classes.crm
{
    public class CRMConnector: interfaces.crm.ICRMConnector
    {
        private readonly interfaces.crm.ICRMHandlersFactory _handlersFactory;
        private RenveRix.common.Context _context;

        private interfaces.crm.ICRMLoginHandler _crmLoginHandler;
        private QuaraVo.interfaces.ICRMDesktopUtils _crmDesktopUtils;
        private RenveRix.common.interfaces.ICRM _crm;
        private interfaces.crm.ICRMConnectorFactory _crmConnectorFactory;

        /// <summary>
        /// Null until Init succeeds.
        /// </summary>
        public RenveRix.common.interfaces.ICRM CRM => _crm;

        /// <summary>
        /// When no factory was assigned, each read builds a new CRMConnectorFactory without storing
        /// it, so an injected factory takes precedence.
        /// </summary>
        public interfaces.crm.ICRMConnectorFactory CRMConnectorFactory
        {
            get
            {
                return _crmConnectorFactory ?? new CRMConnectorFactory();
            }
            set
            {
                _crmConnectorFactory = value;
            }
        }

        /// <summary>
        /// The crmConnectorFactory argument is stored before Init, which reads it through the
        /// CRMConnectorFactory property. Init's error details are discarded; check IsConnectorInit afterwards.
        /// </summary>
        public CRMConnector(Context ctx, interfaces.crm.ICRMConnectorFactory crmConnectorFactory = null)
        {
            _context = ctx;
            _crmConnectorFactory = crmConnectorFactory;
            string dummyErrMsg = "";
            Consts.ReturnCode dummyRc = Consts.ReturnCode.Success;
            Init(_context, ref dummyErrMsg, ref dummyRc);
            // Must follow Init, because the handlers factory keeps the _crm value present at this
            // point and does not see later changes.
            _handlersFactory = new CRMHandlersFactory(_context, _crm);
        }

        /// <summary>
        /// Fills errMsg and rc on failure and returns false; any exception is logged and reported
        /// as ErrorUnknown with the exception message rather than thrown.
        /// </summary>
        internal bool Init(Context ctx, ref string errMsg, ref Consts.ReturnCode rc)
        {
            try
            {
                if (ctx == null)
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning("Context is null");
                    rc = Consts.ReturnCode.ErrorNullContext;
                    errMsg = "Context is null";
                    return false;
                }
                // Replaces the context given to the constructor, so SystemName and later reads use
                // this one.
                _context = ctx;
                if (!File.Exists(_context.SystemXmlPath))
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning("Configuration file '" + _context.SystemXmlPath + "' does not exist");
                    errMsg = "Configuration file '" + _context.SystemXmlPath + "' does not exist";
                    rc = Consts.ReturnCode.ErrorFileNotFound;
                    return false;
                }
                CRMXml crmXml = new CRMXml(_context.SystemXmlPath);
                // The assembly path is BinPath joined with the XML value by a backslash, for
                // example BinPath "C:\app\bin" and "crm\Impl.dll" give "C:\app\bin\crm\Impl.dll";
                // an empty XML value fails before any file check.
                if (string.IsNullOrEmpty(crmXml.AssemblyImplemetationPath) || !File.Exists(_context.BinPath + "\\" + crmXml.AssemblyImplemetationPath))
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteWarning("Assembly file '" + _context.BinPath + "\\" + crmXml.AssemblyImplemetationPath + "' does not exist");
                    rc = Consts.ReturnCode.ErrorFileNotFound;
                    return false;
                }
                _crm = this.CRMConnectorFactory.CreateCRMConnector(_context.BinPath + "\\" + crmXml.AssemblyImplemetationPath, _context.SystemXmlPath);
                if (_crm == null)
                {
                    JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError("Failed to create CRM connector " + crmXml.AssemblyImplemetationPath);
                    rc = Consts.ReturnCode.ErrorCreateConnector;
                    errMsg = "Could not create connector";
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                JalreTix.ElterixLogger.Instance.DefaultLogger.WriteError(e);
                rc = Consts.ReturnCode.ErrorUnknown;
                errMsg = "Fail to initialize the connector. Error: " + e.Message;
                return false;
            }
        }

        public bool IsConnectorInit => _crm != null;

        /// <summary>
        /// An assigned value wins; otherwise the connector itself is used if it implements the
        /// desktop utilities interface, and the result is null if it does not.
        /// </summary>
        public QuaraVo.interfaces.ICRMDesktopUtils CRMDesktopUtils
        {
            get
            {
                return _crmDesktopUtils ?? _crm as QuaraVo.interfaces.ICRMDesktopUtils;
            }
            set
            {
                _crmDesktopUtils = value;
            }
        }

        /// <summary>
        /// Parses the system XML on every read; nothing is cached.
        /// </summary>
        public string SystemName
        {
            get
            {
                CRMXml crmXml = new CRMXml(_context.SystemXmlPath);
                return crmXml.CRMName;
            }
        }

        /// <summary>
        /// Reads straight from the connector, so it throws when Init did not create one.
        /// </summary>
        public string LoginFailedMessage => _crm.LoginFailedMessage;

        /// <summary>
        /// Built on first read through the handlers factory and then reused until replaced by the
        /// setter.
        /// </summary>
        public interfaces.crm.ICRMLoginHandler LoginHandler
        {
            get
            {
                if (_crmLoginHandler == null)
                {
                    _crmLoginHandler = _handlersFactory.CreateLoginHandler();
                }

                return _crmLoginHandler;
            }
            set { _crmLoginHandler = value; }
        }
    }
}
