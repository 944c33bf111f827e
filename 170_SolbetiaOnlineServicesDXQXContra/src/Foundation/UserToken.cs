using System.Runtime.Serialization;

namespace Solbetia.Online.Foundation.Contracts.Data
{
    /// <summary>
    /// The signed-in user as the online services describe it (LoginInfo.User); the desktop reads no member of it.
    /// </summary>
    [DataContract]
    public class UserToken
    {
    }
}
