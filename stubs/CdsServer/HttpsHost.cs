// Stand-in for the web front of Cisco's CDS services: a small HTTPS HTTP/1.1 server on 127.0.0.1 that asks for
// HTTP Basic sign-in (401 with a Basic challenge when the user or password is missing or wrong) and hands
// each signed-in request to the CDS services. TLS is done with SslStream over a TcpListener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace CdsServer
{
    public class Request
    {
        public string Method;
        public string Path;
        public string User;
        public Dictionary<string, string> Headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public byte[] Body = new byte[0];
        public string BodyText { get { return Encoding.UTF8.GetString(Body).TrimStart('\uFEFF'); } }

        public string Header(string name)
        {
            string v;
            return Headers.TryGetValue(name, out v) ? v : null;
        }

        /// <summary>A query-string value of the path, or null.</summary>
        public string Query(string name)
        {
            int q = Path.IndexOf('?');
            if (q < 0) return null;
            foreach (string pair in Path.Substring(q + 1).Split('&'))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0 && pair.Substring(0, eq) == name) return Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return null;
        }
    }

    public class Response
    {
        public int Status = 200;
        public string ContentType = "text/xml; charset=utf-8";
        public string Text = "";
        public Response(int status, string contentType, string text) { Status = status; ContentType = contentType; Text = text ?? ""; }
    }

    public class HttpsHost : IDisposable
    {
        readonly TcpListener listener;
        readonly X509Certificate2 certificate;
        readonly Func<Request, Response> handler;
        readonly string user, password;
        volatile bool running = true;

        public HttpsHost(int port, string user, string password, Func<Request, Response> handler)
        {
            this.user = user;
            this.password = password;
            this.handler = handler;
            certificate = LoadCertificate();
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            new Thread(AcceptLoop) { IsBackground = true, Name = "CdsServer" }.Start();
        }

        public int Port { get; private set; }

        public static string Folder { get { return System.IO.Path.GetDirectoryName(typeof(HttpsHost).Assembly.Location); } }

        public static X509Certificate2 LoadCertificate()
        {
            return new X509Certificate2(System.IO.Path.Combine(Folder, "standin.pfx"), "standin",
                X509KeyStorageFlags.Exportable | X509KeyStorageFlags.MachineKeySet);
        }

        /// <summary>Makes this process accept the stand-in's certificate for HTTPS calls (besides certificates that validate).</summary>
        public static void TrustCertificate()
        {
            string thumb = LoadCertificate().Thumbprint;
            ServicePointManager.ServerCertificateValidationCallback = (sender, cert, chain, errors) =>
                errors == SslPolicyErrors.None || (cert != null && new X509Certificate2(cert).Thumbprint == thumb);
        }

        public void Dispose()
        {
            running = false;
            try { listener.Stop(); } catch (SocketException) { }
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
                using (var ssl = new SslStream(client.GetStream(), false))
                {
                    ssl.AuthenticateAsServer(certificate, false, SslProtocols.Tls12 | SslProtocols.Tls11 | SslProtocols.Tls, false);
                    while (running)
                    {
                        Request req = ReadRequest(ssl);
                        if (req == null) return;
                        Response resp;
                        if (!SignedIn(req))
                            resp = new Response(401, "text/plain", "Sign-in required");
                        else
                        {
                            try { resp = handler(req); }
                            catch (Exception e) { resp = new Response(500, "text/plain", e.ToString()); }
                        }
                        bool close = string.Equals(req.Header("Connection"), "close", StringComparison.OrdinalIgnoreCase);
                        Write(ssl, resp, close);
                        if (close) return;
                    }
                }
            }
            catch (IOException) { }
            catch (AuthenticationException) { }
            catch (ObjectDisposedException) { }
        }

        bool SignedIn(Request req)
        {
            string auth = req.Header("Authorization");
            if (auth == null || !auth.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
            string pair;
            try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim())); }
            catch (FormatException) { return false; }
            int colon = pair.IndexOf(':');
            if (colon < 0 || pair.Substring(0, colon) != user || pair.Substring(colon + 1) != password) return false;
            req.User = user;
            return true;
        }

        static void Write(Stream s, Response r, bool close)
        {
            byte[] body = Encoding.UTF8.GetBytes(r.Text);
            var head = new StringBuilder();
            head.Append("HTTP/1.1 ").Append(r.Status).Append(r.Status == 200 ? " OK" : r.Status == 401 ? " Unauthorized" : r.Status == 404 ? " Not Found" : " Internal Server Error").Append("\r\n");
            if (r.Status == 401) head.Append("WWW-Authenticate: Basic realm=\"CDS\"\r\n");
            head.Append("Content-Type: ").Append(r.ContentType).Append("\r\n");
            head.Append("Content-Length: ").Append(body.Length).Append("\r\n");
            head.Append(close ? "Connection: close\r\n\r\n" : "Connection: keep-alive\r\n\r\n");
            byte[] h = Encoding.ASCII.GetBytes(head.ToString());
            s.Write(h, 0, h.Length);
            s.Write(body, 0, body.Length);
            s.Flush();
        }

        static string ReadLine(Stream s)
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

        static byte[] ReadExactly(Stream s, int n)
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

        static Request ReadRequest(Stream s)
        {
            string line = ReadLine(s);
            while (line != null && line.Length == 0) line = ReadLine(s);
            if (line == null) return null;
            string[] parts = line.Split(' ');
            var req = new Request { Method = parts[0], Path = parts.Length > 1 ? parts[1] : "/" };
            string h;
            while (!string.IsNullOrEmpty(h = ReadLine(s)))
            {
                int i = h.IndexOf(':');
                if (i > 0) req.Headers[h.Substring(0, i).Trim()] = h.Substring(i + 1).Trim();
            }
            if (string.Equals(req.Header("Expect"), "100-continue", StringComparison.OrdinalIgnoreCase))
            {
                byte[] cont = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                s.Write(cont, 0, cont.Length);
                s.Flush();
            }
            if (string.Equals(req.Header("Transfer-Encoding"), "chunked", StringComparison.OrdinalIgnoreCase))
            {
                var body = new MemoryStream();
                while (true)
                {
                    int size = Convert.ToInt32(ReadLine(s).Split(';')[0].Trim(), 16);
                    if (size == 0) { while (!string.IsNullOrEmpty(ReadLine(s))) { } break; }
                    body.Write(ReadExactly(s, size), 0, size);
                    ReadLine(s);
                }
                req.Body = body.ToArray();
            }
            else if (req.Header("Content-Length") != null)
                req.Body = ReadExactly(s, int.Parse(req.Header("Content-Length")));
            return req;
        }
    }
}
