/*
 * Picks a proxy from ProxySetting according to the URL's scheme and assigns it to a SOAP client,
 * WebClient or HttpWebRequest before each SharePoint request.
 */
using System;


using System.Web;
using System.Net;
using ProxySettingHelper;
using System.Web.Services.Protocols;


namespace SharePointConnector
{
   internal class SharePointProxyHelper
    {
        static IWebProxy GetWebProxy(string sharepointUrl)
        {
            IWebProxy iwp ;
            // Only URLs starting with "http:" (in any case) get the HTTP proxy; all others,
            // including ones with no scheme, get the HTTPS proxy.
            if (sharepointUrl.ToLower().StartsWith("http:"))
            {
                iwp = ProxySetting.Instance.GetProxy(ProxySettingHelper.Utils.ProxyType.Http);
            }
            else
            {
                iwp = ProxySetting.Instance.GetProxy(ProxySettingHelper.Utils.ProxyType.Https);
            }

            // Also replaces the process-wide WebRequest.DefaultWebProxy, so later requests without
            // their own proxy use the last one chosen here.
            WebRequest.DefaultWebProxy = iwp;

            return iwp;
        }

        static internal  void SetProxy(SoapHttpClientProtocol request, string sharepointUrl)
        {
                request.Proxy=GetWebProxy(sharepointUrl);
            
        }

        static internal void SetProxy(System.Net.WebClient request, string sharepointUrl)
        {
            request.Proxy = GetWebProxy(sharepointUrl);
        }

        static internal void SetProxy(HttpWebRequest request, string sharepointUrl)
        {
            request.Proxy = GetWebProxy(sharepointUrl);
        }
    }
}
