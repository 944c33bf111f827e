/*
 * Declares linking a CRM object instance, checking link state, and getting the synch handler.
 */
using RenveRix.common;

namespace SolreTo.interfaces.crm
{
    /// <summary>
    /// Receives a question and the CRM system name and returns a string answer for Link.
    /// </summary>
    public delegate string LinkConfirmationDelegate(string question, string crmSystemName);

    public interface ICRMLinkHandler
    {
        bool Link(string objectTypeName, string objectInstanceId, LinkConfirmationDelegate confirmationDelegate, ref string errorMessage, ref Consts.ReturnCode rc);
        ICRMSynchHandler GetCRMSynchHandler(ref string errMsg, ref Consts.ReturnCode rc);
        bool IsLinked(ref string errorMessage, ref Consts.ReturnCode rc);
    }
}
