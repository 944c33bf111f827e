using JalreTix;
using ProxySettingHelper;
using ProxySettingHelper.Utils;
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Solbetia.DXHubDAL
{
    /// <summary>
    /// Custom wrapper for WebClient with advanced functionalities like hub authentication bearer, 
    /// debuglogging with response time, proxy settings.
    /// </summary>
    public class ExtendedWebClient : WebClient
    {
        /// <summary>
        /// Value used for Timeout in milliseconds for web requests
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// Set once per process by the static constructor. When false, LogTrace returns before
        /// stopping the stopwatch or building any message.
        /// </summary>
        private static bool _isDebugMode;

        static ExtendedWebClient()
        {
            // Debug logging is on only when a file with this exact name sits beside this assembly.
            // Its contents are never read, so adding or removing the file changes the mode at the
            // next process start.
            _isDebugMode = File.Exists(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Netedit.exe.config"));
        }

        /// <summary>
        /// Constructor with required param.
        /// </summary>
        /// <param name="_auth0">Instance of Auth0 class having tokens</param>
        /// <param name="timeout">Timeout value in ms, default is 180 sec meaning 3 min</param>
        public ExtendedWebClient(Auth0 _auth0, int timeout = 180000)
        {
            Timeout = timeout;

            // A failure while reading the token is swallowed, and the client is then built without
            // an Authorization header.
            try
            {
                // A null instance or an empty header value leaves the Authorization header unset,
                // so requests go out unauthenticated.
                var authorization = _auth0?.GetAuthorizationHeader();
                if (!string.IsNullOrEmpty(authorization))
                {
                    Headers[HttpRequestHeader.Authorization] = authorization;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Constructor to pass the authorization header
        /// </summary>
        /// <param name="authWithToken">This string should comprise of Scheme + blank space + Auth token</param>
        /// <param name="timeout">Timeout value in ms, default is 180 sec meaning 3 min</param>
        public ExtendedWebClient(string authWithToken, int timeout = 180000)
        {
            Timeout = timeout;

            try
            {
                // The string is used exactly as given; it must already hold the scheme and the
                // token.
                if (!string.IsNullOrEmpty(authWithToken))
                {
                    Headers[HttpRequestHeader.Authorization] = authWithToken;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Debug logging with response time, method with parameters executed
        /// </summary>
        /// <param name="sw">Stopwatch instance initiated before method execution so that we can log the response time</param>
        /// <param name="args">All input parameters passed in the HubDal method</param>
        private void LogTrace(Stopwatch sw, params object[] args)
        {
            // A stopped stopwatch means this call has already been traced, so each stopwatch is
            // logged at most once.
            if (!_isDebugMode || sw == null || (sw != null && !sw.IsRunning))
            {
                return;
            }

            sw.Stop();

            // Skipping one frame makes frame 0 the public wrapper that called this method, such as
            // DownloadString. Its parameter names label the values in args.
            StackTrace stackTrace = new StackTrace(1, true);
            var method = stackTrace.GetFrame(0).GetMethod();
            var paramiters = method.GetParameters();
            // args must match the caller's parameters one for one. If a wrapper passes a different
            // number, the trace is dropped silently rather than mislabelled.
            if (args.Length != paramiters.Length)
            {
                return;
            }

            StringBuilder sb = new StringBuilder(String.Format("\nHubDal Method Info: \nTotal Execution Time:{0}, ", sw.Elapsed.ToString()));
            sb.AppendFormat("\nMethod Name: {0}, ", method.Name);
            if (paramiters.Length > 0)
            {
                sb.AppendFormat("\nParameters: ");
                for (var i = 0; i <= paramiters.Length - 1; i++)
                {
                    // HideCredentials returns null when masking throws, and the raw text is then
                    // logged instead.
                    var value = HideCredentials(args[i]?.ToString()) ?? args[i]?.ToString();
                    sb.AppendFormat("\n{0} : {1}, ", paramiters[i].Name, value);
                }
            }

            // QueryString persists on the client between calls, so every trace lists all pairs
            // added so far. Pairs are stored URL-encoded by AddQueryString.
            if (QueryString.Count > 0)
            {
                sb.AppendFormat("\nRequest Parameters: ");
                foreach (string key in QueryString.AllKeys)
                {
                    var value = key != null && (key.Equals("username", StringComparison.CurrentCultureIgnoreCase) ||
                                                key.Equals("password", StringComparison.CurrentCultureIgnoreCase))
                        ? "********"
                        : QueryString[key];
                    sb.AppendFormat("\nKey: {0}, Value: {1}", key, value);
                }
            }

            ElterixLogger.Instance.DefaultLogger.WriteDebug(sb.ToString());
        }

        /// <summary>
        /// Method to hide credentials from logging
        /// </summary>
        /// <param name="input">Original input with clear credentials</param>
        /// <returns>updated string with hidden credentials</returns>
        private string HideCredentials(string input)
        {
            try
            {
                string cleanedString = input;
                // Finds name=value pairs, each value ending at '&' or ','. For
                // "a?username=bob&password=x1", the values "bob" and "x1" are matched.
                string Pattern = @"(\s)*(?<paramname>\w+)\=(?<paramvalue>[^&,]+)";
                foreach (Match match in Regex.Matches(input, Pattern, RegexOptions.IgnoreCase))
                {
                    string paramname = match.Groups["paramname"].Value;
                    string paramvalue = match.Groups["paramvalue"].Value;
                    if (paramname.Equals("username", StringComparison.CurrentCultureIgnoreCase) ||
                        paramname.Equals("password", StringComparison.CurrentCultureIgnoreCase))
                    {
                        // Replaces every occurrence of the value anywhere in the string, not only
                        // inside its own pair. With username=a, every "a" in the input becomes
                        // asterisks.
                        cleanedString = cleanedString.Replace(paramvalue, "********");
                    }
                }

                return cleanedString;
            }
            catch (Exception exception)
            {
                // Regex.Matches throws on a null input, so a null argument ends up here and makes
                // the method return null.
                ElterixLogger.Instance.DefaultLogger.WriteError(("ExtendedWebClient::HideCredentials, Exception message: " + exception));
            }

            return null;
        }

        /// <summary>
        /// Sets the internal used to determine the specific version of .NET Framework.
        /// that is going to be used and enables unsafeHeaderParsing appropriately.
        /// </summary>
        public static bool SetAllowUnsafeHeaderParsing20()
        {
            //Get the assembly that contains the internal class
            Assembly aNetAssembly = Assembly.GetAssembly(typeof(System.Net.Configuration.SettingsSection));
            // Each null check below stops the walk and returns false, leaving header parsing
            // unchanged.
            if (aNetAssembly != null)
            {
                //Use the assembly in order to get the internal type for the internal class
                Type aSettingsType = aNetAssembly.GetType("System.Net.Configuration.SettingsSectionInternal");
                if (aSettingsType != null)
                {
                    //Use the internal static property to get an instance of the internal settings class.
                    //If the static instance isn't created allready the property will create it for us.
                    object anInstance = aSettingsType.InvokeMember("Section",
                      BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.NonPublic, null, null, new object[] { });

                    if (anInstance != null)
                    {
                        //Locate the private bool field that tells the framework is unsafe header parsing should be allowed or not
                        FieldInfo aUseUnsafeHeaderParsing = aSettingsType.GetField("useUnsafeHeaderParsing", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (aUseUnsafeHeaderParsing != null)
                        {
                            // Changes a process-wide setting, so every later request in the
                            // process parses response headers leniently, not just requests from
                            // this client.
                            aUseUnsafeHeaderParsing.SetValue(anInstance, true);
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            if (request != null)
            {
                IWebProxy proxy;
                // A proxy set through HubDAL.SetClientProxy (null there means direct) comes first.
                // Otherwise the proxy is chosen by the URI scheme. Any scheme other than https,
                // including ftp or file, gets the Http proxy.
                if (HubDAL.HasClientProxy)
                {
                    proxy = HubDAL.ClientProxy;
                }
                else if (address.Scheme.Equals("https", StringComparison.InvariantCultureIgnoreCase))
                {
                    proxy = ProxySetting.Instance.GetProxy(ProxyType.Https);
                }
                else
                {
                    proxy = ProxySetting.Instance.GetProxy(ProxyType.Http);
                }

                request.Proxy = proxy;
                request.PreAuthenticate = true;
                // Applies to the synchronous calls; WebRequest.Timeout is not used by asynchronous
                // requests such as UploadFileAsync.
                request.Timeout = Timeout;

                // Handling decompression for compressed response
                HttpWebRequest httpWebRequest = request as HttpWebRequest;
                // Decompression is enabled only when Accept-Encoding is exactly "gzip". A value
                // like "gzip, deflate" leaves it off.
                if (httpWebRequest != null
                    && "gzip".Equals(httpWebRequest.Headers[HttpRequestHeader.AcceptEncoding], StringComparison.InvariantCultureIgnoreCase))
                {
                    httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip;
                }

                ElterixLogger.Instance.DefaultLogger.WriteDebug(string.Format("Hub Request Details: URI-{0}, Use Proxy-{1}, Timeout-{2}",
                    request.RequestUri.ToString(),
                    proxy == null ? "N" : "Y",
                    Timeout.ToString()));
            }

            return request;
        }

        public void AddQueryString(string name, string value)
        {
            // Name and value are encoded here, so callers must pass raw text; pre-encoded input
            // would be encoded twice.
            this.QueryString.Add(HttpUtility.UrlEncode(name), HttpUtility.UrlEncode(value));
        }

        public string DownloadStringCompressed(string address)
        {
            Headers.Set(HttpRequestHeader.AcceptEncoding, "gzip");
            return DownloadString(address);
        }

        public byte[] DownloadDataCompressed(string address)
        {
            Headers.Set(HttpRequestHeader.AcceptEncoding, "gzip");
            return DownloadData(address);
        }

        /// <summary>
        /// Hides the base method, so these wrappers run only when the variable's static type is
        /// ExtendedWebClient. A WebClient-typed reference bypasses both logging and the
        /// null-on-error behaviour.
        /// </summary>
        public new string DownloadString(string address)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                var result = base.DownloadString(address);
                LogTrace(sw, address);
                return result;
            }
            catch (Exception exception)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("ExtendedWebClient::DownloadString, Exception message: " + exception);
            }

            // Null means the request failed; the exception has already been logged.
            return null;
        }

        public new byte[] DownloadData(string address)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                var result = base.DownloadData(address);
                LogTrace(sw, address);
                return result;
            }
            catch (Exception exception)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("ExtendedWebClient::DownloadData, Exception message: " + exception);
            }

            return null;
        }

        public new void UploadFileAsync(Uri address, string method, string fileName)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                base.UploadFileAsync(address, method, fileName);
                // The base call only starts the upload, so the time logged here does not include
                // the transfer. Failures that happen later surface through UploadFileCompleted,
                // not through this catch.
                LogTrace(sw, address, method, fileName);
            }
            catch (Exception exception)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("ExtendedWebClient::UploadFileAsync, Exception message: " + exception);
            }
        }

        public new bool UploadFile(string address, string fileName)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                base.UploadFile(address, fileName);
                LogTrace(sw, address, fileName);
                return true;
            }
            catch (Exception exception)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("ExtendedWebClient::UploadFile, Exception message: " + exception);
            }

            // False means the upload failed; the server's response body is discarded either way.
            return false;
        }

        public new bool DownloadFile(string address, string fileName)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                base.DownloadFile(address, fileName);
                LogTrace(sw, address, fileName);
                return true;
            }
            catch (Exception exception)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("ExtendedWebClient::DownloadFile, Exception message: " + exception);
            }

            return false;
        }

        public new string UploadString(string address, string data)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                var result = base.UploadString(address, data);
                LogTrace(sw, address, data);
                return result;
            }
            catch (Exception exception)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("ExtendedWebClient::UploadString, Exception message: " + exception);
            }

            return null;
        }

        public new string UploadString(string address, string method, string data)
        {
            try
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                var result = base.UploadString(address, method, data);
                LogTrace(sw, address, method, data);
                return result;
            }
            catch (Exception exception)
            {
                ElterixLogger.Instance.DefaultLogger.WriteError("ExtendedWebClient::UploadString, Exception message: " + exception);
            }

            return null;
        }
    }
}
