// Stand-in for Cisco's web services that the suite calls: the CCW sign-in (OAuth token), the CCW
// configuration-set services (validate, create/update/get configuration set, user profile), the
// estimate services (create/update/acquire/list), the quote services (list/acquire), the CORE
// configuration engine (online, and local as ciscoconfigurator.jar runs it), the configuration
// validation service (VCS, IP to CP) and the reference-code service (ICTWS).
//
// Start:  mono stubs/CiscoServices/bin/Debug/net48/CiscoServices.exe [PORT] [SETTINGS_DIR]
//         PORT 0 (the default) takes a free port. It serves HTTPS on https://127.0.0.1:PORT/ with the
//         self-signed certificate standin.pfx, prints its address and runs until Enter or Ctrl+C.
//         With SETTINGS_DIR it writes SETTINGS_DIR/db/files/common/CCWURLs.xml, the endpoint settings
//         the suite reads (CCWEngineOAGI.CCW_WS_EndpointAddress), pointing at itself, CORE online with its cache.
//         In-process: var host = CiscoServices.StandInServer.Start(); host.WriteCcwUrls(dir); ... host.Stop();
//         A client process trusts the stand-in's certificate with StandInServer.TrustCertificate().
//         As the local CORE engine: CiscoServices.exe ... --httpPort=PORT ... (the arguments JARInvoker
//         gives java -jar ciscoconfigurator.jar; the others are ignored) serves plain HTTP on
//         http://127.0.0.1:PORT/, the engine at /cisco/.
// Prices come from prices.csv beside the program; a part number not listed there is unknown.
// One handler file per service under Handlers/; other services are added there the same way.
using System;
using System.IO;
using System.Threading;

namespace CiscoServices
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string jarPort = Array.Find(args, a => a.StartsWith("--httpPort="));
            int port = jarPort != null ? int.Parse(jarPort.Substring(11)) : args.Length > 0 ? int.Parse(args[0]) : 0;
            using (var host = StandInServer.Start(port, null, jarPort == null))
            {
                Console.WriteLine("Cisco services stand-in on " + host.BaseUrl);
                if (jarPort == null && args.Length > 1)
                    Console.WriteLine("Settings written to " + host.WriteCcwUrls(args[1]));
                var done = new ManualResetEvent(false);
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
                new Thread(() => { try { if (Console.ReadLine() != null) done.Set(); } catch (IOException) { } }) { IsBackground = true }.Start();
                done.WaitOne();
            }
            return 0;
        }
    }
}
