/*
 * Exposes a CRM instance with its system name, init state, login handler and login-failure text.
 */
using RenveRix.common.interfaces;

namespace SolreTo.interfaces.crm
{
    public interface ICRMConnector
    {
        bool IsConnectorInit { get; }
        string SystemName { get; }
        ICRMLoginHandler LoginHandler { get; set; }
        string LoginFailedMessage { get; }

        ICRM CRM { get; }
    }
}
