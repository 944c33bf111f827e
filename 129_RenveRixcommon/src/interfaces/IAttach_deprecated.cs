/*
 * Declares a single-method attach contract taking a CRM XML path, XML input and an untyped
 * repository handler, reporting status through ref ReturnCode and ref errMsg.
 */
namespace RenveRix.common.interfaces
{
        #warning "Deprecated. We should use the Attach interface. Do not remove until decission is made. Do not populate."
        public interface IAttach_deprecated
        {
            #region IAttach Members

            bool Attach(string crmXmlPath, string xmlInput, object repositoryHandler, ref Consts.ReturnCode rc, ref string errMsg);
            #endregion
        }
}
