/*
 * Abstracts reading endpoint URLs and the timeout from a named XML file.
 */
using DravoVex.Client.classes;
using static RenveRix.common.Consts;

namespace DravoVex.Client.interfaces
{
    public interface IDravoVexXmlHelper
    {
        bool GetEndPoint(string xmlPath, DravoVexConsts.EndPointItem endPointName, ref string endPointUrl, ref string errMsg, ref ReturnCode rc);
        int GetTimeOut(string xmlPath);
    }
}
