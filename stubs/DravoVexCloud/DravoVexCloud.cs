// Stand-in for the DravoVex cloud that 118 DravoVex.Client (and through it 145 RalnoTor) talks to, on 127.0.0.1.
// Start:  mono DravoVexCloud.exe PORT STORAGE_DIR USER PASSWORD
//         or in-process: new DravoVexCloud.DravoVexCloud(port, storageDir, user, password).Start() ... Stop()
// Point the client at it with the endpoint XML it reads (db/files/common/<XmlFileName of DravoVex.Client.dll.config>):
//   <endPointUrl url="http://127.0.0.1:PORT/identity/issue"/>   WS-Trust sign-in (the user given above, others refused)
//   <endPointRealm url="http://127.0.0.1:PORT/central/"/>       the relying party the token is issued for
//   <centralStorage url="http://127.0.0.1:PORT/central/packages"/>
// Central storage: POST .../packages with "Authorization: IdSrvSaml <issued token>" takes a package, either as
// multipart (a JSON "PackageManifest" part and the zip) or as one JSON PackageToken with Base64 EncodedContent; each
// upload of a MetaKey is a new version, kept under STORAGE_DIR/<MetaKey>/<version>/ (package.zip, manifest.json).
// GET .../packages/<MetaKey> gives the manifest of the last version (LastVersion, UploadedOn, UserId, Assets),
// GET .../packages/<MetaKey>/content[?version=N] the zip, GET .../packages/<MetaKey>/assets/<file>[?version=N] one
// file of it. A missing or unknown token gets 401; an unknown package 404.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using DravoVex.Public.Tokens;
using Newtonsoft.Json;

namespace DravoVexCloud
{
    public class DravoVexCloud
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _storage;
        private readonly object _lock = new object();

