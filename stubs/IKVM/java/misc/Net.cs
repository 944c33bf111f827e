// Stand-in for java.net (URL, URLConnection, Authenticator, PasswordAuthentication, URLEncoder), carried by
// System.Net; file: URLs read the file system.
using System;
using System.Net;

namespace java.net
{
    [Serializable]
    public sealed class URL : java.lang.Object, java.io.Serializable.__Interface
    {
        private readonly Uri uri;
        public URL(string spec)
        {
            // Any absolute URI is accepted here; Java rejects a scheme it has no handler for with
            // MalformedURLException (unknown protocol).
            if (spec == null || !Uri.TryCreate(spec, UriKind.Absolute, out uri)) throw new MalformedURLException(spec == null ? "null" : "no protocol: " + spec);
        }
        public URL(string protocol, string host, string file)
        {
            if (protocol == "file") uri = new Uri(System.IO.Path.GetFullPath(file));
            else if (!Uri.TryCreate(protocol + "://" + host + (file.StartsWith("/") ? "" : "/") + file, UriKind.Absolute, out uri)) throw new MalformedURLException(protocol + "://" + host + file);
        }
        public URL(string protocol, string host, int port, string file) : this(protocol, host + (port >= 0 ? ":" + port : ""), file) { }
        public URL(URL context, string spec)
        {
            if (!Uri.TryCreate(context.uri, spec, out uri)) throw new MalformedURLException(spec);
        }
        public string getProtocol() => uri.Scheme;
        public string getHost() => uri.Host;
        public int getPort() => uri.IsDefaultPort ? -1 : uri.Port;
        public int getDefaultPort() => uri.Port;
        public string getPath() => uri.AbsolutePath;
        public string getFile() => uri.IsFile ? uri.LocalPath : uri.PathAndQuery;
        public string getQuery() => uri.Query.Length > 0 ? uri.Query.Substring(1) : null;
        public string toExternalForm() => uri.IsFile ? "file:" + uri.LocalPath : uri.AbsoluteUri;
        public URLConnection openConnection() => new URLConnection(this);
        public java.io.InputStream openStream() => openConnection().getInputStream();
        internal Uri Uri => uri;
        public override string toString() => toExternalForm();
        public override bool equals(object o) => o is URL u && u.uri.Equals(uri);
        public override int hashCode() => uri.GetHashCode();
    }

    public class URLConnection : java.lang.Object
    {
        protected internal URL url;
        private int connectTimeout, readTimeout;
        private bool doOutput, useCaches = true;
        private readonly System.Collections.Generic.Dictionary<string, string> headers = new System.Collections.Generic.Dictionary<string, string>();
        private System.IO.MemoryStream body;
        private WebResponse response;
        internal URLConnection(URL u) { url = u; }
        public URL getURL() => url;
        public void setConnectTimeout(int ms) { connectTimeout = ms; }
        public void setReadTimeout(int ms) { readTimeout = ms; }
        public int getConnectTimeout() => connectTimeout;
        public int getReadTimeout() => readTimeout;
        public void setDoOutput(bool b) { doOutput = b; }
        public void setDoInput(bool b) { }
        /// <summary>
        /// The flag is kept but never applied to the request.
        /// </summary>
        public void setUseCaches(bool b) { useCaches = b; }
        public void setAllowUserInteraction(bool b) { }
        public void setRequestProperty(string key, string value) { headers[key] = value; }
        /// <summary>
        /// Does nothing; the request is only made in getInputStream, whereas Java opens the
        /// connection here.
        /// </summary>
        public void connect() { }
        public java.io.OutputStream getOutputStream()
        {
            if (!doOutput) throw new ProtocolException("cannot write to a URLConnection if doOutput=false - call setDoOutput(true)");
            return new java.io.OutputStreamWrapper(body = new KeepOpenStream());
        }
        public java.io.InputStream getInputStream()
        {
            if (url.Uri.IsFile)
                return new java.io.FileInputStream(url.Uri.LocalPath);
            try
            {
                WebRequest request = WebRequest.Create(url.Uri);
                // Java's separate connect and read timeouts are summed into one request timeout,
                // and only when a connect timeout is set.
                if (connectTimeout > 0) request.Timeout = connectTimeout + readTimeout;
                foreach (var h in headers) request.Headers[h.Key] = h.Value;
                PasswordAuthentication auth = Authenticator.Request(url);
                if (auth != null) request.Credentials = new NetworkCredential(auth.getUserName(), new string(auth.getPassword()));
                if (body != null)
                {
                    request.Method = "POST";
                    byte[] data = body.ToArray();
                    using (var s = request.GetRequestStream()) s.Write(data, 0, data.Length);
                }
                // Any failure, an HTTP error status included, becomes a plain IOException; Java's
                // HTTP connection throws FileNotFoundException for a 404.
                response = request.GetResponse();
                return new java.io.InputStreamWrapper(response.GetResponseStream());
            }
            catch (WebException x) { throw new java.io.IOException(x.Message); }
            catch (System.IO.IOException x) { throw new java.io.IOException(x.Message); }
        }
        public string getContentType() => response?.ContentType;
        public string getHeaderField(string name) => response?.Headers[name];

        private sealed class KeepOpenStream : System.IO.MemoryStream
        {
            protected override void Dispose(bool disposing) { }
        }
    }

    public abstract class Authenticator : java.lang.Object
    {
        private static Authenticator defaultAuthenticator;
        private URL requestingURL;
        public static void setDefault(Authenticator a) { defaultAuthenticator = a; }
        public virtual PasswordAuthentication getPasswordAuthentication() => null;
        protected URL getRequestingURL() => requestingURL;
        internal static PasswordAuthentication Request(URL u)
        {
            Authenticator a = defaultAuthenticator;
            if (a == null) return null;
            lock (a) { a.requestingURL = u; return a.getPasswordAuthentication(); }
        }
    }

    public sealed class PasswordAuthentication : java.lang.Object
    {
        private readonly string user;
        private readonly char[] password;
        public PasswordAuthentication(string user, char[] password) { this.user = user; this.password = (char[])password.Clone(); }
        public string getUserName() => user;
        public char[] getPassword() => password;
    }

    public static class URLEncoder
    {
        public static string encode(string s, string enc)
        {
            var sb = new System.Text.StringBuilder();
            foreach (byte b in java.lang.String.instancehelper_getBytes(s, enc))
            {
                char c = (char)b;
                if (c >= 'a' && c <= 'z' || c >= 'A' && c <= 'Z' || c >= '0' && c <= '9' || c == '.' || c == '-' || c == '*' || c == '_') sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
        public static string encode(string s) => encode(s, "UTF-8");
    }

    [Serializable] public class MalformedURLException : java.io.IOException { public MalformedURLException() { } public MalformedURLException(string m) : base(m) { } }
    [Serializable] public class ProtocolException : java.io.IOException { public ProtocolException() { } public ProtocolException(string m) : base(m) { } }
    [Serializable] public class UnknownHostException : java.io.IOException { public UnknownHostException() { } public UnknownHostException(string m) : base(m) { } }
}
