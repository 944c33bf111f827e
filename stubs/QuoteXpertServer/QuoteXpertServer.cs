// Stand-in for the QuoteXpert online services that 178 QuoteXpertConnector calls, and for the sign-in (federation)
// service that issues their security token, on 127.0.0.1.
// Start:  mono QuoteXpertServer.exe PORT STORAGE_DIR USER PASSWORD
//         or in-process: new QuoteXpertServer.QuoteXpertServer(port, storageDir, user, password).Start() ... Stop()
// Point the connector at it with its system XML:
//   <SecurityToken federationServiceProxyAddress="http://127.0.0.1:PORT/sts/issue"
//                  relyingPartyIdentifier="http://127.0.0.1:PORT/services/"/>
//   <Services><Service name="Login" uri="http://127.0.0.1:PORT/services/Login.svc"/>
//             <Service name="DesignBuckets" uri="http://127.0.0.1:PORT/services/DesignBuckets.svc"/>
//             <Service name="BomUploadService" uri="http://127.0.0.1:PORT/services/BomUpload.svc"/></Services>
// The services (WCF, basicHttpBinding) take a call only with a token the sign-in service issued for them (in the
// WS-Security header); the sign-in accepts the user given above and refuses any other. Design buckets are kept per
// user; an uploaded BOM is stored under STORAGE_DIR/<bucket id>/ (bom-N.xml with properties-N.txt) and read back
// with GET http://127.0.0.1:PORT/designs/<bucket id> (the last BOM) — the page the login's BomUploadRedirectUri names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Threading;
using Solbetia.Online.Services.DXQX.Contracts.Data;
using Solbetia.Online.Services.DXQX.Contracts.Services;

namespace QuoteXpertServer
{
    public class QuoteXpertServer
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly List<ServiceHost> _hosts = new List<ServiceHost>();
        private readonly QuoteXpertServices _services;

        public QuoteXpertServer(int port, string storageDir, string user, string password)
        {
            BaseUrl = "http://127.0.0.1:" + port + "/";
            SignIn = new SignIn.WsTrustSignIn(BaseUrl + "sts/", user, password, TimeSpan.FromHours(8));
            _services = new QuoteXpertServices(this, storageDir);
            _listener.Prefixes.Add(BaseUrl + "sts/");
            _listener.Prefixes.Add(BaseUrl + "designs/");
        }

        public string BaseUrl { get; }
        public string RelyingParty => BaseUrl + "services/";
        public SignIn.WsTrustSignIn SignIn { get; }
        /// <summary>Client versions older than this are told they are obsolete (still signed in).</summary>
        public Version MinimumClientVersion { get; set; } = new Version(0, 0);

