/*
 * Extends WebClient so that string uploads go out gzip-compressed and responses come back as UTF-8
 * text. GetWebRequest sets the proxy, timeout, pre-authentication, HTTP/1.0 and automatic gzip
 * decompression on every HTTP request. The constructor takes credentials, the logger, the proxy
 * resolver and the timeout from an options object, and throws if the options or the logger are
 * missing. UploadString and DownloadString time each call and pass their own arguments to
 * LogTrace. In debug mode, LogTrace reads the caller's parameter names from the stack, masks
 * credentials through HideCredentials and has the logger dump the request and response.
 * WebExceptions are logged and rethrown, while any other failure is logged and ends in a null
 * result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Solbetia.Hub.Sprint.ApiClient.Interfaces;

namespace Solbetia.Hub.Sprint.ApiClient
{
    /// <summary>
    /// System.Net.WebClient Wrapper class.
    /// The class provides following features on top of WebClient class
    /// 1. gZip compression option
    /// 2. Logging
    /// 3. Dynamic proxy support
    /// 4. Dynamic timeout for http(only)
    /// </summary>
    internal class ExtendedWebClient : WebClient
    {
        /// <summary>
        /// Class level static constructor to set the SSL\TLS protocol to TLS 1.0\TLS 1.1\TLS 1.2
        /// </summary>
        static ExtendedWebClient()
        {
            // ServicePointManager is process-wide, so this runs once on first use of the type and
            // changes the protocols for every connection in the process, not just this client's.
            ServicePointManager.SecurityProtocol =  SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
        }

        #region Constructor

        /// <summary>
        /// Parametrized Contructor
        /// </summary>
        /// <param name="options"></param>
        public ExtendedWebClient(ExtendedWebClientOptions options)
        {
            // This check runs before any field is set, so a null options object stops construction
            // right away.
            if(options == null)
            {
                throw new ApplicationException("Configuration options object for Extended Web Client is null.");
            }

            _isDebugMode = options.IsDebugMode;
            _logger = options.Logger;

            // The logger is used unconditionally later in GetWebRequest and the catch blocks, so a
            // client without one is rejected here.
            if(_logger == null)
            {
                throw new ApplicationException("Logger reference for Extended Web Client is null.");
            }

            // A null resolver is allowed, and GetWebRequest then leaves the request's default
            // proxy in place.
            _proxyResolver = options.ProxyResolver;
            // The value is in milliseconds and goes into each HttpWebRequest; with the options
            // default of 180000 a request may run for 3 minutes.
            Timeout = options.Timeout;

            // Explicit credentials are used only when both the user name and the password are
            // non-empty; if either one is empty, the client falls back to the process identity's
            // default credentials.
            if(string.IsNullOrEmpty(options.UserName) || string.IsNullOrEmpty(options.Password))
            {
                UseDefaultCredentials = true;
            }
            else
            {
                UseDefaultCredentials = false;
                Credentials = new NetworkCredential(options.UserName, options.Password);
            }

            // GetWebRequest checks this header for exactly "gzip" to turn on automatic
            // decompression, so the two settings go together.
            if(options.AcceptGzipEncoding)
            {
                Headers.Add(HttpRequestHeader.AcceptEncoding, "gzip");
            }
        }

        /// <summary>
        /// Does nothing unless debug mode is on and the stopwatch is still running; otherwise it
        /// stops the stopwatch, so the time measured covers only the web call before this point.
        /// </summary>
        private void LogTrace(Stopwatch sw, string returnValue, string fileNameExtension, params object[] args)
        {
            //Performance penalty for tracing
            if(!_isDebugMode || sw == null || !sw.IsRunning)
            {
                return;
            }

            sw.Stop();

            // Skipping one frame makes frame 0 the direct caller, such as UploadString. LogTrace
            // must therefore be called straight from the method whose parameters the args mirror.
            var stackTrace = new StackTrace(1, true);
            if(stackTrace == null)
            {
                return;
            }

            var stackFrame = stackTrace.GetFrame(0);
            if(stackFrame == null)
            {
                return;
            }

            var methodInfo = stackFrame.GetMethod();
            if(methodInfo == null)
            {
                return;
            }

            var parameters = methodInfo.GetParameters();
            if(parameters == null)
            {
                return;
            }

            // The args are matched to the parameters by position, so a count mismatch silently
            // skips all logging.
            if(args.Length != parameters.Length)
            {
                return;
            }

            try
            {
                var debugInfo = new StringBuilder(string.Format("\nHubDal Method Info: \nTotal Execution Time:{0}, ", sw.Elapsed.ToString()));
                debugInfo.AppendFormat("\nMethod Name: {0}, ", methodInfo.Name);

                if(parameters.Length > 0)
                {
                    debugInfo.AppendFormat("\nParameters: ");
                    string serverName = null;
                    string data = null;
                    for(var argsCount = 0; argsCount < parameters.Length; argsCount++)
                    {
                        // HideCredentials returns null when it fails, and the raw text is then
                        // used instead.
                        var temp = HideCredentials(args[argsCount].ToString()) ?? args[argsCount].ToString();
                        if(parameters[argsCount].Name.Equals("address", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // The dump name is the last path segment, e.g.
                            // "/hub-sprint/api/sx/GetVersion" gives "GetVersion".
                            serverName = temp.Split('/').Last();
                            debugInfo.AppendFormat("\n{0} : {1}, ", parameters[argsCount].Name, temp);
                        }
                        else if(parameters[argsCount].Name.Equals("data", StringComparison.CurrentCultureIgnoreCase))
                        {
                            data = temp;
                            // Only the length of the body goes into the debug text; the full body
                            // goes to the dump.
                            debugInfo.AppendFormat("\ndata length : {0}, ", temp.Length);
                        }
                        else
                        {
                            debugInfo.AppendFormat("\n{0} : {1}, ", parameters[argsCount].Name, temp);
                        }
                    }

                    if(!string.IsNullOrEmpty(serverName))
                    {
                        // The request body is dumped with true and the response with false. For
                        // DownloadString there is no "data" parameter, so the request dump
                        // receives null.
                        _logger.DumpData(data, serverName, true, fileNameExtension);
                        if(!string.IsNullOrEmpty(returnValue))
                        {
                            _logger.DumpData(returnValue, serverName, false, fileNameExtension);
                        }
                    }
                }

                if(QueryString.Count > 0)
                {
                    debugInfo.AppendFormat("\nRequest Parameters: ");
                    foreach(var key in QueryString.AllKeys)
                    {
                        debugInfo.AppendFormat("\nKey: " + key + ", Value: " + QueryString[key]);
                    }
                }

                _logger.Debug(debugInfo.ToString());
            }
            catch(Exception ex)
            {
                // A failure in logging is logged and swallowed, so the caller still gets its
                // result.
                _logger.Error(ex, "LogTrace Method failed with exception.");
            }
        }

        /// <summary>
        /// Removes credential information from the text
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        private string HideCredentials(string input)
        {
            // Null or empty input is returned unchanged.
            if(string.IsNullOrEmpty(input))
            {
                return input;
            }

            try
            {
                var output = input;
                // Matches name=value pairs whose value runs up to the next '&' or ','. For
                // example, "userName=u1&password=p1" becomes
                // "userName=********&password=********". Replace swaps every occurrence of the
                // matched value anywhere in the text.
                var parmPattern = @"(\s)*(?<paramname>\w+)\=(?<paramvalue>[^&,]+)";
                foreach(Match match in Regex.Matches(input, parmPattern, RegexOptions.IgnoreCase))
                {
                    //Removes UserName/Password
                    var paramName = match.Groups["paramname"].Value;
                    var paramValue = match.Groups["paramvalue"].Value;

                    if(paramName.Equals("username", StringComparison.CurrentCultureIgnoreCase)
                        || paramName.Equals("password", StringComparison.CurrentCultureIgnoreCase))
                    {
                        output = output.Replace(paramValue, "********");
                    }
                }
                return output;
            }
            catch(Exception ex)
            {
                _logger.Error(ex, "HideCredentials Method failed with exception.");
            }
            // Reached only after an exception; the null tells the caller to fall back to the
            // original text.
            return null;
        }

        /// <summary>
        /// returns GZip compressed byte array
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private byte[] GZipBytes(string data)
        {
            byte[] bytes = null;

            using(var memoryStream = new MemoryStream())
            {
                using(var gZipSream = new GZipStream(memoryStream, CompressionMode.Compress))
                {
                    // StreamWriter writes UTF-8 without a byte order mark by default.
                    var streamWriter = new StreamWriter(gZipSream);
                    streamWriter.Write(data);
                    streamWriter.Flush();
                    gZipSream.Flush();
                    // The gzip footer is written only when the stream closes, so Close must come
                    // before ToArray. Closing also closes the MemoryStream, but ToArray still
                    // works on a closed MemoryStream.
                    gZipSream.Close();
                    bytes = memoryStream.ToArray();
                }
            }

            return bytes;
        }

        #endregion

        #region Override/Overload Methods

        /// <summary>
        /// WebClient Override
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        protected override WebRequest GetWebRequest(Uri address)
        {
            // Requests that are not HTTP fail the cast and are returned without any of these
            // settings.
            var webRequest = base.GetWebRequest(address) as HttpWebRequest;
            if(webRequest != null)
            {
                IWebProxy webProxy = null;
                if(_proxyResolver != null)
                {
                    // The resolver receives the URI scheme, such as "https", and may return null.
                    webProxy = _proxyResolver(address.Scheme);
                }

                if(webProxy != null)
                {
                    webRequest.Proxy = webProxy;
                }

                // After the first successful authentication, the Authorization header is sent with
                // later requests without waiting for a challenge.
                webRequest.PreAuthenticate = true;
                webRequest.Timeout = Timeout;
                webRequest.ProtocolVersion = HttpVersion.Version10;

                // This tracks the Accept-Encoding header set in the constructor, so gzip responses
                // arrive already decompressed in UploadData and DownloadString.
                if(string.Equals(Headers[HttpRequestHeader.AcceptEncoding], "gzip", StringComparison.InvariantCultureIgnoreCase))
                {
                    webRequest.AutomaticDecompression = DecompressionMethods.GZip;
                }

                // Logged on every request, whether or not debug mode is on.
                _logger.Debug(string.Format("Hub Request Details: URI-{0}, Use Proxy-{1}, Timeout-{2}",
                                    webRequest.RequestUri.ToString(), webProxy == null ? "N" : "Y", Timeout.ToString()));
            }
            return webRequest;
        }

        /// <summary>
        /// WebClient Overload
        /// </summary>
        /// <param name="address"></param>
        /// <param name="method"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        public string UploadString(string address, string method, string data)
        {
            // This method shares the base UploadString signature but is not an override, so
            // callers holding a WebClient-typed reference reach the base version instead. All
            // three arguments must be non-empty, so an empty body throws.
            if(string.IsNullOrEmpty(address) || string.IsNullOrEmpty(method) || string.IsNullOrEmpty(data))
            {
                throw new ArgumentException("UploadString parameters:address/method/data cannot be mull or empty");
            }

            try
            {
                //Default for Hub is GZip
                Headers.Set(HttpRequestHeader.ContentEncoding, "gzip");

                // The extension is "json" only for an exact "application/json"; a value such as
                // "application/json; charset=utf-8" gives "xml".
                var fileNameExtension = (Headers[HttpRequestHeader.ContentType] != null
                                            && Headers[HttpRequestHeader.ContentType] == "application/json") ? "json" : "xml";

                string returnValue = null;
                // Compression happens before the stopwatch starts, so it is left out of the logged
                // time.
                var gZippedData = GZipBytes(data);

                var sw = new Stopwatch();
                sw.Start();

                gZippedData = UploadData(address, method, gZippedData);
                // The response is always decoded as UTF-8, whatever charset the server declares.
                returnValue = Encoding.UTF8.GetString(gZippedData);

                // The argument order must match the (address, method, data) parameters, because
                // LogTrace pairs them by position.
                LogTrace(sw, returnValue, fileNameExtension, address, method, data);
                return returnValue;
            }
            catch(WebException ex)
            {
                _logger.Error(ex, "UploadString Method failed with exception.");
                // Network and HTTP errors reach the caller after being logged.
                throw;
            }
            catch(Exception ex)
            {
                // Any other failure is swallowed, and the method returns null, so callers must
                // handle a null result.
                _logger.Error(ex, "UploadString Method failed with exception.");
            }
            return null;
        }

        /// <summary>
        /// WebClient Overload
        /// </summary>
        /// <param name="address"></param>
        /// <returns></returns>
        public string DownloadString(string address)
        {
            if(string.IsNullOrEmpty(address))
            {
                throw new ArgumentException("DownloadString parameter:address cannot be mull or empty");
            }

            // Uses the same extension rule as UploadString, but it is computed outside the try
            // block.
            var fileNameExtension = (Headers[HttpRequestHeader.ContentType] != null
                                        && Headers[HttpRequestHeader.ContentType] == "application/json") ? "json" : "xml";
            try
            {
                var sw = new Stopwatch();
                sw.Start();
                var returnValue = base.DownloadString(address);
                // Only the address is passed, matching this method's single parameter.
                LogTrace(sw, returnValue, fileNameExtension, address);
                return returnValue;
            }
            catch(WebException ex)
            {
                _logger.Error(ex, "DownloadString Method failed with exception.");
                throw;
            }
            catch(Exception ex)
            {
                _logger.Error(ex, "DownloadString Method failed with exception.");
            }
            return null;
        }

        #endregion

        #region Member Variables

        /// <summary>
        /// Gates LogTrace; when this is false, no timing or dump output is produced.
        /// </summary>
        private bool _isDebugMode; //Enables Log
        /// <summary>
        /// Gets or sets Timeout value in milli-seconds
        /// </summary>
        public int Timeout { get; set; }
        /// <summary>
        /// Maps a URI scheme to a proxy for each request; null means no override.
        /// </summary>
        private Func<string, IWebProxy> _proxyResolver;
        /// <summary>
        /// Never null after construction; the constructor throws first.
        /// </summary>
        private IApiClientLogger _logger;

        #endregion
    }
}
