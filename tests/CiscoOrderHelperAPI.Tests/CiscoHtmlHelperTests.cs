using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace CiscoOrderHelperAPI.Tests
{
    public class CiscoHtmlHelperTests
    {
        static readonly Type Helper = Assembly.Load("CiscoOrderHelperAPI").GetType("CiscoOrderHelperAPI.CiscoHtmlHelper");

        static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop(); return port;
        }

        [Fact]
        public void LogsInWithTheFormsHiddenFieldsAndReturnsTheOrderPage()
        {
            var url = "http://127.0.0.1:" + FreePort() + "/order/";
            string posted = null, auth = null;
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(url);
                listener.Start();
                var server = Task.Run(() =>
                {
                    for (int i = 0; i < 2; i++)
                    {
                        var ctx = listener.GetContext();
                        string body;
                        if (ctx.Request.HttpMethod == "GET")
                            body = "<form>\n  <input type=\"hidden\" name=\"token\" value=\"a+b\">\n  <input type=\"hidden\" name=\"step\" value=\"2\">\n</form>\n";
                        else
                        {
                            posted = new StreamReader(ctx.Request.InputStream).ReadToEnd();
                            auth = ctx.Request.Headers["Authorization"];
                            body = "<html>\n<b>Order 42</b>\n</html>\n";
                        }
                        var bytes = Encoding.ASCII.GetBytes(body);
                        ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                        ctx.Response.Close();
                    }
                });

                var args = new object[] { "user%1", "p+w", "", "", "", "", url, null, null };
                var ok = (bool)Helper.GetMethod("GetOrderHtml").Invoke(null, args);
                server.Wait(5000);

                Assert.True(ok, (string)args[8]);
                Assert.Equal("<html><b>Order 42</b></html>", args[7]);
                Assert.Equal("USER=user%251&PASSWORD=p%2Bw&token=a%2Bb&step=2", posted);
                Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("user%1:p+w")), auth);
            }
        }

        [Fact]
        public void AnUnreachableOrderPageGivesFalseAndTheError()
        {
            var args = new object[] { "u", "p", "", "", "", "", "http://127.0.0.1:" + FreePort() + "/", null, null };
            Assert.False((bool)Helper.GetMethod("GetOrderHtml").Invoke(null, args));
            Assert.Equal("", args[7]);
            Assert.NotEqual("", args[8]);
        }
    }
}
