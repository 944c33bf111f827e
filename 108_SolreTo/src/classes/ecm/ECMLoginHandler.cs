/*
 * Hands out a publish handler only after a successful login through the shared connector object,
 * and checks whether an existing login is still usable. GetECMPublishHandler logs in first and
 * then creates the handler once through the factory, reusing it on later calls. VerifyLogin
 * refuses early when the connector has no IECM or is in a fatal activation state; otherwise it
 * asks IECM to verify against the helper's target URL.
 */
using SolreTo.interfaces.ecm;
using RenveRix.common;

namespace SolreTo.classes.ecm
{
    public class ECMLoginHandler : IECMLoginHandler
    {
        private ECMConnectorObjectInternal _ecmConnectorObjectInternal;
        private Context _context;
        private IECMPublishHandler _ecmPublishHandler;
        private IECMHandlersFactory _handlersFactory;
        private IECMHelper _ecmHelper;

        #region Dependencies

        /// <summary>
        /// Builds an ECMHelper from the stored context on the first read unless one was injected
        /// through the setter; VerifyLogin reads TargetUrl from it.
        /// </summary>
        public IECMHelper DependencyECMHelper
        {
            get
            {
                if (_ecmHelper == null)
                {
                    _ecmHelper = new ECMHelper(_context);
                }

                return _ecmHelper;
            }
            set { _ecmHelper = value; }
        }

        #endregion

        internal ECMLoginHandler(Context ctx, ECMConnectorObjectInternal ecmConnectorObjectInternal,
            IECMHandlersFactory handlersFactory)
        {
            _ecmConnectorObjectInternal = ecmConnectorObjectInternal;
            _context = ctx;
            _handlersFactory = handlersFactory;
        }

        /// <summary>
        /// errMsg and rc are reset first so they reflect only this call. A failed login returns
        /// null and drops any cached handler, so the next successful call gets a fresh one from the
        /// factory.
        /// </summary>
        public IECMPublishHandler GetECMPublishHandler(ref string errMsg, ref Consts.ReturnCode rc)
        {
            errMsg = "";
            rc = Consts.ReturnCode.Success;
            if (!Login(ref errMsg, ref rc))
            {
                _ecmPublishHandler = null;
                return null;
            }

            if (_ecmPublishHandler == null)
            {
                _ecmPublishHandler = _handlersFactory.CreatePublishHandler();
            }

            return _ecmPublishHandler;
        }

        public bool Login(ref string errMsg, ref Consts.ReturnCode rc)
        {
            return _ecmConnectorObjectInternal.Login(ref errMsg, ref rc);
        }

        public bool VerifyLogin(ref string errMsg, ref Consts.ReturnCode rc)
        {
            errMsg = "";
            rc = Consts.ReturnCode.Success;
            // A missing IECM reports ErrorUnknown with an empty message, as
            // Publish_StepA_Initialize does.
            if (_ecmConnectorObjectInternal.IECM == null)
            {
                rc = Consts.ReturnCode.ErrorUnknown;
                return false;
            }

            //Make sure that  ECM system was not reinitialize because of events
            if (_ecmConnectorObjectInternal.ErrorActivateECMSystem)
            {
                rc = Consts.ReturnCode.ErrorActivateECMSystem;
                errMsg = _ecmConnectorObjectInternal.GenerateErrorFatalMessage();
                return false;
            }

            // Only reached when IECM exists and no fatal activation error is flagged; the result,
            // message and code come from IECM.
            return _ecmConnectorObjectInternal.IECM.VerifyLogin(DependencyECMHelper.TargetUrl, ref errMsg, ref rc);
        }
    }
}
