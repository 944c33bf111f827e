/*
 * The client's contract: obtain a token, then upload with it, with each call reporting failure
 * through rc and errMsg.
 */
using static RenveRix.common.Consts;

namespace DravoVex.Client.interfaces
{
    public interface IClient
    {
        bool GetIdentityToken(string username, string password, ref string xmlToken, ref ReturnCode rc, ref string errMsg);        
        bool UploadData(string xmlToken, classes.UploadData data, ref ReturnCode rc, ref string errMsg);
    }
}
