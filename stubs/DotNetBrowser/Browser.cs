// Stands in for DotNetBrowser's browser, its context and storages: LoadURL makes a plain HTTP GET, calling the
// context's network delegate before the headers go out and when the body comes in; nothing is shown.
// There is no Chromium here: no script runs and no remote debugging port is opened.
using System;
using System.IO;
using System.Net;

namespace DotNetBrowser
{
    public enum BrowserType { LIGHTWEIGHT, HEAVYWEIGHT }

    public static class BrowserPreferences
    {
        public static void SetChromiumSwitches(params string[] switches) { }
    }

    public class NetworkService
    {
        public NetworkDelegate NetworkDelegate { get; set; }
    }

    public class BrowserContext
    {
        public static readonly BrowserContext DefaultContext = new BrowserContext(Path.Combine(Path.GetTempPath(), "DotNetBrowser"));

        public BrowserContext(string dataDir)
        {
            DataDir = dataDir;
            CacheDir = Path.Combine(dataDir, "Cache");
        }

        public NetworkService NetworkService { get; } = new NetworkService();
        public string DataDir { get; }
        public string CacheDir { get; }
    }

    public static class BrowserFactory
    {
        public static Browser Create(BrowserContext context)
        {
            return new Browser(context);
        }
    }

    /// <summary>Storages hold nothing between loads here, so clearing them has nothing to do.</summary>
    public class CacheStorage { public void ClearCache() { } }
    public class WebStorage { public void Clear() { } }
    public class CookieStorage { public int DeleteAll() { return 0; } }

    public class Browser
    {
        private readonly BrowserContext context;

        internal Browser(BrowserContext context)
        {
            this.context = context;
        }

        public CacheStorage CacheStorage { get; } = new CacheStorage();
        public CookieStorage CookieStorage { get; } = new CookieStorage();
        public WebStorage GetLocalWebStorage() { return new WebStorage(); }

        public string GetRemoteDebuggingURL() { return null; }

        /// <summary>
        /// Unlike DotNetBrowser, whose LoadURL starts loading and returns at once, this LoadURL
        /// blocks until the whole body has been read. A failure that brings no response, such as a
        /// host name that does not resolve, throws here as a WebException rather than being
        /// reported through load events. An HTTP error status is not such a failure: its response
        /// is kept and passed to the delegate.
        /// </summary>
        public void LoadURL(string url)
        {
            NetworkDelegate hooks = context.NetworkService.NetworkDelegate ?? new DefaultNetworkDelegate();
            hooks.OnBeforeURLRequest(new BeforeURLRequestParams { URL = url, Method = "GET" });
            HttpHeaders headers = new HttpHeaders();
            hooks.OnBeforeSendHeaders(new BeforeSendHeadersParams { URL = url, Method = "GET", Headers = headers });
            hooks.OnSendHeaders(new SendHeadersParams { URL = url, Method = "GET", Headers = headers });
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            foreach (var header in headers.Values)
                request.Headers[header.Key] = header.Value;
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (MemoryStream body = new MemoryStream())
            {
                hooks.OnResponseStarted(new ResponseStartedParams { URL = url, Method = "GET", ResponseCode = (int)response.StatusCode });
                response.GetResponseStream().CopyTo(body);
                string[] type = (response.ContentType ?? "").Split(';');
                string charset = type.Length > 1 && type[1].Trim().StartsWith("charset=") ? type[1].Trim().Substring(8) : "utf-8";
                hooks.OnDataReceived(new DataReceivedParams { URL = url, Method = "GET", MimeType = type[0].Trim(), Charset = charset, Data = body.ToArray() });
                hooks.OnCompleted(new RequestCompletedParams { URL = url, Method = "GET", ResponseCode = (int)response.StatusCode });
            }
        }
    }

    public interface BrowserView
    {
        Browser Browser { get; }
    }
}
