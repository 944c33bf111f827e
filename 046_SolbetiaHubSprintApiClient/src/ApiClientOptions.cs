/*
 * Holds the settings a client is built from: credentials and server address, a pluggable logger
 * and JSON serializer, a proxy lookup per web URL, a timeout, and gzip and debug flags.
 */
using Solbetia.Hub.Sprint.ApiClient.Interfaces;
using System;
using System.Net;

namespace Solbetia.Hub.Sprint.ApiClient
{
    public class ApiClientOptions
    {
        /// <summary>
        /// Only Timeout, AcceptGzipEncoding and IsDebugMode get defaults here, so credentials,
        /// ServerUrl, Logger, Serializer and ProxyResolver stay null until the caller sets them.
        /// </summary>
        public ApiClientOptions()
        {
            Timeout = 180000;
            AcceptGzipEncoding = true;
            IsDebugMode = false;
        }
      
        public string UserName { get; set; }
        public string Password { get; set; }
        public string ServerUrl { get; set; }

        public IApiClientLogger Logger { get; set; }
        public IApiClientJsonSerializer Serializer { get; set; }
        public Func<string /* webUrl */, IWebProxy> ProxyResolver { get; set; }

        public int Timeout { get; set; }

        public bool AcceptGzipEncoding { get; set; }

        public bool IsDebugMode { get; set; }
    }

}
