// Stand-in for the CCW sign-in (OAuth 2 token endpoint, password grant).
// Answers POST .../oauth2/default/v1/token with a form body grant_type=password&username=..&password=..
// and the client's id and secret as Basic authorization, the way CCWEngineOAGI.TakeTokenEx asks.
// The token it issues is what the other handlers accept as "Authorization: Bearer ...".
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace CiscoServices
{
    public class TokenHandler : IServiceHandler
    {
        readonly ConcurrentDictionary<string, string> issued = new ConcurrentDictionary<string, string>();

        public IEnumerable<string> Prefixes { get { return new[] { "/oauth2/" }; } }

        public void Handle(HttpExchange ex)
        {
            if (ex.Method != "POST")
            {
                ex.Reply(400, "application/json", "{\"error\":\"invalid_request\"}");
                return;
            }
            string clientId = BasicUser(ex.Header("Authorization"));
            if (string.IsNullOrEmpty(clientId))
            {
                ex.ResponseHeaders["WWW-Authenticate"] = "Basic realm=\"ccw\"";
                ex.Reply(401, "application/json", "{\"error\":\"invalid_client\",\"error_description\":\"client credentials missing\"}");
                return;
            }
            var form = HttpUtility.ParseQueryString(ex.BodyText);
            if (form["grant_type"] != "password")
            {
                ex.Reply(400, "application/json", "{\"error\":\"unsupported_grant_type\"}");
                return;
            }
            string user = form["username"], password = form["password"];
            if (string.IsNullOrEmpty(user) || string.IsNullOrEmpty(password))
            {
                ex.Reply(400, "application/json", "{\"error\":\"invalid_grant\",\"error_description\":\"user name and password are required\"}");
                return;
            }
            string token = Convert.ToBase64String(Guid.NewGuid().ToByteArray()).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            issued[token] = user;
            ex.Reply(200, "application/json", "{\"token_type\":\"Bearer\",\"expires_in\":3600,\"access_token\":\"" + token + "\",\"scope\":\"ccw\"}");
        }

        /// <summary>The user a valid "Bearer ..." header was issued for, or null.</summary>
        public string UserOf(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase)) return null;
            string user;
            return issued.TryGetValue(authorization.Substring(7).Trim(), out user) ? user : null;
        }

        /// <summary>
        /// Answers 401 and returns null when the request carries no token issued here; else the user.
        /// </summary>
        public string Authorize(HttpExchange ex)
        {
            string user = UserOf(ex.Header("Authorization"));
            if (user == null)
            {
                ex.ResponseHeaders["WWW-Authenticate"] = "Bearer realm=\"ccw\"";
                ex.Reply(401, "text/plain", "access token missing or not valid");
            }
            return user;
        }

        static string BasicUser(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
            try
            {
                string pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim()));
                int i = pair.IndexOf(':');
                return i > 0 ? pair.Substring(0, i) : null;
            }
            catch (FormatException) { return null; }
        }
    }
}
