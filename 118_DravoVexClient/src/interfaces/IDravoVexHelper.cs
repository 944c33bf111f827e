/*
 * Abstracts endpoint URL and timeout lookup, so that Client can use a replacement implementation.
 */
using DravoVex.Client.classes;
using static RenveRix.common.Consts;

namespace DravoVex.Client.interfaces
{
    public interface IDravoVexHelper
    {
        bool GetEndPointUrl(DravoVexConsts.EndPointItem endPointItem, ref string endPointUrl, ref string errMsg, ref ReturnCode rc);
        int GetTimeOut();
    }
}
