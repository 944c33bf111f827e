using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Solbetia.CiscoCORE.Translator.Implementation;
using Xunit;

namespace Solbetia.CiscoCORE.Translator.Communicator.Tests
{
    /// <summary>
    /// A plain stand-in for the CORE configuration service on 127.0.0.1: the major-line search
    /// knows one part; a path holding "gzip" answers compressed when the request accepts gzip, one holding
    /// "cutgzip" then answers with a compressed body cut short.
    /// </summary>
    public sealed class CoreStandIn : IDisposable
    {
        readonly HttpListener _listener = new HttpListener();
        public string Url { get; }
        /// <summary>
        /// Written by the server thread and read by the test after the call has returned its
        /// answer.
        /// </summary>
        public string LastRequest;

        public CoreStandIn()
        {
            // Port 0 makes the system choose a free port; the probe is stopped so that
            // HttpListener can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/core";
            // HttpListener prefixes must end with "/"; every request path therefore starts with
            // /core.
            _listener.Prefixes.Add(Url + "/");
            _listener.Start();
            // A background thread does not keep the test process alive after the tests end.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext c;
                // Once Dispose closes the listener, GetContext fails with HttpListenerException
                // and the thread returns.
                try { c = _listener.GetContext(); } catch (HttpListenerException) { return; }
                string query = c.Request.Url.PathAndQuery;
                // The format is method, space, path and query, space, body; a GET with no body
                // therefore ends with a space, as the first test expects.
                LastRequest = c.Request.HttpMethod + " " + query + " " + new StreamReader(c.Request.InputStream).ReadToEnd();
                // Any path or query containing C9300-24T gets the major-line answer; every other
                // request gets an empty body, which the translator reads as unsupported.
                string text = query.Contains("C9300-24T")
                    ? "<majorlinessearchresponse><majorline><productmodel>C9300</productmodel><price>4200</price></majorline></majorlinessearchresponse>"
                    : "";
                byte[] body = Encoding.UTF8.GetBytes(text);
                // A missing Accept-Encoding header counts as "", so no gzip branch is taken.
                bool acceptsGzip = (c.Request.Headers["Accept-Encoding"] ?? "").Contains("gzip");
                // "cutgzip" must be tested before "gzip" because it contains "gzip"; in the other
                // order a cut path would get a full compressed answer.
                if (query.Contains("cutgzip") && acceptsGzip)
                {
                    // A compressed answer cut off after its header: the gzip read fails.
                    c.Response.AddHeader("Content-Encoding", "gzip");
                    body = new byte[] { 0x1f, 0x8b, 8, 0, 0, 0, 0, 0, 0, 0xff, 0xff };
                }
                else if (query.Contains("gzip") && acceptsGzip)
                {
                    c.Response.AddHeader("Content-Encoding", "gzip");
                    var ms = new MemoryStream();
                    // leaveOpen keeps the MemoryStream usable after disposal, and disposing the
                    // GZipStream writes the final block before ToArray.
                    using (var gz = new GZipStream(ms, CompressionMode.Compress, true)) gz.Write(body, 0, body.Length);
                    body = ms.ToArray();
                }
                c.Response.OutputStream.Write(body, 0, body.Length);
                c.Response.Close();
            }
        }

        public void Dispose() { _listener.Close(); }
    }

    public class CommunicatorTests
    {
        [Fact]
        public void TheTranslatorLooksPartsUpAtTheCoreServiceThroughTheCommunicator()
        {
            using (var core = new CoreStandIn())
            {
                var translator = new CORETranslator(new Communicator { MainCOREURL = core.Url });

                Assert.True(translator.IsPartNumberSupported("C9300-24T"));
                // The trailing space is the empty request body.
                Assert.Equal("GET /core/search/majorline?name=C9300-24T ", core.LastRequest);
                Assert.False(translator.IsPartNumberSupported("NO-SUCH-PART"));
            }
        }

        [Fact]
        public void TheInitialXaasRequestGivesItsStartDateWithSlashesInAnyCulture()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                using (var core = new CoreStandIn())
                {
                    var translator = new CORETranslator(new Communicator { MainCOREURL = core.Url });
                    Contracts.CORETranslatorResponse error = null;
                    // Only the sent request is checked here; the date must be two digits, two
                    // digits and four digits joined by slashes even under de-DE.
                    translator.CreateIntialXAASRequestByCORE(new Contracts.CORETranslatorRequest { Root = new Contracts.ConfigTreeItem { ProductName = "C9300-24T" }, PriceListId = 1 }, "C9300", ref error);

                    Assert.Matches("<startdate requested=\"\\d\\d/\\d\\d/\\d{4}\" />", core.LastRequest);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PostsTheRequestAndUnzipsAGzipAnswer()
        {
            using (var core = new CoreStandIn())
            {
                var communicator = new Communicator { MainCOREURL = core.Url };

                // The path is appended to the URL ending in /core, and the query names C9300-24T,
                // so the answer is the major-line text gzipped.
                Assert.True(communicator.GetResponse("/gzip/C9300-24T", "<selectionrequest/>", out string output));
                Assert.Equal("POST /core/gzip/C9300-24T <selectionrequest/>", core.LastRequest);
                Assert.Contains("<productmodel>C9300</productmodel>", output);
            }
        }

        [Fact]
        public void AfterAFailedGzipReadTheRetryAsksForAndReadsAPlainAnswer()
        {
            using (var core = new CoreStandIn())
            {
                var communicator = new Communicator { MainCOREURL = core.Url };

                Assert.True(communicator.GetResponse("/cutgzip/C9300-24T", "<selectionrequest/>", out string output));
                Assert.Equal("<majorlinessearchresponse><majorline><productmodel>C9300</productmodel><price>4200</price></majorline></majorlinessearchresponse>", output);
            }
        }

        [Fact]
        public void WithoutAServiceAddressNothingIsSent()
        {
            // With no MainCOREURL, the call returns false with an empty output and no request is
            // made.
            Assert.False(new Communicator().GetResponse("/search/majorline?name=C9300-24T", "", out string output));
            Assert.Equal("", output);
        }
    }
}
