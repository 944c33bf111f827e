/*
 * Declares detaching: GenerateDetachQuestion fills a prompt's message and caption, and Detach
 * performs it.
 */
using RenveRix.common;

namespace SolreTo.interfaces.crm
{
    public interface ICRMDetachHandler
    {
        bool GenerateDetachQuestion(string baseObjectName, ref string message, ref string caption, ref string errMsg, ref Consts.ReturnCode rc);
        bool Detach(ref string errMsg, ref Consts.ReturnCode rc);        
    }
}
