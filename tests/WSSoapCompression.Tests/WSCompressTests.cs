/*
 * Checks the SOAP compression extension end to end. A client proxy whose methods carry the
 * extension attribute calls a small HTTP listener on a free loopback port. The listener unzips or
 * reads the request and answers with the upper-cased text, zipping the answer only when the
 * request was zipped. It runs on a background thread and stores the raw body of the last request,
 * which the tests read after each call to see what went over the wire. Each test class instance
 * starts its own service and closes it on Dispose.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web.Services;
using System.Web.Services.Protocols;
using ICSharpCode.SharpZipLib.Zip;
using WSSoapCompression;
using Xunit;

namespace WSSoapCompression.Tests
{
    /// <summary>A SOAP proxy as 009's SxRevisionsWS declares its methods: the extension sits on the method.</summary>
    [WebServiceBinding(Name = "EchoSoap", Namespace = "http://tempuri.org/")]
    public class EchoProxy : SoapHttpClientProtocol
    {
        /// <summary>
        /// With the default attribute, this call is compressed.
        /// </summary>
        [WSCompression]
        [SoapDocumentMethod("http://tempuri.org/Echo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public string Echo(string text) => (string)Invoke("Echo", new object[] { text })[0];

        /// <summary>
        /// CompressionLevels.None on this method makes the extension send the message unchanged.
        /// </summary>
        [WSCompression(CompressionLevels.None)]
        [SoapDocumentMethod("http://tempuri.org/Echo", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public string EchoPlain(string text) => (string)Invoke("EchoPlain", new object[] { text })[0];
    }

    /// <summary>
    /// The service side on 127.0.0.1: reads the request body (a base64 zip holding "SoapBody", or plain XML), and
    /// answers an Echo response the same way, so the client's extension compresses the call and decompresses the reply.
    /// </summary>
    public sealed class EchoService : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        public readonly string Url;
        /// <summary>
        /// Set by the serving thread for each request and read by the test after the proxy call has
        /// returned.
        /// </summary>
        public string LastRequestBody;

        public EchoService()
        {
            // A TcpListener bound to port 0 gets a free port from the system; it is stopped so the
            // HttpListener prefix can claim that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/echo.asmx";
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                // Closing the listener makes GetContext throw, which ends the loop and the thread.
                try { ctx = _listener.GetContext(); } catch (Exception) { return; }
                LastRequestBody = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                // A zipped body is base64 text, which cannot start with '<', while a plain SOAP
                // envelope does.
                bool zipped = !LastRequestBody.TrimStart().StartsWith("<");
                string xml = zipped ? Unzip(LastRequestBody) : LastRequestBody;
                // Root.Value joins all the text in the envelope; the only text is the echoed
                // argument, such as revision 7 of project alpha.
                string text = System.Xml.Linq.XDocument.Parse(xml).Root.Value;
                // Picks the reply's element names so they match the method that was called.
                string method = xml.Contains("EchoPlain") ? "EchoPlain" : "Echo";
                string reply = "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>" +
                               "<" + method + "Response xmlns=\"http://tempuri.org/\"><" + method + "Result>" + text.ToUpperInvariant() + "</" + method + "Result></" + method + "Response></soap:Body></soap:Envelope>";
                // The reply is zipped only when the request was, so it comes back in the same form
                // as the request.
                byte[] bytes = Encoding.UTF8.GetBytes(zipped ? Zip(reply) : reply);
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
        }

        private static string Unzip(string base64)
        {
            using (var zip = new ZipInputStream(new MemoryStream(Convert.FromBase64String(base64))))
            {
                // The first entry must be named SoapBody; its content is read as UTF-8 XML.
                Assert.Equal("SoapBody", zip.GetNextEntry().Name);
                return new StreamReader(zip, Encoding.UTF8).ReadToEnd();
            }
        }

        private static string Zip(string xml)
        {
            var buffer = new MemoryStream();
            using (var zip = new ZipOutputStream(buffer))
            {
                zip.PutNextEntry(new ZipEntry("SoapBody"));
                byte[] bytes = Encoding.UTF8.GetBytes(xml);
                zip.Write(bytes, 0, bytes.Length);
                // Finish completes the zip in buffer before its bytes are taken for base64.
                zip.Finish();
                return Convert.ToBase64String(buffer.ToArray());
            }
        }

        public void Dispose() => _listener.Close();
    }

    public class WSCompressTests : IDisposable
    {
        private readonly EchoService _service = new EchoService();

        public void Dispose() => _service.Dispose();

        [Fact]
        public void ACompressedCallAndReplyMakeTheRoundTrip()
        {
            var proxy = new EchoProxy { Url = _service.Url };

            Assert.Equal("REVISION 7 OF PROJECT ALPHA", proxy.Echo("revision 7 of project alpha"));
            // The lowercase argument is absent from the wire body, so the request was sent
            // compressed.
            Assert.DoesNotContain("revision", _service.LastRequestBody);
        }

        [Fact]
        public void LevelNoneSendsThePlainMessage()
        {
            var proxy = new EchoProxy { Url = _service.Url };

            Assert.Equal("PLAIN TEXT", proxy.EchoPlain("plain text"));
            // The argument appears as plain XML in the body, so level None left the message
            // uncompressed.
            Assert.Contains("<text>plain text</text>", _service.LastRequestBody);
        }
    }
}
