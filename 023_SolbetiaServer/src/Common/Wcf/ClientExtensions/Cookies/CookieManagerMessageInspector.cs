/*
 * Carries one cookie string between WCF calls. A non-empty Set-Cookie header on a reply is stored,
 * and each later request sends that value back as its Cookie header. One lazily created instance
 * holds the string, so every caller that uses Instance shares the same cookie.
 */
using System.ServiceModel;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.Net;


namespace Solbetia.Server.Common.Wcf.ClientExtensions.Cookies
{
    public class CookieManagerMessageInspector : IClientMessageInspector
    {
        private static CookieManagerMessageInspector instance;
        private string sharedCookie;

        private CookieManagerMessageInspector()
        {
        }

        public string Cookie
        {
            get { return this.sharedCookie; }
        }

        public static CookieManagerMessageInspector Instance
        {
            get
            {
                if (instance == null)
                    instance = new CookieManagerMessageInspector();
                return instance;
            }
        }

        #region IClientMessageInspector Members

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // The as cast leaves r null when the reply has no HTTP response property, and the
            // stored cookie is then kept.
            HttpResponseMessageProperty r = reply.Properties[HttpResponseMessageProperty.Name] as HttpResponseMessageProperty;
            if (r != null)
            {
                string cookie = r.Headers[HttpResponseHeader.SetCookie];
                // A missing or empty Set-Cookie keeps the previous cookie rather than clearing it.
                if (!string.IsNullOrEmpty(cookie))
                    this.sharedCookie = cookie;
            }

        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {

            // The HTTP request property is created when absent so that the cast below always finds
            // one.
            if (!request.Properties.ContainsKey(HttpRequestMessageProperty.Name))
                request.Properties.Add(HttpRequestMessageProperty.Name, new HttpRequestMessageProperty());
            HttpRequestMessageProperty r = (HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name];
            // The whole stored Set-Cookie value is sent back as it was received.
            r.Headers.Add(HttpRequestHeader.Cookie, this.sharedCookie);

            // No correlation state is needed, because AfterReceiveReply ignores it.
            return null;

        }
        #endregion
    }
}
