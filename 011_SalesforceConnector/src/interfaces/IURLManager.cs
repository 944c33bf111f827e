/*
 * Declares URL helpers per base object plus browse URLs for a record id. Init takes the concrete
 * SalesforceCore class rather than the ISalesforceCore interface.
 */
using RenveRix.common;


namespace SalesforceConnector.interfaces
{
    public interface IURLManager
    {
        string BasicUrl { get; }

        string GetBaseObjectPrefixUrl(string baseObjectName);

        string GetBaseObjectSuffixUrl(string baseObjectName);

        string GetBrowserUrl(string objectId, string baseObjectName);

        string GetBrowseUrl(string sfObjectId, string baseObjName, string landingPageUrl);

        string GetPrefixUrl(string baseObjectName);

        void Init(SalesforceCore core);

        string Prefix { get; }
    }
}
