using System;
using System.Net;
using Solbetia.Hub.Sprint.ApiClient.Interfaces;

namespace Solbetia.Hub.Sprint.ApiClient
{
    /// <summary>
    /// ExtendedWebClient class Configuration Options. 
    /// </summary>
    internal class ExtendedWebClientOptions
    {
        /// <summary>
        /// Default Contructor. 
        /// </summary>
        public ExtendedWebClientOptions()
        {
            // 180000 ms is three minutes, applied to each request. Logger has no default and must
            // be set before the client is constructed.
            Timeout = 180000;
            // This affects only response decompression. UploadString compresses request bodies
            // either way.
            AcceptGzipEncoding = true;
            // Debug mode is off by default, which skips all tracing and dump writing.
            IsDebugMode = false;
        }

        /// <summary>
        /// Gets or sets UserName
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets Password
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets ApiClientLogger implementation.
        /// </summary>
        public IApiClientLogger Logger { get; set; }

        /// <summary>
        /// Gets or sets Proxy Resolver delegate. 
        /// </summary>
        public Func<string, IWebProxy> ProxyResolver { get; set; }

        /// <summary>
        /// Gets or sets timeout value in milli-seconds.
        /// </summary>
        public int Timeout { get; set; }
        
        /// <summary>
        /// Gets or sets bool value to accept Gzip encoding in response. 
        /// </summary>
        public bool AcceptGzipEncoding { get; set; }
        
        /// <summary>
        /// Gets or sets whether to output dumps into output folder or not.
        /// </summary>
        public bool IsDebugMode { get; set; }
    }
}
