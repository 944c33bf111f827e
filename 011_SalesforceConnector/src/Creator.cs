/*
 * Factory that returns the Salesforce CRM implementation, built from the given system XML path.
 */
using SalesforceConnector.interfaces;
using RenveRix.common.interfaces;
using System.Diagnostics.CodeAnalysis;

namespace SalesforceConnector
{
    [ExcludeFromCodeCoverage]
    public class Creator : ICRMCreator
    {
        public ICRM CreateCRM(string systemXmlPath)
        {
            return new SalesforceCRMImpl(systemXmlPath);
        }
    }
}
