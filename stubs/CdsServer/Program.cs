// Stand-in for Cisco's partner CDS services (see Services.cs), answering on https://127.0.0.1:PORT/ with the
// self-signed certificate standin.pfx and HTTP Basic sign-in for one user.
//
// Start:  mono stubs/CdsServer/bin/Debug/net48/CdsServer.exe [PORT] USER:PASSWORD
//         PORT defaults to 47340, the port the suite's CDS settings (148's db/cds/CDSUrls.xml, 027's
//         Solbetia.PartnerServices.CDS.config) name. It prints its address and runs until Enter or Ctrl+C.
//         In-process: using (var cds = CdsServer.CdsStandIn.Start(47340, "user", "password")) { ... }
// The catalogue (products and their end-of-life bulletins, software releases, advisories, field notices,
// customers) is read from Data/*.csv beside the program.
using System;
using System.IO;
using System.Threading;

namespace CdsServer
{
    public class CdsStandIn : IDisposable
    {
        public const int DefaultPort = 47340;
        HttpsHost host;

        public Services Services { get; private set; }
        public string BaseUrl { get; private set; }

        public static CdsStandIn Start(int port, string user, string password)
        {
            var s = new CdsStandIn();
            Catalog catalog = Catalog.Load(Path.Combine(HttpsHost.Folder, "Data"));
            s.host = new HttpsHost(port, user, password, r => s.Services.Handle(r));
            s.BaseUrl = "https://127.0.0.1:" + s.host.Port + "/";
            s.Services = new Services(catalog, s.BaseUrl);
            return s;
        }

        public void Dispose() { host.Dispose(); }

        public static int Main(string[] args)
        {
            int port = args.Length > 1 ? int.Parse(args[0]) : DefaultPort;
            string[] user = (args.Length > 1 ? args[1] : args.Length > 0 ? args[0] : "").Split(new[] { ':' }, 2);
            if (user.Length != 2)
            {
                Console.Error.WriteLine("usage: CdsServer.exe [PORT] USER:PASSWORD");
                return 1;
            }
            using (var cds = Start(port, user[0], user[1]))
            {
                Console.WriteLine("CDS services stand-in on " + cds.BaseUrl);
                var done = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
                new Thread(() => { try { if (Console.ReadLine() != null) done.Set(); } catch (IOException) { } }) { IsBackground = true }.Start();
                done.WaitOne();
            }
            return 0;
        }
    }
}
