/*
 * Builds an IECM from an assembly path and a Context.
 */
using RenveRix.common;
using RenveRix.common.interfaces;

namespace SolreTo.interfaces.ecm
{
    public interface IECMConnectorFactory
    {
        IECM CreateECMConnector(string ecmAssemblyPath, Context context);
    }
}