        public DravoVexCloud(int port, string storageDir, string user, string password)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            Realm = BaseUrl + "central/";
            _storage = storageDir;
            Directory.CreateDirectory(_storage);
            SignIn = new SignIn.WsTrustSignIn(BaseUrl + "identity/", user, password, TimeSpan.FromHours(8));
            _listener.Prefixes.Add(BaseUrl);
        }

        public string BaseUrl { get; }
        public string Realm { get; }
        public SignIn.WsTrustSignIn SignIn { get; }

        public static void Main(string[] args)
        {
            int port;
            if (args.Length < 4 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: DravoVexCloud.exe PORT STORAGE_DIR USER PASSWORD");
                Environment.Exit(2);
                return;
            }
            var server = new DravoVexCloud(port, args[1], args[2], args[3]);
            server.Start();
            Console.WriteLine("DravoVex cloud stand-in on {0}, storage {1}, user {2}", server.BaseUrl, args[1], args[2]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try { var ctx = _listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => Handle(ctx)); }
                    catch (Exception) { return; }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop() => _listener.Close();

        private void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string path = req.Url.AbsolutePath.TrimEnd('/');
            Console.WriteLine("{0} {1}", req.HttpMethod, req.Url.PathAndQuery);
            try
            {
                if (path == "/identity/issue" && req.HttpMethod == "POST")
                {
                    SignIn.Handle(ctx);
                    return;
                }
                if (!path.StartsWith("/central/packages"))
                {
                    Reply(ctx, 404, "text/plain", "not found");
                    return;
                }
                string user = Authorize(req);
                if (user == null)
                {
                    Reply(ctx, 401, "text/plain", "The token is missing, unknown or expired.");
                    return;
                }
                string[] parts = path.Substring("/central/packages".Length).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
                if (parts.Length == 0 && req.HttpMethod == "POST")
                    Upload(ctx, user);
                else if (parts.Length >= 1 && req.HttpMethod == "GET")
                    Download(ctx, parts);
                else
                    Reply(ctx, 405, "text/plain", "method not allowed");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Reply(ctx, 500, "text/plain", ex.Message);
            }
        }

        private string Authorize(HttpListenerRequest req)
        {
            string header = req.Headers["Authorization"] ?? "";
            const string scheme = "IdSrvSaml ";
            return header.StartsWith(scheme) ? SignIn.Validate(header.Substring(scheme.Length), Realm) : null;
        }

        private void Upload(HttpListenerContext ctx, string user)
        {
            var req = ctx.Request;
            PackageManifestToken manifest;
            byte[] zip;
            var content = new StreamContent(req.InputStream);
            content.Headers.ContentType = MediaTypeHeaderValue.Parse(req.ContentType ?? "application/octet-stream");
            if (content.Headers.ContentType.MediaType.StartsWith("multipart/"))
            {
                var multipart = content.ReadAsMultipartAsync().Result;
                var manifestPart = multipart.Contents.FirstOrDefault(p => Name(p) == Vocabulary.PackagePartName);
                var zipPart = multipart.Contents.FirstOrDefault(p => p != manifestPart);
                if (manifestPart == null || zipPart == null)
                {
                    Reply(ctx, 400, "text/plain", "A PackageManifest part and a package part are required.");
                    return;
                }
                manifest = JsonConvert.DeserializeObject<PackageToken>(manifestPart.ReadAsStringAsync().Result);
                zip = zipPart.ReadAsByteArrayAsync().Result;
            }
            else
            {
                var package = JsonConvert.DeserializeObject<PackageToken>(content.ReadAsStringAsync().Result);
                manifest = package;
                zip = string.IsNullOrEmpty(package?.EncodedContent) ? null : Convert.FromBase64String(package.EncodedContent);
                if (package != null)
                    package.EncodedContent = null;
            }
            if (manifest == null || string.IsNullOrEmpty(manifest.MetaKey) || zip == null || zip.Length == 0)
            {
                Reply(ctx, 400, "text/plain", "The package has no MetaKey or no content.");
                return;
            }
            int version;
            lock (_lock)
            {
                string dir = Path.Combine(_storage, Safe(manifest.MetaKey));
                version = Directory.Exists(dir) ? Directory.GetDirectories(dir).Length + 1 : 1;
                string versionDir = Directory.CreateDirectory(Path.Combine(dir, version.ToString())).FullName;
                File.WriteAllBytes(Path.Combine(versionDir, "package.zip"), zip);
                var stored = new PackageManifestToken
                {
                    MetaKey = manifest.MetaKey,
                    Assets = manifest.Assets,
                    Comments = manifest.Comments,
                    Description = manifest.Description,
                    IsCompressed = manifest.IsCompressed,
                    EncodingName = manifest.EncodingName,
                    TagsList = manifest.TagsList,
                    LastVersion = version,
                    UploadedOn = DateTime.UtcNow,
                    UserId = user
                };
                File.WriteAllText(Path.Combine(versionDir, "manifest.json"), JsonConvert.SerializeObject(stored));
            }
            ctx.Response.Headers["Location"] = BaseUrl + "central/packages/" + Uri.EscapeDataString(manifest.MetaKey) + "?version=" + version;
            Reply(ctx, 201, "application/json", JsonConvert.SerializeObject(new ResultToken { MetaKey = manifest.MetaKey, Done = true, Message = "Version " + version }));
        }

        private void Download(HttpListenerContext ctx, string[] parts)
        {
            string dir = Path.Combine(_storage, Safe(parts[0]));
            if (!Directory.Exists(dir) || Directory.GetDirectories(dir).Length == 0)
            {
                Reply(ctx, 404, "text/plain", "No package " + parts[0]);
                return;
            }
            int last = Directory.GetDirectories(dir).Length;
            int version;
            if (!int.TryParse(ctx.Request.QueryString["version"], out version))
                version = last;
            string versionDir = Path.Combine(dir, version.ToString());
            if (!Directory.Exists(versionDir))
            {
                Reply(ctx, 404, "text/plain", "No version " + version + " of " + parts[0]);
                return;
            }
            if (parts.Length == 1)
                Reply(ctx, 200, "application/json", File.ReadAllText(Path.Combine(versionDir, "manifest.json")));
            else if (parts.Length == 2 && parts[1] == "content")
                Reply(ctx, 200, "application/zip", File.ReadAllBytes(Path.Combine(versionDir, "package.zip")));
            else if (parts.Length == 3 && parts[1] == "assets")
            {
                using (var archive = ZipFile.OpenRead(Path.Combine(versionDir, "package.zip")))
                {
                    var entry = archive.Entries.FirstOrDefault(e => string.Equals(Path.GetFileName(e.FullName), parts[2], StringComparison.OrdinalIgnoreCase));
                    if (entry == null)
                    {
                        Reply(ctx, 404, "text/plain", "No asset " + parts[2]);
                        return;
                    }
                    using (var s = entry.Open())
                    using (var m = new MemoryStream())
                    {
                        s.CopyTo(m);
                        Reply(ctx, 200, "application/octet-stream", m.ToArray());
                    }
                }
            }
            else
                Reply(ctx, 404, "text/plain", "not found");
        }

        private static string Name(HttpContent part) => part.Headers.ContentDisposition?.Name?.Trim('"');

        private static string Safe(string key) => string.Concat(key.Select(c => Path.GetInvalidFileNameChars().Contains(c) || c == '\\' ? '_' : c));

        private static void Reply(HttpListenerContext ctx, int status, string type, string text) => Reply(ctx, status, type, Encoding.UTF8.GetBytes(text));

        private static void Reply(HttpListenerContext ctx, int status, string type, byte[] body)
        {
            try
            {
                ctx.Response.StatusCode = status;
                ctx.Response.ContentType = type;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
            catch (Exception ex) when (ex is HttpListenerException || ex is IOException || ex is ObjectDisposedException)
            {
            }
        }
    }
}
