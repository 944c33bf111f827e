using System;
using System.IO;
using System.Net;
using System.Text;

namespace CDSAPI
{
    /// <summary>
    /// One call of the CDS transport service: the SOAP envelope carrying a device XML file, the
    /// service URL and the user's credentials. InvokeRequest posts it and gives back the answer
    /// text, or "No response" when the service answered with nothing.
    /// </summary>
    internal class RequestParams
    {
        public string request;
        public NetworkCredential credentials;
        public string url;

        public static void InvokeRequest(RequestParams requestParams, out string response)
        {
            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(requestParams.url);
            webRequest.Method = "POST";
            webRequest.ContentType = "text/xml; charset=utf-8";
            webRequest.Headers.Add("SOAPAction", "\"\"");
            webRequest.Credentials = requestParams.credentials;
            webRequest.PreAuthenticate = true;
            webRequest.Proxy = CDSEngine.GetProxy();
            if (CDSEngine.CurrentEngine != null)
            {
                webRequest.Timeout = CDSEngine.CurrentEngine.UploadTimeout * 1000 * 2;
            }
            byte[] body = Encoding.UTF8.GetBytes(requestParams.request);
            webRequest.ContentLength = body.Length;
            using (Stream stream = webRequest.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
            using (WebResponse webResponse = webRequest.GetResponse())
            using (StreamReader reader = new StreamReader(webResponse.GetResponseStream()))
            {
                response = reader.ReadToEnd();
            }
            if (string.IsNullOrEmpty(response))
            {
                response = "No response";
            }
        }
    }
}
