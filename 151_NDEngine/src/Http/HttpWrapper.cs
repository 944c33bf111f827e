/*
 * Wraps a WebRequest GET in a task whose continuation reads the response body. One cancellation
 * source is shared by the start method, the callback and disposal. Calling CancelAsync or Dispose
 * stops later calls from starting a request and makes a pending continuation return before
 * reading. WebRequestExtensions adapts the Begin/End response pair into a task.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using NDEngine.General;

namespace NDEngine.Http
{
    public class HttpWrapper : IDisposable
    {
        private HttpRequest _request;
        CancellationTokenSource _cts = new CancellationTokenSource();

        public HttpWrapper(HttpRequest request)
        {
            _request = request;
        }

        public void Dispose()
        {
            _cts.Cancel();
            Thread.Sleep(25);
            _cts.Dispose();
            GC.SuppressFinalize(this);
        }

        public void HttpUriAsyncRequest(string uri)
        {
            if (_cts.IsCancellationRequested)
            {
                return;
            }

            _request = new HttpRequest(new Device(IPAddress.Parse(uri.Substring(7, uri.Length - 7))));
            WebRequest webRequest = WebRequest.Create(uri);
            // The token keeps the continuation from running if cancellation comes before it is
            // scheduled; the callback checks again for cancellation that arrives later.
            webRequest.GetReponseAsync()
                .ContinueWith(t => HttpAsyncCallback(t, _request), _cts.Token);
        }

        public void CancelAsync()
        {
            _cts.Cancel();
        }

        public void HttpAsyncCallback(Task<WebResponse> resp, HttpRequest request)
        {
            if (_cts.IsCancellationRequested)
            {
                return;
            }

            // The body is read only when the task finished without an exception.
            if (resp.Exception == null)
            {
                using (var sr = new StreamReader(resp.Result.GetResponseStream()))
                {
                    var s = sr.ReadToEnd();
                }
            }
        }
    }

    public static class WebRequestExtensions
    {
        /// <summary> 
        /// Performs an asynchronous get of the Web response.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>The web response</returns>
        public static Task<WebResponse> GetReponseAsync(this WebRequest request)
        {
            // The returned task faults with any exception EndGetResponse throws, such as a
            // WebException for an error status.
            return Task.Factory.FromAsync(request.BeginGetResponse, request.EndGetResponse, null);
        }
    }
}
