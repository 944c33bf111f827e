/*
 * Declares the abstract factory for the ECM login, publish, file-action and versions handlers;
 * ECMConnector gets its login handler from it on first use.
 */
using RenveRix.common.interfaces;

namespace SolreTo.interfaces.ecm
{
    public abstract class IECMHandlersFactory
    {
        public abstract IECMLoginHandler CreateLoginHandler();

        public abstract IECMPublishHandler CreatePublishHandler();

        public abstract IECMFileActionsHandler CreateFileActionsHandler();

        public abstract IECMVersionsHelper CreateECMVersionsHelper();
    }
}
