/*
 * Declares login checks and access to the link, detach and utils handlers. In CRMLoginHandler each
 * getter returns null when not logged in, and the Context overload of IsLogin replaces the stored
 * context.
 */
using RenveRix.common;

namespace SolreTo.interfaces.crm
{
    public interface ICRMLoginHandler
    {
        bool IsLogin(ref string errMsg, ref Consts.ReturnCode rc);
        bool IsLogin(Context ctx, ref string errMsg, ref Consts.ReturnCode rc);
        bool Login(ref string errorMessage, ref Consts.ReturnCode rc);
        ICRMLinkHandler GetCRMLinkHandler(ref string errorMessage, ref Consts.ReturnCode rc);
        ICRMDetachHandler GetCRMDetachHandler(ref string errorMessage, ref Consts.ReturnCode rc);
        ICRMUtilsHandler GetCRMUtilsHandler(ref string errorMessage, ref Consts.ReturnCode rc);
    }
}
