/*
 * Defines a discovery node reached over HTTP: the node sets up an HttpClient before a request and
 * then gets the result as an HttpRespInfo. Its handler may set the ref flag isFinalRequestForNode,
 * and its URL also serves as its log key.
 */
using System.Net.Http;
using NDEngine.Utils;

namespace NDEngine.General
{
    public class HttpRespInfo
    {
        public string Response { get; set; }
        public bool Status { get; set; }
        public string Reason { get; set; }
        public string ExceptionStr { get; set; }
    }

    public abstract class HttpSupportingDiscoveryNode : DiscoveryNode
    {
        public abstract void PrepareClient(HttpClient httpClient);

        public abstract void HandleResponse(HttpRespInfo httpRespInfo, ref bool isFinalRequestForNode);

        public string URL { get; set; }

        public override string KeyForLog => URL;
    }
}
