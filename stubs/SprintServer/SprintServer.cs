// Stand-in for the Sprint (SalesXpert) revision-control server that 009 SprintDAL talks to, by REST through
// 046 ApiClient (/hub-sprint/api/sx/...) and by SOAP through its legacy proxies (see Soap.cs).
// Start:  mono SprintServer.exe PORT user:password [user:password ...] [data file of users and projects, see SprintData.cs]
//         or in-process: new SprintServer.SprintServer(port, users).Start() ... Stop()
// Point 009 at it: REST: db/common/SprintHubDAL.config beside Solbetia.Hub.Sprint.Connector.dll, appSettings
//   HubServerName = http://127.0.0.1:PORT (Enable = true);  SOAP: the Sprint SERVERS.XML,
//   <uploadSettings revCtrlServerUrl="http://127.0.0.1:PORT" />.
// Every call must carry Basic credentials of a user it was started with (401 and a challenge otherwise).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SprintServer
{
    public partial class SprintServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, string> _users;
        public readonly Revisions Store = new Revisions();
        public string BaseUrl { get; }

        public SprintServer(int port, IDictionary<string, string> users)
        {
            _users = new Dictionary<string, string>(users, StringComparer.OrdinalIgnoreCase);
            BaseUrl = "http://127.0.0.1:" + port;
            _listener.Prefixes.Add(BaseUrl + "/");
        }

        public static void Main(string[] args)
        {
            int port;
            if (args.Length < 2 || !int.TryParse(args[0], out port) || args.Skip(1).Any(a => !a.Contains(":") && !File.Exists(a)))
            {
                Console.Error.WriteLine("usage: SprintServer.exe PORT user:password [user:password ...] [data file]");
                Environment.Exit(2);
                return;
            }
            var server = new SprintServer(port, args.Skip(1).Where(a => !File.Exists(a)).Select(a => a.Split(new[] { ':' }, 2)).ToDictionary(p => p[0], p => p[1]));
            foreach (string data in args.Skip(1).Where(File.Exists)) server.Load(data);
            server.Start();
            Console.WriteLine("Sprint stand-in on {0}", server.BaseUrl);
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
            Console.WriteLine("{0} {1}", req.HttpMethod, req.Url.AbsolutePath);
            try
            {
                string body;
                Stream input = req.InputStream;
                if (string.Equals(req.Headers["Content-Encoding"], "gzip", StringComparison.OrdinalIgnoreCase))
                    input = new GZipStream(input, CompressionMode.Decompress);
                using (var r = new StreamReader(input, Encoding.UTF8)) body = r.ReadToEnd();

                string user = UserOf(req.Headers["Authorization"]);
                if (user == null)
                {
                    ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"Sprint\"");
                    var refused = Result(Status.Failed(0, "Invalid user name or password."));
                    Reply(ctx, 401, "application/json", refused.ToString());
                    return;
                }
                string path = req.Url.AbsolutePath;
                if (path.StartsWith("/hub-sprint/api/sx/", StringComparison.OrdinalIgnoreCase))
                    Reply(ctx, 200, "application/json", Rest(path.Substring(19), user, body));
                else if (path.StartsWith("/SalesExpert/WebServices/SX/", StringComparison.OrdinalIgnoreCase))
                    Reply(ctx, 200, "text/xml; charset=utf-8", Soap(req.Headers["SOAPAction"], user, body));
                else
                    Reply(ctx, 404, "text/plain", "not found");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Reply(ctx, 500, "text/plain", ex.Message);
            }
        }

        private string UserOf(string authorization)
        {
            if (authorization == null || !authorization.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return null;
            var pair = Encoding.UTF8.GetString(Convert.FromBase64String(authorization.Substring(6).Trim())).Split(new[] { ':' }, 2);
            string password;
            return pair.Length == 2 && _users.TryGetValue(pair[0], out password) && password == pair[1] ? pair[0] : null;
        }

        // ---- REST (046 ApiClient): JSON request in, the SX response model out ----

        private string Rest(string operation, string user, string body)
        {
            var q = string.IsNullOrEmpty(body) ? new JObject() : JToken.Parse(body) as JObject ?? new JObject();
            JObject res;
            switch (operation.ToLowerInvariant())
            {
                case "createandcheckout":
                    {
                        string[] ids; string co, baseline;
                        var names = q["ProjectNames"]?.ToObject<string[]>();
                        res = Result(Store.CreateAndCheckout(user, names, out ids, out co, out baseline));
                        res["ArrProjectID"] = ids == null ? null : new JArray(ids);
                        res["CheckoutRev"] = co; res["NewBaselineRev"] = baseline;
                        break;
                    }
                case "checkout":
                    {
                        string co;
                        res = Result(Store.Checkout(user, (long?)q["ProjectID"] ?? 0, (string)q["BaseLineRevision"], out co));
                        res["CheckoutRevision"] = co; res["CheckoutUserList"] = co == null ? null : user;
                        break;
                    }
                case "checkin":
                    {
                        string rev;
                        res = Result(Store.Checkin(user, (string)q["BaselineRevision"], (string)q["CheckoutRevision"], (string)q["CheckinComments"], (string)q["CheckinLabel"], out rev));
                        res["BaselineRevOut"] = rev;
                        break;
                    }
                case "getrevisions":
                case "getrevisionswithpredicate":
                    {
                        DataTable table;
                        bool predicate = operation.Length > "getrevisions".Length;
                        res = Result(Store.GetRevisions((long?)q["ProjectID"] ?? 0, predicate ? (int?)q["PredicateMode"] ?? -1 : -1,
                            (int?)q["TotalTopRows"] ?? 0, (DateTime?)q["FromDate"] ?? DateTime.MinValue, (DateTime?)q["ToDate"] ?? DateTime.MaxValue, out table));
                        res["TableResultXML"] = table == null ? null : Serialized(table);
                        break;
                    }
                case "getprojecthierarchy":
                    {
                        string xml;
                        res = Result(Store.GetHierarchy((string)q["CurrentProject"], out xml));
                        res["XmlNodeOutput"] = xml;
                        break;
                    }
                case "getservertime":
                    res = Result(new Status());
                    res["ReturnValue"] = DateTime.Now.ToString("o");
                    break;
                default:
                    res = RestTasks(operation.ToLowerInvariant(), user, q) ?? Result(Status.Failed(0, "Operation not offered by the stand-in: " + operation));
                    break;
            }
            return res.ToString();
        }

        private static JObject Result(Status s) => new JObject
        {
            ["ReturnValue"] = s.Ok,
            ["SxResponseStatus"] = new JObject { ["ActionStatus"] = s.Action, ["DetailedActionStatus"] = s.Detailed, ["DetailedStatus"] = "", ["UserMessge"] = s.Message, ["LogMessage"] = s.Message }
        };

        /// <summary>A table as the SX models carry it: XML schema and DiffGram, each UTF-32 then Base64.</summary>
        private static JObject Serialized(DataTable table)
        {
            var schema = new StringWriter(); table.WriteXmlSchema(schema);
            var diff = new StringWriter(); table.WriteXml(diff, XmlWriteMode.DiffGram);
            return new JObject
            {
                ["SchemaB64"] = Convert.ToBase64String(Encoding.UTF32.GetBytes(schema.ToString())),
                ["DiffB64"] = Convert.ToBase64String(Encoding.UTF32.GetBytes(diff.ToString()))
            };
        }

        private static void Reply(HttpListenerContext ctx, int status, string contentType, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            ctx.Response.StatusCode = status;
            ctx.Response.ContentType = contentType;
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }
    }
}
