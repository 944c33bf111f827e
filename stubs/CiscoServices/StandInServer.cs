// Stand-in for Cisco's service hosts: a small HTTPS (or plain HTTP) HTTP/1.1 keep-alive server on 127.0.0.1 that
// hands each request to the handler registered for its path. TLS is done with SslStream over a
// TcpListener, because HttpListener only serves HTTPS with a certificate bound outside the program.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace CiscoServices
{
    /// <summary>
    /// Start loads the price book, registers the handlers in a fixed order, binds a loopback
    /// TcpListener (port 0 picks a free port) and starts an accept thread that gives each accepted
    /// connection its own background thread. Serve wraps the stream in TLS with standin.pfx when
    /// https is set, then loops: HttpReader parses one request (answering Expect: 100-continue,
    /// reading a Content-Length or chunked body, unzipping a gzip body), the "METHOD path" goes
    /// into Log, and Dispatch hands it to the first handler with a case-insensitive matching
    /// prefix. A missing handler gives 404 and a thrown exception gives 500 with its text. A
    /// handler answers only by filling the HttpExchange through Reply and ResponseHeaders;
    /// WriteResponse then sends it, closing the connection when the client asked for Connection:
    /// close.
    /// </summary>
    public class HttpExchange
    {
        public string Method;
        public string Path;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];
        public string BodyText { get { return Encoding.UTF8.GetString(Body).TrimStart('\uFEFF'); } }

        public int Status = 200;
        public string ContentType = "text/plain; charset=utf-8";
        public byte[] ResponseBody = new byte[0];
        public Dictionary<string, string> ResponseHeaders = new Dictionary<string, string>();

        public void Reply(int status, string contentType, string text)
        {
            Status = status;
            ContentType = contentType;
            ResponseBody = Encoding.UTF8.GetBytes(text ?? "");
        }

        public string Header(string name)
        {
            string v;
            return Headers.TryGetValue(name, out v) ? v : null;
        }
    }

    public interface IServiceHandler
    {
        /// <summary>Path prefixes this handler answers, e.g. "/ccw/estimate/".</summary>
        IEnumerable<string> Prefixes { get; }
        void Handle(HttpExchange exchange);
    }

    public class StandInServer : IDisposable
    {
        TcpListener listener;
        X509Certificate2 certificate;
        volatile bool running;
        bool https = true;
        readonly List<IServiceHandler> handlers = new List<IServiceHandler>();

        public int Port { get; private set; }
        public string BaseUrl { get { return (https ? "https" : "http") + "://127.0.0.1:" + Port + "/"; } }
        public PriceBook Prices { get; private set; }
        public TokenHandler Tokens { get; private set; }
        /// <summary>Every request served, in order, for inspection: "METHOD path".</summary>
        public ConcurrentQueue<string> Log { get; } = new ConcurrentQueue<string>();
        /// <summary>Who each configuration set or estimate was shared with, by its ID, as the share calls named them.</summary>
        public ConcurrentDictionary<string, List<string>> SharedWith { get; } = new ConcurrentDictionary<string, List<string>>();

        public static string Folder
        {
            get { return Path.GetDirectoryName(typeof(StandInServer).Assembly.Location); }
        }

        public static X509Certificate2 LoadCertificate()
        {
            return new X509Certificate2(Path.Combine(Folder, "standin.pfx"), "standin",
                X509KeyStorageFlags.Exportable | X509KeyStorageFlags.MachineKeySet);
        }

        /// <summary>
        /// Makes this process accept the stand-in's certificate (and only it, besides certificates
        /// that validate normally) for HTTPS calls.
        /// </summary>
        public static void TrustCertificate()
        {
            string thumb = LoadCertificate().Thumbprint;
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) =>
                errors == SslPolicyErrors.None || (cert != null && new X509Certificate2(cert).Thumbprint == thumb);
        }

        /// <summary>With https false it serves plain HTTP (the CORE engine that runs on the user's machine).</summary>
        public static StandInServer Start(int port = 0, string priceFile = null, bool https = true)
        {
            var server = new StandInServer { https = https };
            server.Prices = PriceBook.Load(priceFile ?? Path.Combine(Folder, "prices.csv"));
            server.Tokens = new TokenHandler();
            server.handlers.Add(server.Tokens);
            server.handlers.Add(new ServicesHandler(server.Tokens, server.Prices));
            server.handlers.Add(new ConfigurationHandler(server.Tokens, server.Prices, server.SharedWith));
            server.handlers.Add(new EstimateHandler(server.Tokens, server.Prices, server.SharedWith));
            server.handlers.Add(new QuoteHandler(server.Tokens, server.Prices));
            server.handlers.Add(new IctwsHandler(server.Prices));
            server.handlers.Add(new VcsHandler(server.Prices));
            server.handlers.Add(new CoreSelectionsHandler(server.Tokens, server.Prices));
            server.handlers.Add(new CoreHandler(server.Tokens, server.Prices));
            server.certificate = LoadCertificate();
            server.listener = new TcpListener(IPAddress.Loopback, port);
            server.listener.Start();
            server.Port = ((IPEndPoint)server.listener.LocalEndpoint).Port;
            server.running = true;
            new Thread(server.AcceptLoop) { IsBackground = true, Name = "CiscoServices" }.Start();
            return server;
        }

        public void Stop()
        {
            running = false;
            try { listener.Stop(); } catch (SocketException) { }
        }

        public void Dispose() { Stop(); }

        /// <summary>
        /// Writes DIR/db/files/common/CCWURLs.xml with every CCW endpoint pointing at this server
        /// (and the host's online CORE settings) and returns its path.
        /// </summary>
        public string WriteCcwUrls(string dir)
        {
            string folder = Path.Combine(dir, "db", "files", "common");
            Directory.CreateDirectory(folder);
            string b = BaseUrl;
            var settings = new Dictionary<string, string>
            {
                { "AutenticationURL", b + "oauth2/default/v1/token" },
                { "ValidateConfiguration", b + "ccw/config/validateConfiguration" },
                { "CreateConfigurationset", b + "ccw/config/createConfigurationset" },
                { "UpdateConfigurationset", b + "ccw/config/updateConfigurationset" },
                { "GetConfigurationSet", b + "ccw/config/getConfigurationset" },
                { "GetServiceLevelDetails", b + "ccw/config/getServiceLevelDetails" },
                { "ShareConfigurationSet", b + "ccw/config/shareConfigurationset" },
                { "CreateEstimate", b + "ccw/estimate/createEstimate" },
                { "UpdateEstimate", b + "ccw/estimate/updateEstimate" },
                { "AcquireEstimate", b + "ccw/estimate/acquireEstimate" },
                { "ListEstimate", b + "ccw/estimate/listEstimate" },
                { "ShareEstimate", b + "ccw/estimate/shareEstimate" },
                { "ListQuote", b + "ccw/quote/listQuote" },
                { "AcquireQuote", b + "ccw/quote/acquireQuote" },
                { "EstimateURL", b + "ccw/estimate/open/" },
                { "ConfigSetURL", b + "ccw/config/open?configSetId" },
                { "PortalURL", b + "ccw/" },
                { "PartyID", "designxpert.example" },
                { "IPToCP", b + "ccw/iptocp" },
                { "COREOnline", b + "core" },
                // As the host is set up: CORE online, its answers kept in the memcached cache (014).
                { "UseOnlineCOREEx", "1" },
                { "UseExtraCacheForOnlineCORE", "true" },
            };
            var doc = new XDocument(new XElement("CCWURLs", settings.Select(kv => new XElement(kv.Key, new XAttribute("value", kv.Value)))));
            string path = Path.Combine(folder, "CCWURLs.xml");
            doc.Save(path);
            return path;
        }

        void AcceptLoop()
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                new Thread(() => Serve(client)) { IsBackground = true }.Start();
            }
        }

        void Serve(TcpClient client)
        {
            try
            {
                using (client)
                using (Stream ssl = https ? new SslStream(client.GetStream(), false) : (Stream)client.GetStream())
                {
                    if (https) ((SslStream)ssl).AuthenticateAsServer(certificate, false, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                    var reader = new HttpReader(ssl);
                    while (running)
                    {
                        var ex = reader.ReadRequest();
                        if (ex == null) return;
                        Log.Enqueue(ex.Method + " " + ex.Path);
                        Dispatch(ex);
                        bool close = string.Equals(ex.Header("Connection"), "close", StringComparison.OrdinalIgnoreCase);
                        WriteResponse(ssl, ex, close);
                        if (close) return;
                    }
                }
            }
            catch (IOException) { }
            catch (AuthenticationException) { }
            catch (ObjectDisposedException) { }
            catch (AggregateException) { } // Mono's SslStream: a read cut off as the program ends
        }

        void Dispatch(HttpExchange ex)
        {
            var handler = handlers.FirstOrDefault(h => h.Prefixes.Any(p => ex.Path.StartsWith(p, StringComparison.OrdinalIgnoreCase)));
            if (handler == null)
            {
                ex.Reply(404, "text/plain", "No service at " + ex.Path);
                return;
            }
            try
            {
                handler.Handle(ex);
            }
            catch (Exception e)
            {
                ex.Reply(500, "text/plain", e.ToString());
                if (Environment.GetEnvironmentVariable("CISCO_STANDIN_DEBUG") != null) Console.Error.WriteLine(e);
            }
        }

        static void WriteResponse(Stream s, HttpExchange ex, bool close)
        {
            var head = new StringBuilder();
            head.Append("HTTP/1.1 ").Append(ex.Status).Append(' ').Append(Reason(ex.Status)).Append("\r\n");
            head.Append("Content-Type: ").Append(ex.ContentType).Append("\r\n");
            head.Append("Content-Length: ").Append(ex.ResponseBody.Length).Append("\r\n");
            foreach (var h in ex.ResponseHeaders)
                head.Append(h.Key).Append(": ").Append(h.Value).Append("\r\n");
            head.Append(close ? "Connection: close\r\n" : "Connection: keep-alive\r\n");
            head.Append("\r\n");
            var bytes = Encoding.ASCII.GetBytes(head.ToString());
            s.Write(bytes, 0, bytes.Length);
            s.Write(ex.ResponseBody, 0, ex.ResponseBody.Length);
            s.Flush();
        }

        static string Reason(int status)
        {
            switch (status)
            {
                case 100: return "Continue";
                case 200: return "OK";
                case 400: return "Bad Request";
                case 401: return "Unauthorized";
                case 404: return "Not Found";
                case 500: return "Internal Server Error";
                default: return "Status";
            }
        }

        /// <summary>Reads HTTP/1.1 requests (Content-Length or chunked bodies) from one connection.</summary>
        class HttpReader
        {
            readonly Stream s;
            public HttpReader(Stream s) { this.s = s; }

            string ReadLine()
            {
                var sb = new StringBuilder();
                int c;
                while ((c = s.ReadByte()) != -1)
                {
                    if (c == '\n') return sb.ToString().TrimEnd('\r');
                    sb.Append((char)c);
                }
                return sb.Length == 0 ? null : sb.ToString();
            }

            byte[] ReadExactly(int n)
            {
                var buf = new byte[n];
                int off = 0;
                while (off < n)
                {
                    int r = s.Read(buf, off, n - off);
                    if (r <= 0) throw new IOException("connection closed in body");
                    off += r;
                }
                return buf;
            }

            public HttpExchange ReadRequest()
            {
                string line = ReadLine();
                while (line != null && line.Length == 0) line = ReadLine();
                if (line == null) return null;
                var parts = line.Split(' ');
                var ex = new HttpExchange { Method = parts[0], Path = parts.Length > 1 ? parts[1] : "/" };
                string h;
                while (!string.IsNullOrEmpty(h = ReadLine()))
                {
                    int i = h.IndexOf(':');
                    if (i > 0) ex.Headers[h.Substring(0, i).Trim()] = h.Substring(i + 1).Trim();
                }
                if (string.Equals(ex.Header("Expect"), "100-continue", StringComparison.OrdinalIgnoreCase))
                {
                    var cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                    s.Write(cont, 0, cont.Length);
                    s.Flush();
                }
                if (string.Equals(ex.Header("Transfer-Encoding"), "chunked", StringComparison.OrdinalIgnoreCase))
                {
                    var body = new MemoryStream();
                    while (true)
                    {
                        int size = Convert.ToInt32(ReadLine().Split(';')[0].Trim(), 16);
                        if (size == 0) { while (!string.IsNullOrEmpty(ReadLine())) { } break; }
                        var chunk = ReadExactly(size);
                        body.Write(chunk, 0, size);
                        ReadLine();
                    }
                    ex.Body = body.ToArray();
                }
                else if (ex.Header("Content-Length") != null)
                {
                    ex.Body = ReadExactly(int.Parse(ex.Header("Content-Length")));
                }
                if (string.Equals(ex.Header("Content-Encoding"), "gzip", StringComparison.OrdinalIgnoreCase) && ex.Body.Length > 2 && ex.Body[0] == 0x1f && ex.Body[1] == 0x8b)
                {
                    using (var gz = new System.IO.Compression.GZipStream(new MemoryStream(ex.Body), System.IO.Compression.CompressionMode.Decompress))
                    using (var outMs = new MemoryStream())
                    {
                        gz.CopyTo(outMs);
                        ex.Body = outMs.ToArray();
                    }
                }
                return ex;
            }
        }
    }
}
