/*
 * Checks that a session cookie set by the server on one WCF call is sent on later calls, from
 * channels of either factory, and on data-service requests hooked to the cookie handler. Serve
 * answers one request per entry it is given, echoing the SOAP text element and setting that entry
 * as Set-Cookie, while recording each request's Cookie header; FreeUrl picks an unused loopback
 * port. Both channel factories use the endpoint configuration named echo.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Data.Services.Client;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Solbetia.Server.Common.Wcf.ClientExtensions.Cookies;
using Xunit;

namespace Solbetia.Server.Tests
{
    /// <summary>
    /// The contract the factories bind to; with no namespace given, its operation uses the default
    /// namespace that the server's reply is written in.
    /// </summary>
    [ServiceContract]
    public interface IEcho
    {
        [OperationContract]
        string Echo(string text);
    }

    public class CookieTests
    {
        // A SOAP 1.1 server on 127.0.0.1: answers every call and hands out the cookies given, in turn.
        static List<string> Serve(string url, params string[] setCookies)
        {
            // Returned to the caller while the server thread fills it; the thread locks on it, and
            // the test reads it after its calls have returned.
            var seen = new List<string>();
            var listener = new HttpListener();
            listener.Prefixes.Add(url);
            listener.Start();
            new Thread(() =>
            {
                // Exactly one request is served per entry and then the listener stops, so a test
                // must pass one entry for each request it makes; a null entry sets no cookie.
                foreach (var setCookie in setCookies)
                {
                    var ctx = listener.GetContext();
                    // The body is read before the method is checked, so even the GET answered with
                    // 404 is read in full.
                    var body = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    lock (seen) seen.Add(ctx.Request.Headers["Cookie"]);
                    // The data-service query arrives as a GET and is refused with 404; only its
                    // Cookie header matters.
                    if (ctx.Request.HttpMethod == "GET") { ctx.Response.StatusCode = 404; ctx.Response.Close(); continue; }
                    // Cuts the text between the first <text> and </text> tags, 6 being the length
                    // of "<text>"; a body holding <text>two</text> gives "two".
                    var text = body.Substring(body.IndexOf("<text>") + 6);
                    text = text.Substring(0, text.IndexOf("</text>"));
                    var reply = "<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body>" +
                                "<EchoResponse xmlns=\"http://tempuri.org/\"><EchoResult>" + text + "</EchoResult></EchoResponse></s:Body></s:Envelope>";
                    if (setCookie != null) ctx.Response.Headers[HttpResponseHeader.SetCookie] = setCookie;
                    ctx.Response.ContentType = "text/xml; charset=utf-8";
                    var bytes = Encoding.UTF8.GetBytes(reply);
                    ctx.Response.ContentLength64 = bytes.Length;
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    ctx.Response.Close();
                }
                listener.Stop();
            }) { IsBackground = true }.Start();
            return seen;
        }

        /// <summary>
        /// Binds port 0 to learn a free port, then releases it so HttpListener can bind it.
        /// </summary>
        static string FreeUrl()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return "http://127.0.0.1:" + port + "/echo/";
        }

        [Fact]
        public void SessionCookieFromOneCallIsSentWithTheNextCallsOfEveryEndpoint()
        {
            var url = FreeUrl();
            // Four entries for four requests, three echo calls and one data-service query; only
            // the first response sets the cookie.
            var seen = Serve(url, "SESSION=abc123; path=/", null, null, null);
            var a = new ChannelFactory<IEcho>("echo", new EndpointAddress(url));
            // A second factory for the same endpoint shows the cookie is shared across factories
            // rather than kept per channel.
            var b = new ChannelFactory<IEcho>("echo", new EndpointAddress(url));

            Assert.Equal("one", a.CreateChannel().Echo("one"));
            Assert.Equal("two", a.CreateChannel().Echo("two"));
            Assert.Equal("three", b.CreateChannel().Echo("three"));

            // The stored cookie is the whole Set-Cookie value, attributes included.
            Assert.Equal("SESSION=abc123; path=/", CookieManagerMessageInspector.Instance.Cookie);

            // A data-service context hooked to the handler sends the same cookie with its queries.
            var context = new DataServiceContext(new Uri(url));
            context.SendingRequest += CookieManagerODataExtensions.ClientSendingRequestHandler;
            // The 404 makes Execute throw; the call is made only so its request, and its cookie,
            // reach the server.
            Assert.ThrowsAny<Exception>(() => context.Execute<string>(new Uri(url + "Items")));

            // Skips index 0, the first call, which had no cookie yet; each of the three later
            // requests must carry the value.
            Assert.Equal(new[] { "SESSION=abc123; path=/", "SESSION=abc123; path=/", "SESSION=abc123; path=/" }, seen.GetRange(1, 3));
        }
    }
}
