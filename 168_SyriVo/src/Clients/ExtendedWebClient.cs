/*
 * Wraps WebClient so that every request sends a bearer token and uses a configurable timeout. Gzip
 * decompression is turned on when a caller asked for compressed content. The download and upload
 * methods hide the base ones: each starts a stopwatch, calls the base method, then passes the
 * elapsed time and its own arguments to LogTrace. Each of them catches every exception and reports
 * failure as null or false instead. LogTrace builds a timing and parameter message, and
 * HideCredentials masks username and password values in the argument text.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Text;
using System.Web;

namespace SyriVo.Clients
{
    public class ExtendedWebClient : WebClient
    {
        // Timeout in milliseconds, default = 180,000 msec
        public int Timeout { get; set; }

        static ExtendedWebClient()
        {
        }

        /// <summary>
        /// The token is stored in the Authorization header once, so every request made through this
        /// instance carries it. The default of 180000 ms is three minutes. Any exception from
        /// setting the header is swallowed, and the client is still built.
        /// </summary>
        public ExtendedWebClient(string token, int timeout = 180000)
        {
            Timeout = timeout;
            // Add the Authorization header to the request
            try
            {
                Headers[HttpRequestHeader.Authorization] = "bearer " + token;
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Stops the stopwatch first, so the time measured covers only the base call. StackTrace(1)
        /// skips LogTrace itself, so frame 0 is the wrapper that called it, such as DownloadString.
        /// The wrapper's parameter names are paired by position with args.
        /// </summary>
        private void LogTrace(Stopwatch sw, params object[] args)
        {
            sw.Stop();

            StackTrace st = new StackTrace(1, true);
            MethodBase method = st.GetFrame(0).GetMethod();
            var methodParameters = method.GetParameters();
            // The argument count must match the caller's parameter count, or no message is built.
            // For example, UploadString(address, method, data) has three parameters and passes
            // three arguments.
            if (args.Length != methodParameters.Length) return;
            StringBuilder message = new StringBuilder(string.Format("\nHubDal Method Info: \nTotal Execution Time:{0}, ", sw.Elapsed.ToString()));

            message.AppendFormat("\nMethod Name: {0}, ", method.Name);
            if (methodParameters.Length > 0)
            {
                message.AppendFormat("\nParameters: ");
                for (int i = 0; i < methodParameters.Length; i++)
                {
                    // HideCredentials returns null when it fails, and the unmasked text is used
                    // then. A null argument would throw here inside the wrapper's try block.
                    string newArg = HideCredentials(args[i].ToString()) ?? args[i].ToString();
                    message.AppendFormat("\n{0} : {1}, ", methodParameters[i].Name, newArg);
                }
            }

            // QueryString entries were URL-encoded by AddQueryString, so they appear here in
            // encoded form.
            if (this.QueryString.Count > 0)
            {
                message.AppendFormat("\nRequest Parameters: ");

                foreach (var key in this.QueryString.AllKeys)
                {
                    message.AppendFormat("\nKey: " + key + ", Value: " + this.QueryString[key]);
                }
            }
        }

        /// <summary>
        /// Finds name=value pairs and masks the value wherever the name is username or password,
        /// ignoring case. For "x?username=bob&amp;password=pw1" the result is
        /// "x?username=********&amp;password=********". Replace swaps every occurrence of the value
        /// text anywhere in the string, not only inside the matched pair.
        /// </summary>
        private string HideCredentials(string input)
        {
            try
            {
                string ret = input;

                // A value runs until the next & or comma, so "password=a,b" masks only "a".
                string ParamPatternMatch = @"(\s)*(?<paramname>\w+)\=(?<paramvalue>[^&,]+)";

                MatchCollection MatchList = Regex.Matches(input, ParamPatternMatch, RegexOptions.IgnoreCase);

                foreach (Match item in MatchList)
                {
                    string paramName = item.Groups["paramname"].Value;
                    string paramValue = item.Groups["paramvalue"].Value;
                    if (paramName.Equals("username", StringComparison.CurrentCultureIgnoreCase) ||
                        paramName.Equals("password", StringComparison.CurrentCultureIgnoreCase))
                    {
                        ret = ret.Replace(paramValue, "********");
                    }
                }

                return ret;
            }
            catch (Exception)
            {
            }
            // Reached only after an exception. The caller then falls back to the raw text.
            return null;
        }

        /// <summary>
        /// WebClient calls this for each request. It applies pre-authentication and the Timeout
        /// property, and turns on gzip decompression only when the Accept-Encoding header is
        /// exactly "gzip", ignoring case. The Compressed methods set that value.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            // Get the current WebRequest object
            WebRequest req = base.GetWebRequest(address);
            if (req != null)
            {
                req.PreAuthenticate = true;
                req.Timeout = Timeout;
                HttpWebRequest httpReq = req as HttpWebRequest;
                if (httpReq != null && "gzip".Equals(httpReq.Headers[HttpRequestHeader.AcceptEncoding], StringComparison.InvariantCultureIgnoreCase))
                {
                    httpReq.AutomaticDecompression = DecompressionMethods.GZip;
                }
            }
            return req;
        }


        /// <summary>
        /// Both the name and the value are URL-encoded before WebClient appends them to the request
        /// address.
        /// </summary>
        public void AddQueryString(string name, string value)
        {
            this.QueryString.Add(HttpUtility.UrlEncode(name), HttpUtility.UrlEncode(value));
        }

        /// <summary>
        /// The Accept-Encoding header stays in Headers, so later requests on this instance also ask
        /// for gzip.
        /// </summary>
        public string DownloadStringCompressed(string address)
        {
            this.Headers.Set(HttpRequestHeader.AcceptEncoding, "gzip");
            return DownloadString(address);
        }

        public byte[] DownloadDataCompressed(string address)
        {
            this.Headers.Set(HttpRequestHeader.AcceptEncoding, "gzip");
            return DownloadData(address);
        }
        /// <summary>
        /// Because this method hides the base one with new, it runs only when called through an
        /// ExtendedWebClient reference. Any exception, including one raised in LogTrace, yields
        /// null, so callers must treat null as failure.
        /// </summary>
        public new string DownloadString(string address)
        {
            try
            {
                // Intialize Stopwatch and assign it to sw Variables
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                // Start sw for shortest code timing
                sw.Start();

                string result = base.DownloadString(address);

                LogTrace(sw, address);

                return result;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Same pattern as DownloadString, returning the body bytes or null.
        /// </summary>
        public new byte[] DownloadData(string address)
        {
            try
            {
                // Intialize Stopwatch and assign it to sw Variables
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                // Start sw for shortest code timing
                sw.Start();

                var result = base.DownloadData(address);

                LogTrace(sw, address);

                return result;
            }
            catch (Exception)
            {
            }

            return null;
        }

        /// <summary>
        /// The base call only starts the upload, so the stopwatch measures the start and not the
        /// transfer. Errors during the transfer come through the base class's completion event, not
        /// this catch.
        /// </summary>
        public new void UploadFileAsync(Uri address, string method, string fileName)
        {
            try
            {
                // Intialize Stopwatch and assign it to sw Variables
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                // Start sw for shortest code timing
                sw.Start();

                base.UploadFileAsync(address, method, fileName);

                LogTrace(sw, address, method, fileName);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The server's response bytes from the base UploadFile are dropped. Only success (true) or
        /// a caught exception (false) is reported.
        /// </summary>
        public new bool UploadFile(string address, string fileName)
        {
            try
            {
                // Intialize Stopwatch and assign it to sw Variables
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                // Start sw for shortest code timing
                sw.Start();

                base.UploadFile(address, fileName);

                LogTrace(sw, address, fileName);

                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Returns true once the file is written, or false if any exception was caught.
        /// </summary>
        public new bool DownloadFile(string address, string fileName)
        {
            try
            {
                // Intialize Stopwatch and assign it to sw Variables
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                // Start sw for shortest code timing
                sw.Start();

                base.DownloadFile(address, fileName);
                LogTrace(sw, address, fileName);
                return true;
            }
            catch (Exception)
            {
            }

            return false;
        }

        /// <summary>
        /// Uses the base default method for UploadString, which is POST.
        /// </summary>
        public new string UploadString(string address, string data)
        {
            try
            {
                // Intialize Stopwatch and assign it to sw Variables
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                // Start sw for shortest code timing
                sw.Start();

                string result = base.UploadString(address, data);

                LogTrace(sw, address, data);

                return result;
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Same as the two-argument overload, but with an explicit HTTP method that LogTrace also
        /// records.
        /// </summary>
        public new string UploadString(string address, string method, string data)
        {
            try
            {
                // Intialize Stopwatch and assign it to sw Variables
                System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
                // Start sw for shortest code timing
                sw.Start();

                string result = base.UploadString(address, method, data);

                LogTrace(sw, address, method, data);

                return result;
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
