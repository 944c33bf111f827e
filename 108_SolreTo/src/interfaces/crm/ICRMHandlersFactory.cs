/*
 * Creates each CRM handler kind; CRMLoginHandler caches the link, detach and utils handlers it
 * gets from here.
 */
namespace SolreTo.interfaces.crm
{
    public interface ICRMHandlersFactory
    {
        ICRMLoginHandler CreateLoginHandler();
        ICRMLinkHandler CreateLinkHandler();
        ICRMDetachHandler CreateDetachHandler();
        ICRMSynchHandler CreateSynchHandler();
        ICRMUtilsHandler CreateUtilsHandler();
    }
}
