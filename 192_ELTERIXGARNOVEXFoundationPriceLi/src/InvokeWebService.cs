/*
 * Sends a GET request and reports the address it ended up at, not the body it returned.
 */
using System;
using System.Net;
using JalreTix;

namespace ELTERIX.GARNOVEX.Foundation.PriceListAuthentication
{
    internal class InvokeWebService
    {
        public static string SendRequest(string request)
        {
            // Only the part before '?' is logged, so credentials in the query string stay out of
            // the log.
            ElterixLogger.Instance.DefaultLogger.WriteInfo($"Send request: {request?.Split('?')[0]}");
            try
            {
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(request);
                using (HttpWebResponse response = (HttpWebResponse)req.GetResponse())
                {
                    // Redirects are followed by default, so this is the final URI after them; any
                    // failure, including an error status, yields an empty string.
                    return response.ResponseUri.ToString();
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
