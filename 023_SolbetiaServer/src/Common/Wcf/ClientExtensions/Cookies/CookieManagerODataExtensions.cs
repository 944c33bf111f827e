/*
 * Handles a data services client's SendingRequest event by adding the cookie the shared inspector
 * last captured, so OData requests reuse it.
 */
using System;
using System.Data.Services.Client;
using System.Net;

namespace Solbetia.Server.Common.Wcf.ClientExtensions.Cookies
{
    public class CookieManagerODataExtensions
    {

        public static void ClientSendingRequestHandler(Object sender, SendingRequestEventArgs e)
        {
            e.RequestHeaders.Add("Cookie", CookieManagerMessageInspector.Instance.Cookie);
        }
    }
}
