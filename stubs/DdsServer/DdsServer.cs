// Stand-in for the DDS update and registration server that 144 DDS (and through it 018, 066, 067) talks to.
// Start:  mono DdsServer.exe PORT [RELEASE_DIR] [VERSION]      (defaults: ./release beside the exe, 2.0.0.0)
//         or in-process: new DdsServer.DdsServer(port, releaseDir, version).Start() ... Stop()
//         (the process runs until it is ended; packages and tracking.log go to <temp>/DdsServer-PORT)
// Point the client at it with the Updater settings it reads (UpdaterUtils Config, category "Updater"):
//   DDS_GetUpdateUrl        = http://127.0.0.1:PORT/distributor/api/v1/get-dx-updates
//   DDS_GetAvailbaleCrsUrl  = http://127.0.0.1:PORT/distributor/api/v1/get-plugin-packages
//   ValidateRegistrationURL = http://127.0.0.1:PORT/services/updateV4/updateserver.aspx
// and the old WCF tracking client's endpoint (app.config, contract "DdsService.IDDS", basicHttpBinding):
//   http://127.0.0.1:PORT/DDSService.svc
// Answers are computed from each request: every category (Updater, Software, ContentFiles, ContentDb, Plugins/<name>,
// Crs/<plugin>/<cr>) that RELEASE_DIR holds and whose client version is older than VERSION gets a package: a zip of
// that folder, made on demand, with its SHA-256 hash as UpdaterUtils computes it, served with HEAD and Range (resume).
// Missing user fields give the server's validation errors. No licence is granted here: the registration check always
// refuses (AuthCode 0) and the licence days are reported as 0 (no data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Ionic.Zip;
using Newtonsoft.Json.Linq;

namespace DdsServer
{
    public class DdsServer
    {
        private static readonly string[] Categories = { "Updater", "Software", "ContentFiles", "ContentDb" };
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _releaseDir;
        private readonly Version _version;
        private readonly string _cacheDir;

        /// <summary>Tracking records received (serial number, name, data, version), in order.</summary>
        public List<string[]> Tracking { get; } = new List<string[]>();
        public string BaseUrl { get; }

        public DdsServer(int port, string releaseDir, string version)
        {
            _releaseDir = releaseDir;
            _version = new Version(version);
            BaseUrl = "http://127.0.0.1:" + port + "/";
            _cacheDir = Path.Combine(Path.GetTempPath(), "DdsServer-" + port);
            if (Directory.Exists(_cacheDir))
                Directory.Delete(_cacheDir, true); // packages of an earlier run may hold another release
            Directory.CreateDirectory(_cacheDir);
            _listener.Prefixes.Add(BaseUrl);
        }

