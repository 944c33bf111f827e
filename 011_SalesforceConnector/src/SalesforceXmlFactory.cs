using SalesforceConnector.interfaces;

namespace SalesforceConnector
{
    /// <summary>
    /// Reads the connector settings of the given file.
    /// </summary>
    public class SalesforceXmlFactory : ISalesforceXmlFactory
    {
        public ISalesforceXml CreateSalesforceXml(string sfXmlPath)
        {
            return new SalesforceXml(sfXmlPath);
        }
    }
}
