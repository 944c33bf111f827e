/*
 * Read-only username, password and web proxy; Login implements it.
 */
using System.Net;

namespace Solbetia.PartnerServices.CDS.DTO
{
    public interface ILogin
    {
        string Username { get; }
        string Password { get; }
        IWebProxy Proxy { get; }
    }
}
