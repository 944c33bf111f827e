/*
 * Serves a one-endpoint HTTPS token service on a loopback port chosen by the system, for tests of
 * a token client. The constructor starts the listener and a background thread that handles one
 * connection at a time: TLS handshake with the certificate from the test folder, a request head
 * read by hand, the body read by its Content-Length, and an answer built from the SOAP request.
 * Answer records the request type in a public field, checks the credentials against the pair given
 * at construction, and returns either an issued-token response or a fault sent with status 500.
 * Dispose stops the listener, which ends the serving loop through the exception that follows.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using System.Xml;

namespace Solbetia.Security.Tests
{
    /// <summary>
    /// A plain security token service on 127.0.0.1 over HTTPS (certificate sts.pfx beside the tests):
    /// it checks the WS-Security user name and password and answers a WS-Trust 1.3 issue request
    /// with a token for the requested relying party, or a FailedAuthentication fault.
    /// </summary>
    sealed class LocalSts : IDisposable
    {
        /// <summary>
        /// Static and shared, so tests can compare the server's certificate hash against this one.
        /// </summary>
        public static readonly X509Certificate2 Certificate = new X509Certificate2(
            Path.Combine(Path.GetDirectoryName(typeof(LocalSts).Assembly.Location), "sts.pfx"), "", X509KeyStorageFlags.Exportable);
        /// <summary>
        /// Port 0 lets the system pick a free port; Address reads the real one back after Start.
        /// </summary>
        readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        readonly string user, password;
        /// <summary>
        /// Written by the serving thread without locking and read by tests after their call has
        /// returned.
        /// </summary>
        public string LastRequestType;

        public LocalSts(string user, string password)
        {
            this.user = user;
            this.password = password;
            listener.Start();
            // A background thread, so a loop blocked in AcceptTcpClient cannot keep the test
            // process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Address => "https://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/sts";

        public void Dispose() => listener.Stop();

        void Serve()
        {
            try
            {
                // One client per pass, fully answered before the next accept; the using blocks
                // close the connection after the reply, matching its Connection: close header.
                while (true)
                    using (TcpClient client = listener.AcceptTcpClient())
                    using (var ssl = new SslStream(client.GetStream()))
                    {
                        // No client certificate, TLS 1.2 only, and no revocation check.
                        ssl.AuthenticateAsServer(Certificate, false, SslProtocols.Tls12, false);
                        string head = ReadHead(ssl);
                        // A client that sends Expect: 100-continue waits for this interim reply
                        // before sending the body, so the body read below could otherwise stall.
                        if (head.IndexOf("Expect: 100-continue", StringComparison.OrdinalIgnoreCase) >= 0)
                            Write(ssl, "HTTP/1.1 100 Continue\r\n\r\n");
                        // Between returns the text after the header name up to the line end, for
                        // example " 1234" from "Content-Length: 1234\r\n", hence the Trim.
                        int length = int.Parse(Between(head, "Content-Length:", "\r\n").Trim());
                        var body = new byte[length];
                        // Read may return fewer bytes than requested, so the loop reads into the
                        // rest of the buffer until all length bytes are in.
                        for (int read = 0; read < length;) read += ssl.Read(body, read, length - read);
                        string answer = Answer(body, out bool ok);
                        // The length is counted in UTF-8 bytes, the same encoding Write uses for
                        // the whole text, so non-ASCII characters in the answer do not cut the
                        // body short.
                        Write(ssl, (ok ? "HTTP/1.1 200 OK" : "HTTP/1.1 500 Internal Server Error") +
                            "\r\nContent-Type: application/soap+xml; charset=utf-8\r\nConnection: close\r\nContent-Length: " +
                            Encoding.UTF8.GetByteCount(answer) + "\r\n\r\n" + answer);
                    }
            }
            catch (SocketException) { } // stopped
            catch (ObjectDisposedException) { }
        }

        /// <summary>
        /// Elements are found by local name and namespace anywhere in the document, taking the
        /// first match, so their position in the envelope does not matter; a missing element gives
        /// null.
        /// </summary>
        string Answer(byte[] request, out bool ok)
        {
            var doc = new XmlDocument();
            doc.Load(new MemoryStream(request));
            string Text(string name, string ns) => doc.GetElementsByTagName(name, ns).Item(0)?.InnerText;
            const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
            const string Trust = "http://docs.oasis-open.org/ws-sx/ws-trust/200512";
            LastRequestType = Text("RequestType", Trust);
            // The relying party is the addressing Address nested in the policy AppliesTo element;
            // the null-conditional chain leaves it null when either element is absent.
            string appliesTo = ((XmlElement)doc.GetElementsByTagName("AppliesTo", "http://schemas.xmlsoap.org/ws/2004/09/policy").Item(0))
                ?.GetElementsByTagName("Address", "http://www.w3.org/2005/08/addressing").Item(0)?.InnerText;
            // Both values must match exactly; a missing Username or Password element yields null,
            // which fails the check for any non-null expected value.
            ok = Text("Username", Wsse) == user && Text("Password", Wsse) == password;
            // SOAP 1.2 envelope with one format slot for the addressing Action and one for the
            // body.
            string envelope = "<s:Envelope xmlns:s='http://www.w3.org/2003/05/soap-envelope' xmlns:a='http://www.w3.org/2005/08/addressing'><s:Header><a:Action s:mustUnderstand='1'>{0}</a:Action></s:Header><s:Body>{1}</s:Body></s:Envelope>";
            // A failed check answers with a Sender fault whose subcode is the WS-Security
            // FailedAuthentication code; Serve sends it with status 500.
            if (!ok)
                return string.Format(envelope, "http://www.w3.org/2005/08/addressing/soap/fault",
                    "<s:Fault><s:Code><s:Value>s:Sender</s:Value><s:Subcode><s:Value xmlns:o='" + Wsse + "'>o:FailedAuthentication</s:Value></s:Subcode></s:Code>" +
                    "<s:Reason><s:Text xml:lang='en'>The user name or password is not valid.</s:Text></s:Reason></s:Fault>");
            // The issued token is a bare element carrying the user as Subject and the requested
            // relying party as Audience, inside a fixed lifetime, so tests can check what the
            // client parses out.
            return string.Format(envelope, Trust + "/RSTRC/IssueFinal",
                "<t:RequestSecurityTokenResponseCollection xmlns:t='" + Trust + "'><t:RequestSecurityTokenResponse>" +
                "<t:Lifetime><u:Created xmlns:u='http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd'>2030-01-01T10:00:00Z</u:Created>" +
                "<u:Expires xmlns:u='http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-utility-1.0.xsd'>2030-01-01T11:00:00Z</u:Expires></t:Lifetime>" +
                "<t:RequestedSecurityToken><tok:Token xmlns:tok='urn:local-sts' Subject='" + SecurityElement(user) + "' Audience='" + SecurityElement(appliesTo) + "'/></t:RequestedSecurityToken>" +
                "</t:RequestSecurityTokenResponse></t:RequestSecurityTokenResponseCollection>");
        }

        /// <summary>
        /// Escapes XML special characters, so user and address values cannot break the
        /// single-quoted attributes.
        /// </summary>
        static string SecurityElement(string s) => System.Security.SecurityElement.Escape(s);

        /// <summary>
        /// Reads one byte at a time until the blank line that ends the head, so no body byte is
        /// consumed; each byte is cast straight to a char, which suits an ASCII header.
        /// </summary>
        static string ReadHead(Stream s)
        {
            var head = new StringBuilder();
            while (!head.ToString().EndsWith("\r\n\r\n")) head.Append((char)s.ReadByte());
            return head.ToString();
        }

        static string Between(string s, string from, string to)
        {
            // The header name is matched ignoring case but the terminator is not; the result
            // starts right after the name.
            int i = s.IndexOf(from, StringComparison.OrdinalIgnoreCase) + from.Length;
            return s.Substring(i, s.IndexOf(to, i) - i);
        }

        static void Write(Stream s, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            s.Write(bytes, 0, bytes.Length);
        }
    }
}
