/*
 * Exposes an ECM instance with its system name, init state and login handler, plus in-place
 * parsing of a file's status attribute and lookup of the logged-on user.
 */
using RenveRix.common;
using RenveRix.common.interfaces;

namespace SolreTo.interfaces.ecm
{
    public interface IECMConnector
    {
        bool IsConnectorInit { get; }
        string SystemName { get; }
        IECMLoginHandler LoginHandler { get; set; }
        void ParseStatusAttributeInfo(ref Consts.ECMFileInfo fileInfo);
        bool GetLoggedOnUser(ref Consts.UserDetails userDetails, ref string errMsg, ref Consts.ReturnCode rc);

        string ECMGroupAttributesName { get; }

        IECM ECM { get; }
    }
}
