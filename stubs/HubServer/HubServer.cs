// Stand-in for the project Hub and its Auth0-style sign-in service that 182 HubDAL (and through it 068, 018) talks to.
// Start:  mono HubServer.exe PORT user:password [user:password ...]
//         or in-process: new HubServer.HubServer(port, users).Start() ... Stop()
// Point HubDAL at it with its HubDAL.config (db/Common/HubDAL.config beside Solbetia.DXHubDAL.dll):
//   HubServerName = http://127.0.0.1:PORT      AuthorizeURL = http://127.0.0.1:PORT/oauth/ro
// Sign-in (form post) checks the user and password it was started with and hands out a token; every hub call must
// carry it. Projects are kept in memory as they are sent: uploaded (multipart, like WebClient.UploadFile), listed,
// downloaded. A project uploaded by one user is refused to another (NoPermissions). A JNX package (a zip of the
// project file and its data.json, as 096 exports it) is kept as the project file and its configurations, which
// the download-scope and configurations calls give back. Started from its command line, it first holds the projects
// under Projects/ beside it (Projects/<id>/: the project file, named for the project, and its data.json), owned by the
// first user named: the projects users have put on the Hub before.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace HubServer
{
    public partial class HubServer
    {
        public class Project
        {
            public string Id, Name, Owner;
            public byte[] Content;
            public string Json;
            public DateTime Uploaded;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, string> _users;
        private readonly Dictionary<string, string> _tokens = new Dictionary<string, string>();
        public readonly Dictionary<string, Project> Projects = new Dictionary<string, Project>(StringComparer.OrdinalIgnoreCase);
        public string BaseUrl { get; }

        public HubServer(int port, IDictionary<string, string> users)
        {
            _users = new Dictionary<string, string>(users, StringComparer.OrdinalIgnoreCase);
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _listener.Prefixes.Add(BaseUrl);
        }

        public static void Main(string[] args)
        {
            int port;
            if (args.Length < 2 || !int.TryParse(args[0], out port) || args.Skip(1).Any(a => !a.Contains(":")))
            {
                Console.Error.WriteLine("usage: HubServer.exe PORT user:password [user:password ...]");
                Environment.Exit(2);
                return;
            }
            var users = args.Skip(1).Select(a => a.Split(new[] { ':' }, 2)).ToDictionary(p => p[0], p => p[1]);
            var server = new HubServer(port, users);
            server.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Projects"), users.Keys.First());
            server.Start();
            Console.WriteLine("Hub stand-in on {0} for {1}", server.BaseUrl, string.Join(", ", users.Keys));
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

        public void Stop() => _listener.Stop();

        /// <summary>Holds the projects kept in the folder (one folder per project id: the project file and its data.json).</summary>
        public void Load(string folder, string owner)
        {
            if (!Directory.Exists(folder)) return;
            foreach (string dir in Directory.GetDirectories(folder))
            {
                string data = Path.Combine(dir, "data.json");
                string file = Directory.GetFiles(dir).First(f => f != data);
                lock (Projects) Projects[Path.GetFileName(dir)] = new Project { Id = Path.GetFileName(dir), Name = Path.GetFileNameWithoutExtension(file), Owner = owner,
                    Content = File.ReadAllBytes(file), Json = File.Exists(data) ? File.ReadAllText(data) : null, Uploaded = File.GetLastWriteTime(file) };
            }
        }

        private void Handle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            string path = req.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant();
            Console.WriteLine("{0} {1}", req.HttpMethod, req.Url.PathAndQuery);
            try
            {
                byte[] body;
                using (var ms = new MemoryStream()) { req.InputStream.CopyTo(ms); body = ms.ToArray(); }
                if (path == "/oauth/ro")
                {
                    SignIn(ctx, System.Web.HttpUtility.ParseQueryString(Encoding.UTF8.GetString(body)));
                    return;
                }
                if (path == "/hub/api/endpoint/get")
                {
                    Reply(ctx, 200, "application/json", "\"solbetia\"");
                    return;
                }
                string user = UserOf(req.Headers["Authorization"]);
                if (user == null)
                {
                    Reply(ctx, 401, "text/plain", "not signed in");
                    return;
                }
                string id = req.QueryString["projectId"] ?? req.QueryString["id"];
                switch (path)
                {
                    case "/hub/api/projects/getpreuploadprojectdata":
                        Reply(ctx, 200, "application/json", new JObject { ["Status"] = CanWrite(id, user) ? "Ready" : "NoPermissions" }.ToString());
                        break;
                    case "/hub/api/projects/uploadproject":
                        Reply(ctx, 200, "application/json", JsonConvert.SerializeObject(Upload(id, req.QueryString["projectName"], user, req.ContentType, body)));
                        break;
                    case "/hub/api/projects/projects":
                        var paging = body.Length > 0 ? JObject.Parse(Encoding.UTF8.GetString(body)) : new JObject();
                        List<Project> all;
                        lock (Projects) all = Projects.Values.OrderBy(p => p.Uploaded).ToList();
                        var page = all.Skip((int?)paging["skip"] ?? 0).Take((int?)paging["take"] ?? 10)
                            .Select(p => new JObject { ["Id"] = p.Id, ["Name"] = p.Name, ["Owner"] = p.Owner, ["Size"] = p.Content.Length });
                        Reply(ctx, 200, "application/json", new JObject { ["Total"] = all.Count, ["Data"] = new JArray(page) }.ToString());
                        break;
                    case "/hub/api/projects/getprojectdownloadscope":
                    case "/hub/api/projects/getprojectwithconfigurations":
                        Project jnx;
                        lock (Projects) Projects.TryGetValue(id ?? "", out jnx);
                        // The scope of a project the Hub does not have is empty; its configurations are not found.
                        if (path.EndsWith("scope")) Reply(ctx, 200, "application/json", JsonConvert.SerializeObject(jnx == null ? "" : jnx.Json == null ? "npz" : "both"));
                        else if (jnx == null) Reply(ctx, 404, "text/plain", "no such project");
                        else Reply(ctx, 200, "application/json", jnx.Json ?? "");
                        break;
                    case "/hub/api/projects/downloadproject":
                        Project project;
                        lock (Projects) Projects.TryGetValue(id ?? "", out project);
                        if (project == null) Reply(ctx, 404, "text/plain", "no such project");
                        else Reply(ctx, 200, "application/octet-stream", project.Content);
                        break;
                    default:
                        if (!HandleAnalyzerOrReport(ctx, path, id, body))
                            Reply(ctx, 404, "text/plain", "not found");
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Reply(ctx, 500, "text/plain", ex.Message);
            }
        }

        private void SignIn(HttpListenerContext ctx, System.Collections.Specialized.NameValueCollection form)
        {
            string user = form["username"], password;
            if (user == null || !_users.TryGetValue(user, out password) || password != form["password"])
            {
                Reply(ctx, 401, "application/json", new JObject { ["error"] = "invalid_user_password", ["error_description"] = "Wrong email or password." }.ToString());
                return;
            }
            // The token is a random GUID in hex, held only in memory and never expired, unlike
            // Auth0, whose id_token is a signed JWT that carries its own expiry.
            string token = Guid.NewGuid().ToString("N");
            lock (_tokens) _tokens[token] = user;
            Reply(ctx, 200, "application/json", new JObject { ["id_token"] = token, ["access_token"] = token, ["token_type"] = "bearer" }.ToString());
        }

        private string UserOf(string authorization)
        {
            string token = authorization != null && authorization.StartsWith("Bearer ") ? authorization.Substring(7) : "";
            lock (_tokens) return _tokens.TryGetValue(token, out string user) ? user : null;
        }

        private bool CanWrite(string id, string user)
        {
            lock (Projects) return string.IsNullOrEmpty(id) || !Projects.TryGetValue(id, out Project p) || string.Equals(p.Owner, user, StringComparison.OrdinalIgnoreCase);
        }

        private string Upload(string id, string name, string user, string contentType, byte[] body)
        {
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(name))
                throw new ArgumentException("projectId and projectName are required");
            if (!CanWrite(id, user))
                return "NoPermissions";
            byte[] content = FilePart(contentType, body);
            string json = null;
            if (content.Length > 4 && content[0] == 'P' && content[1] == 'K')
            {
                using (var zip = new System.IO.Compression.ZipArchive(new MemoryStream(content)))
                {
                    var data = zip.Entries.FirstOrDefault(e => e.Name.EndsWith(".json", StringComparison.OrdinalIgnoreCase));
                    var file = zip.Entries.FirstOrDefault(e => e != data);
                    if (data != null && file != null)
                    {
                        using (var r = new StreamReader(data.Open())) json = r.ReadToEnd();
                        using (var ms = new MemoryStream()) { file.Open().CopyTo(ms); content = ms.ToArray(); }
                    }
                }
            }
            lock (Projects) Projects[id] = new Project { Id = id, Name = name, Owner = user, Content = content, Json = json, Uploaded = DateTime.Now };
            return "Success";
        }

        /// <summary>The file of a multipart/form-data body (one part, as WebClient.UploadFile sends it).</summary>
        private static byte[] FilePart(string contentType, byte[] body)
        {
            int b = contentType?.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase) ?? -1;
            if (b < 0) return body;
            byte[] boundary = Encoding.ASCII.GetBytes("\r\n--" + contentType.Substring(b + 9).Trim('"'));
            int start = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), 0) + 4;
            int end = IndexOf(body, boundary, start);
            if (start < 4 || end < 0) throw new ArgumentException("malformed multipart body");
            return body.Skip(start).Take(end - start).ToArray();
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        private static void Reply(HttpListenerContext ctx, int status, string contentType, string text) =>
            Reply(ctx, status, contentType, Encoding.UTF8.GetBytes(text));

        private static void Reply(HttpListenerContext ctx, int status, string contentType, byte[] bytes)
        {
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
