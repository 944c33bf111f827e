/*
 * Creates the CRM handlers, each bound to the context and connector passed to the constructor.
 * Every Create call returns a new instance, because the local variable tested by ?? is always
 * null. The login, link and synch handlers also receive this factory, so they can create further
 * handlers; the detach and utils handlers do not.
 */
using System.Diagnostics.CodeAnalysis;
using SolreTo.interfaces.crm;

namespace SolreTo.classes.crm
{
    /// <summary>
    /// The connector given here may be null when the owning CRMConnector failed to initialise, and
    /// every handler created inherits it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class CRMHandlersFactory: ICRMHandlersFactory
    {
        private RenveRix.common.interfaces.ICRM _crm;
        private readonly RenveRix.common.Context _context;

        internal CRMHandlersFactory(RenveRix.common.Context context, RenveRix.common.interfaces.ICRM crm)
        {
            _crm = crm;
            _context = context;
        }

        public ICRMLoginHandler CreateLoginHandler()
        {
            ICRMLoginHandler crmLoginHandler = null;
            return crmLoginHandler ?? new CRMLoginHandler(_context, _crm, this);
        }

        public ICRMLinkHandler CreateLinkHandler()
        {
            ICRMLinkHandler crmLinkHandler = null;
            return crmLinkHandler ?? new CRMLinkHandler(_context, _crm, this);
        }

        public ICRMSynchHandler CreateSynchHandler()
        {
            ICRMSynchHandler crmSynchHandler = null;
            return crmSynchHandler ?? new CRMSynchHandler(_context, _crm ,this);
        }

        public ICRMDetachHandler CreateDetachHandler()
        {
            ICRMDetachHandler crmDetachHandler = null;
            return crmDetachHandler ?? new CRMDetachHandler(_context, _crm);
        }

        public ICRMUtilsHandler CreateUtilsHandler()
        {
            ICRMUtilsHandler crmUtilsHandler = null;
            return crmUtilsHandler ?? new CRMUtilsHandler(_context, _crm);
        }
    }
}
