/*
 * Holds the endpoints, client credentials, realm and scope values, and required license names that
 * GetTokenInfo reads. The Cisco-prefixed values apply only when IsCisco is set.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;

namespace SyriVo.Auth
{
    public class AuthSettings
    {
        public string Auth0Url { get; set; }
        public string LicenseURL { get; set; }
        public string Grant_Type { get; set; }
        public string Client_id { get; set; }
        public string Client_secret { get; set; }
        public string Realm { get; set; }
        public string Scope { get; set; }
        public string CiscoRealm { get; set; }
        public string CiscoScope { get; set; }
        public string Aud { get; set; }
        /// <summary>
        /// Each listed name must appear among the user's license entries. Null ends sign-in as
        /// LicenseMissing, while an empty list lets the license check pass.
        /// </summary>
        public IEnumerable<string> Licenses { get; set; }
    }
}
