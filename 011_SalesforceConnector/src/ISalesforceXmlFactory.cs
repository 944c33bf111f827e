/*
 * Contract for building an ISalesforceXml object from a settings file path.
 */
using RenveRix.common;
using SalesforceConnector.interfaces;

namespace SalesforceConnector
{
    public interface ISalesforceXmlFactory
    {
        ISalesforceXml CreateSalesforceXml(string sfXmlPath);        
    }
}
