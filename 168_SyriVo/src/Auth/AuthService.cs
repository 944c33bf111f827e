/*
 * Signs a user in by posting a password-grant request to the configured token endpoint. It then
 * sends the returned id token as a Bearer header to the license endpoint and records the outcome
 * in a TokenInfo. Missing input, an invalid user name or a failed HTTP call each return early,
 * with a Status naming the step that failed. After the license call, Status becomes Connected only
 * when every configured license name is present and each matching entry expires in the future. The
 * admin flag and the customer id come from optional sections of the same license response.
 */
using log4net;
using Newtonsoft.Json;
using SyriVo.Clients;
using SyriVo.Helpers;
using System;
using System.Linq;
using System.Reflection;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Net;

namespace SyriVo.Auth
{
    public class AuthService
    {
        static readonly ILog _log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Setting IsCisco switches to the CiscoRealm and CiscoScope settings and skips the e-mail
        /// format check on userName. Each HTTP call blocks on Result.
        /// </summary>
        public static TokenInfo GetTokenInfo(AuthSettings settings, string userName, string password, bool IsCisco)
        {
            // Status stays None through the token step; only the early returns or the license step
            // change it.
            TokenInfo tokenInfo = new TokenInfo()
            {
                Status = AuthStatus.None
            };

            if (string.IsNullOrEmpty(userName) || string.IsNullOrEmpty(password))
            {
                tokenInfo.Status = AuthStatus.CridentialMissing;
                return tokenInfo;
            }

            if (!IsCisco && !EmailAddressValidator.IsValid(userName))
            {
                tokenInfo.Status = AuthStatus.UserNameAsEmailNotValid;
                return tokenInfo;
            }

            using (var client = ExtendedHttpClient.CreateClient())
            {
                var realm = IsCisco ? settings.CiscoRealm : settings.Realm;
                // CiscoScope is used only when IsCisco is true and CiscoScope is non-empty;
                // otherwise Scope is used. The realm has no such fallback, so an empty CiscoRealm
                // is sent as is.
                var scope = IsCisco && !string.IsNullOrEmpty(settings.CiscoScope) ? settings.CiscoScope : settings.Scope;
                var grantType = settings.Grant_Type;
                var clientId = settings.Client_id;
                var clientSecret = settings.Client_secret;

                string finalUsrName;
                if (realm != null && realm.StartsWith("Cisco-Users", StringComparison.InvariantCultureIgnoreCase))
                {
                    finalUsrName = userName?.Replace("@", "_+_"); 
                }                    
                else
                    finalUsrName = userName;

                var body = JsonConvert.SerializeObject(new
                {
                    grant_type = grantType,
                    client_id = clientId,
                    client_secret = clientSecret,
                    username = finalUsrName,
                    password = password,
                    realm = realm,
                    scope = scope,
                    audience = settings.Aud
                }, Newtonsoft.Json.Formatting.Indented);

                var response = client.PostAsync(settings.Auth0Url, new StringContent(body,
                    Encoding.UTF8, "application/json")).Result;

                if (!response.IsSuccessStatusCode)
                {
                    var responseJson = response.Content.ReadAsStringAsync().Result;

                    _log?.Error(" User Name " + userName + ", Response Error " + response.ReasonPhrase);

                    // A 403 or a 429 maps to CredentialIncorrect; any other failure, such as 500,
                    // maps to AuthConnectivityIssue.
                    tokenInfo.Status = response.StatusCode == HttpStatusCode.Forbidden || ((int)response.StatusCode) == 429 ? AuthStatus.CredentialIncorrect : AuthStatus.AuthConnectivityIssue;
                    return tokenInfo;
                }

                var responseJson2 = response.Content.ReadAsStringAsync().Result;
                var tokenResponse = JsonConvert.DeserializeObject(responseJson2) as Newtonsoft.Json.Linq.JObject;

                // The token is taken from the id_token field of the response. TokenCreatingTime
                // uses local time.
                var token = tokenResponse["id_token"];
                tokenInfo.TokenCreatingTime = DateTime.Now;
                tokenInfo.Token = token.ToString();
            }

            using (var clientLicense = ExtendedHttpClient.CreateClient())
            {
                // This step needs the token from the previous call, because the license endpoint
                // receives only an empty JSON object and identifies the user by this Bearer token.
                clientLicense.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", tokenInfo.Token);
                var responseLicense = clientLicense.PostAsync(settings.LicenseURL, new StringContent("{}",
                    Encoding.UTF8, "application/json")).Result;

                if (!responseLicense.IsSuccessStatusCode)
                {
                    var responseJsonLicense = responseLicense.Content.ReadAsStringAsync().Result;
                    _log?.Error(" User Name " + userName + ", Response Error " + responseLicense.ReasonPhrase);
                    tokenInfo.Status = AuthStatus.LicenseConnectivityIssue;
                    return tokenInfo;
                }
                
                var responseJsonLicense2 = responseLicense.Content.ReadAsStringAsync().Result;

                var license = JsonConvert.DeserializeObject(responseJsonLicense2) as Newtonsoft.Json.Linq.JObject;

                // Projects each UserLicenses entry, then keeps only the entries whose ServiceName
                // appears in settings.Licenses. ExpirationDate stays null unless the JSON value is
                // a date token, and a null date later counts as expired.
                var res = license["UserLicenses"].Children().ToList().Select(cur =>
                {
                    string applicationService = cur["ServiceName"]?.ToString();
                    string application = cur["Application"]?.ToString();
                    
                    DateTime? expirationDate = null;
                    var expirationDateField = cur["ExpirationDate"] as Newtonsoft.Json.Linq.JValue;
                    if(expirationDateField != null && expirationDateField.Type == Newtonsoft.Json.Linq.JTokenType.Date)
                    {
                        expirationDate = expirationDateField.Value as DateTime?;
                    }                    
                    return new { ServiceName = applicationService, Application = application, ExpirationDate = expirationDate };
                }).Where(cur => settings.Licenses != null && settings.Licenses.Contains(cur.ServiceName));

                // With Licenses ['A','B'] and entries A, A, C, the filter keeps A and A. One
                // distinct name is fewer than two, so the result is LicenseMissing; duplicates
                // cannot make up for an absent license.
                if (
                    res == null
                    ||
                    settings.Licenses == null
                    ||
                    (res.Select(cur => cur.ServiceName).Distinct()).Count() < settings.Licenses.Count()
                    )
                {
                    tokenInfo.Status = AuthStatus.LicenseMissing;
                } 
                else
                {
                    // Every kept entry, duplicates included, must have a date later than local
                    // now. If A and B are both present but B has no date, the result is
                    // LicenseExpired.
                    tokenInfo.Status = res.All(cur => cur.ExpirationDate != null && cur.ExpirationDate > DateTime.Now) ? 
                        AuthStatus.Connected : AuthStatus.LicenseExpired;
                }

                Newtonsoft.Json.Linq.JToken outObj = null;
                // IsAdmin becomes true only when Roles.Hub equals Administrator, ignoring case;
                // otherwise it keeps its prior value.
                if (license.TryGetValue("Roles", out outObj) && outObj != null)
                {
                    var roles = outObj as Newtonsoft.Json.Linq.JObject;
                    if (roles != null)
                    {
                        var role = roles["Hub"]?.ToString();
                        if (role != null && role.Equals("Administrator", StringComparison.InvariantCultureIgnoreCase))
                        {
                            tokenInfo.IsAdmin = true;
                        }
                    }
                }               

                outObj = null;
                // CiscoEndCustomerGU is set only when the field parses as an Int32; a missing or
                // non-numeric value leaves it unchanged.
                if (license.TryGetValue("ContactInformation", out outObj) && outObj != null && outObj is Newtonsoft.Json.Linq.JObject)
                {
                    var ciscoCustomerId1 = outObj["CiscoEndCustomerGU"]?.ToString();
                    if(ciscoCustomerId1 != null)
                    {
                        int ciscoCustomerId = 0;
                        if(Int32.TryParse(ciscoCustomerId1, out ciscoCustomerId))
                        {
                            tokenInfo.CiscoEndCustomerGU = ciscoCustomerId;
                        }
                    }                    
                }
            }

            return tokenInfo;
        }
    }
}
