/*
 * Builds an ICRM from an assembly path and a system XML path.
 */
using RenveRix.common.interfaces;

namespace SolreTo.interfaces.crm
{
    public interface ICRMConnectorFactory
    {
        ICRM CreateCRMConnector(string crmAssemblyPath, string systemXmlPath);
    }
}
