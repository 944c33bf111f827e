/*
 * Builds HttpClient instances that route through the system default proxy, if one is set, using
 * the process's default credentials, with a five-minute timeout. CreateClient is the factory used
 * by the service classes. A client built there holds its own handler and disposes it when the
 * client is disposed. The public constructor leaves that handler field unset, so its handler's
 * lifetime follows the disposeHandler flag given to the base class.
 */
using System;
using System.Net;
using System.Net.Http;

namespace SyriVo.Clients
{
    public class ExtendedHttpClient : HttpClient
    {
        private HttpClientHandler _handler;
        private ExtendedHttpClient() { }
        private ExtendedHttpClient(HttpClientHandler handler) : base(handler) { _handler = handler; }
        public ExtendedHttpClient(HttpMessageHandler handler, bool disposeHandler) : base(handler, disposeHandler) { }

        /// <summary>
        /// The finalizer passes false, so the handler branch in Dispose is skipped and only the
        /// base cleanup runs.
        /// </summary>
        ~ExtendedHttpClient()
        {
            Dispose(false);
        }

        protected override void Dispose(bool disposing)
        {
            // The handler is disposed only on an explicit Dispose call, and only when the private
            // constructor stored it. Clearing the field makes a second Dispose call skip it.
            if (_handler != null && disposing)
            {
                _handler.Dispose();
                _handler = null;
            }
            base.Dispose(disposing);
        }

        public static ExtendedHttpClient CreateClient()
        {
            IWebProxy proxy = WebRequest.DefaultWebProxy;

            HttpClientHandler handler = new HttpClientHandler();
            if (proxy != null)
            {
                proxy.Credentials = CredentialCache.DefaultCredentials;
                handler.Proxy = proxy;
                handler.UseProxy = true;
            }

            // The handler was created just above, so this takes the constructor that stores it for
            // disposal.
            ExtendedHttpClient client = handler == null ? new ExtendedHttpClient() : new ExtendedHttpClient(handler);
            // Five minutes: hours 0, minutes 5, seconds 0.
            client.Timeout = new TimeSpan(0, 5, 0);
            return client;
        }
    }
}
