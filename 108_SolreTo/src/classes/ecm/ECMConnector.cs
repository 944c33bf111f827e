/*
 * Exposes an ECM connector by passing almost every call to an ECMConnectorObjectInternal built in
 * the constructor. The constructor creates the internal object and a handlers factory holding the
 * same instance, then runs Init with the context. Init's errMsg and rc go into local variables and
 * are dropped, so callers learn about a failed start only through IsConnectorInit or
 * HasFatalError. The login handler is built by the factory on first read and can be replaced
 * through its setter. The desktop utilities fall back to the internal ECM object when none were
 * set.
 */
using QuaraVo.interfaces;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SolreTo.classes.ecm
{
    [ExcludeFromCodeCoverage]
    public class ECMConnector : IECMConnector
    {
        /// <summary>
        /// The same instance is handed to ECMHandlersFactory, so the handlers it creates see the
        /// state that Init sets here.
        /// </summary>
        private readonly ECMConnectorObjectInternal _ecmConnectorInternal;
        private readonly IECMHandlersFactory _handlersFactory;
        private readonly Context _context;
        private IECMLoginHandler _ecmLoginHandler;
        private IECMDesktopUtils _ecmDesktopUtils;

        public ECMConnector(Context ctx)
        {
            _context = ctx;
            _ecmConnectorInternal = new ECMConnectorObjectInternal();
            string errMsg = "";
            ReturnCode rc = ReturnCode.Success;
            // The factory is built before Init but is only asked for a handler later, from
            // LoginHandler, so the handlers are created after initialisation.
            IECMHandlersFactory ecmHandlersFactory = new ECMHandlersFactory(_context, _ecmConnectorInternal);
            _ecmConnectorInternal.Init(_context, ref errMsg, ref rc);
            _handlersFactory = ecmHandlersFactory;
        }

        #region StatusAttribute

        public void ParseStatusAttributeInfo(ref ECMFileInfo fileInfo)
        {
            _ecmConnectorInternal.ParseStatusAttributeInfo(ref fileInfo);
        }

        public void SetStatusAttribute(ECMFileInfo fileInfo)
        {
            _ecmConnectorInternal.SetStatusAttribute(fileInfo);
        }

        #endregion StatusAttribute

        public bool GetListMetadata(string ecmRootUrl, string listName, ref string errMsg, ref ReturnCode rc, ref Dictionary<string, ListColumnMetadata> listMetadata)
        {
            return _ecmConnectorInternal.GetListMetadata(ecmRootUrl, listName, ref errMsg, ref rc ,ref listMetadata);
        }

        public bool GetCheckInTypes(string siteUrl, string listName, ref List<CheckInType> checkInTypes, ref string errMsg, ref ReturnCode rc)
        {
            return _ecmConnectorInternal.GetCheckInTypes(siteUrl, listName, ref checkInTypes, ref errMsg, ref rc);
        }
        public string ECMGroupAttributesName => _ecmConnectorInternal == null ? string.Empty : _ecmConnectorInternal.DependencyECMHelper.ECMGroupAttributesName;
        public bool IsStorageExist => _ecmConnectorInternal.IECM.IsStorageExist;
        public bool IsECMSupportAuxiliaryFiles => _ecmConnectorInternal.IECM.CanUploadAuxiliaryFiles;

        public bool GetLoggedOnUser(ref UserDetails userDetails, ref string errMsg, ref ReturnCode rc)
        {
            return _ecmConnectorInternal.GetLoggedOnUser(ref userDetails, ref errMsg, ref rc);
        }

        public bool HasFatalError => _ecmConnectorInternal.HasFataLError;

        public bool VerifyECMAttributeExist(string fileUrl, string sysType)
        {
            return _ecmConnectorInternal.VerifyECMAttributeExist(fileUrl, sysType);
        }

        public bool UpdateStatusAttribute(string fileUrl, long fileId, string sysType)
        {
            return _ecmConnectorInternal.UpdateStatusAttribute(fileUrl, fileId, sysType);
        }

        public bool GetSystemRootDirectory(out string rootDirectory)
        {
            rootDirectory = "";
            return _ecmConnectorInternal.GetSystemRootDirectory(out rootDirectory);
        }

        public bool IsConnectorInit
        {
            get { return _ecmConnectorInternal.IsConnectorInit; }
        }

        public IECMDesktopUtils ECMDesktopUtils
        {
            // When nothing was assigned, the internal IECM is returned only if it implements
            // IECMDesktopUtils; otherwise the result is null. The fallback is worked out again on
            // each read.
            get => _ecmDesktopUtils ?? _ecmConnectorInternal.IECM as IECMDesktopUtils;
            set => _ecmDesktopUtils = value;
        }

        public string SystemName => _ecmConnectorInternal.DependencyECMHelper.SystemName;

        public IECMLoginHandler LoginHandler
        {
            get
            {
                // The first read creates the handler and keeps it, so later reads return the same
                // instance. Assigning null through the setter makes the next read create a fresh
                // one.
                if (_ecmLoginHandler == null)
                {
                    _ecmLoginHandler = _handlersFactory.CreateLoginHandler();
                }

                return _ecmLoginHandler;
            }
            set => _ecmLoginHandler = value;
        }

        [ExcludeFromCodeCoverage]
        public IECM ECM => _ecmConnectorInternal.ECM;
    }
}
