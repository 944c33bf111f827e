/*
 * Obtains and caches bearer tokens from token endpoints read through HubDAL configuration, using a
 * stored username and password. SetHubCredentials stores the credentials and authorizes at once.
 * GetAuthorizationHeader and GetAuthorizationToken then reuse the cached IdToken under a lock, and
 * authorize again once the lease in minutes has run out since the last successful authorization.
 * Authorize picks a JSON POST to AuthorizeTokenURL when GetRequest builds a body, or otherwise a
 * form-encoded POST to AuthorizeURL; both store the id, access and token-type values from the
 * reply. ExtendedHttpClient builds each client, attaching an HTTPS proxy from ProxySetting when
 * one is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using JalreTix;
using ProxySettingHelper;
using ProxySettingHelper.Utils;

namespace Solbetia.DXHubDAL
{
    public class Auth0
    {
        /// <summary>
        /// Stopwatch timestamp of the last successful authorization. Zero means there is no usable
        /// token, so the next header or token request authorizes first; a failed authorization
        /// resets it to zero.
        /// </summary>
        private long _lastRequest;
        /// <summary>
        /// Lease length in minutes, compared against ElapsedMinutes. It is read from configuration
        /// in the constructor, with 15 passed as the fallback.
        /// </summary>
        private long _lease_time;
        /// <summary>
        /// Guards the expiry check and the re-authorization together, so concurrent callers neither
        /// authorize twice nor read a half-refreshed token.
        /// </summary>
        private readonly object _authLock = new object();
        private volatile string _userName;
        private volatile string _password;
        private const string ConstantPrefix = "grant_type=password&client_id={0}&connection=Username-Password-Authentication&scope=openid";
        private const string ConstantPrefixTest = "grant_type=password&client_id={0}&connection=Testing-Database&scope=openid";
        private const string ConstantConnectionTest = "Testing-Database";
        private const string ConstantConnection = "Username-Password-Authentication";
        public string AccessToken { get; private set; }
        public string IdToken { get; private set; }
        public string TokenType { get; private set; }
        public string Username
        {
            get { return _userName; }
            set { _userName = value; }
        }
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }


        /// <summary>
        /// AuthorizeURL values, compared after lower-casing, for which GetRequest returns null
        /// unless SupportAuthTokenForAll is "1". That sends authorization down the form-encoded
        /// path.
        /// </summary>
        private String[] ExcludedAuthTokeURLs = new String[] { "https://tenant-bt.auth.example/oauth/ro" };
        public Auth0()
        {
            _lease_time = ExtensionMethods.FirstOrDefault<long>(ExtensionMethods.ParseToType<long>(HubDAL.GetHubDalConfigValue(HubConfigurationValue.AuthorizationLeaseTime)), 15L);
        }
        /// <summary>
        /// Returns null when AuthorizeTokenURL is null or empty, or when the excluded-URL rule
        /// applies; Authorize treats null as "use the form-encoded call". Otherwise it fills a JSON
        /// body from the given credentials and the client, realm, scope, grant type and audience
        /// settings.
        /// </summary>
        private Auth0Request GetRequest(String userName, String password)
        {
            if (String.IsNullOrEmpty(HubDAL.GetHubDalConfigValue(HubConfigurationValue.AuthorizeTokenURL)))
            {
                return null;
            }
            String url = HubDAL.GetHubDalConfigValue(HubConfigurationValue.AuthorizeURL);
            // The flag must equal exactly "1" to lift the exclusion; any other value, including
            // null, keeps it.
            if (!String.IsNullOrEmpty(url) &&
                ExcludedAuthTokeURLs.Contains(url.ToLower()) &&
                !(HubDAL.GetHubDalConfigValue(HubConfigurationValue.SupportAuthTokenForAll) == "1"))
            {
                return null;
            }
            return new Auth0Request
            {
                username = userName,
                password = password,
                client_id = HubDAL.GetHubDalConfigValue(HubConfigurationValue.HubClientId),
                realm = HubDAL.GetHubDalConfigValue(HubConfigurationValue.AuthRealm),
                scope = HubDAL.GetHubDalConfigValue(HubConfigurationValue.AuthScope),
                grant_type = HubDAL.GetHubDalConfigValue(HubConfigurationValue.AuthGrantType),
                aud = HubDAL.GetHubDalConfigValue(HubConfigurationValue.AuthAud)
            };

        }
        /// <summary>
        /// Clears the tokens first, so a failed attempt leaves empty strings instead of a stale
        /// token. The helpers throw on missing credentials or any non-OK status, and every
        /// exception is logged and turned into false.
        /// </summary>
        private bool Authorize()
        {
            CleanProperties();
            try
            {
                if (string.IsNullOrEmpty(this.Username) || string.IsNullOrEmpty(this.Password))
                    throw new Exception("Missing Username or Password");
                // This setting is process-wide, so it also affects every other ServicePointManager
                // connection in the process.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                ProxySetting ps = ProxySetting.Instance;
                IWebProxy proxy = ps.GetProxy(ProxyType.Https);
                using (ExtendedHttpClient client = ExtendedHttpClient.CreateClient())
                {
                    string constantPrefix = ConstantConnection;
                    var authRquest = GetRequest(Username, Password);
                    if (authRquest != null)
                    {
                        InvokeAuthLogic(client, authRquest);
                    }
                    else
                    {
                        InvokeOrgAuthOLogic(client, constantPrefix);
                    }
                }
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Auth0.Authenticate() Could not authenticate", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fetches a token straight from the form-encoded endpoint, bypassing the lease, the lock
        /// and the stored properties. It returns "Bearer" plus the id_token and throws on missing
        /// credentials or a non-OK status.
        /// </summary>
        internal string GetOrignalToken()
        {
            if (string.IsNullOrEmpty(this.Username) || string.IsNullOrEmpty(this.Password))
                throw new Exception("Missing Username or Password");
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            ProxySetting ps = ProxySetting.Instance;
            IWebProxy proxy = ps.GetProxy(ProxyType.Https);
            using (ExtendedHttpClient client = ExtendedHttpClient.CreateClient())
            {
                string constantPrefix = ConstantConnection;
                HttpResponseMessage response = InvokeOrgTokenCall(client, constantPrefix);
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    var templateResponse = new { id_token = "", access_token = "", token_type = "" };
                    dynamic objects =
                        JsonConvert.DeserializeAnonymousType(response.Content.ReadAsStringAsync().Result,
                            templateResponse);
                    // String.Join treats a null element as empty, so a missing id_token yields
                    // "Bearer " with a trailing space.
                    return String.Join(" ", "Bearer", (string)objects.id_token);
                }
                throw new Exception("Error calling oauth/token endpoint: " + response.ReasonPhrase);
            }
        }
        /// <summary>
        /// Serializes the request with Json.NET and POSTs it as UTF-8 JSON to AuthorizeTokenURL,
        /// blocking on .Result until the reply arrives.
        /// </summary>
        private void InvokeAuthLogic(ExtendedHttpClient client, Auth0Request authRquest)
        {
            client.DefaultRequestHeaders.Accept.Clear();

            var authRquestContentTxt = JsonConvert.SerializeObject(authRquest);

            // creates the post data for the POST request
            var postData = new StringContent(authRquestContentTxt, Encoding.UTF8, "application/json");

            // performs the POST request
            HttpResponseMessage response = client.PostAsync(HubDAL.GetHubDalConfigValue(HubConfigurationValue.AuthorizeTokenURL), postData).Result;
            // Only status 200 counts as success. Any other status, including other 2xx codes,
            // throws with the reason phrase, which Authorize catches.
            if (response.StatusCode == HttpStatusCode.OK)
            {
                // reads back the response
                var templateResponse = new{id_token = "",access_token = "",token_type = ""};
                dynamic objects = JsonConvert.DeserializeAnonymousType(response.Content.ReadAsStringAsync().Result,templateResponse);
                IdToken = (string)objects.id_token;
                AccessToken = (string)objects.access_token;
                TokenType = (string)objects.token_type;
            }
            else
            {
                throw new Exception("Error calling oauth/token endpoint: " + response.ReasonPhrase);
            }
        }

        /// <summary>
        /// Form-encoded counterpart of InvokeAuthLogic. It stores the same three token values on a
        /// 200 reply and throws otherwise.
        /// </summary>
        private void InvokeOrgAuthOLogic(ExtendedHttpClient client, string constantPrefix)
        {
            HttpResponseMessage response = InvokeOrgTokenCall(client, constantPrefix);
            // reads back the response
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var templateResponse = new { id_token = "", access_token = "", token_type = "" };
                dynamic objects = JsonConvert.DeserializeAnonymousType(response.Content.ReadAsStringAsync().Result, templateResponse);
                IdToken = (string)objects.id_token;
                AccessToken = (string)objects.access_token;
                TokenType = (string)objects.token_type;
            }
            else
            {
                throw new Exception("Error calling oauth/token endpoint: " + response.ReasonPhrase);
            }
        }
        /// <summary>
        /// Builds the password-grant form body and POSTs it to AuthorizeURL. It returns the raw
        /// response without checking the status, leaving that to both callers.
        /// </summary>
        private HttpResponseMessage InvokeOrgTokenCall(ExtendedHttpClient client, string constantPrefix)
        {
            // Build up the data to POST.
            string clientId = HubDAL.GetHubDalConfigValue(HubConfigurationValue.HubClientId);

            // The connection field takes constantPrefix; both callers pass ConstantConnection.
            // id_token is sent as an empty value.
            IEnumerable<KeyValuePair<string, string>> postData = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("client_id", clientId),
                new KeyValuePair<string, string>("username", Username),
                new KeyValuePair<string, string>("password", Password),
                new KeyValuePair<string, string>("id_token", ""),
                new KeyValuePair<string, string>("connection", constantPrefix),
                new KeyValuePair<string, string>("grant_type", "password"),
                new KeyValuePair<string, string>("scope", "openid")
            };

            FormUrlEncodedContent content = new FormUrlEncodedContent(postData);

            client.DefaultRequestHeaders.Accept.Clear();
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));

            // performs the POST request
            HttpResponseMessage response = client.PostAsync(HubDAL.GetHubDalConfigValue(HubConfigurationValue.AuthorizeURL), content).Result;
            return response;
        }

        /// <summary>
        /// Records requestTime, which callers capture before taking the lock, as the lease start.
        /// On failure it clears the timestamp and throws UnauthorizedAccessException, which
        /// propagates out of GetAuthorizationHeader and GetAuthorizationToken.
        /// </summary>
        private void Authorize(long requestTime)
        {
            if (Authorize())
            {
                _lastRequest = requestTime;
                ElterixLogger.Instance.DefaultLogger.WriteDebug("Auth0.Authorize() refreshedToken");
            }
            else
            {
                _lastRequest = 0;
                throw new UnauthorizedAccessException("Auth0.GetAuthorizationHeader() unauthorized");
            }
        }

        /// <summary>
        /// Resets all three token properties to empty strings, not null.
        /// </summary>
        private void CleanProperties()
        {
            IdToken = string.Empty;
            AccessToken = string.Empty;
            TokenType = string.Empty;
        }
        /// <summary>
        /// When both values are null or empty, it stores them and returns true without contacting
        /// the server. When only one is empty, Authorize fails on the missing-credential check, so
        /// the method logs and returns false. This path does not take _authLock.
        /// </summary>
        public bool SetHubCredentials(String username, String password)
        {
            Username = username;
            Password = password;
            if (String.IsNullOrEmpty(username) && String.IsNullOrEmpty(password))
            {
                return true;
            }
            try
            {
                Authorize(System.Diagnostics.Stopwatch.GetTimestamp());
            }
            catch (Exception ex)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("Auth0.SetHubCredentials(), Exception: ", ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Usernames compare case-insensitively with the invariant culture, passwords ordinally.
        /// For example, "Admin" versus "admin" counts as unchanged, while a password of "Pw" versus
        /// "pw" counts as changed. A null argument throws, because Equals is called on it.
        /// </summary>
        public bool IsCredentialsChanged(String username, String password)
        {
            if (!username.Equals(Username, StringComparison.InvariantCultureIgnoreCase) ||
                !password.Equals(Password, StringComparison.Ordinal))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Builds a URL-encoded password-grant body. It uses the test connection prefix when
        /// IsProductionEnvironment returns the string "false". HttpUtility.UrlEncode turns a
        /// username "a b" into "a+b".
        /// </summary>
        private string GetAuthorizationBodyRequest()
        {
            var constantPrefix = ConstantPrefix;
            if (HubDAL.GetInstance(null).IsProductionEnvironment() == "false")
                constantPrefix = ConstantPrefixTest;

            string clientId = HubDAL.GetHubDalConfigValue(HubConfigurationValue.HubClientId);
            StringBuilder postData = new StringBuilder(string.Format(constantPrefix, clientId));
            postData.Append("&username=" + HttpUtility.UrlEncode(this.Username));
            postData.Append("&password=" + HttpUtility.UrlEncode(this.Password));
            return postData.ToString();
        }

        /// <summary>
        /// Divides the timestamp difference by Stopwatch.Frequency to get seconds, then converts to
        /// minutes. For example, a frequency of 10,000,000 and a difference of 9,000,000,000 give
        /// 900 seconds, which is 15 minutes, enough to meet a 15-minute lease.
        /// </summary>
        private static double ElapsedMinutes(long from, long to)
        {
            return TimeSpan.FromSeconds((double)(to - from) / System.Diagnostics.Stopwatch.Frequency).TotalMinutes;
        }

        /// <summary>
        /// Returns "Bearer" plus the cached IdToken, authorizing first when there is no token yet
        /// or the lease has expired.
        /// </summary>
        public String GetAuthorizationHeader()
        {
            long requestTime = System.Diagnostics.Stopwatch.GetTimestamp();
            lock (_authLock)
            {
                // The comparison uses >=, so a token is refreshed exactly when its age reaches the
                // lease, not after.
                if (_lastRequest == 0 || ElapsedMinutes(_lastRequest, requestTime) >= _lease_time)
                {
                    Authorize(requestTime);
                }
                return String.Join(" ", "Bearer", IdToken);
            }
        }

        /// <summary>
        /// Same lease and lock logic as GetAuthorizationHeader, but it returns the bare IdToken
        /// without the "Bearer" prefix.
        /// </summary>
        public String GetAuthorizationToken()
        {
            long requestTime = System.Diagnostics.Stopwatch.GetTimestamp();
            lock (_authLock)
            {
                if (_lastRequest == 0 || ElapsedMinutes(_lastRequest, requestTime) >= _lease_time)
                {
                    Authorize(requestTime);
                }
                return IdToken;
            }
        }
    }

    /// <summary>
    /// JSON body for the token call. Json.NET honours DataContract, so only the DataMember
    /// properties are written. GetRequest never sets client_secret, so it is serialized as null.
    /// </summary>
    [DataContract]
    class Auth0Request
    {
        [DataMember]
        public string grant_type { get; set; }
        [DataMember]
        public string client_id { get; set; }
        [DataMember]
        public object client_secret { get; set; }
        [DataMember]
        public string username { get; set; }
        [DataMember]
        public string password { get; set; }
        [DataMember]
        public String realm { get; set; }
        [DataMember]
        public string scope { get; set; }
        [DataMember]
        public object aud { get; set; }

    }

    /// <summary>
    /// HttpClient subclass whose factory decides whether requests go through the configured HTTPS
    /// proxy.
    /// </summary>
    public class ExtendedHttpClient : HttpClient
    {
        private ExtendedHttpClient()
            : base()
        {

        }
        private ExtendedHttpClient(HttpMessageHandler handler)
            : base(handler)
        {

        }

        public ExtendedHttpClient(HttpMessageHandler handler, bool disposeHandler) : base(handler, disposeHandler)
        {

        }
        /// <summary>
        /// Creates a handler only when the proxy mode is not None and GetProxy returns a proxy;
        /// otherwise it uses the default constructor. The handler constructor disposes the handler
        /// together with the client.
        /// </summary>
        public static ExtendedHttpClient CreateClient()
        {
            HttpClientHandler httpClientHandler = null;
            ProxySetting ps = ProxySetting.Instance;
            if (ps.Mode != ProxyMode.None)
            {
                IWebProxy proxy = ps.GetProxy(ProxyType.Https);
                if (proxy != null)
                {
                    httpClientHandler = new HttpClientHandler
                    {
                        Proxy = proxy,
                        UseProxy = true
                    };
                }
            }
            if (httpClientHandler != null)
            {
                return new ExtendedHttpClient(httpClientHandler);

            }
            return new ExtendedHttpClient();
        }
    }
}
