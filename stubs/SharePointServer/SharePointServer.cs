// Stand-in for a SharePoint site that 158 SharePointConnector talks to, on 127.0.0.1: the Lists, Versions and
// UserGroup web services (SOAP), the FrontPage RPC endpoint author.dll (open service, put document), WebDAV
// (PROPFIND, MKCOL) and plain GET of documents and of their old versions (_vti_history/<n*512>/...).
// Start:  mono SharePointServer.exe PORT STORAGE_DIR DOMAIN\USER PASSWORD
//         or in-process: new SharePointServer.SharePointServer(port, storageDir).AddUser(...).Start() ... Stop()
// The site is http://127.0.0.1:PORT/sites/design with one versioned document library "Projects" (columns
// Title, Customer, Stage, Amount). Point the connector's SharePoint.xml <TargetURL> at the site.
// Every request needs HTTP Basic credentials of a configured user (DOMAIN\user); others get 401. A document
// uploaded is kept under STORAGE_DIR and is what a GET returns; check-out, check-in (major, minor, overwrite),
// discard, and version history, delete and restore follow SharePoint's rules.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;
using System.Web;
using System.Xml;

namespace SharePointServer
{
    public class SharePointServer
    {
        public class User { public int Id; public string Login; public string Password; public string Name; public string Email; }
        class Version { public int Major, Minor; public string File; public string Comment; public DateTime Created; public string By; public string Label => Major + "." + Minor; }
        class Doc
        {
            public int Id; public string Folder; public string Name; public string File; public User CheckedOutBy;
            public List<Version> Versions = new List<Version>(); public Dictionary<string, string> Fields = new Dictionary<string, string>();
            public string Path => Folder + "/" + Name;
        }

        const string SoapNs = "http://schemas.microsoft.com/sharepoint/soap/";
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _storage;
        private readonly List<User> _users = new List<User>();
        private readonly List<Doc> _docs = new List<Doc>();
        private readonly HashSet<string> _folders = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "Projects" };
        private readonly object _lock = new object();
        private int _nextId = 1, _nextFile = 1;

