using Solbetia.Hub.Sprint.ApiClient.Interfaces;
using System;
using System.IO;
using System.Linq;
using System.Net;

namespace Solbetia.Hub.Sprint.ApiClient
{
    public partial class ApiClient : IApiClient
    {

        /// <summary>
        /// Get or Set Timeout of HTTP requests
        /// </summary>
        public int Timeout { get; set; }

        /// <summary>
        /// ApiClientOptions parameter constructor.
        /// </summary>
        /// <param name="options">ApiClientOptions reference contain all the necessary information.</param>
        public ApiClient(ApiClientOptions options)
        {
            // Fails fast here so the request helpers never have to null-check options, logger or
            // serializer.
            if (options == null)
                throw new ApplicationException("Hub Api Client options object is null.");
            _options = options;
            _logger = options.Logger;
            if (_logger == null)
                throw new ApplicationException("Hub Api Client logger reference is null.");
            _serializer = options.Serializer;
            if (_serializer == null)
                throw new ApplicationException("Hub Api Client serializer reference is null.");
            // Copied once, but Timeout stays settable. Each request reads the current value when
            // it builds its web client, so a change applies to the next call.
            Timeout = _options.Timeout;
        }


        private ExtendedWebClientOptions CreateExtendedWebClientOptions(ApiClientOptions _options)
        {
            // Built fresh for every request, so option objects are never shared between concurrent
            // calls.
            return new ExtendedWebClientOptions()
            {
                AcceptGzipEncoding = _options.AcceptGzipEncoding,
                IsDebugMode = _options.IsDebugMode,
                Logger = _options.Logger,
                UserName = _options.UserName,
                Password = _options.Password,
                ProxyResolver = _options.ProxyResolver,
                Timeout = Timeout
            };
        }


        /// <summary>
        /// HelperMethod to build request uri from server url and api uri
        /// </summary>
        /// <param name="apiUri">Api string uri</param>
        /// <returns>Return built uri string.</returns>
        private string BuildRequestUri(string apiUri)
        {
            return new UriBuilder(_options.ServerUrl) { Path = apiUri }.Uri.ToString();
        }



        /// <summary>
        /// Parse general method to cast the response to return object.
        /// </summary>
        /// <typeparam name="Resp">Specific response object.</typeparam>
        /// <param name="exception">Web Exception to parse.</param>
        /// <returns>Return generic object response from the Request.</returns>
        private Resp ParseWebException<Resp>(WebException exception) where Resp : class
        {
            // With no response, such as a timeout or DNS failure, there is nothing to parse; the
            // error is logged only when an inner exception is present.
            if (exception.Response == null)
            {
                if (exception.InnerException != null)
                    _logger.Error(exception, "ParseWebException Method failed with exception.");
                return null;
            }
            try
            {
                using (var strm = new StreamReader(exception.Response.GetResponseStream()))
                {
                    var responseFromServer = strm.ReadToEnd();
                    // An empty error body also gives null, the same as a failure to read or
                    // deserialize it.
                    if (!String.IsNullOrEmpty(responseFromServer))
                        return _serializer.DeserializeObject<Resp>(responseFromServer);
                }
            }
            catch (Exception e)
            {
                // Failures while reading the error body are logged and swallowed, so the caller
                // still gets null rather than an exception.
                _logger.Error(e, "ParseWebException Method failed with exception.");
            }
            return null;
        }



        /// <summary>
        /// HelperMethod to send request performing operations with serialize and desirialzie data from Hub Server.
        /// Request and Response are of Type JSON type.
        /// </summary>
        /// <typeparam name="Req">Specific request object.</typeparam>
        /// <typeparam name="Resp">Specific response object.</typeparam>
        /// <param name="request">Hub Request object.</param>
        /// <param name="apiUri">Request uri string.</param>
        /// <returns>Returned specific response object.</returns>
        private Resp SendHubRequestJsonUploadString<Req, Resp>(Req request, string apiUri)
            where Req : class
            where Resp : class
        {
            // A new client is created and disposed for each call, so calls share no headers or
            // connection state on this object.
            using (var webClient = new ExtendedWebClient(CreateExtendedWebClientOptions(_options)))
            {
                webClient.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                try
                {
                    // Serialization runs inside the try, so a request that cannot be serialized is
                    // logged and returns null instead of throwing.
                    string requestJson = _serializer.SerializeObject<Req>(request);
                    var uri = BuildRequestUri(apiUri);
                    var responseString = webClient.UploadString(uri, "POST", requestJson);
                    if (responseString != null)
                    {
                        return _serializer.DeserializeObject<Resp>(responseString);
                    }

                }
                catch (WebException exception)
                {
                    // HTTP error status codes reach here; the error body is returned as the
                    // response type when it can be deserialized.
                    return ParseWebException<Resp>(exception);
                }
                catch (Exception e)
                {
                    // Any other failure is logged with the endpoint and the call returns null.
                    _logger.Error(e, apiUri + " Method failed with exception.");
                }
                return null;
            }
        }



        /// <summary>
        /// HelperMethod to send request performing operations with serialize and desirialzie data from Hub Server
        /// with bool custom response handling.
        /// </summary>
        /// <param name="request">Hub Request string.</param>
        /// <param name="apiUri">Request uri string.</param>
        /// <returns>Returned true when the server reports no error.</returns>
        private bool SendHubRequestUploadString(string request, string apiUri)
        {
            using (var webClient = new ExtendedWebClient(CreateExtendedWebClientOptions(_options)))
            {
                try
                {
                    var uri = BuildRequestUri(apiUri);
                    var responseString = webClient.UploadString(uri, "POST", request);
                    if (responseString != null)
                    {
                        // The reply must be a JSON string; a non-empty string is treated as the
                        // server's error message.
                        var error = _serializer.DeserializeObject<string>(responseString);
                        if (!String.IsNullOrEmpty(error))
                        {
                            var msg = apiUri + " return error from server: " + error;
                            _logger.Error(new ApplicationException(msg), msg);
                            return false;
                        }
                        return true;
                    }

                }
                catch (Exception e)
                {
                    _logger.Error(e, apiUri + " Method failed with exception.");
                }
                return false;
            }

        }

        /// <summary>
        /// HelperMethod to send get request performing operations with deserialize response data from Hub Server.
        /// Request is empty and Response are of Type JSON type.
        /// </summary>
        /// <typeparam name="Resp">Specific response object.</typeparam>
        /// <param name="apiUri">Request uri string.</param>
        /// <returns>Returned specific response object.</returns>
        private Resp SendHubRequestJsonDownloadString<Resp>(string apiUri)
            where Resp : class
        {
            using (var webClient = new ExtendedWebClient(CreateExtendedWebClientOptions(_options)))
            {
                webClient.Headers.Add(HttpRequestHeader.ContentType, "application/json");
                try
                {
                    var uri = BuildRequestUri(apiUri);
                    // The Content-Type header is set even though a GET carries no body.
                    var responseString = webClient.DownloadString(uri);
                    if (responseString != null)
                    {
                        return _serializer.DeserializeObject<Resp>(responseString);
                    }
                }
                catch (WebException exception)
                {
                    return ParseWebException<Resp>(exception);
                }
                catch (Exception e)
                {
                    _logger.Error(e, apiUri + " Method failed with exception.");
                }
                return null;
            }
        }






    }
}
