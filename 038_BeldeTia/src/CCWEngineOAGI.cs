/*
 * Builds WCF SOAP clients for the configuration, estimate and quote services and gets the access
 * token they carry. Each Generate method reads one endpoint URL from the CCW_WS_EndpointAddress
 * held by its request parameter and returns null when that URL is null or empty. Otherwise it
 * pairs the client with either the BasicHttpBinding from GetBinding or the SOAP 1.1 HTTPS custom
 * binding from GetCustomBinding. It then attaches a logging behavior, a HeaderFixerBehavior
 * holding the access token and Basic user name credentials, either through FillClientParams or
 * inline. Tokens come from TakeTokenEx, which posts a password grant to the authentication URL and
 * cuts the access_token value out of the reply text. CCW_WS_EndpointAddress fills its URLs and
 * switches by scanning XML for named elements, and both binding builders write any given proxy
 * into the process-wide WebRequest.DefaultWebProxy.
 */
using BeldeTia.OAGI1;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Elterix.Communication.Helpers;
using System.Net;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml;
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using BeldeTia.Helpers;
using System.Web;
using BeldeTia.OAGI2;
using BeldeTia.OAGI3;
using BeldeTia.Services;
using System.Reflection;
using System.Text;

namespace BeldeTia
{
    /// <summary>
    /// Holds only static members and keeps no per-instance state. The nested CCW_WS_EndpointAddress
    /// supplies the URLs that each Generate method checks before it builds anything.
    /// </summary>
    public class CCWEngineOAGI
    {
        /// <summary>
        /// Shared setup used by several Generate methods. It adds a LogEndpointBehavior for logger
        /// and a HeaderFixerBehavior holding accessToken to the endpoint. It raises
        /// MaxItemsInObjectGraph on each operation that has a
        /// DataContractSerializerOperationBehavior, and it stores the user name and password used
        /// for Basic transport authentication. It must run before the client is opened, because WCF
        /// applies endpoint behaviors when the channel factory opens and rejects changes after
        /// that. The generic argument must be the contract interface the client was generated for.
        /// </summary>
        private static void FillClientParams<T>(IOperationLogger logger, string accessToken, string userName, string password, ClientBase<T> client)
             where T : class
        {
            client.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(logger));
            client.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior() { AccessToken = accessToken });
            // An operation serialized some other way has no
            // DataContractSerializerOperationBehavior. Find returns null for it, and the operation
            // is left unchanged.
            foreach (System.ServiceModel.Description.OperationDescription p in client.Endpoint.Contract.Operations)
            {
                System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                 p.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
                 as System.ServiceModel.Description.DataContractSerializerOperationBehavior;
                if (dataContractBehavior != null)
                {
                    // int.MaxValue lifts the per-message object count quota, so large
                    // configuration graphs can be deserialized without quota faults.
                    dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                }
            }
            // These credentials answer the Basic authentication that both bindings request at the
            // HTTP level. The access token travels separately, through HeaderFixerBehavior.
            client.ClientCredentials.UserName.UserName = userName;
            client.ClientCredentials.UserName.Password = password;
        }

        /// <summary>
        /// Builds the Basic header by hand. The id and secret are joined with a colon and
        /// base64-encoded with EncodeTo64, so id a and secret b give the value Basic YTpi. The
        /// header is set directly, so it goes out with the first request rather than only after a
        /// server challenge.
        /// </summary>
        private static void SetEncodedPWD(HttpWebRequest httpRequest, string ClientID, string ClientSeceret)
        {
            //Authorization: Basic <ClientId:ClientSecret in base 64>
            httpRequest.Headers["Authorization"] = "Basic " + EncodeTo64(ClientID + ":" + ClientSeceret);
        }

        /// <summary>
        /// Builds an HTTPS BasicHttpBinding (transport security) with Basic client credentials,
        /// ten-minute send, close and receive timeouts, and int.MaxValue buffer and message limits.
        /// A non-null webProxy is written to the static WebRequest.DefaultWebProxy, and
        /// UseDefaultWebProxy makes this binding read it. Passing null leaves whatever default is
        /// already there, including one set by an earlier call from any thread.
        /// </summary>
        public static BasicHttpBinding GetBinding(IWebProxy webProxy)
        {
            if (webProxy != null)
                WebRequest.DefaultWebProxy = webProxy;

            // In buffered transfer, WCF requires MaxBufferSize to equal MaxReceivedMessageSize.
            // Both are set to the same maximum, so the pair stays valid.
            return new BasicHttpBinding(BasicHttpSecurityMode.Transport)
            {
                UseDefaultWebProxy = true,
                SendTimeout = new TimeSpan(0, 10, 0),
                CloseTimeout = new TimeSpan(0, 10, 0),
                ReceiveTimeout = new TimeSpan(0, 10, 0),
                Security =
                {
                    Transport =
                    {
                        ClientCredentialType = HttpClientCredentialType.Basic
                    }
                },
                MaxBufferSize = 2147483647,
                MaxBufferPoolSize = 2147483647,
                MaxReceivedMessageSize = 2147483647,
            };
        }

        /// <summary>
        /// Builds the binding most Generate methods use: SOAP 1.1 text encoding over HTTPS with
        /// Basic authentication, keep-alive, ten-minute timeouts and int.MaxValue message and
        /// buffer limits. Element order matters because a CustomBinding stack must end with its
        /// transport element. The encoder is added first and the HTTPS element last. Like
        /// GetBinding, it stores a non-null proxy in the process-wide WebRequest.DefaultWebProxy.
        /// </summary>
        private static CustomBinding GetCustomBinding(IWebProxy webProxy)
        {
            CustomBinding binding = new CustomBinding
            {
                CloseTimeout = new TimeSpan(0, 10, 0),
                SendTimeout = new TimeSpan(0, 10, 0),
                ReceiveTimeout = new TimeSpan(0, 10, 0)
            };
            // Elements is the binding's own collection, so adding to it configures binding
            // directly.
            BindingElementCollection bindingElements = binding.Elements;
            var textMessageBinding = new TextMessageEncodingBindingElement()
            {
                MessageVersion = MessageVersion.Soap11,
            };
            // Only the name-table quota is raised. The other reader quotas, such as maximum string
            // length and depth, keep their default values.
            textMessageBinding.ReaderQuotas.MaxNameTableCharCount = 2147483647;
            bindingElements.Add(textMessageBinding);
            HttpsTransportBindingElement elementHttpsTransportBindingElement = new HttpsTransportBindingElement();
            if (webProxy != null)
                WebRequest.DefaultWebProxy = webProxy;
            // UseDefaultWebProxy makes the transport read WebRequest.DefaultWebProxy, so the proxy
            // assignment just above takes effect here.
            elementHttpsTransportBindingElement.UseDefaultWebProxy = true;
            elementHttpsTransportBindingElement.KeepAliveEnabled = true;
            elementHttpsTransportBindingElement.AuthenticationScheme = System.Net.AuthenticationSchemes.Basic;
            // As in GetBinding, MaxBufferSize and MaxReceivedMessageSize are kept equal, which
            // buffered transfer requires.
            elementHttpsTransportBindingElement.MaxReceivedMessageSize = 2147483647;
            elementHttpsTransportBindingElement.MaxBufferSize = 2147483647;

            bindingElements.Add(elementHttpsTransportBindingElement);
            return binding;
        }

        /// <summary>
        /// Encodes the text as UTF-8 bytes, then as base64, so a:b gives YTpi. Any exception, such
        /// as the one a null argument raises, is swallowed and an empty string is returned. An
        /// empty result therefore covers both empty input and failure.
        /// </summary>
        public static string EncodeTo64(string toEncode)
        {
            try
            {
                byte[] toEncodeAsBytes
                      = System.Text.Encoding.UTF8.GetBytes(toEncode);
                string returnValue
                      = System.Convert.ToBase64String(toEncodeAsBytes);
                return returnValue;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Reverses EncodeTo64, so YTpi decodes back to a:b. A null argument or text that is not
        /// valid base64 ends in the catch and yields an empty string.
        /// </summary>
        public static string DecodeFrom64(string toDecodeEncode)
        {
            try
            {
                byte[] encodedDataAsBytes
                    = System.Convert.FromBase64String(toDecodeEncode);
                string returnValue =
                   System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
                return returnValue;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Kept for callers of the older signature. It forwards with forEstimates false and drops
        /// the cancel flag, so its callers see only the returned token.
        /// </summary>
        [ObsoleteAttribute("This method signature is obsolete. Use method with userCancel flag instead.")]
        public static string TakeToken(ConfigSetRequestParam param, ProgressCallbackMethod callbackMethod, string userName, string pwd)
        {
            bool bDummy = false;
            return TakeToken(param, callbackMethod, userName, pwd, false, out bDummy);
        }

        /// <summary>
        /// Same as the four-argument form but also returns the cancel flag. The token is requested
        /// with forEstimates false.
        /// </summary>
        public static string TakeToken(ConfigSetRequestParam param, ProgressCallbackMethod callbackMethod, string userName, string pwd, out bool userCancel)
        {
            return TakeToken(param, callbackMethod, userName, pwd, false, out userCancel);
        }

        /// <summary>
        /// Adapter over TakeTokenEx with offer-details selection off and no explicit client id or
        /// secret. The client id therefore comes from the endpoint settings or the built-in choice,
        /// and the error detail is discarded.
        /// </summary>
        public static string TakeToken(ConfigSetRequestParam param, ProgressCallbackMethod callbackMethod, string userName, string pwd, bool forEstimates, out bool userCancel)
        {
            CommunicationError err = null;
            return TakeTokenEx(param, callbackMethod, userName, pwd, forEstimates, false, null, null, out userCancel, out err);
        }

        /// <summary>
        /// Gets an access token with a password grant. It POSTs the user name and password as a
        /// URL-encoded form to AutenticationURL and authenticates that call with the client id and
        /// secret over Basic. It sends the request through HttpRequestHelper with the progress
        /// callback, then extracts the access_token string from the reply. It returns string.Empty
        /// when no authentication URL is set, when the helper gives no response, or when the reply
        /// has no token marker. param and param.ccw_ws_endpointAddress must be non-null, because
        /// the URL is read first.
        /// </summary>
        public static string TakeTokenEx(ConfigSetRequestParam param, ProgressCallbackMethod callbackMethod, string userName, string pwd, 
            bool forEstimates, 
            bool bOfferDetails, 
            string inClientId, string inSecretId, 
            out bool userCancel, out CommunicationError err)
        {
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            // Out parameters must be assigned before the early return below.
            userCancel = false;
            err = null;

            encoding.GetBytes(string.Format("grant_type=password&username={0}&password={1}", userName, pwd));
            HttpWebRequest webRequest;
            // Without an authentication URL no token can be requested. The empty string is
            // returned before any request is created, with userCancel false and err null.
            if (param.ccw_ws_endpointAddress.AutenticationURL != null && param.ccw_ws_endpointAddress.AutenticationURL.Length > 0)
            {
                webRequest = (HttpWebRequest)WebRequest.Create(param.ccw_ws_endpointAddress.AutenticationURL);
            }
            else
                return string.Empty;
            // Form-encoded POST that asks for JSON, matching the password-grant body built further
            // down.
            webRequest.Method = "POST";
            webRequest.ContentType = "application/x-www-form-urlencoded";
            webRequest.Accept = "application/json";
            webRequest.Headers["Accept-Encoding"] = "gzip,deflate";
            webRequest.UserAgent = "Jakarta Commons-HttpClient/3.1";

            // Chooses the UAT branch when the lower-cased URL contains test at any index after the
            // first character. A match at index 0 does not count.
            bool isUATServer = (param.ccw_ws_endpointAddress.AutenticationURL.ToLower().IndexOf("test") > 0);
            bool isHubHosted = param.ccw_ws_endpointAddress.IsHubHosted;
            string cId = null, sId = null;
            // Client id precedence: an explicit inClientId and inSecretId pair wins, but only when
            // both are non-empty. Next come APIClientID and APISecretID from the endpoint
            // settings, again only as a complete pair. Otherwise the built-in choice below
            // applies. A half-filled pair at either level falls through to the next one.
            if(!string.IsNullOrEmpty(inClientId) && !string.IsNullOrEmpty(inSecretId))
                { cId = inClientId; sId = inSecretId;}
            else if (param != null && param.ccw_ws_endpointAddress != null && !string.IsNullOrEmpty(param.ccw_ws_endpointAddress.APIClientID) && !string.IsNullOrEmpty(param.ccw_ws_endpointAddress.APISecretID))
            {
                cId = param.ccw_ws_endpointAddress.APIClientID;
                sId = param.ccw_ws_endpointAddress.APISecretID;
            }
            else
            {
                // Client ID and Client Secret will be passed in header in Basic auth format as below
                // Authorization: Basic <ClientId:ClientSecret in base 64>
                cId = bOfferDetails? "YOUR_OFFER_DETAILS_CLIENT_ID" : (isUATServer ? (forEstimates ? "YOUR_UAT_ESTIMATES_CLIENT_ID" : "YOUR_UAT_CLIENT_ID") : (isHubHosted ? "YOUR_HUB_CLIENT_ID" : "YOUR_PROD_CLIENT_ID"));
                // The secret follows the same nesting as the id: offer details first, then UAT
                // (split by forEstimates), then hub-hosted or production. forEstimates matters
                // only on the UAT branch.
                sId = bOfferDetails ? "YOUR_OFFER_DETAILS_CLIENT_SECRET" : (isUATServer ? (forEstimates ? "YOUR_UAT_ESTIMATES_CLIENT_SECRET" : "YOUR_UAT_CLIENT_SECRET") : (isHubHosted ? "YOUR_HUB_CLIENT_SECRET" : "YOUR_PROD_CLIENT_SECRET"));
            }
            // The id and secret are sent two ways: as a preset Authorization header, and as a
            // NetworkCredential that HttpWebRequest uses if the server answers with a challenge.
            SetEncodedPWD(webRequest, cId, sId);
            webRequest.Credentials = new NetworkCredential(cId, sId);
            // Only the client id is traced. The secret is not written.
            Trace.WriteLine($"clientId={cId}");
            
            webRequest.ProtocolVersion = new Version("1.1");
            // A proxy on the request parameter applies to this request alone. Without it, the
            // request keeps the default proxy it got at creation, which GetBinding or
            // GetCustomBinding may have replaced for the whole process.
            if (param != null && param.ApplicationWebProxy != null)
                webRequest.Proxy = param.ApplicationWebProxy;

            // Both values are URL-encoded so that characters such as & or = cannot break the form.
            // For example, user a b and password p&q give username=a+b&password=p%26q.
            string content = string.Format("grant_type=password&username={0}&password={1}", HttpUtility.UrlEncode(userName), HttpUtility.UrlEncode(pwd));

            userCancel = false;
            param?.AppLogger?.Info("Take  CCO token for " + userName);
            // The helper is handed the prepared request and form body. It receives err and
            // userCancel by reference, so whatever it records there reaches this method's out
            // parameters.
            var helper = new Services.HttpRequestHelper(webRequest, content);
            string sResponse = helper.Invoke(callbackMethod, ref err, ref userCancel);
            // A null response signals failure. It is logged, with err's message when the helper
            // supplied one, and the empty string is returned.
            if (sResponse == null)
            {
                AddTokenErrorTologger(param, userName, null, err);
                return string.Empty;
            }
            // The token is cut from the raw text rather than parsed as JSON. For
            // {"access_token":"abc",...} the marker starts at 1 and is 15 characters long, the
            // next quote from index 16 is at 16, and the closing quote is at 20, so Substring(17,
            // 3) yields abc. Spaces between the colon and the opening quote are skipped, because
            // the search looks for the next quote.
            string strTokenPart = "\"access_token\":";
            int iStart = sResponse.IndexOf(strTokenPart);
            // Without the marker, the whole response is appended to the logged error, so the log
            // shows what the server sent back.
            if (iStart < 0)
            {
                AddTokenErrorTologger(param, userName, "access_token is not found in response " + sResponse, err);
                return string.Empty;
            }
            // If the marker ends the response there is nothing left to search. An empty token is
            // returned without logging.
            if (iStart + strTokenPart.Length >= sResponse.Length)
                return string.Empty;
            int iEon = sResponse.IndexOf('"', iStart + strTokenPart.Length);
            int iEndToken = sResponse.IndexOf('"', iEon + 1);
            param?.AppLogger?.Info("CCO token for " + userName + " generated");
            return sResponse.Substring(iEon + 1, iEndToken - iEon -1);
        }

        /// <summary>
        /// Logs a token failure only when the request parameter has an AppLogger. The message names
        /// the user, adds err.ErrMsg after a line break when present, and then adds the suffix,
        /// such as the response that lacked a token.
        /// </summary>
        private static void AddTokenErrorTologger(ConfigSetRequestParam param, string userName, string suffix, CommunicationError err)
        {
            if (param?.AppLogger != null)
            {
                string sMsg = string.Format("Failed to to take token for {0}.", userName);
                if (err?.ErrMsg != null)
                    sMsg += " Error:\r\n" + err?.ErrMsg;
                if (suffix != null)
                    sMsg += "\r\n" + suffix;
                param?.AppLogger?.Error(sMsg);
            }
        }

           /// <summary>
        /// This will invokde the findServiceSkuDetails operation for B2BNGCService_b2b_config
        /// service
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_findServiceSkuDetailsPortTypeClient GenerateFindServiceSkuDetailsClient(
            ConfigSetRequestParam param,
            IOperationLogger logger, string accessToken,
            string userName, string password, IWebProxy webProxy)
        {
            // Returns a FindServiceSkuDetails client, or null when that URL is missing. The URL is
            // not configured directly: it is derived from CreateConfigurationset, so without that
            // setting this returns null. The client uses the custom SOAP 1.1 binding and repeats
            // inline the setup FillClientParams performs: logging, the given token, raised graph
            // limits and Basic credentials.
            BeldeTia.OAGI1.B2BNGCService_b2b_config_findServiceSkuDetailsPortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.FindServiceSkuDetails != null && param.ccw_ws_endpointAddress.FindServiceSkuDetails.Length > 0)
            {
                EndpointAddress endpoint = new EndpointAddress(param.ccw_ws_endpointAddress.FindServiceSkuDetails);
                // GetCustomBinding is called per client, so each client gets its own binding
                // object. Each call also rewrites the shared default proxy when webProxy is
                // non-null.
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_findServiceSkuDetailsPortTypeClient(GetCustomBinding(webProxy), endpoint);
                // replace to https version
                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(logger));
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior() { AccessToken = accessToken });
                // Same graph-limit loop as in FillClientParams. Operations without a data-contract
                // behavior are left alone.
                foreach (System.ServiceModel.Description.OperationDescription p in x.Endpoint.Contract.Operations)
                {
                    System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                     p.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
                     as System.ServiceModel.Description.DataContractSerializerOperationBehavior;
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                    }
                }
                x.ClientCredentials.UserName.UserName = userName;
                x.ClientCredentials.UserName.Password = password;
            }
            return x;
        }

        /// <summary>
        /// Returns a create-configuration-set client over the BasicHttpBinding from GetBinding,
        /// configured by FillClientParams with the caller's token, or null when
        /// CreateConfigurationset is null or empty. The token is used as given, and no token
        /// request is made here.
        /// </summary>
        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_createConfigurationsetPortTypeClient GenerateCreateConfigClient(
            ConfigSetRequestParam param,
            IOperationLogger logger, string accessToken,
            string userName, string password, IWebProxy webProxy)
        {
            BeldeTia.OAGI1.B2BNGCService_b2b_config_createConfigurationsetPortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.CreateConfigurationset != null && param.ccw_ws_endpointAddress.CreateConfigurationset.Length > 0)
            {
                EndpointAddress endpoint = new EndpointAddress(param.ccw_ws_endpointAddress.CreateConfigurationset);
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_createConfigurationsetPortTypeClient(GetBinding(webProxy), endpoint);

                FillClientParams<B2BNGCService_b2b_config_createConfigurationsetPortType>(logger, accessToken, userName, password, x);
            }
            return x;
        }

        /// <summary>
        /// Returns a create-estimate client on the custom binding, set up by FillClientParams with
        /// the given token, or null when CreateEstimate is null or empty.
        /// </summary>
        public static BeldeTia.OAGI2.EWS_ewsCreateEstimatePortTypeClient GenerateCreateEstimateClient(
            ConfigSetRequestParam param,
            IOperationLogger logger, string accessToken,
            string userName, string password, IWebProxy webProxy)
        {
            BeldeTia.OAGI2.EWS_ewsCreateEstimatePortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.CreateEstimate != null && param.ccw_ws_endpointAddress.CreateEstimate.Length > 0)
            {
                EndpointAddress endpoint = new EndpointAddress(param.ccw_ws_endpointAddress.CreateEstimate);
                x = new BeldeTia.OAGI2.EWS_ewsCreateEstimatePortTypeClient(GetCustomBinding(webProxy), endpoint);

                FillClientParams<EWS_ewsCreateEstimatePortType>(logger, accessToken, userName, password, x);
            }
            return x;
        }

        /// <summary>
        /// Counterpart of GenerateCreateEstimateClient with the same binding and setup, keyed on
        /// the UpdateEstimate URL. It returns null when that URL is null or empty.
        /// </summary>
        public static BeldeTia.OAGI2.EWS_ewsUpdateEstimatePortTypeClient GenerateUpdateEstimateClient(
            ConfigSetRequestParam param,
            IOperationLogger logger, string accessToken,
            string userName, string password, IWebProxy webProxy)
        {
            BeldeTia.OAGI2.EWS_ewsUpdateEstimatePortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.UpdateEstimate != null && param.ccw_ws_endpointAddress.UpdateEstimate.Length > 0)
            {
                EndpointAddress endpoint = new EndpointAddress(param.ccw_ws_endpointAddress.UpdateEstimate);
                x = new BeldeTia.OAGI2.EWS_ewsUpdateEstimatePortTypeClient(GetCustomBinding(webProxy), endpoint);

                FillClientParams<EWS_ewsUpdateEstimatePortType>(logger, accessToken, userName, password, x);
            }
            return x;
        }

        /// <summary>
        /// Keyed on the AcquireEstimate URL. It uses the custom binding and FillClientParams setup
        /// with the caller's token, and returns null when AcquireEstimate is null or empty.
        /// </summary>
        public static BeldeTia.OAGI2.EWS_ewsAcquireEstimatePortTypeClient GenerateGetEstimateClient(
            ConfigSetRequestParam param,
            IOperationLogger logger, string accessToken,
            string userName, string password, IWebProxy webProxy)
        {
            BeldeTia.OAGI2.EWS_ewsAcquireEstimatePortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.AcquireEstimate != null && param.ccw_ws_endpointAddress.AcquireEstimate.Length > 0)
            {
                EndpointAddress endpoint = new EndpointAddress(param.ccw_ws_endpointAddress.AcquireEstimate);
                x = new BeldeTia.OAGI2.EWS_ewsAcquireEstimatePortTypeClient(GetCustomBinding(webProxy), endpoint);

                FillClientParams<EWS_ewsAcquireEstimatePortType>(logger, accessToken, userName, password, x);
            }
            return x;
        }


        /// <summary>
        /// Returns an update-configuration-set client. Like GenerateCreateConfigClient, it uses
        /// GetBinding rather than the custom binding. It returns null when UpdateConfigurationset
        /// is null or empty.
        /// </summary>
        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_updateConfigurationsetPortTypeClient GenerateUpdateConfigClient(
            ConfigSetRequestParam param,
            IOperationLogger logger, string accessToken,
            string userName, string password, IWebProxy webProxy)
        {
            BeldeTia.OAGI1.B2BNGCService_b2b_config_updateConfigurationsetPortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.UpdateConfigurationset != null && param.ccw_ws_endpointAddress.UpdateConfigurationset.Length > 0)
            {
                EndpointAddress endpoint = new EndpointAddress(param.ccw_ws_endpointAddress.UpdateConfigurationset);
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_updateConfigurationsetPortTypeClient(GetBinding(webProxy), endpoint);
                FillClientParams<B2BNGCService_b2b_config_updateConfigurationsetPortType>(logger, accessToken, userName, password, x);
            }
            return x;
        }
        /// <summary>
        /// This will invokde the getConfigurationset operation for B2BNGCService_b2b_config
        /// service
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_getConfigurationsetPortTypeClient GenerategetConfigClient(
            ConfigSetRequestParam param,
            IOperationLogger logger, string accessToken,
            string userName, string password, IWebProxy webProxy)
        {
            // Builds the get-configuration-set client from a logger, token, credentials and proxy
            // passed in separately, whereas the GenerateGetConfigSetClient overloads read these
            // from the request parameter. It returns null when GetConfigurationSet is null or
            // empty.
            BeldeTia.OAGI1.B2BNGCService_b2b_config_getConfigurationsetPortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.GetConfigurationSet != null && param.ccw_ws_endpointAddress.GetConfigurationSet.Length > 0)
            {
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_getConfigurationsetPortTypeClient(GetCustomBinding(webProxy), new EndpointAddress(param.ccw_ws_endpointAddress.GetConfigurationSet));
                // replace to https version
                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(logger));
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior() { AccessToken = accessToken });
                foreach (System.ServiceModel.Description.OperationDescription p in x.Endpoint.Contract.Operations)
                {
                    System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                     p.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
                     as System.ServiceModel.Description.DataContractSerializerOperationBehavior;
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                    }
                }
                x.ClientCredentials.UserName.UserName = userName;
                x.ClientCredentials.UserName.Password = password;
            }
            return x;
        }

        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_validateConfigurationPortTypeClient GenerateConfigCheckClient(
            ConfigSetRequestParam param,
            IOperationLogger logger, string accessToken,
            string userName, string password, IWebProxy webProxy)
        {
            // Builds the validate-configuration client. Unlike most builders here, it does not
            // raise MaxItemsInObjectGraph, so its operations keep the serializer's default
            // object-graph quota. Its other setup matches FillClientParams. It returns null when
            // ValidateConfiguration is null or empty.
            BeldeTia.OAGI1.B2BNGCService_b2b_config_validateConfigurationPortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.ValidateConfiguration != null && param.ccw_ws_endpointAddress.ValidateConfiguration.Length > 0)
            {
                EndpointAddress endpoint = new EndpointAddress(param.ccw_ws_endpointAddress.ValidateConfiguration);
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_validateConfigurationPortTypeClient(GetCustomBinding(webProxy), endpoint);

                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(logger));
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior() { AccessToken = accessToken });

                x.ClientCredentials.UserName.UserName = userName;
                x.ClientCredentials.UserName.Password = password;
            }
            return x;
        }

        /// <summary>
        /// This methos used to invoke the following opertion: getServiceLevelDetails
        /// </summary>
        /// <param name="userName">Written in the configuration menu in SalesWeb</param>
        /// <param name="password">Written in the configuration menu in SalesWeb</param>
        /// <returns></returns>
        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_getServiceLevelDetailsPortTypeClient GenerateServiceLevelDetailsClient(
            ConfigSetRequestParam param,
            ProgressCallbackMethod callbackMethod,
            IOperationLogger logger, bool forAsync,
            string userName, string password, IWebProxy webProxy)
        {
            // Unlike the builders above, this one gets its own token. TakeToken runs while the
            // behavior is created, so building the client performs a synchronous request to the
            // authentication URL and reports progress through callbackMethod. An empty token from
            // a failed request is still attached. forAsync is passed to LogEndpointBehavior, and
            // graph limits are not raised. When GetServiceLevelDetails is null or empty it returns
            // null and requests no token.
            BeldeTia.OAGI1.B2BNGCService_b2b_config_getServiceLevelDetailsPortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.GetServiceLevelDetails != null && param.ccw_ws_endpointAddress.GetServiceLevelDetails.Length > 0)
            {
                EndpointAddress endpoint = new EndpointAddress(param.ccw_ws_endpointAddress.GetServiceLevelDetails);
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_getServiceLevelDetailsPortTypeClient(GetCustomBinding(webProxy), endpoint);

                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(logger, forAsync));
                // This four-argument TakeToken overload drops the cancel flag, so a user cancel
                // cannot be told apart from other token results here.
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior() { AccessToken = TakeToken(param, callbackMethod, userName, password) });
                x.ClientCredentials.UserName.UserName = userName;
                x.ClientCredentials.UserName.Password = password;
            }
            return x;
        }

        /// <summary>
        /// THis will invokde the getUserProfile operation for B2BNGCService_b2b_config
        /// service
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_userProfilePortTypeClient GenerateUserProfileClient(
            ConfigSetRequestParam param,
            ProgressCallbackMethod callbackMethod,
            IOperationLogger logger, bool forAsync,
            string userName, string password, IWebProxy webProxy)
        {
            // Same pattern as GenerateServiceLevelDetailsClient, with a token taken during
            // construction. Its URL is GetUserProfile, which is derived from
            // CreateConfigurationset by replacing the last path segment. That derived value is
            // either null or non-empty, so the null check alone decides whether a client is built.
            BeldeTia.OAGI1.B2BNGCService_b2b_config_userProfilePortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.GetUserProfile != null)
            {
                EndpointAddress endpoint = new EndpointAddress(param.ccw_ws_endpointAddress.GetUserProfile);
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_userProfilePortTypeClient(GetCustomBinding(webProxy), endpoint);

                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(logger, forAsync));
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior() { AccessToken = TakeToken(param, callbackMethod, userName, password) });
                x.ClientCredentials.UserName.UserName = userName;
                x.ClientCredentials.UserName.Password = password;
            }
            return x;
        }

        /// <summary>
        /// Reads everything from the request parameter: proxy, logger, user name, password and
        /// progress callback. It requests a fresh token through TakeToken during construction. The
        /// overload that takes a token reuses one already obtained and avoids a second
        /// authentication request. It returns null, requesting no token, when GetConfigurationSet
        /// is null or empty.
        /// </summary>
        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_getConfigurationsetPortTypeClient GenerateGetConfigSetClient(
            ConfigSetRequestParam configSetRequestParam)
        {
            BeldeTia.OAGI1.B2BNGCService_b2b_config_getConfigurationsetPortTypeClient x = null;
            if (configSetRequestParam.ccw_ws_endpointAddress.GetConfigurationSet != null && configSetRequestParam.ccw_ws_endpointAddress.GetConfigurationSet.Length > 0)
            {
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_getConfigurationsetPortTypeClient(GetCustomBinding(configSetRequestParam.ApplicationWebProxy),
                    new EndpointAddress(configSetRequestParam.ccw_ws_endpointAddress.GetConfigurationSet));
                // replace to https version
                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(configSetRequestParam.Logger));
                // TakeToken runs inside this initializer, so a failed token request still produces
                // a client whose header carries an empty token.
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior()
                {
                    AccessToken = TakeToken(configSetRequestParam, configSetRequestParam.CallbackMethod,
                configSetRequestParam.UserName, configSetRequestParam.Password)
                });
                foreach (System.ServiceModel.Description.OperationDescription p in x.Endpoint.Contract.Operations)
                {
                    System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                     p.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
                     as System.ServiceModel.Description.DataContractSerializerOperationBehavior;
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                    }
                }

                x.ClientCredentials.UserName.UserName = configSetRequestParam.UserName;
                x.ClientCredentials.UserName.Password = configSetRequestParam.Password;
            }
            return x;
        }

        /// <summary>
        /// Same as the overload above, except that the supplied token is attached as is and no
        /// authentication request is made.
        /// </summary>
        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_getConfigurationsetPortTypeClient GenerateGetConfigSetClient(
            ConfigSetRequestParam configSetRequestParam, string token)
        {
            BeldeTia.OAGI1.B2BNGCService_b2b_config_getConfigurationsetPortTypeClient x = null;
            if (configSetRequestParam.ccw_ws_endpointAddress.GetConfigurationSet != null && configSetRequestParam.ccw_ws_endpointAddress.GetConfigurationSet.Length > 0)
            {
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_getConfigurationsetPortTypeClient(GetCustomBinding(configSetRequestParam.ApplicationWebProxy),
                    new EndpointAddress(configSetRequestParam.ccw_ws_endpointAddress.GetConfigurationSet));
                // replace to https version
                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(configSetRequestParam.Logger));
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior()
                {
                    AccessToken = token
                });
                foreach (System.ServiceModel.Description.OperationDescription p in x.Endpoint.Contract.Operations)
                {
                    System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                     p.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
                     as System.ServiceModel.Description.DataContractSerializerOperationBehavior;
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                    }
                }

                x.ClientCredentials.UserName.UserName = configSetRequestParam.UserName;
                x.ClientCredentials.UserName.Password = configSetRequestParam.Password;
            }
            return x;
        }

        /// <summary>
        /// Returns a share-configuration-set client on GetBinding with FillClientParams setup. It
        /// returns null when ShareConfigurationSet is null or empty.
        /// </summary>
        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_shareConfigsetPortTypeClient GenerateShareConfigClient(ConfigSetRequestParam param, 
            IOperationLogger logger, string accessToken, string userName, string password, IWebProxy webProxy)
        {
            BeldeTia.OAGI1.B2BNGCService_b2b_config_shareConfigsetPortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.ShareConfigurationSet != null && param.ccw_ws_endpointAddress.ShareConfigurationSet.Length > 0)
            {
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_shareConfigsetPortTypeClient(
                    GetBinding(webProxy), new EndpointAddress(param.ccw_ws_endpointAddress.ShareConfigurationSet));
                 FillClientParams<B2BNGCService_b2b_config_shareConfigsetPortType>(logger, accessToken, userName, password, x);
            }
            return x;
        }


        /// <summary>
        /// Share-estimate counterpart of GenerateShareConfigClient, also on GetBinding, keyed on
        /// the ShareEstimate URL.
        /// </summary>
        public static BeldeTia.OAGI2.EWS_ewsShareEstimatePortTypeClient GenerateShareEstimateClient(ConfigSetRequestParam param,
            IOperationLogger logger, string accessToken, string userName, string password, IWebProxy webProxy)
        {
            BeldeTia.OAGI2.EWS_ewsShareEstimatePortTypeClient x = null;
            if (param.ccw_ws_endpointAddress.ShareEstimate != null && param.ccw_ws_endpointAddress.ShareEstimate.Length > 0)
            {
                x = new BeldeTia.OAGI2.EWS_ewsShareEstimatePortTypeClient(
                    GetBinding(webProxy), new EndpointAddress(param.ccw_ws_endpointAddress.ShareEstimate));
                FillClientParams<EWS_ewsShareEstimatePortType>(logger, accessToken, userName, password, x);
            }
            return x;
        }

        /// <summary>
        /// This methos used to invoke the following ooeration: listConfigSet
        /// </summary>
        /// <returns></returns>
        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_listConfigSetPortTypeClient GenerateListConfigSetClient(
            GetConfigsetListRequest configSetRequestParam)
        {
            // Builds from a GetConfigsetListRequest, which is also passed where TakeToken expects
            // a ConfigSetRequestParam. The list request therefore supplies the endpoint settings,
            // proxy, logger, callback and credentials for both the token and the client. The token
            // is requested during construction with forEstimates false. It returns null when
            // ListConfigurationSets is null or empty.
            BeldeTia.OAGI1.B2BNGCService_b2b_config_listConfigSetPortTypeClient x = null;
            if (configSetRequestParam.ccw_ws_endpointAddress.ListConfigurationSets != null && configSetRequestParam.ccw_ws_endpointAddress.ListConfigurationSets.Length > 0)
            {
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_listConfigSetPortTypeClient(
                    GetCustomBinding(configSetRequestParam.ApplicationWebProxy),
                    new EndpointAddress(configSetRequestParam.ccw_ws_endpointAddress.ListConfigurationSets));

                // replace to https version
                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(configSetRequestParam.Logger));
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior()
                {
                    AccessToken = TakeToken(configSetRequestParam, configSetRequestParam.CallbackMethod,
                    configSetRequestParam.UserName, configSetRequestParam.Password)
                });
                foreach (System.ServiceModel.Description.OperationDescription p in x.Endpoint.Contract.Operations)
                {
                    System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                     p.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
                     as System.ServiceModel.Description.DataContractSerializerOperationBehavior;
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                    }
                }
                x.ClientCredentials.UserName.UserName = configSetRequestParam.UserName;
                x.ClientCredentials.UserName.Password = configSetRequestParam.Password;
            }
            return x;
        }

        /// <summary>
        /// List-estimate client that takes a ready token instead of requesting one. It uses the
        /// custom binding with raised graph limits and credentials from the list request, and
        /// returns null when ListEstimate is null or empty.
        /// </summary>
        public static BeldeTia.OAGI2.EWS_ewsListEstimatePortTypeClient GenerateListEstimateClient(
            GetConfigsetListRequest configSetRequestParam, string token)
        {
            BeldeTia.OAGI2.EWS_ewsListEstimatePortTypeClient x = null;
            if (configSetRequestParam.ccw_ws_endpointAddress.ListEstimate != null && configSetRequestParam.ccw_ws_endpointAddress.ListEstimate.Length > 0)
            {
                x = new BeldeTia.OAGI2.EWS_ewsListEstimatePortTypeClient(
                    GetCustomBinding(configSetRequestParam.ApplicationWebProxy),
                    new EndpointAddress(configSetRequestParam.ccw_ws_endpointAddress.ListEstimate));

                // replace to https version
                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(configSetRequestParam.Logger));
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior()
                {
                    AccessToken = token
                });
                foreach (System.ServiceModel.Description.OperationDescription p in x.Endpoint.Contract.Operations)
                {
                    System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                     p.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
                     as System.ServiceModel.Description.DataContractSerializerOperationBehavior;
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                    }
                }
                x.ClientCredentials.UserName.UserName = configSetRequestParam.UserName;
                x.ClientCredentials.UserName.Password = configSetRequestParam.Password;
            }
            return x;
        }

        /// <summary>
        /// Builds the list-quote client and requests its token with forEstimates true, which
        /// changes the built-in client id only on the UAT branch of TakeTokenEx. userCancel just
        /// receives the flag from TakeToken, and the client is returned even when the token is
        /// empty. It returns null when ListQuote is null or empty.
        /// </summary>
        public static BeldeTia.OAGI3.B2BService_b2b_ListQuotePortTypeClient GenerateListQuoteClient(
            GetConfigsetListRequest configSetRequestParam)
        {
            BeldeTia.OAGI3.B2BService_b2b_ListQuotePortTypeClient x = null;
            if (configSetRequestParam.ccw_ws_endpointAddress.ListQuote != null && configSetRequestParam.ccw_ws_endpointAddress.ListQuote.Length > 0)
            {
                bool userCancel = false;
                x = new BeldeTia.OAGI3.B2BService_b2b_ListQuotePortTypeClient(
                    GetCustomBinding(configSetRequestParam.ApplicationWebProxy),
                    new EndpointAddress(configSetRequestParam.ccw_ws_endpointAddress.ListQuote));

                // replace to https version
                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(configSetRequestParam.Logger));
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior()
                {
                    AccessToken = TakeToken(configSetRequestParam, configSetRequestParam.CallbackMethod,
                    configSetRequestParam.UserName, configSetRequestParam.Password,
                    /*forEstimates*/true, out userCancel)
                });
                foreach (System.ServiceModel.Description.OperationDescription p in x.Endpoint.Contract.Operations)
                {
                    System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                     p.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
                     as System.ServiceModel.Description.DataContractSerializerOperationBehavior;
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                    }
                }
                x.ClientCredentials.UserName.UserName = configSetRequestParam.UserName;
                x.ClientCredentials.UserName.Password = configSetRequestParam.Password;
            }
            return x;
        }

        /// <summary>
        /// Acquire-quote counterpart of GenerateListQuoteClient, also with forEstimates true. It is
        /// keyed on AcquireQuote and built from a ConfigSetRequestParam rather than a list request.
        /// </summary>
        public static BeldeTia.OAGI3.B2BService_b2b_AcquireQuotePortTypeClient GenerateGetQuoteClient(
            ConfigSetRequestParam configSetRequestParam)
        {
            BeldeTia.OAGI3.B2BService_b2b_AcquireQuotePortTypeClient x = null;
            if (configSetRequestParam.ccw_ws_endpointAddress.AcquireQuote != null && configSetRequestParam.ccw_ws_endpointAddress.AcquireQuote.Length > 0)
            {
                bool userCancel = false;
                x = new BeldeTia.OAGI3.B2BService_b2b_AcquireQuotePortTypeClient(
                    GetCustomBinding(configSetRequestParam.ApplicationWebProxy),
                    new EndpointAddress(configSetRequestParam.ccw_ws_endpointAddress.AcquireQuote));

                // replace to https version
                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(configSetRequestParam.Logger));
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior()
                {
                    AccessToken = TakeToken(configSetRequestParam, configSetRequestParam.CallbackMethod,
                    configSetRequestParam.UserName, configSetRequestParam.Password,
                    /*forEstimates*/true, out userCancel)
                });
                foreach (System.ServiceModel.Description.OperationDescription p in x.Endpoint.Contract.Operations)
                {
                    System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                     p.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
                     as System.ServiceModel.Description.DataContractSerializerOperationBehavior;
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                    }
                }
                x.ClientCredentials.UserName.UserName = configSetRequestParam.UserName;
                x.ClientCredentials.UserName.Password = configSetRequestParam.Password;
            }
            return x;
        }

        /// <summary>
        /// This will invokde the searchItem operation for B2BNGCService_b2b_config
        /// service
        /// </summary>
        /// <returns></returns>
        public static BeldeTia.OAGI1.B2BNGCService_b2b_config_searchItemPortTypeClient GenerateSearchItemClient(
            ConfigSetRequestParam configSetRequestParam)
        {
            // Built like the first GenerateGetConfigSetClient overload: proxy, logger and
            // credentials come from the request parameter, and a token is requested during
            // construction with forEstimates false. It returns null when SearchItem is null or
            // empty.
            BeldeTia.OAGI1.B2BNGCService_b2b_config_searchItemPortTypeClient x = null;
            if (configSetRequestParam.ccw_ws_endpointAddress.SearchItem != null && configSetRequestParam.ccw_ws_endpointAddress.SearchItem.Length > 0)
            {
                x = new BeldeTia.OAGI1.B2BNGCService_b2b_config_searchItemPortTypeClient(
                    GetCustomBinding(configSetRequestParam.ApplicationWebProxy),
                    new EndpointAddress(configSetRequestParam.ccw_ws_endpointAddress.SearchItem));

                // replace to https version
                x.Endpoint.EndpointBehaviors.Add(new LogEndpointBehavior(configSetRequestParam.Logger));
                x.Endpoint.EndpointBehaviors.Add(new HeaderFixerBehavior()
                {
                    AccessToken = TakeToken(configSetRequestParam, configSetRequestParam.CallbackMethod,
                    configSetRequestParam.UserName, configSetRequestParam.Password)
                });
                foreach (System.ServiceModel.Description.OperationDescription p in x.Endpoint.Contract.Operations)
                {
                    System.ServiceModel.Description.DataContractSerializerOperationBehavior dataContractBehavior =
                     p.Behaviors.Find<System.ServiceModel.Description.DataContractSerializerOperationBehavior>()
                     as System.ServiceModel.Description.DataContractSerializerOperationBehavior;
                    if (dataContractBehavior != null)
                    {
                        dataContractBehavior.MaxItemsInObjectGraph = int.MaxValue;
                    }
                }

                x.ClientCredentials.UserName.UserName = configSetRequestParam.UserName;
                x.ClientCredentials.UserName.Password = configSetRequestParam.Password;
            }
            return x;
        }

        /// <summary>
        /// Holds service URLs, client ids and feature switches read from XML. Load matches each
        /// element name against the constants below and copies that element's value attribute into
        /// the matching property. Nesting is ignored, so a matching element anywhere in the
        /// document counts. IsHubHosted, UseJson, APIClientID, APISecretID, APICOREClientID,
        /// APICORESecretID and ConfigRecommendationB2BWebAPI have no case in Load and keep whatever
        /// a caller assigns. GetUserProfile and FindServiceSkuDetails are computed.
        /// </summary>
        public class CCW_WS_EndpointAddress
        {
            /// <summary>
            /// Element names that Load recognizes. A switch on strings compares ordinally, so
            /// matching is exact and case-sensitive.
            /// </summary>
            private const string _validateConfiguration = "ValidateConfiguration";
            private const string _Pricing = "Pricing";
            private const string _CreateConfigurationset = "CreateConfigurationset";
            private const string _UpdateConfigurationset = "UpdateConfigurationset";
            private const string _GetConfigurationSet = "GetConfigurationSet";
            private const string _ConfigSetURL = "ConfigSetURL";
            private const string _EstimateURL = "EstimateURL";
            private const string _PortalURL = "PortalURL";
            private const string _AutenticationURL = "AutenticationURL";
            private const string _GenerateListBomClient = "GenerateListBomClient";
            private const string _ListPriceLists = "ListPriceLists";
            private const string _GetServiceLevelDetails = "GetServiceLevelDetails";
            private const string _COREOnline = "COREOnline";
            private const string _Proxy = "Proxy";
            private const string _IPToCP = "IPToCP";
            private const string _ShareConfigurationSet = "ShareConfigurationSet";
            private const string _ListConfigurationSets = "ListConfigurationSets";
            private const string _SearchItem = "SearchItem";
            private const string _UserProfile = "UserProfile";
            private const string _CreateEstimate = "CreateEstimate";
            private const string _UpdateEstimate = "UpdateEstimate";
            private const string _AcquireEstimate = "AcquireEstimate";
            private const string _ListEstimate = "ListEstimate";
            private const string _PartyID = "PartyID";
            private const string _ShareEstimate = "ShareEstimate";
            private const string _ListQuote = "ListQuote";
            private const string _AcquireQuote = "AcquireQuote";

            /// <summary>
            /// The element for this switch is named ForceUSEExternalVCSEx1, not after the property.
            /// An element named ForceUSEExternalVCS is ignored.
            /// </summary>
            private const string _ForceUSEExternalVCS = "ForceUSEExternalVCSEx1";

            /// <summary>
            /// The element for ValidateConfigurationWebAPI is named ValidateConfigurationWebAPIEx.
            /// </summary>
            private const string _ValidateConfigurationWebAPI = "ValidateConfigurationWebAPIEx";

            private const string _ConfigRecommendation = "ConfigRecommendation";

            private const string _CiscoOneTranslation = "CiscoOneTranslation";

            private const string _CatalogGetItemInformation = "CatalogGetItemInformation";

            private const string _UseExternalUPForInternalVCS = "UseExternalUPForInternalVCS";

            private const string _ValidateConfigurationB2BWebAPI = "ValidateConfigurationB2BWebAPI";

            private const string _CiscoOneTranslationB2BWebAPI = "CiscoOneTranslationB2BWebAPI";

            private const string _NavigateEstimatePageWebAPI = "NavigateEstimatePageWebAPI";

            private const string _getTransactionInfoAPI = "GetTransactionInfoAPI";

            private const string _offerDetailsAPI = "OfferDetailsAPI";

            private const string _EnableXAASConfig = "EnableXAASConfig";

            /// <summary>
            /// The element for UseOnlineCORE is named UseOnlineCOREEx.
            /// </summary>
            private const string _UseOnlineCORE = "UseOnlineCOREEx";

            private const string _UseExtraCacheForOnlineCORE = "UseExtraCacheForOnlineCORE";

            private const string _UseCacheForOnlineCORE = "UseCacheForOnlineCORE";

            private const string _DefaultServiceDuration = "DefaultServiceDuration";

            private const string _MissingBillToAddressWarningURL = "MissingBillToAddressWarningURL";

            private const string _XAASConfigDisclaimer = "XAASConfigDisclaimer";

            private const string _RFBannerInUpload = "RFBannerInUpload";

            /// <summary>
            /// Reader shared by the constructors and Load. Only the file and stream constructors
            /// set it, and Load closes it after the last node.
            /// </summary>
            XmlTextReader reader;
            /// <summary>
            /// Builds an empty settings object without reading anything. Under C# overload rules,
            /// new CCW_WS_EndpointAddress() picks this constructor over the one whose only
            /// parameter is optional. The default file is therefore loaded only when a path
            /// argument, even an empty string, is passed.
            /// </summary>
            public CCW_WS_EndpointAddress()
            {
                ForceUSEExternalVCS = false;
                IsHubHosted = false;
                UseJson = false;
            }

            /// <summary>
            /// Loads settings from a file. An empty path is replaced by CCWURLs.xml under
            /// db\files\common, next to the executing assembly, with the path built using
            /// backslashes. Any failure while opening or reading is traced and swallowed.
            /// Properties read before the error keep their values, and the rest keep their
            /// defaults.
            /// </summary>
            public CCW_WS_EndpointAddress(string serverUrlFilePath = "")
            {
                ForceUSEExternalVCS = false;
                if (serverUrlFilePath.Length == 0)
                    serverUrlFilePath = string.Format("{0}\\db\\files\\common\\CCWURLs.xml",
                        new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName);
                try
                {
                    reader = new XmlTextReader(serverUrlFilePath);
                    Load();
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
            }

            /// <summary>
            /// Loads settings from an already open stream. A null stream leaves every property at
            /// its default. Errors are traced and swallowed as in the file constructor.
            /// </summary>
            public CCW_WS_EndpointAddress(Stream streamInput)
            {
                ForceUSEExternalVCS = false;
                if (streamInput != null)
                {
                    try
                    {
                        reader = new XmlTextReader(streamInput);
                        Load();
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.ToString());
                    }
                }
            }
            /// <summary>
            /// Not read by Load. Outside the UAT branch, TakeTokenEx uses it to choose the
            /// hub-hosted built-in client id.
            /// </summary>
            public bool IsHubHosted { get; set; }

            /// <summary>
            /// Set only when the value attribute parses as an Int32. Otherwise it stays 0 or keeps
            /// its earlier value.
            /// </summary>
            public int DefaultServiceDuration { get; set; }
            public string ValidateConfiguration { get; set; }
            public string Pricing { get; set; }
            /// <summary>
            /// Also the base for the computed GetUserProfile and FindServiceSkuDetails URLs.
            /// </summary>
            public string CreateConfigurationset { get; set; }
            public string UpdateConfigurationset { get; set; }
            public string GetConfigurationSet { get; set; }
            public string ConfigSetURL { get; set; }
            public string EstimateURL { get; set; }
            public string PortalURL { get; set; }
            /// <summary>
            /// Target of the token POST in TakeTokenEx. When it is null or empty no token is
            /// requested, and its lower-cased text also decides the UAT branch.
            /// </summary>
            public string AutenticationURL { get; set; }
            public string GenerateListBomClient { get; set; }
            /// <summary>
            /// Keeps CreateConfigurationset up to and including its last slash and appends
            /// getUserProfile, so a/b/createConfigurationset gives a/b/getUserProfile. It is null
            /// when CreateConfigurationset is null, has no slash, or has its last slash at index 0.
            /// </summary>
            public string GetUserProfile
            { get
                {
                    int ind = CreateConfigurationset?.LastIndexOf("/") ?? -1;
                    if (ind <= 0) return null;
                    else return CreateConfigurationset.Substring(0, ind + 1) + "getUserProfile";
                }
            }
            /// <summary>
            /// Same derivation as GetUserProfile, with findServiceSkuDetails appended: a/b/x gives
            /// a/b/findServiceSkuDetails.
            /// </summary>
            public string FindServiceSkuDetails
            {
                get
                {
                    int ind = CreateConfigurationset?.LastIndexOf("/") ?? -1;
                    if (ind <= 0) return null;
                    else return CreateConfigurationset.Substring(0, ind + 1) + "findServiceSkuDetails";
                }
            }
            public string ListPriceLists { get; set; }
            public string GetServiceLevelDetails { get; set; }
            public string COREOnline { get; set; }
            public string Proxy { get; set; }
            public string IPToCP { get; set; }
            public bool ForceUSEExternalVCS { get; set; }
            public bool UseExternalUPForInternalVCS { get; set; }
            public string ShareConfigurationSet { get; set; }
            public string ListConfigurationSets { get; set; }

            public string SearchItem { get; set; }
            public string UserProfile { get; set; }
            public string CreateEstimate { get; set; }
            public string UpdateEstimate { get; set; }
            public string AcquireEstimate { get; set; }
            public string ListEstimate { get; set; }
            public string ShareEstimate { get; set; }
            public string ListQuote { get; set; }
            public string AcquireQuote { get; set; }

            public string PartyID { get; set; }

            public string ValidateConfigurationWebAPI { get; set; }

            public string ConfigRecommendation { get; set; }

            public string CiscoOneTranslation { get; set; }

            public string ValidateConfigurationB2BWebAPI { get; set; }
            public string ConfigRecommendationB2BWebAPI { get; set; }

            public string CiscoOneTranslationB2BWebAPI { get; set; }

            /// <summary>
            /// Not set by Load. When both APIClientID and APISecretID are non-empty, TakeTokenEx
            /// prefers them over the built-in client id.
            /// </summary>
            public string APIClientID { get; set; }

            public string APISecretID { get; set; }

            public string APICOREClientID { get; set; }
            public string APICORESecretID { get; set; }
            public string CatalogGetItemInformation { get; set; }

            public bool UseJson { get; set; }
            public string NavigateEstimatePageWebAPI { get; set; }

            public string GetTransactionInfoAPI { get; set; }

            public string OfferDetailsAPI { get; set; }

            public bool EnableXAASConfig { get; set; }

            public bool UseOnlineCORE { get; set; }
            /// <summary>
            /// Holds an integer parsed by Load, not a boolean. Unparseable text leaves it
            /// unchanged.
            /// </summary>
            public int UseCacheForOnlineCORE { get; set; }
            public bool UseExtraCacheForOnlineCORE { get; set; }

            public string MissingBillToAddressWarningURL { get; set; }

            public string XAASConfigDisclaimer { get; set; }

            public bool RFBannerInUpload { get; set; }

            /// <summary>
            /// Reads the XML forward-only and handles only start elements, skipping text and end
            /// tags. GetAttribute returns null when value is absent, so such an element clears a
            /// URL set by an earlier one. Repeated elements overwrite in document order, except the
            /// switches that accept only 1, which can only be turned on. Malformed XML makes Read
            /// throw, which the calling constructor catches.
            /// </summary>
            private void Load()
            {
                if (reader != null)
                {
                    // A null XmlResolver stops the reader from fetching external DTDs or entities
                    // that the document refers to.
                    reader.XmlResolver = null;
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            switch (reader.Name)
                            {
                                case _validateConfiguration:
                                    ValidateConfiguration = reader.GetAttribute("value");
                                    break;
                                case _Pricing:
                                    Pricing = reader.GetAttribute("value");
                                    break;
                                case _CreateConfigurationset:
                                    CreateConfigurationset = reader.GetAttribute("value");
                                    break;
                                case _UpdateConfigurationset:
                                    UpdateConfigurationset = reader.GetAttribute("value");
                                    break;
                                case _GetConfigurationSet:
                                    GetConfigurationSet = reader.GetAttribute("value");
                                    break;
                                case _ConfigSetURL:
                                    ConfigSetURL = reader.GetAttribute("value");
                                    break;
                                // Any exception while reading this one attribute is swallowed so
                                // the scan goes on with the next node. Cases without such a guard,
                                // such as CreateConfigurationset and Proxy, let an exception end
                                // Load, and the constructor catches it.
                                case _EstimateURL:
                                    try
                                    {
                                        EstimateURL = reader.GetAttribute("value");
                                    }
                                    catch { };
                                    break;
                                case _PortalURL:
                                    PortalURL = reader.GetAttribute("value");
                                    break;
                                case _AutenticationURL:
                                    AutenticationURL = reader.GetAttribute("value");
                                    break;
                                case _GenerateListBomClient:
                                    GenerateListBomClient = reader.GetAttribute("value");
                                    break;
                                case _ListPriceLists:
                                    ListPriceLists = reader.GetAttribute("value");
                                    break;
                                case _GetServiceLevelDetails:
                                    GetServiceLevelDetails = reader.GetAttribute("value");
                                    break;
                                case _COREOnline:
                                    COREOnline = reader.GetAttribute("value");
                                    break;
                                case _Proxy:
                                    Proxy = reader.GetAttribute("value");
                                    break;
                                // Only the exact text 1 turns the switch on; true, yes or 0 leave
                                // it unchanged. A later element cannot turn it back off.
                                case _ForceUSEExternalVCS:
                                    string sForceUSEExternalVCS = reader.GetAttribute("value");
                                    if (sForceUSEExternalVCS != null && sForceUSEExternalVCS == "1")
                                        ForceUSEExternalVCS = true;
                                    break;
                                case _IPToCP:
                                    IPToCP = reader.GetAttribute("value");
                                    break;
                                case _ShareConfigurationSet:
                                    ShareConfigurationSet = reader.GetAttribute("value");
                                    break;
                                case _ListConfigurationSets:
                                    ListConfigurationSets = reader.GetAttribute("value");
                                    break;
                                case _SearchItem:
                                    SearchItem = reader.GetAttribute("value");
                                    break;
                                case _UserProfile:
                                    try
                                    {
                                        UserProfile = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                case _CreateEstimate:
                                    try
                                    {
                                        CreateEstimate = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                case _UpdateEstimate:
                                    try
                                    {
                                        UpdateEstimate = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                case _AcquireEstimate:
                                    try
                                    {
                                        AcquireEstimate = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                case _ListEstimate:
                                    try
                                    {
                                        ListEstimate = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;

                                case _ShareEstimate:
                                    try
                                    {
                                        ShareEstimate = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;

                                case _ListQuote:
                                    try
                                    {
                                        ListQuote = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                case _AcquireQuote:
                                    try
                                    {
                                        AcquireQuote = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                case _PartyID:
                                    try
                                    {
                                        PartyID = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;

                                case _ValidateConfigurationWebAPI:
                                    try
                                    {
                                        ValidateConfigurationWebAPI = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;

                                case _ConfigRecommendation:
                                    try
                                    {
                                        ConfigRecommendation = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;

                                case _CiscoOneTranslation:
                                    try
                                    {
                                        CiscoOneTranslation = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;

                                case _ValidateConfigurationB2BWebAPI:
                                    try
                                    {
                                        ValidateConfigurationB2BWebAPI = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                case _CiscoOneTranslationB2BWebAPI:
                                    try
                                    {
                                        CiscoOneTranslationB2BWebAPI = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;

                                case _CatalogGetItemInformation:
                                    try
                                    {
                                        CatalogGetItemInformation = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;

                                // Same 1-only rule as ForceUSEExternalVCS.
                                case _UseExternalUPForInternalVCS:
                                    try
                                    {
                                        string sUseExternalUPForInternalVCS = reader.GetAttribute("value");
                                        if (sUseExternalUPForInternalVCS != null && sUseExternalUPForInternalVCS == "1")
                                            UseExternalUPForInternalVCS = true;
                                    }
                                    catch { }
                                    break;
                                case _NavigateEstimatePageWebAPI:
                                    try
                                    {
                                        NavigateEstimatePageWebAPI = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                case _getTransactionInfoAPI:

                                    try
                                    {
                                        GetTransactionInfoAPI = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                case _offerDetailsAPI:
                                    try
                                    {
                                        OfferDetailsAPI = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                // EnableXAASConfig and UseOnlineCORE below follow the same 1-only
                                // rule.
                                case _EnableXAASConfig:
                                    try
                                    {
                                        string sEnableXAASConfig = reader.GetAttribute("value");
                                        if (sEnableXAASConfig != null && sEnableXAASConfig == "1")
                                            EnableXAASConfig = true;
                                    }
                                    catch { }
                                    break;
                                case _UseOnlineCORE:
                                    try
                                    {
                                        string sUseOnlineCORE = reader.GetAttribute("value");
                                        if (sUseOnlineCORE != null && sUseOnlineCORE == "1")
                                            UseOnlineCORE = true;
                                    }
                                    catch { }
                                    break;
                                // Stores the parsed integer, so a value of 30 becomes 30. Text
                                // such as abc fails TryParse and leaves the property unchanged.
                                case _UseCacheForOnlineCORE:
                                    try
                                    {
                                        string sUseCacheForOnlineCORE = reader.GetAttribute("value");
                                        if (sUseCacheForOnlineCORE != null)
                                        {
                                            int iUseCacheForOnlineCORE = 0;
                                            if (Int32.TryParse(sUseCacheForOnlineCORE, out iUseCacheForOnlineCORE))
                                                UseCacheForOnlineCORE = iUseCacheForOnlineCORE;
                                        }
                                    }
                                    catch { }
                                    break;
                                // Unlike the 1-only switches, this one accepts true in any letter
                                // case and does not accept 1.
                                case _UseExtraCacheForOnlineCORE:
                                    try
                                    {
                                        string sUseExtraCacheForOnlineCORE = reader.GetAttribute("value");
                                        if (sUseExtraCacheForOnlineCORE != null && sUseExtraCacheForOnlineCORE.Equals("true",
                                            StringComparison.InvariantCultureIgnoreCase))
                                            UseExtraCacheForOnlineCORE = true;
                                    }
                                    catch { }
                                    break;
                                // Same parse rule as UseCacheForOnlineCORE. A missing or
                                // non-numeric value keeps DefaultServiceDuration at 0 or its
                                // earlier value.
                                case _DefaultServiceDuration:
                                    try
                                    {
                                        string sServiceDuration = reader.GetAttribute("value");
                                        if (sServiceDuration != null)
                                        {
                                            int iServiceDuration = 0;
                                            if (Int32.TryParse(sServiceDuration, out iServiceDuration))
                                                DefaultServiceDuration = iServiceDuration;
                                        }
                                    }
                                    catch { }
                                    break;
                                case _MissingBillToAddressWarningURL:
                                    try
                                    {
                                        MissingBillToAddressWarningURL = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                case _XAASConfigDisclaimer:
                                    try
                                    {
                                        XAASConfigDisclaimer = reader.GetAttribute("value");
                                    }
                                    catch { }
                                    break;
                                // Accepts 1 or true in any letter case and assigns the result
                                // directly. A later RFBannerInUpload element with any other value
                                // therefore switches it back off.
                                case _RFBannerInUpload:
                                    try
                                    {
                                        string sRFBannerInUpload = reader.GetAttribute("value");
                                        RFBannerInUpload = sRFBannerInUpload != null && (sRFBannerInUpload == "1" ||
                                            sRFBannerInUpload.Equals("True", StringComparison.InvariantCultureIgnoreCase));
                                    }
                                    catch { }
                                    break;
                            }
                        }
                    }
                    // Close releases the underlying file or stream once every node has been read.
                    reader.Close();
                } // if (reader != null)
            } //Load()
        } //CCW_WS_EndpointAddress

    }
}