        public static void Main(string[] args)
        {
            int port;
            if (args.Length < 4 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: QuoteXpertServer.exe PORT STORAGE_DIR USER PASSWORD");
                Environment.Exit(2);
                return;
            }
            var server = new QuoteXpertServer(port, args[1], args[2], args[3]);
            server.Start();
            Console.WriteLine("QuoteXpert stand-in on {0}, storage {1}, user {2}", server.BaseUrl, args[1], args[2]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            Host<ILoginService>("Login.svc");
            Host<IDataService>("DesignBuckets.svc");
            Host<IBomUploadService>("BomUpload.svc");
            new Thread(() =>
            {
                while (_listener.IsListening)
                {
                    try { var ctx = _listener.GetContext(); ThreadPool.QueueUserWorkItem(_ => Handle(ctx)); }
                    catch (Exception) { return; }
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
            foreach (var host in _hosts)
                host.Abort();
        }

        private void Host<T>(string name)
        {
            var host = new ServiceHost(_services);
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue, HostNameComparisonMode = HostNameComparisonMode.Exact };
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            host.AddServiceEndpoint(typeof(T), binding, RelyingParty + name);
            host.Open();
            _hosts.Add(host);
        }

        private void Handle(HttpListenerContext ctx)
        {
            Console.WriteLine("{0} {1}", ctx.Request.HttpMethod, ctx.Request.Url.PathAndQuery);
            string path = ctx.Request.Url.AbsolutePath.TrimEnd('/');
            if (path == "/sts/issue" && ctx.Request.HttpMethod == "POST")
            {
                SignIn.Handle(ctx);
                return;
            }
            Guid bucket;
            string bom = path.StartsWith("/designs/") && Guid.TryParse(path.Substring("/designs/".Length), out bucket) ? _services.LastBom(bucket) : null;
            byte[] body = Encoding.UTF8.GetBytes(bom ?? "not found");
            ctx.Response.StatusCode = bom == null ? 404 : 200;
            ctx.Response.ContentType = bom == null ? "text/plain" : "text/xml";
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, AddressFilterMode = AddressFilterMode.Any)]
    public class QuoteXpertServices : ILoginService, IDataService, IBomUploadService
    {
        private const string Wsse = "http://docs.oasis-open.org/wss/2004/01/oasis-200401-wss-wssecurity-secext-1.0.xsd";
        private readonly QuoteXpertServer _server;
        private readonly string _storage;
        private readonly Dictionary<string, List<DesignBucket>> _buckets = new Dictionary<string, List<DesignBucket>>(StringComparer.OrdinalIgnoreCase);

        public QuoteXpertServices(QuoteXpertServer server, string storage)
        {
            _server = server;
            _storage = Directory.CreateDirectory(storage).FullName;
        }

        public LoginInfo Login(string clientVersion)
        {
            User();
            Version version;
            return new LoginInfo
            {
                IsUserActivated = true,
                IsClientObsolete = Version.TryParse(clientVersion, out version) && version < _server.MinimumClientVersion,
                BomUploadRedirectUri = _server.BaseUrl + "designs/"
            };
        }

        public DesignBucket[] GetDesignBuckets()
        {
            return Buckets(User()).ToArray();
        }

        public void AddDesignBucket(DesignBucket bucket)
        {
            var buckets = Buckets(User());
            if (string.IsNullOrWhiteSpace(bucket?.Name))
                throw new FaultException("A design bucket needs a name.");
            if (buckets.Any(b => string.Equals(b.Name, bucket.Name, StringComparison.OrdinalIgnoreCase)))
                throw new FaultException("Design bucket '" + bucket.Name + "' already exists.");
            buckets.Add(new DesignBucket { Id = Guid.NewGuid(), Name = bucket.Name });
        }

        public void UploadBom(BomUpload upload)
        {
            var bucket = Buckets(User()).FirstOrDefault(b => b.Id == upload.DesignBucketID);
            if (bucket == null)
                throw new FaultException("Design bucket " + upload.DesignBucketID + " does not exist.");
            string dir = Directory.CreateDirectory(Path.Combine(_storage, bucket.Id.ToString())).FullName;
            int n = Directory.GetFiles(dir, "bom-*.xml").Length + 1;
            using (var file = File.Create(Path.Combine(dir, "bom-" + n + ".xml")))
                upload.BomXml.CopyTo(file);
            File.WriteAllLines(Path.Combine(dir, "properties-" + n + ".txt"), (upload.Properties ?? new DesignProperty[0]).Select(p => p.Name + "=" + p.Value));
        }

        /// <summary>The last BOM uploaded into a bucket, or null.</summary>
        public string LastBom(Guid bucket)
        {
            string dir = Path.Combine(_storage, bucket.ToString());
            if (!Directory.Exists(dir))
                return null;
            int n = Directory.GetFiles(dir, "bom-*.xml").Length;
            return n == 0 ? null : File.ReadAllText(Path.Combine(dir, "bom-" + n + ".xml"));
        }

        private List<DesignBucket> Buckets(string user)
        {
            List<DesignBucket> list;
            if (!_buckets.TryGetValue(user, out list))
                _buckets[user] = list = new List<DesignBucket>();
            return list;
        }

        /// <summary>The user of the call's issued token; a call without a valid one is refused.</summary>
        private string User()
        {
            var headers = OperationContext.Current.IncomingMessageHeaders;
            int i = headers.FindHeader("Security", Wsse);
            string user = null;
            if (i >= 0)
            {
                var reader = headers.GetReaderAtHeader(i);
                reader.ReadStartElement();
                user = _server.SignIn.Validate(reader.ReadOuterXml(), _server.RelyingParty);
            }
            if (user == null)
                throw new FaultException(global::SignIn.WsTrustSignIn.RejectedReason);
            return user;
        }
    }
}
