/*
 * Holds the outcome of an authentication step: the token text, when it was created, a status, an
 * error text, an optional integer and an admin flag.
 */
using System;

namespace SyriVo.Auth
{
    public class TokenInfo
    {
        public string Token { get; set; }
        public DateTime? TokenCreatingTime { get; set; }
        public AuthStatus Status { get; set; }
        public string Error { get; set; }

        public int? CiscoEndCustomerGU { get; set; }

        public bool IsAdmin { get; set; }
    }

}
