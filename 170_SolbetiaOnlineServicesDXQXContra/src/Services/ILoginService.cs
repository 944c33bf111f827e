using System.ServiceModel;
using Solbetia.Online.Services.DXQX.Contracts.Data;

namespace Solbetia.Online.Services.DXQX.Contracts.Services
{
    /// <summary>
    /// Signs the desktop client in to QuoteXpert: tells whether the user is active, whether this client version is
    /// obsolete, and where uploaded BOMs are shown.
    /// </summary>
    [ServiceContract]
    public interface ILoginService
    {
        [OperationContract]
        LoginInfo Login(string clientVersion);
    }
}
