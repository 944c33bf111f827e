/*
 * Declares ownership of the SforceService client and its session. It covers setup, login, storing
 * a LoginResult, and reporting session validity; Account and ClientID are read-only.
 */
using RenveRix.common;

using SalesforceConnector.SalesforceWebService;

namespace SalesforceConnector.interfaces
{
    public interface ISalesforceServiceManager
    {
        string Account { get; }

        void CheckSessionIsValid();

        string ClientID { get; }

        void InitSalesforceService();

        void Login(string username, string password, string token);

        bool SessionIsValid { get; }

        SforceService SFService { get; set; }

        void SetLoginResult(LoginResult loginResult);
    }
}
