// Stand-in for the vendor's cloud sign-in server (an Auth0 "password" grant) and licence server that 168 SyriVo's
// Auth.AuthService.GetTokenInfo calls. It runs on 127.0.0.1 only.
// Start:  mono SyriVoCloud.exe PORT USER:PASSWORD [USER:PASSWORD ...]
//         or in-process: new SyriVoCloud.SyriVoCloudServer(port, users).Start() ... Stop()
// Point AuthService at it with the AuthSettings the caller fills in:
//   Auth0Url   = http://127.0.0.1:PORT/oauth/token
//   LicenseURL = http://127.0.0.1:PORT/license
// Sign-in checks the grant type, the client id (any non-empty one) and the user's password, and answers an id_token
// (an unsigned JWT naming the user) or 403 invalid_grant as Auth0 does. The licence server accepts only tokens it
// issued (401 otherwise) and always refuses: it lists no licences for any user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SyriVoCloud
{
    public class SyriVoCloudServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly IDictionary<string, string> _users;
        private readonly HashSet<string> _issued = new HashSet<string>();

        public string BaseUrl { get; }
        public string TokenUrl => BaseUrl + "oauth/token";
        public string LicenseUrl => BaseUrl + "license";

        public SyriVoCloudServer(int port, IDictionary<string, string> users)
        {
            _users = users;
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUrl);
        }

        public static void Main(string[] args)
        {
            int port = 0;
            if (args.Length < 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SyriVoCloud.exe PORT USER:PASSWORD [USER:PASSWORD ...]");
                Environment.Exit(2);
            }
            var users = new Dictionary<string, string>();
            for (int i = 1; i < args.Length; i++)
            {
                int colon = args[i].IndexOf(':');
                if (colon > 0) users[args[i].Substring(0, colon)] = args[i].Substring(colon + 1);
            }
            var server = new SyriVoCloudServer(port, users);
            server.Start();
            Console.WriteLine("SyriVo cloud stand-in: sign-in {0}, licences {1} ({2} users, no licences)", server.TokenUrl, server.LicenseUrl, users.Count);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try { var ctx = _listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => Handle(ctx)); }
                    catch (Exception) { return; }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => _listener.Close();

        private void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            try
            {
                string body = req.HasEntityBody ? new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd() : "";
                // Only a JSON body is parsed. A form-encoded token request, which Auth0 also
                // accepts, makes JObject.Parse throw a JsonException and is answered 400 here.
                if (req.HttpMethod != "POST")
                    Reply(ctx, 405, new JObject { ["error"] = "method_not_allowed" });
                else if (req.Url.AbsolutePath == "/oauth/token")
                    SignIn(ctx, JObject.Parse(body));
                else if (req.Url.AbsolutePath == "/license")
                    Licenses(ctx, req.Headers["Authorization"]);
                else
                    Reply(ctx, 404, new JObject { ["error"] = "not_found" });
            }
            catch (JsonException)
            {
                Reply(ctx, 400, new JObject { ["error"] = "invalid_request", ["error_description"] = "The body is not JSON." });
            }
            catch (Exception ex)
            {
                Reply(ctx, 500, new JObject { ["error"] = "server_error", ["error_description"] = ex.Message });
            }
        }

        private void SignIn(HttpListenerContext ctx, JObject grant)
        {
            if ((string)grant["grant_type"] != "password" && (string)grant["grant_type"] != "http://auth0.com/oauth/grant-type/password-realm")
            {
                Reply(ctx, 403, new JObject { ["error"] = "unsupported_grant_type", ["error_description"] = "Only the password grant is served." });
                return;
            }
            if (string.IsNullOrEmpty((string)grant["client_id"]))
            {
                Reply(ctx, 401, new JObject { ["error"] = "access_denied", ["error_description"] = "Unauthorized" });
                return;
            }
            // The realm parameter of the password-realm grant is not read, so any user in the
            // dictionary signs in whatever connection is named. Auth0 checks the user against the
            // named realm.
            string user = (string)grant["username"] ?? "", password = (string)grant["password"];
            string known;
            // Users of a "Cisco-Users" realm sign in with "@" written as "_+_".
            if (!_users.TryGetValue(user.Replace("_+_", "@"), out known) || known != password)
            {
                Reply(ctx, 403, new JObject { ["error"] = "invalid_grant", ["error_description"] = "Wrong email or password." });
                return;
            }

            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // The payload has no iss claim, though Auth0 puts one in every id token, so a check of
            // the issuer finds none.
            string token = Base64Url("{\"alg\":\"none\",\"typ\":\"JWT\"}") + "." +
                           Base64Url(new JObject { ["sub"] = "standin|" + user, ["email"] = user.Replace("_+_", "@"),
                                                   ["aud"] = (string)grant["audience"] ?? "", ["iat"] = now, ["exp"] = now + 3600,
                                                   ["jti"] = Guid.NewGuid().ToString("N") }.ToString(Formatting.None)) + ".";
            lock (_issued) _issued.Add(token);
            Reply(ctx, 200, new JObject { ["id_token"] = token, ["access_token"] = Guid.NewGuid().ToString("N"),
                                          ["token_type"] = "Bearer", ["expires_in"] = 3600, ["scope"] = (string)grant["scope"] ?? "openid" });
        }

        private void Licenses(HttpListenerContext ctx, string authorization)
        {
            string token = authorization != null && authorization.StartsWith("Bearer ") ? authorization.Substring(7) : null;
            bool known;
            lock (_issued) known = token != null && _issued.Contains(token);
            if (!known)
            {
                Reply(ctx, 401, new JObject { ["Message"] = "Authorization has been denied for this request." });
                return;
            }
            // The licence check always refuses here: no licence is ever granted.
            Reply(ctx, 200, new JObject { ["UserLicenses"] = new JArray(), ["Roles"] = new JObject(), ["ContactInformation"] = new JObject() });
        }

        private static string Base64Url(string text) =>
            Convert.ToBase64String(Encoding.UTF8.GetBytes(text)).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        private static void Reply(HttpListenerContext ctx, int status, JObject body)
        {
            var bytes = Encoding.UTF8.GetBytes(body.ToString(Formatting.None));
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
