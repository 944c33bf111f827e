/*
 * Declares ECM login and verification, and access to the publish handler.
 */
using RenveRix.common;

namespace SolreTo.interfaces.ecm
{
    public interface IECMLoginHandler
    {
        IECMPublishHandler GetECMPublishHandler(ref string errMsg, ref Consts.ReturnCode rc);
        bool Login(ref string errMsg, ref Consts.ReturnCode rc);
        bool VerifyLogin(ref string errMsg, ref Consts.ReturnCode rc);
    }
}
