// Stands in for DotNetBrowser's network delegate and its request parameters: the browser calls the hooks around
// each request it makes, the delegate may set request headers and sees the data received.
using System.Collections.Generic;

namespace DotNetBrowser
{
    public class HttpHeaders
    {
        internal readonly Dictionary<string, string> Values = new Dictionary<string, string>();

        public void SetHeader(string name, string value)
        {
            Values[name] = value;
        }

        public string GetHeader(string name)
        {
            string value;
            return Values.TryGetValue(name, out value) ? value : null;
        }
    }

    public class RequestParams
    {
        public string URL { get; internal set; }
        public string Method { get; internal set; }
    }

    public class BeforeURLRequestParams : RequestParams { }

    public class BeforeSendHeadersParams : RequestParams
    {
        public HttpHeaders Headers { get; internal set; }
    }

    public class SendHeadersParams : RequestParams
    {
        public HttpHeaders Headers { get; internal set; }
    }

    public class BeforeRedirectParams : RequestParams { }

    public class ResponseStartedParams : RequestParams
    {
        public int ResponseCode { get; internal set; }
    }

    public class DataReceivedParams : RequestParams
    {
        public string MimeType { get; internal set; }
        public string Charset { get; internal set; }
        public byte[] Data { get; internal set; }
    }

    public class RequestCompletedParams : RequestParams
    {
        public int ResponseCode { get; internal set; }
    }

    public interface NetworkDelegate
    {
        void OnBeforeURLRequest(BeforeURLRequestParams parameters);
        void OnBeforeSendHeaders(BeforeSendHeadersParams parameters);
        void OnSendHeaders(SendHeadersParams parameters);
        void OnBeforeRedirect(BeforeRedirectParams parameters);
        void OnResponseStarted(ResponseStartedParams parameters);
        void OnDataReceived(DataReceivedParams parameters);
        void OnCompleted(RequestCompletedParams parameters);
    }

    public class DefaultNetworkDelegate : NetworkDelegate
    {
        public virtual void OnBeforeURLRequest(BeforeURLRequestParams parameters) { }
        public virtual void OnBeforeSendHeaders(BeforeSendHeadersParams parameters) { }
        public virtual void OnSendHeaders(SendHeadersParams parameters) { }
        public virtual void OnBeforeRedirect(BeforeRedirectParams parameters) { }
        public virtual void OnResponseStarted(ResponseStartedParams parameters) { }
        public virtual void OnDataReceived(DataReceivedParams parameters) { }
        public virtual void OnCompleted(RequestCompletedParams parameters) { }
    }
}
