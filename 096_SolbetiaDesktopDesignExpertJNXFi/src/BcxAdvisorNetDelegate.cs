using DotNetBrowser;
using System;

namespace Solbetia.Desktop.DesignExpert.JNXFileFormat
{
    // subclass of DefaultNetworkDelegate used to override network calls to intercept headers and url requests
    class BcxAdvisorNetDelegate : DefaultNetworkDelegate
    {
        /// <summary>
        /// Sent unchanged as the Authorization header on every request this delegate sees.
        /// </summary>
        string _auth; // stores the authorization header value

        // constructor to set the authorization header value
        public BcxAdvisorNetDelegate(string auth)
        {
            _auth = auth;
        }

        // called when data is received, writes html content to the console
        public override void OnDataReceived(DataReceivedParams parameters)
        {
            // Only HTML bodies are written out; each byte becomes one char, so multi-byte
            // characters come out split.
            if (parameters.MimeType.Equals("text/html"))
            {
                System.Console.WriteLine("MimeType = " + parameters.MimeType + "\n");
                System.Console.WriteLine("Charset = " + parameters.Charset + "\n");
                System.Console.WriteLine("Data = ");

                // Starting from null is harmless because string concatenation treats null as
                // empty.
                string str = null;

                for (int i = 0; i < parameters.Data.Length; i++)
                {
                    str += ((Char)parameters.Data[i]).ToString();
                }

                System.Console.WriteLine(str);

            }
        }

        // called before a url request, not implemented
        public override void OnBeforeURLRequest(BeforeURLRequestParams parameters)
        {
        }

        // called when the request is completed, not implemented
        public override void OnCompleted(RequestCompletedParams parameters)
        {
        }

        // called when the response has started, not implemented
        public override void OnResponseStarted(ResponseStartedParams parameters)
        {
        }

        // called before sending the request headers, sets the authorization header
        public override void OnBeforeSendHeaders(BeforeSendHeadersParams parameters)
        {
            // Set both here and in OnSendHeaders so every outgoing request carries the header.
            parameters.Headers.SetHeader("Authorization", _auth);
        }

        // called before a redirection, not implemented
        public override void OnBeforeRedirect(BeforeRedirectParams parameters)
        {
        }

        // called on send headers, sets headers to authorization header
        public override void OnSendHeaders(SendHeadersParams parameters)
        {
            parameters.Headers.SetHeader("Authorization", _auth);
        }
    }
}
