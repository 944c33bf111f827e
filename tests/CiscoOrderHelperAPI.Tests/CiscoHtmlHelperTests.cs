/*
 * Tests the CiscoHtmlHelper class, reached through reflection, against a local HttpListener served
 * from a background task. GetOrderHtml first fetches a form with a GET, then posts USER, PASSWORD
 * and the form's hidden fields with Basic authentication and returns the resulting page through
 * by-ref arguments. The tests check the URL encoding of the posted body, the header, the returned
 * page with its line breaks removed, bodies delivered in delayed parts, and the failure result.
 * GetSessionID reads a settings XML, takes the session ID from its main address and requests the
 * activation address built around it.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

namespace CiscoOrderHelperAPI.Tests
{
    public class CiscoHtmlHelperTests
    {
        /// <summary>
        /// Resolved once at type initialisation; if the type is absent, GetType returns null and
        /// every GetMethod call fails.
        /// </summary>
        static readonly Type Helper = Assembly.Load("CiscoOrderHelperAPI").GetType("CiscoOrderHelperAPI.CiscoHtmlHelper");

        /// <summary>
        /// Binding to port 0 lets the system choose an unused port; the listener is stopped at once
        /// so the test can reuse the number.
        /// </summary>
        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return port;
        }

        [Fact]
        public void LogsInWithTheFormsHiddenFieldsAndReturnsTheOrderPage()
        {
            // HttpListener prefixes must end with a slash.
            var url = "http://127.0.0.1:" + FreePort() + "/order/";
            string posted = null, auth = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                var server = Task.Run(() =>
                {
                    // Two requests are served: the GET for the login form, then the POST.
                    for (int i = 0; i < 2; i++)
                    {
                        var ctx = listener.GetContext();
                        string body;
                        // The token value contains a plus, which must arrive encoded as %2B in the
                        // post.
                        if (ctx.Request.HttpMethod == "GET")
                            body = "<form>\n  <input type=\"hidden\" name=\"token\" value=\"a+b\">\n  <input type=\"hidden\" name=\"step\" value=\"2\">\n</form>\n";
                        else
                        {
                            // Body and header are kept for the test thread, which reads them only
                            // after server.Wait.
                            posted = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                            auth = ctx.Request.Headers["Authorization"];
                            body = "<html>\n<b>Order 42</b>\n</html>\n";
                        }
                        var bytes = Encoding.ASCII.GetBytes(body);
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        // Closing the response ends the body, so the client's read completes.
                        ctx.Response.Close();
                    }
                });

                // Invoke writes by-ref results back into this array, so afterwards args[7] holds
                // the page and args[8] the error text.
                var args = new object[] { "user%1", "p+w", "", "", "", "", url, null, null };
                var ok = (bool)Helper.GetMethod("GetOrderHtml").Invoke(null, args);
                // The wait result is ignored; if the server has not finished, posted stays null
                // and the later assertions fail.
                server.Wait(5000);

                Assert.True(ok, (string)args[8]);
                Assert.Equal("<html><b>Order 42</b></html>", args[7]);
                // Worked example: "user%1" becomes "user%251" because % is %25, and "p+w" becomes
                // "p%2Bw"; the hidden fields follow in form order.
                Assert.Equal("USER=user%251&PASSWORD=p%2Bw&token=a%2Bb&step=2", posted);
                // The header carries the credentials unencoded, joined by a colon and
                // Base64-encoded from UTF-8.
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("user%1:p+w")), auth);
            }
        }

        /// <summary>
        /// Writes the body in two parts with a pause between, as a slow network delivers it. A client
        /// that stops reading after the first part closes the connection.
        /// </summary>
        static void WriteInTwoParts(HttpListenerContext ctx, string first, string second)
        {
            // The client may close the connection mid-body; those errors are swallowed so the
            // server task still ends.
            try
            {
                foreach (var part in new[] { first, second })
                {
                    var bytes = Encoding.ASCII.GetBytes(part);
                    ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    // Flushing sends the first part before the pause, so the client sees a partial
                    // body.
                    ctx.Response.OutputStream.Flush();
                    Thread.Sleep(300);
                }
                ctx.Response.Close();
            }
            catch (Exception e) when (e is IOException || e is HttpListenerException)
            {
            }
        }

        [Fact]
        public void APageInTwoPartsAndCredentialsWithFormCharactersAreSentAndReadWhole()
        {
            var url = "http://127.0.0.1:" + FreePort() + "/order/";
            string posted = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                var server = Task.Run(() =>
                {
                    var ctx = listener.GetContext();
                    // The split falls between the hidden inputs, so only token arrives in the
                    // first part.
                    WriteInTwoParts(ctx, "<form>\n  <input type=\"hidden\" name=\"token\" value=\"a+b\">\n",
                        "  <input type=\"hidden\" name=\"step\" value=\"2\">\n</form>\n");
                    ctx = listener.GetContext();
                    posted = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                    WriteInTwoParts(ctx, "<html>\n<b>Order 42</b>\n", "<i>2 lines</i>\n</html>\n");
                });

                // Worked example: the space becomes %20 rather than a plus, & becomes %26, =
                // becomes %3D and # becomes %23.
                var args = new object[] { "jane doe", "p&w=1#", "", "", "", "", url, null, null };
                var ok = (bool)Helper.GetMethod("GetOrderHtml").Invoke(null, args);
                server.Wait(5000);

                Assert.True(ok, (string)args[8]);
                Assert.Equal("USER=jane%20doe&PASSWORD=p%26w%3D1%23&token=a%2Bb&step=2", posted);
                // Both parts must be present with their line breaks removed, so the client read to
                // the end of the body.
                Assert.Equal("<html><b>Order 42</b><i>2 lines</i></html>", args[7]);
            }
        }

        [Fact]
        public void ASessionIsOpenedFromSettingsWithAnXmlDeclaration()
        {
            var url = "http://127.0.0.1:" + FreePort() + "/";
            string activated = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                var server = Task.Run(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        var ctx = listener.GetContext();
                        // The second request is the session activation; only its path and query
                        // are kept.
                        if (i == 1) activated = ctx.Request.Url.PathAndQuery;
                        ctx.Response.Close();
                    }
                });

                // A declaration and a comment precede the root element; &amp; in setSession2 reads
                // back as &.
                var settings = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<!-- order portal -->\n<urls mainURL=\"" + url + "main?sid=42\" setSession1=\"" + url +
                    "set?a=\" setSession2=\"&amp;b=\" username=\"u\" password=\"p\" />";
                var args = new object[] { settings, null, null };
                var ok = (bool)Helper.GetMethod("GetSessionID").Invoke(null, args);
                server.Wait(5000);

                Assert.True(ok, (string)args[2]);
                // The session ID is taken from the sid parameter of mainURL.
                Assert.Equal("42", args[1]);
                // The activation path is setSession1, the ID, setSession2, then the ID again:
                // "set?a=" + "42" + "&b=" + "42".
                Assert.Equal("/set?a=42&b=42", activated);
            }
        }

        [Fact]
        public void AnUnreachableOrderPageGivesFalseAndTheError()
        {
            // The port was free when FreePort returned and nothing listens on it, so the
            // connection is refused.
            var args = new object[] { "u", "p", "", "", "", "", "http://127.0.0.1:" + FreePort() + "/", null, null };
            Assert.False((bool)Helper.GetMethod("GetOrderHtml").Invoke(null, args));
            // On failure the page argument is set to an empty string, not left null.
            Assert.Equal("", args[7]);
            Assert.NotEqual("", args[8]);
        }
    }
}
