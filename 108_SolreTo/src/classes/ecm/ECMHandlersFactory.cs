/*
 * Creates the ECM handlers, giving each one the same context and connector object. The login and
 * publish handlers also get the factory itself. The local is always null, so every Create call
 * returns a new handler instance rather than a shared one.
 */
using System.Diagnostics.CodeAnalysis;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using RenveRix.common.interfaces;

namespace SolreTo.classes.ecm
{
    [ExcludeFromCodeCoverage]
    class ECMHandlersFactory : IECMHandlersFactory
    {
        private readonly Context _context;
        private readonly ECMConnectorObjectInternal _ecmConnectorObjectInternal;

        internal ECMHandlersFactory(Context context, ECMConnectorObjectInternal ecmConnectorObjectInternal)
        {
            _ecmConnectorObjectInternal = ecmConnectorObjectInternal;
            _context = context;
        }

        public override IECMLoginHandler CreateLoginHandler()
        {
            IECMLoginHandler r = null;
            // Passing this factory lets the login handler create further handlers that share the
            // same context and connector.
            return r ??  new ECMLoginHandler(_context, _ecmConnectorObjectInternal, this);
        }

        public override IECMPublishHandler CreatePublishHandler()
        {
            IECMPublishHandler r = null;

            return r ?? new ECMPublishHandler(_context, _ecmConnectorObjectInternal, this);
        }

        public override IECMFileActionsHandler CreateFileActionsHandler()
        {
            IECMFileActionsHandler r = null;

            return r ?? new ECMFileActionsHandler(_context, _ecmConnectorObjectInternal);
        }

        public override IECMVersionsHelper CreateECMVersionsHelper()
        {
            IECMVersionsHelper r = null;

            return r ?? new ECMVersionsHandler(_context, _ecmConnectorObjectInternal);
        }
    }
}
