/*
 * Sends HTTP GET requests either for a discovery node that exposes a URL or for any URL with a
 * one-shot awaitable call, returning the body text, reason phrase and success flag. The node path
 * runs on a background task with retries and reports its outcome through the base request's
 * completion event. Run returns at once, before any response. The node prepares each client and
 * inspects the response, and it may clear the success flag before completion is raised. Both paths
 * build clients through CreateClient, which goes through a proxy only when the static
 * GetWebProxyMethod hook supplies one.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using NDEngine.General;
using NDEngine.General.Managers;

namespace NDEngine.Http
{
    public class HttpRequestForNode : BaseRequest
    {
        /// <summary>
        /// Static hook shared by every instance; when it is unset or returns null, clients connect
        /// without a proxy.
        /// </summary>
        public static Func<System.Net.IWebProxy> GetWebProxyMethod;
        /// <summary>
        /// Extra attempts after the first one, so a value of 2 allows up to 3 GET attempts.
        /// </summary>
        public int NumOfRetries = 0;

        public HttpRequestForNode(DiscoveryNode device) : base(device)
        {
        }

        /// <summary>
        /// Returns false without starting any work when the node is not an
        /// HttpSupportingDiscoveryNode or has no URL; otherwise it returns true as soon as the task
        /// is queued.
        /// </summary>
        public override bool Run()
        {
            var httpNode = DiscoveryNode as HttpSupportingDiscoveryNode;
            var url = httpNode?.URL;
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            Task.Factory.StartNew(() =>
            {
                bool isSucceded = false;
                // An exception on an attempt is logged and the loop moves to the next attempt; the
                // first response received ends the loop.
                for (int i = 0; i < 1 + this.NumOfRetries; i++)
                {
                    try
                    {
                        using (var client = CreateClient())
                        {
                            httpNode.PrepareClient(client);
                            var respTask = client.GetAsync(url);
                            var resp = respTask.Result;
                            if (resp != null)
                            {
                                var info = new HttpRespInfo
                                    {
                                        Response = resp.Content.ReadAsStringAsync().Result,
                                        Reason = resp.ReasonPhrase,
                                        Status = resp.IsSuccessStatusCode,
                                    };
                                // Set to true before the handler runs, because the node can pass
                                // back false through the ref argument, and that value is what
                                // completion reports.
                                isSucceded = true;
                                httpNode.HandleResponse(info, ref isSucceded);
                                break;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        _log.Error(e.ToString());
                    }
                }
                // Raised once per queued Run after the loop ends, with false when every attempt
                // threw.
                RaiseRequestCompleteEvent(isSucceded);
            });
            // This can fire before or after the request itself, since the task runs concurrently.
            DiscoveryManager.Inst?.ProgessEvent?.Invoke("Calling to " + httpNode.URL + ".");
            return true;
        }

        /// <summary>
        /// Exceptions are not rethrown: the caller gets an info whose only set field is
        /// ExceptionStr, while prepareMethod can configure the client before the GET.
        /// </summary>
        public static async Task<HttpRespInfo> CallGetAPI(string url, string APIKey, Action<HttpClient> prepareMethod)
        {
            try
            {
                using (var client = CreateClient())
                {
                    prepareMethod?.Invoke(client);
                    var resp = await client.GetAsync(url);
                    return new HttpRespInfo
                    {
                        Response = await resp.Content.ReadAsStringAsync(),
                        Reason = resp.ReasonPhrase,
                        Status = resp.IsSuccessStatusCode,
                    };
                }
            }
            catch (Exception e)
            {
                _log.Error(e.ToString());
                return new HttpRespInfo { ExceptionStr = e.ToString() };
            }
        }

        private static HttpClient CreateClient()
        {
            var proxy = GetWebProxyMethod?.Invoke();
            if (proxy == null)
            {
                return new HttpClient();
            }

            HttpClientHandler handler = new HttpClientHandler()
            {
                UseProxy = true,
                Proxy = proxy
            };
            // Passing true makes disposing the client also dispose the handler.
            return new HttpClient(handler, true);
        }
    }
}
