using System.Xml;
using RenveRix.common.xml;

namespace QuoteXpertConnector
{
    /// <summary>
    /// The QuoteXpert parts of the connector system XML: the online services by name
    /// (&lt;Services&gt;&lt;Service name="Login" uri="..."/&gt;...&lt;/Services&gt;) and the sign-in service the
    /// security token is issued by (&lt;SecurityToken federationServiceProxyAddress="..." relyingPartyIdentifier="..."/&gt;).
    /// </summary>
    public class QuoteXpertXml
    {
        private readonly ServicesXml _services;

        public QuoteXpertXml(string systemXmlPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(systemXmlPath);
            _services = new ServicesXml(doc.DocumentElement.SelectSingleNode("//Services") as XmlElement);
            SecurityToken = new SecurityTokenXml(doc.DocumentElement.SelectSingleNode("//SecurityToken") as XmlElement);
        }

        public SecurityTokenXml SecurityToken { get; }

        /// <summary>The named service, or null when the XML does not name it.</summary>
        public ServicesXml.Service GetService(string serviceName)
        {
            return _services.GetService(serviceName);
        }
    }
}
