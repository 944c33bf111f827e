/*
 * Mutable ILogin with auto-properties; each stays null until assigned.
 */
using System.Net;

namespace Solbetia.PartnerServices.CDS.DTO
{
    public class Login : ILogin
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public IWebProxy Proxy { get; set; }
    }
}
