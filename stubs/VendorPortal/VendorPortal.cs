// Stand-in for a vendor's partner login portal (the Riverbed partner login that 192's
// RiverbedPriceListAdapter calls). It listens on 127.0.0.1; a GET carrying partnerUsername and
// partnerPassword of a user it was started with is redirected to the partner's CRM home page
// (a path naming salesforce.com, which is what the adapter looks for); any other user is sent back
// to the login page. It does nothing else.
// Start:  mono VendorPortal.exe PORT user:password [user:password ...]
// Point 192 at it: appSettings RiverbedLoginUrl =
//   http://127.0.0.1:PORT/bin/support/login?method=submit&amp;loginPartner=true&amp;partnerUsername={0}&amp;partnerPassword={1}
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;

namespace VendorPortal
{
    public class VendorPortal
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Dictionary<string, string> _users;

        public VendorPortal(int port, IDictionary<string, string> users)
        {
            _users = new Dictionary<string, string>(users, StringComparer.OrdinalIgnoreCase);
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public static void Main(string[] args)
        {
            int port;
            if (args.Length < 2 || !int.TryParse(args[0], out port) || args.Skip(1).Any(a => !a.Contains(":")))
            {
                Console.Error.WriteLine("usage: VendorPortal PORT user:password [user:password ...]");
                return;
            }
            new VendorPortal(port, args.Skip(1).ToDictionary(a => a.Split(':')[0], a => a.Substring(a.IndexOf(':') + 1))).Start();
            Console.WriteLine("Vendor portal on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                HttpListenerRequest request = context.Request;
                HttpListenerResponse response = context.Response;
                if (request.Url.AbsolutePath == "/bin/support/login")
                {
                    string user = request.QueryString["partnerUsername"] ?? string.Empty;
                    string password = request.QueryString["partnerPassword"];
                    bool accepted = _users.TryGetValue(user, out string known) && known == password;
                    response.Redirect(accepted ? "/partner.salesforce.com/home" : "/login?failed=1");
                }
                else
                {
                    byte[] page = System.Text.Encoding.UTF8.GetBytes("<html><body>" + WebUtility.HtmlEncode(request.Url.AbsolutePath) + "</body></html>");
                    response.ContentType = "text/html";
                    response.OutputStream.Write(page, 0, page.Length);
                }
                response.Close();
            }
        }
    }
}