        public SharePointServer(int port, string storageDir)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _storage = storageDir;
            Directory.CreateDirectory(_storage);
            _listener.Prefixes.Add(BaseUrl);
        }

        public string BaseUrl { get; }
        public string SitePath => "/sites/design";
        public string SiteUrl => BaseUrl.TrimEnd('/') + SitePath;
        public string LibraryTitle => "Projects";
        /// <summary>Minor versions on check-in are allowed in the library (off by default).</summary>
        public bool MinorVersions { get; set; }

        public SharePointServer AddUser(string login, string password, string name, string email)
        {
            _users.Add(new User { Id = _users.Count + 1, Login = login, Password = password, Name = name, Email = email });
            return this;
        }

        public static void Main(string[] args)
        {
            int port;
            if (args.Length < 4 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SharePointServer.exe PORT STORAGE_DIR DOMAIN\\USER PASSWORD");
                Environment.Exit(2);
                return;
            }
            var server = new SharePointServer(port, args[1]).AddUser(args[2], args[3], args[2].Substring(args[2].IndexOf('\\') + 1), "");
            server.Start();
            Console.WriteLine("SharePoint stand-in: site {0}, storage {1}, user {2}", server.SiteUrl, args[1], args[2]);
            Thread.Sleep(Timeout.Infinite);
        }

        public SharePointServer Start()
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
            return this;
        }

        public void Stop() { _listener.Stop(); _listener.Close(); }

        /// <summary>The versions of a document (site-relative path such as Projects/a/x.npz), oldest first.</summary>
        public string[] VersionsOf(string path)
        {
            lock (_lock) { Doc d = Find(path); return d == null ? new string[0] : d.Versions.Select(v => v.Label).ToArray(); }
        }

        /// <summary>The columns stored for a document (Title, Customer, ...).</summary>
        public Dictionary<string, string> FieldsOf(string path)
        {
            lock (_lock) return new Dictionary<string, string>(Find(path).Fields);
        }

        /// <summary>Checks a document out for another configured user, as that user's own client would.</summary>
        public void CheckOutAs(string path, string login)
        {
            lock (_lock) Find(path).CheckedOutBy = _users.First(u => string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase));
        }

        private User Authenticate(HttpListenerRequest request)
        {
            // Only the Basic scheme is read, so a request carrying NTLM or Negotiate credentials,
            // which SharePoint also accepts, gets 401.
            string header = request.Headers["Authorization"];
            if (header == null || !header.StartsWith("Basic ")) return null;
            string pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6)));
            int colon = pair.IndexOf(':');
            if (colon < 0) return null;
            string login = pair.Substring(0, colon), password = pair.Substring(colon + 1);
            return _users.FirstOrDefault(u => string.Equals(u.Login, login, StringComparison.OrdinalIgnoreCase) && u.Password == password);
        }

        private void Handle(HttpListenerContext ctx)
        {
            try
            {
                User user = Authenticate(ctx.Request);
                if (user == null)
                {
                    ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"SharePoint\"");
                    Reply(ctx, 401, "text/plain", "Unauthorized");
                    return;
                }
                string path = Uri.UnescapeDataString(ctx.Request.Url.AbsolutePath);
                byte[] body;
                using (MemoryStream ms = new MemoryStream()) { ctx.Request.InputStream.CopyTo(ms); body = ms.ToArray(); }
                lock (_lock)
                {
                    // Only author.dll, .asmx, PROPFIND, MKCOL and GET are served. Any other
                    // method, such as the WebDAV PUT or DELETE that SharePoint accepts, gets 405.
                    if (path.EndsWith("/_vti_bin/_vti_aut/author.dll", StringComparison.OrdinalIgnoreCase))
                        Rpc(ctx, path.Substring(0, path.Length - "/_vti_bin/_vti_aut/author.dll".Length), body, user);
                    else if (path.EndsWith(".asmx", StringComparison.OrdinalIgnoreCase))
                        Soap(ctx, path, body, user);
                    else if (ctx.Request.HttpMethod == "PROPFIND")
                        PropFind(ctx, SiteRelative(path), ctx.Request.Headers["Depth"] == "1");
                    else if (ctx.Request.HttpMethod == "MKCOL")
                        MkCol(ctx, SiteRelative(path));
                    else if (ctx.Request.HttpMethod == "GET")
                        Get(ctx, SiteRelative(path));
                    else
                        Reply(ctx, 405, "text/plain", "Method Not Allowed");
                }
            }
            catch (Exception ex)
            {
                try { Reply(ctx, 500, "text/plain", ex.Message); } catch (Exception) { }
            }
        }

        private static void Reply(HttpListenerContext ctx, int status, string type, string text)
        {
            Reply(ctx, status, type, Encoding.UTF8.GetBytes(text));
        }

        private static void Reply(HttpListenerContext ctx, int status, string type, byte[] data)
        {
            if (Environment.GetEnvironmentVariable("SHAREPOINT_STANDIN_LOG") != null)
                Console.Error.WriteLine("{0} {1} -> {2}", ctx.Request.HttpMethod, ctx.Request.Url, status);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
            ctx.Response.OutputStream.Close();
        }

        /// <summary>A path or URL made relative to the site, without slashes at the ends ("" for the site).</summary>
        private string SiteRelative(string pathOrUrl)
        {
            string p = pathOrUrl;
            Uri uri;
            if (Uri.TryCreate(p, UriKind.Absolute, out uri) && (uri.Scheme == "http" || uri.Scheme == "https")) p = Uri.UnescapeDataString(uri.AbsolutePath);
            p = "/" + System.Text.RegularExpressions.Regex.Replace(p, "/+", "/").Trim('/');
            if (p.StartsWith(SitePath, StringComparison.OrdinalIgnoreCase)) p = p.Substring(SitePath.Length);
            return p.Trim('/');
        }

        private Doc Find(string relative)
        {
            relative = relative.Trim('/');
            return _docs.FirstOrDefault(d => string.Equals(d.Path, relative, StringComparison.OrdinalIgnoreCase));
        }

        private string Store(byte[] data)
        {
            string name = Path.Combine(_storage, "blob" + (_nextFile++));
            File.WriteAllBytes(name, data);
            return name;
        }

        #region FrontPage RPC
        private void Rpc(HttpListenerContext ctx, string webPath, byte[] body, User user)
        {
            int eol = Array.IndexOf(body, (byte)'\n');
            string header = Encoding.UTF8.GetString(body, 0, eol < 0 ? body.Length : eol);
            var form = HttpUtility.ParseQueryString(header);
            string method = form["method"] ?? "";
            if (method.StartsWith("open service"))
            {
                bool isWeb = string.Equals("/" + webPath.Trim('/'), SitePath, StringComparison.OrdinalIgnoreCase);
                Reply(ctx, 200, "application/x-vermeer-rpc", "<html><head><title>vermeer RPC packet</title></head>\n<body>\n<p>method=" + method + "\n"
                    + (isWeb ? "<p>service=\n<ul>\n<li>service_name=\n</ul>\n" : "<p>status=\n<ul>\n<li>status=327684\n<li>osstatus=0\n<li>msg=There is no Web named \"" + webPath + "\".\n</ul>\n") + "</body>\n</html>\n");
                return;
            }
            if (!method.StartsWith("put document"))
            {
                Reply(ctx, 200, "application/x-vermeer-rpc", "<html><body>\n<p>status=\n<ul>\n<li>status=589826\n<li>msg=Unknown method.\n</ul>\n</body></html>\n");
                return;
            }
            string document = form["document"] ?? "";
            string name = document.Substring(document.IndexOf("document_name=") + "document_name=".Length);
            name = name.Substring(0, name.IndexOf(';')).Trim('/');
            byte[] content = body.Skip(eol + 1).ToArray();
            string error = PutDocument(name, content, user);
            if (error == null)
                foreach (var field in MetaInfo(document))
                    Find(name).Fields[field.Key] = field.Value;
            if (error != null)
            {
                Reply(ctx, 200, "application/x-vermeer-rpc", "<html><body>\n<p>method=" + method + "\n<p>status=\n<ul>\n<li>status=589838\n<li>msg=" + error + "\n</ul>\n</body></html>\n");
                return;
            }
            Reply(ctx, 200, "application/x-vermeer-rpc", "<html><head><title>vermeer RPC packet</title></head>\n<body>\n<p>method=" + method
                + "\n<p>message=successfully put document '" + name + "' as '" + name + "'\n<p>document=\n<ul>\n<li>document_name=" + name + "\n<li>meta_info=\n<ul>\n</ul>\n</ul>\n</body>\n</html>\n");
        }

        /// <summary>
        /// The columns in a put document's meta_info vector: "key;SW|value;..." with ';', '|', '[',
        /// ']' and '\\' escaped by a backslash. vti_title is the Title column; other vti_ keys are
        /// the server's own.
        /// </summary>
        private static Dictionary<string, string> MetaInfo(string document)
        {
            var fields = new Dictionary<string, string>();
            int start = document.IndexOf("meta_info=[");
            if (start < 0) return fields;
            string vector = document.Substring(start + "meta_info=[".Length);
            List<string> tokens = new List<string>();
            StringBuilder token = new StringBuilder();
            for (int i = 0; i < vector.Length; i++)
            {
                char c = vector[i];
                if (c == '\\' && i + 1 < vector.Length) { token.Append(vector[++i]); continue; }
                if (c == ']') break;
                if (c == ';') { tokens.Add(token.ToString()); token.Clear(); continue; }
                token.Append(c);
            }
            if (token.Length > 0) tokens.Add(token.ToString());
            for (int i = 0; i + 1 < tokens.Count; i += 2)
            {
                string key = tokens[i] == "vti_title" ? "Title" : tokens[i];
                string value = tokens[i + 1].Substring(tokens[i + 1].IndexOf('|') + 1);
                if (!key.StartsWith("vti_")) fields[key] = value;
            }
            return fields;
        }

        /// <summary>
        /// A new document starts at version 1.0 (0.1 with minor versions). One checked out by the
        /// uploader gets its draft replaced; one nobody holds gets a new major version.
        /// </summary>
        private string PutDocument(string relative, byte[] content, User user)
        {
            string folder = relative.Contains("/") ? relative.Substring(0, relative.LastIndexOf('/')) : "";
            if (!_folders.Contains(folder.Split('/')[0])) return "The folder \"" + folder + "\" does not exist.";
            Doc doc = Find(relative);
            if (doc == null)
            {
                string[] parts = folder.Split('/');
                for (int i = 1; i <= parts.Length; i++) _folders.Add(string.Join("/", parts.Take(i)));
                doc = new Doc { Id = _nextId++, Folder = folder, Name = relative.Substring(relative.LastIndexOf('/') + 1) };
                doc.File = Store(content);
                doc.Versions.Add(new Version { Major = MinorVersions ? 0 : 1, Minor = MinorVersions ? 1 : 0, File = doc.File, Created = DateTime.Now, By = user.Login, Comment = "" });
                _docs.Add(doc);
                return null;
            }
            if (doc.CheckedOutBy != null && doc.CheckedOutBy != user)
                return "The file \"" + relative + "\" is checked out or locked for editing by " + doc.CheckedOutBy.Login + ".";
            doc.File = Store(content);
            if (doc.CheckedOutBy == null)
            {
                Version last = doc.Versions.Last();
                // Each upload of a document nobody holds adds a major version, even when
                // MinorVersions is set. In a library with minor versions, SharePoint adds a minor
                // draft version instead.
                doc.Versions.Add(new Version { Major = last.Major + 1, Minor = 0, File = doc.File, Created = DateTime.Now, By = user.Login, Comment = "" });
            }
            return null;
        }
        #endregion

        #region WebDAV and GET
        private void PropFind(HttpListenerContext ctx, string relative, bool depth1)
        {
            // Depth is treated as only 0 or 1, so any other Depth header, infinity included, lists
            // the item alone. Each entry gives only displayname and isFolder, without the size,
            // dates or resource type that SharePoint's WebDAV returns.
            bool isFolder = _folders.Contains(relative);
            Doc doc = isFolder ? null : Find(relative);
            if (!isFolder && doc == null) { Reply(ctx, 404, "text/plain", "Not Found"); return; }
            StringBuilder sb = new StringBuilder("<?xml version=\"1.0\" encoding=\"utf-8\"?><D:multistatus xmlns:D=\"DAV:\">");
            Action<string, string, bool> entry = (href, display, folder) => sb.Append("<D:response><D:href>" + SecurityElement.Escape(SiteUrl + "/" + Uri.EscapeUriString(href))
                + "</D:href><D:propstat><D:prop><D:displayname>" + SecurityElement.Escape(display) + "</D:displayname><D:isFolder>" + (folder ? "t" : "f")
                + "</D:isFolder></D:prop><D:status>HTTP/1.1 200 OK</D:status></D:propstat></D:response>");
            entry(relative, relative.Substring(relative.LastIndexOf('/') + 1), isFolder);
            if (isFolder && depth1)
            {
                foreach (string f in _folders.Where(f => f.Contains("/") && string.Equals(f.Substring(0, f.LastIndexOf('/')), relative, StringComparison.OrdinalIgnoreCase)))
                    entry(f, f.Substring(f.LastIndexOf('/') + 1), true);
                foreach (Doc d in _docs.Where(d => string.Equals(d.Folder, relative, StringComparison.OrdinalIgnoreCase)))
                    entry(d.Path, d.Name, false);
            }
            sb.Append("</D:multistatus>");
            Reply(ctx, 207, "text/xml", sb.ToString());
        }

        private void MkCol(HttpListenerContext ctx, string relative)
        {
            string parent = relative.Contains("/") ? relative.Substring(0, relative.LastIndexOf('/')) : "";
            if (_folders.Contains(relative) || Find(relative) != null) { Reply(ctx, 405, "text/plain", "Method Not Allowed"); return; }
            if (!_folders.Contains(parent)) { Reply(ctx, 409, "text/plain", "Conflict"); return; }
            _folders.Add(relative);
            Reply(ctx, 201, "text/plain", "Created");
        }

        private void Get(HttpListenerContext ctx, string relative)
        {
            Doc doc;
            if (relative.StartsWith("_vti_history/", StringComparison.OrdinalIgnoreCase))
            {
                string[] parts = relative.Split(new[] { '/' }, 3);
                int id = int.Parse(parts[1]);
                doc = Find(parts[2]);
                Version v = doc == null ? null : doc.Versions.FirstOrDefault(x => x.Major * 512 + x.Minor == id);
                if (v == null) { Reply(ctx, 404, "text/plain", "Not Found"); return; }
                Reply(ctx, 200, "application/octet-stream", File.ReadAllBytes(v.File));
                return;
            }
            doc = Find(relative);
            if (doc == null) { Reply(ctx, 404, "text/plain", "Not Found"); return; }
            Reply(ctx, 200, "application/octet-stream", File.ReadAllBytes(doc.File));
        }
        #endregion

        #region SOAP
        private class SoapFault : Exception { public SoapFault(string m) : base(m) { } }

        private void Soap(HttpListenerContext ctx, string path, byte[] body, User user)
        {
            XmlDocument request = new XmlDocument();
            request.LoadXml(Encoding.UTF8.GetString(body));
            XmlElement call = (XmlElement)request.GetElementsByTagName("Body", "http://schemas.xmlsoap.org/soap/envelope/")[0].FirstChild;
            Func<string, XmlElement> arg = n => call.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == n);
            Func<string, string> text = n => arg(n) == null ? "" : arg(n).InnerText;
            string service = path.Substring(path.LastIndexOf('/') + 1).ToLowerInvariant();
            string ns = service == "usergroup.asmx" ? SoapNs + "directory/" : SoapNs;
            try
            {
                string result;
                switch (call.LocalName)
                {
                    case "GetAllUserCollectionFromWeb": result = "<GetAllUserCollectionFromWeb><Users>" + string.Concat(_users.Select(UserXml)) + "</Users></GetAllUserCollectionFromWeb>"; break;
                    case "GetUserInfo":
                        User found = _users.FirstOrDefault(u => string.Equals(u.Login, text("userLoginName"), StringComparison.OrdinalIgnoreCase));
                        if (found == null) throw new SoapFault("User cannot be found.");
                        result = "<GetUserInfo>" + UserXml(found) + "</GetUserInfo>"; break;
                    case "GetListCollection": result = "<Lists>" + ListXml(false) + "</Lists>"; break;
                    case "GetList": CheckList(text("listName")); result = ListXml(true); break;
                    case "GetListItems": result = ListItems(text("listName"), arg("query"), arg("queryOptions")); break;
                    case "UpdateListItems": result = UpdateListItems(text("listName"), arg("updates")); break;
                    case "CheckOutFile": result = CheckOut(text("pageUrl"), user) ? "true" : "false"; break;
                    case "UndoCheckOut": result = UndoCheckOut(text("pageUrl"), user) ? "true" : "false"; break;
                    case "CheckInFile": result = CheckIn(text("pageUrl"), text("comment"), text("CheckinType"), user) ? "true" : "false"; break;
                    case "GetVersions": result = VersionsXml(DocAt(text("fileName"))); break;
                    case "DeleteVersion": result = DeleteVersion(DocAt(text("fileName")), text("fileVersion")); break;
                    case "RestoreVersion": result = RestoreVersion(DocAt(text("fileName")), text("fileVersion"), user); break;
                    default: throw new SoapFault("Unknown operation " + call.LocalName);
                }
                Reply(ctx, 200, "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><"
                    + call.LocalName + "Response xmlns=\"" + ns + "\"><" + call.LocalName + "Result>" + result + "</" + call.LocalName + "Result></" + call.LocalName + "Response></soap:Body></soap:Envelope>");
            }
            catch (SoapFault fault)
            {
                if (Environment.GetEnvironmentVariable("SHAREPOINT_STANDIN_LOG") != null) Console.Error.WriteLine("fault in " + call.LocalName + ": " + fault.Message);
                Reply(ctx, 500, "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault><faultcode>soap:Server</faultcode>"
                    + "<faultstring>Exception of type 'Microsoft.SharePoint.SoapServer.SoapServerException' was thrown.</faultstring><detail><errorstring xmlns=\"" + SoapNs + "\">"
                    + SecurityElement.Escape(fault.Message) + "</errorstring></detail></soap:Fault></soap:Body></soap:Envelope>");
            }
        }

        private static string UserXml(User u)
        {
            return "<User ID=\"" + u.Id + "\" Sid=\"\" Name=\"" + SecurityElement.Escape(u.Name) + "\" LoginName=\"" + SecurityElement.Escape(u.Login) + "\" Email=\""
                + SecurityElement.Escape(u.Email) + "\" Notes=\"\" IsSiteAdmin=\"False\" IsDomainGroup=\"False\" />";
        }

        private void CheckList(string listName)
        {
            // Only the title matches, whereas SharePoint also takes the list's GUID as listName.
            if (!string.Equals(listName, LibraryTitle, StringComparison.OrdinalIgnoreCase))
                throw new SoapFault("List does not exist.\n\nThe page you selected contains a list that does not exist.  It may have been deleted by another user.");
        }

        private string ListXml(bool withFields)
        {
            string list = "<List DocTemplateUrl=\"" + SitePath + "/Projects/Forms/template.dotx\" DefaultViewUrl=\"" + SitePath + "/Projects/Forms/AllItems.aspx\" ID=\"{4E3F2A51-6C1B-4D5A-9E2F-1B2C3D4E5F60}\""
                + " Title=\"" + LibraryTitle + "\" ServerTemplate=\"101\" Hidden=\"False\" WebFullUrl=\"" + SitePath + "\" EnableVersioning=\"True\" EnableMinorVersion=\"" + (MinorVersions ? "True" : "False") + "\"";
            if (!withFields) return list + " />";
            return list + "><Fields>"
                + "<Field Type=\"Text\" Name=\"Title\" DisplayName=\"Title\" />"
                + "<Field Type=\"Text\" Name=\"Customer\" DisplayName=\"Customer\" />"
                + "<Field Type=\"Choice\" Name=\"Stage\" DisplayName=\"Stage\"><CHOICES><CHOICE>Draft</CHOICE><CHOICE>Review</CHOICE><CHOICE>Final</CHOICE></CHOICES></Field>"
                + "<Field Type=\"Number\" Name=\"Amount\" DisplayName=\"Amount\" Min=\"0\" Max=\"1000000\" />"
                + "<Field Type=\"File\" Name=\"FileLeafRef\" DisplayName=\"Name\" />"
                + "<Field Type=\"Counter\" Name=\"ID\" DisplayName=\"ID\" ReadOnly=\"TRUE\" />"
                + "</Fields></List>";
        }

        private string RowXml(Doc d)
        {
            string site = SitePath.TrimStart('/');
            StringBuilder sb = new StringBuilder("<z:row ows_ID=\"" + d.Id + "\" ows_FileRef=\"" + d.Id + ";#" + SecurityElement.Escape(site + "/" + d.Path) + "\" ows_FileLeafRef=\""
                + d.Id + ";#" + SecurityElement.Escape(d.Name) + "\"");
            if (d.CheckedOutBy != null) sb.Append(" ows_CheckoutUser=\"" + d.CheckedOutBy.Id + ";#" + SecurityElement.Escape(d.CheckedOutBy.Name) + "\"");
            foreach (var f in d.Fields) sb.Append(" ows_" + f.Key + "=\"" + SecurityElement.Escape(f.Value) + "\"");
            return sb.Append(" />").ToString();
        }

        /// <summary>Rows of the library, in the query options' folder, matching a Where/Eq on FileLeafRef or ID.</summary>
        private string ListItems(string listName, XmlElement query, XmlElement options)
        {
            CheckList(listName);
            XmlElement folderOption = options == null ? null : options.GetElementsByTagName("Folder").OfType<XmlElement>().FirstOrDefault();
            string folder = folderOption == null ? null : folderOption.InnerText.Trim('/');
            XmlElement eq = query == null ? null : query.GetElementsByTagName("Eq").OfType<XmlElement>().FirstOrDefault();
            // Without a Folder option, every document in every folder is returned, and folders
            // never appear as rows. SharePoint returns only the root folder's items unless the
            // query options ask for a recursive scope, and it lists folders as items too.
            IEnumerable<Doc> rows = _docs.Where(d => string.IsNullOrEmpty(folder) || string.Equals(d.Folder, folder, StringComparison.OrdinalIgnoreCase));
            if (eq != null)
            {
                // Only the first Eq is read, and any field other than ID is compared with the file
                // name. Other CAML, such as And, Or, Contains, RowLimit and ViewFields, is
                // ignored, whereas SharePoint evaluates it.
                string field = ((XmlElement)eq.GetElementsByTagName("FieldRef")[0]).GetAttribute("Name");
                string value = eq.GetElementsByTagName("Value")[0].InnerText;
                rows = rows.Where(d => field == "ID" ? d.Id.ToString() == value : string.Equals(d.Name, value, StringComparison.OrdinalIgnoreCase));
            }
            List<Doc> found = rows.ToList();
            return "<listitems xmlns:s=\"uuid:BDC6E3F0-6DA3-11d1-A2A3-00AA00C14882\" xmlns:dt=\"uuid:C2F41010-65B3-11d1-A29F-00AA00C14882\" xmlns:rs=\"urn:schemas-microsoft-com:rowset\" xmlns:z=\"#RowsetSchema\">"
                + "<rs:data ItemCount=\"" + found.Count + "\">" + string.Concat(found.Select(RowXml)) + "</rs:data></listitems>";
        }

        private string UpdateListItems(string listName, XmlElement updates)
        {
            CheckList(listName);
            StringBuilder sb = new StringBuilder("<Results xmlns=\"" + SoapNs + "\">");
            foreach (XmlElement method in updates.GetElementsByTagName("Method"))
            {
                Dictionary<string, string> fields = method.GetElementsByTagName("Field").OfType<XmlElement>().ToDictionary(f => f.GetAttribute("Name"), f => f.InnerText);
                // A Method without an ID field, such as the Cmd New that SharePoint uses to add an
                // item, gets the item-does-not-exist error here.
                Doc doc = fields.ContainsKey("ID") ? _docs.FirstOrDefault(d => d.Id.ToString() == fields["ID"]) : null;
                string code = "0x00000000", error = "";
                // Delete drops the document and its versions at once, whereas SharePoint moves it
                // to the recycle bin. Fields are also updated on a document another user has
                // checked out, which SharePoint refuses.
                if (doc == null) { code = "0x81020016"; error = "Item does not exist. It may have been deleted by another user."; }
                else if (method.GetAttribute("Cmd") == "Delete") _docs.Remove(doc);
                else foreach (var f in fields.Where(f => f.Key != "ID")) doc.Fields[f.Key] = f.Value;
                sb.Append("<Result ID=\"" + method.GetAttribute("ID") + "," + method.GetAttribute("Cmd") + "\"><ErrorCode>" + code + "</ErrorCode>"
                    + (error == "" ? "" : "<ErrorText>" + error + "</ErrorText>") + "</Result>");
            }
            return sb.Append("</Results>").ToString();
        }

        /// <summary>The Lists service reports a missing file as Windows does, the Versions service by its URL.</summary>
        private Doc DocAt(string pathOrUrl, bool listsService = false)
        {
            Doc doc = Find(SiteRelative(pathOrUrl));
            if (doc == null)
                throw new SoapFault(listsService ? "The system cannot find the file specified. (Exception from HRESULT: 0x80070002)" : "There is no file with URL '" + pathOrUrl + "' in this Web.");
            return doc;
        }

        private bool CheckOut(string pageUrl, User user)
        {
            Doc doc = DocAt(pageUrl, true);
            if (doc.CheckedOutBy != null && doc.CheckedOutBy != user)
                throw new SoapFault("The file \"" + doc.Path + "\" is checked out or locked for editing by " + doc.CheckedOutBy.Login + ".");
            doc.CheckedOutBy = user;
            return true;
        }

        private bool UndoCheckOut(string pageUrl, User user)
        {
            Doc doc = DocAt(pageUrl, true);
            if (doc.CheckedOutBy != user) throw new SoapFault("The file \"" + doc.Path + "\" is not checked out.");
            doc.CheckedOutBy = null;
            doc.File = doc.Versions.Last().File;
            return true;
        }

        /// <summary>0 minor, 1 major, 2 overwrite the current version.</summary>
        private bool CheckIn(string pageUrl, string comment, string type, User user)
        {
            Doc doc = DocAt(pageUrl, true);
            if (doc.CheckedOutBy != user) throw new SoapFault("The file \"" + doc.Path + "\" is not checked out.");
            Version last = doc.Versions.Last();
            if (type == "2")
            {
                last.File = doc.File;
                last.Comment = comment;
            }
            else
            {
                bool minor = type == "0" && MinorVersions;
                doc.Versions.Add(new Version { Major = minor ? last.Major : last.Major + 1, Minor = minor ? last.Minor + 1 : 0, File = doc.File, Comment = comment, Created = DateTime.Now, By = user.Login });
            }
            doc.CheckedOutBy = null;
            return true;
        }

        /// <summary>Newest first; the current version is marked with '@' and read at the document's own URL.</summary>
        private string VersionsXml(Doc doc)
        {
            StringBuilder sb = new StringBuilder("<results xmlns=\"" + SoapNs + "\"><list id=\"{4E3F2A51-6C1B-4D5A-9E2F-1B2C3D4E5F60}\" /><versioning enabled=\"1\" /><settings url=\"" + SiteUrl + "/Projects/Forms/DispForm.aspx\" />");
            Version current = doc.Versions.Last();
            foreach (Version v in Enumerable.Reverse(doc.Versions))
            {
                string url = v == current ? SiteUrl + "/" + doc.Path : SiteUrl + "/_vti_history/" + (v.Major * 512 + v.Minor) + "/" + doc.Path;
                sb.Append("<result version=\"" + (v == current ? "@" : "") + v.Label + "\" url=\"" + SecurityElement.Escape(url) + "\" created=\""
                    + v.Created.ToString("MM/dd/yyyy h:mm tt", CultureInfo.InvariantCulture) + "\" createdBy=\"" + SecurityElement.Escape(v.By) + "\" size=\""
                    + new FileInfo(v.File).Length + "\" comments=\"" + SecurityElement.Escape(v.Comment ?? "") + "\" />");
            }
            return sb.Append("</results>").ToString();
        }

        private string DeleteVersion(Doc doc, string label)
        {
            Version v = doc.Versions.FirstOrDefault(x => x.Label == label.TrimStart('@'));
            if (v == null) throw new SoapFault("Object reference not set to an instance of an object.");
            if (v == doc.Versions.Last()) throw new SoapFault("You cannot delete the current version.");
            doc.Versions.Remove(v);
            return VersionsXml(doc);
        }

        private string RestoreVersion(Doc doc, string label, User user)
        {
            Version v = doc.Versions.FirstOrDefault(x => x.Label == label.TrimStart('@'));
            if (v == null) throw new SoapFault("Object reference not set to an instance of an object.");
            if (doc.CheckedOutBy != null && doc.CheckedOutBy != user)
                throw new SoapFault("The file \"" + doc.Path + "\" is checked out or locked for editing by " + doc.CheckedOutBy.Login + ".");
            Version last = doc.Versions.Last();
            doc.File = v.File;
            doc.Versions.Add(new Version { Major = last.Major + 1, Minor = 0, File = v.File, Comment = "Restored from " + v.Label, Created = DateTime.Now, By = user.Login });
            return VersionsXml(doc);
        }
        #endregion
    }
}
