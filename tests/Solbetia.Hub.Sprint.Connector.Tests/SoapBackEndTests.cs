using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Solbetia.Hub.Sprint.Connector;
using Solbetia.Hub.Sprint.Connector.Common;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS;
using Xunit;

// Without db/common/SprintHubDAL.config beside the connector, SprintDAL uses the legacy SOAP services, found
// through the Sprint SERVERS.XML. SprintDAL makes that choice once per process (static), and the REST tests
// here ship the config, so this job runs in its own AppDomain over a copy of the build output without it.
public class SoapBackEndTests
{
    /// <summary>Runs in the other AppDomain: create, check in twice, list; returns the revision comments.</summary>
    public class Run : MarshalByRefObject
    {
        public string[] Revisions(string user, string password)
        {
            var sx = new SprintDAL(user, password).SxServer;
            if (sx.GetType().Name != "SprintLegacyDAL") return new[] { "back end: " + sx.GetType().Name };
            var created = sx.CreateAndCheckout(new CreateAndCheckoutSxRequest { UserName = user, ProjectNames = new[] { "Soap-" + Guid.NewGuid().ToString("N") } });
            if (created == null) return null;
            var first = sx.Checkin(new CheckInSxRequest { UserName = user, BaselineRevision = created.NewBaselineRev, CheckoutRevision = created.CheckoutRev, CheckinComments = "wan links", CheckinLabel = "v1" });
            var co = sx.Checkout(new CheckoutSxRequest { UserName = user, BaseLineRevision = first.BaselineRevOut });
            var second = sx.Checkin(new CheckInSxRequest { UserName = user, BaselineRevision = first.BaselineRevOut, CheckoutRevision = co.CheckoutRevision, CheckinComments = "firewalls", CheckinLabel = "v2" });
            var revs = sx.GetRevisions(new SxGenericRequest { ProjectID = long.Parse(created.ArrProjectID.Single()) });
            return revs.TableResultXML.AsDataTable().Rows.Cast<DataRow>().Select(r => (string)r["COMMENT"]).ToArray();
        }

        /// <summary>Signs in, lets another session sign in with other credentials, then creates a project in the first.</summary>
        public bool CreatesAfterAnotherSignIn(string user, string password, string other, string otherPassword)
        {
            var sx = new SprintDAL(user, password).SxServer;
            new SprintDAL(other, otherPassword);
            return sx.CreateAndCheckout(new CreateAndCheckoutSxRequest { UserName = user, ProjectNames = new[] { "Soap-" + Guid.NewGuid().ToString("N") } }) != null;
        }
    }

    [Fact]
    public void CreateCheckInTwiceAndListRevisions_ThroughTheSoapBackEnd()
    {
        var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
        var server = new SprintServer.SprintServer(port, new Dictionary<string, string> { ["carol"] = "pw3" });
        server.Start();
        string dir = Path.Combine(Path.GetTempPath(), "sprintsoap" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        AppDomain domain = null;
        try
        {
            foreach (var f in Directory.GetFiles(Path.GetDirectoryName(typeof(SprintDAL).Assembly.Location)))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            // The legacy DAL checks db\files\favorites\Sprint\SERVERS.XML as written (on Linux one file name holding
            // backslashes), then loads it through a URI (backslashes read as folders): here both are written.
            string xml = $"<servers><uploadSettings revCtrlServerUrl=\"{server.BaseUrl}\" timeout=\"20000\" /></servers>";
            foreach (string servers in new[] { Path.Combine(dir, @"db\files\favorites\Sprint\SERVERS.XML"), Path.Combine(dir, "db", "files", "favorites", "Sprint", "SERVERS.XML") })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(servers));
                File.WriteAllText(servers, xml);
            }

            domain = AppDomain.CreateDomain("soap", null, new AppDomainSetup { ApplicationBase = dir });
            var run = (Run)domain.CreateInstanceAndUnwrap(typeof(Run).Assembly.FullName, typeof(Run).FullName);

            Assert.Equal(new[] { "firewalls", "wan links", "Created" }, run.Revisions("carol", "pw3"));
            Assert.Null(run.Revisions("carol", "wrong"));
            // A second session whose password is mistyped leaves the first one's credentials as they were.
            Assert.True(run.CreatesAfterAnotherSignIn("carol", "pw3", "carol", "mistyped"));
        }
        finally
        {
            if (domain != null) AppDomain.Unload(domain);
            server.Stop();
            try { Directory.Delete(dir, true); } catch { }
        }
    }
}