        public static void Main(string[] args)
        {
            int port = 0;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: DdsServer.exe PORT [RELEASE_DIR] [VERSION]");
                Environment.Exit(2);
            }
            string release = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "release");
            var server = new DdsServer(port, release, args.Length > 2 ? args[2] : "2.0.0.0");
            server.Start();
            Console.WriteLine("DDS stand-in on {0} serving version {1} from {2}", server.BaseUrl, server._version, release);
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
            string path = req.Url.AbsolutePath;
            Console.WriteLine("{0} {1}", req.HttpMethod, req.Url.PathAndQuery);
            try
            {
                string body = req.HasEntityBody ? new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd() : "";
                if (path.StartsWith("/packages/"))
                    ServeFile(ctx, Path.Combine(_cacheDir, Path.GetFileName(path)));
                else if (path.EndsWith("/get-dx-updates"))
                    Reply(ctx, 200, "application/json", GetUpdates(JObject.Parse(body)["DXUserInfo"] as JObject).ToString());
                else if (path.EndsWith("/get-plugin-packages"))
                    Reply(ctx, 200, "application/json", GetPluginPackages(JObject.Parse(body)).ToString());
                else if (req.QueryString["request_type"] == "6")
                    Reply(ctx, 200, "text/xml", ValidateRegistration(req.QueryString));
                else if (path.EndsWith(".svc"))
                    Soap(ctx, req.Headers["SOAPAction"], body);
                else
                    Reply(ctx, 404, "text/plain", "not found");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Reply(ctx, 500, "text/plain", ex.Message);
            }
        }

        private JObject GetUpdates(JObject user)
        {
            var response = new JObject { ["LicenseExpirationRemainingDays"] = 0 };
            int error = user == null ? 10 : Missing(user["Password"]) ? 3 : Missing(user["Username"]) ? 4
                : Missing(user["SerialNumber"]) ? 5 : Missing(user["UpdaterVersion"]) ? 6 : Missing(user["DesignXpertVersion"]) ? 7 : 0;
            if (error != 0)
            {
                response["ValidationError"] = new JObject { ["ErrorCode"] = error, ["Message"] = "The request is missing user information (code " + error + ")." };
                return response;
            }
            string runtime = Missing(user["Runtime"]) ? "RT" + ((string)user["SerialNumber"]).Sum(c => c) : (string)user["Runtime"];
            response["Runtime"] = runtime;
            string[] clientVersions = { (string)user["UpdaterVersion"], (string)user["DesignXpertVersion"], (string)user["ContentFilesVersion"], (string)user["ContentDbVersion"] };
            for (int i = 0; i < Categories.Length; i++)
            {
                string dir = Path.Combine(_releaseDir, Categories[i]);
                if (!Directory.Exists(dir) || !IsOlder(clientVersions[i])) continue;
                bool full = string.IsNullOrEmpty(clientVersions[i]);
                string kind = i == 0 ? "Updater" : (full ? "PA-" : "P1-") + (i == 1 ? "SW" : i == 2 ? "Files" : "DB");
                response[Categories[i] + "Packages"] = new JArray(new JObject
                {
                    ["Type"] = full ? 0 : 1, ["ToVersion"] = _version.ToString(), ["Files"] = Files(dir, runtime, kind)
                });
            }
            var plugins = new JArray();
            var pluginsWithCrs = new JArray();
            foreach (var plugin in (user["Plugins"] as JArray ?? new JArray()).OfType<JObject>())
            {
                string name = (string)plugin["Name"];
                string dir = Path.Combine(_releaseDir, "Plugins", name ?? "");
                if (name != null && Directory.Exists(dir) && IsOlder((string)plugin["Version"]))
                    plugins.Add(PluginPackage(name, dir, runtime));
                if (name != null && Directory.Exists(Path.Combine(_releaseDir, "Crs", name)))
                    pluginsWithCrs.Add(name);
            }
            response["PluginPackages"] = plugins;
            response["PluginsAvailableCRs"] = pluginsWithCrs;
            return response;
        }

        private JObject GetPluginPackages(JObject request)
        {
            var response = new JObject();
            if (Missing(request["Username"]) || Missing(request["Password"]) || Missing(request["SerialNumber"]))
            {
                response["ValidationError"] = new JObject { ["ErrorCode"] = 10, ["Message"] = "The request is missing user information." };
                return response;
            }
            string plugin = (string)request["PluginName"] ?? "";
            string runtime = "RT" + ((string)request["SerialNumber"]).Sum(c => c);
            string pluginDir = Path.Combine(_releaseDir, "Plugins", plugin);
            if (plugin.Length > 0 && Directory.Exists(pluginDir))
                response["GaPluginPackage"] = PluginPackage(plugin, pluginDir, runtime);
            string crsDir = Path.Combine(_releaseDir, "Crs", plugin);
            response["CrPackages"] = new JArray(plugin.Length == 0 || !Directory.Exists(crsDir) ? new JObject[0] :
                Directory.GetDirectories(crsDir).OrderBy(d => d).Select(d => new JObject
                {
                    ["Name"] = Path.GetFileName(d), ["PluginName"] = plugin, ["Description"] = Path.GetFileName(d),
                    ["Version"] = _version.ToString(), ["Files"] = Files(d, runtime, "Plugin-" + plugin + "_" + Path.GetFileName(d))
                }));
            return response;
        }

        private JObject PluginPackage(string name, string dir, string runtime) => new JObject
        {
            ["Name"] = name, ["Description"] = name, ["Version"] = _version.ToString(), ["Files"] = Files(dir, runtime, "Plugin-" + name)
        };

        private bool IsOlder(string clientVersion) => !Version.TryParse(clientVersion, out Version v) || v < _version;

        private static bool Missing(JToken token) => string.IsNullOrEmpty((string)token);

        /// <summary>Zips the folder as "runtime-version-kind.zip" (the updater's package naming) and lists it with its hash.</summary>
        private JArray Files(string dir, string runtime, string kind)
        {
            string name = string.Format("{0}-{1}-{2}.zip", runtime, _version, kind);
            string zipPath = Path.Combine(_cacheDir, name);
            lock (this)
            {
                if (!File.Exists(zipPath))
                {
                    using (var zip = new ZipFile())
                    {
                        zip.AddDirectory(dir);
                        zip.Save(zipPath);
                    }
                }
            }
            byte[] hash;
            using (var stream = File.OpenRead(zipPath))
            using (var sha = SHA256.Create())
                hash = sha.ComputeHash(stream);
            Array.Reverse(hash);
            return new JArray(new JObject { ["Url"] = BaseUrl + "packages/" + name, ["Hash"] = BitConverter.ToString(hash).Replace("-", "") });
        }

        private static string ValidateRegistration(System.Collections.Specialized.NameValueCollection query)
        {
            string user = query["username"], serial = query["serial_number"];
            string message = string.IsNullOrEmpty(user) || string.IsNullOrEmpty(query["password"]) || string.IsNullOrEmpty(serial)
                ? "User name, password and serial number are required."
                : string.Format("Serial number {0} is not registered for user {1}.", serial, user);
            return new XElement("DDSResponse", new XElement("AuthCode", "0"), new XElement("M", message)).ToString();
        }

        /// <summary>The old WCF service (basicHttpBinding, SOAP 1.1): SetTrackingInformation records what it is sent.</summary>
        private void Soap(HttpListenerContext ctx, string action, string body)
        {
            XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/", tempuri = "http://tempuri.org/";
            if (action == null || action.Trim('"') != "http://tempuri.org/IDDS/SetTrackingInformation")
            {
                var fault = new XElement(soap + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", "Unsupported action " + action));
                Reply(ctx, 500, "text/xml; charset=utf-8", new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", soap), new XElement(soap + "Body", fault)).ToString());
                return;
            }
            var doc = XDocument.Parse(body);
            string Value(string localName) => doc.Descendants().FirstOrDefault(e => e.Name.LocalName == localName)?.Value;
            string serial = Value("SerialNumber"), name = Value("trackingInfoName");
            bool accepted = !string.IsNullOrEmpty(serial) && !string.IsNullOrEmpty(Value("Username")) && !string.IsNullOrEmpty(name);
            if (accepted)
            {
                lock (Tracking) Tracking.Add(new[] { serial, name, Value("trackingInfoData"), Value("trakingVersion") });
                File.AppendAllText(Path.Combine(_cacheDir, "tracking.log"), string.Join("\t", Tracking.Last()) + Environment.NewLine);
            }
            var result = new XElement(tempuri + "SetTrackingInformationResponse", new XElement(tempuri + "SetTrackingInformationResult", accepted ? "true" : "false"));
            Reply(ctx, 200, "text/xml; charset=utf-8", new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", soap), new XElement(soap + "Body", result)).ToString());
        }

        /// <summary>Serves a package file; a "Range: bytes=N-" request gets 206 with the rest of the file.</summary>
        private static void ServeFile(HttpListenerContext ctx, string file)
        {
            if (!File.Exists(file))
            {
                Reply(ctx, 404, "text/plain", "no such package");
                return;
            }
            byte[] data = File.ReadAllBytes(file);
            long from = 0;
            string range = ctx.Request.Headers["Range"];
            if (range != null && range.StartsWith("bytes=") && long.TryParse(range.Substring(6).TrimEnd('-').Split('-')[0], out from) && from < data.Length)
            {
                ctx.Response.StatusCode = 206;
                ctx.Response.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", from, data.Length - 1, data.Length));
            }
            else
            {
                from = 0;
            }
            ctx.Response.ContentType = "application/zip";
            ctx.Response.ContentLength64 = data.Length - from;
            if (ctx.Request.HttpMethod != "HEAD")
                ctx.Response.OutputStream.Write(data, (int)from, (int)(data.Length - from));
            ctx.Response.Close();
        }

        private static void Reply(HttpListenerContext ctx, int status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
