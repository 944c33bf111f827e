/*
 * Starts a local Sprint server with two accounts on a free loopback port and writes the config
 * that makes SprintDAL use the Hub REST connector. Tests then create projects, check in and out,
 * list revisions and check the status of refused calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Solbetia.Hub.Sprint.Connector;
using Solbetia.Hub.Sprint.Connector.Common;
using Solbetia.Hub.Sprint.SalesXpert.Models;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests;
using Solbetia.Hub.Sprint.SalesXpert.Models.SxRequests.RevisionsWS;
using Xunit;

// SprintDAL picks the Hub REST back end (046 ApiClient) when db/common/SprintHubDAL.config beside the
// connector enables it; here it points at the Sprint stand-in on 127.0.0.1.
public class SprintDalTests : IDisposable
{
    /// <summary>
    /// Held in a static field so one server and one config serve every test of the class.
    /// </summary>
    static readonly SprintServer.SprintServer Server = StartServer();

    static SprintServer.SprintServer StartServer()
    {
        // Binding to port 0 lets the system pick a free port; the listener is stopped so the
        // server can take it.
        var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
        // Two accounts: the second lets one test act as a different user.
        var server = new SprintServer.SprintServer(port, new Dictionary<string, string> { ["alice"] = "secret", ["bob"] = "pw2" });
        server.Start();
        // db/common beside the connector assembly is where SprintDAL reads SprintHubDAL.config.
        string dir = Path.Combine(Path.GetDirectoryName(typeof(SprintDAL).Assembly.Location), "db", "common");
        Directory.CreateDirectory(dir);
        // Enable=true selects the REST back end; HubServerName points it at this server.
        File.WriteAllText(Path.Combine(dir, "SprintHubDAL.config"),
            "<?xml version=\"1.0\"?><configuration><appSettings>" +
            $"<add key=\"HubServerName\" value=\"{server.BaseUrl}\"/><add key=\"TimeOut\" value=\"20000\"/>" +
            "<add key=\"AcceptGzipEncoding\" value=\"true\"/><add key=\"Enable\" value=\"true\"/></appSettings></configuration>");
        return server;
    }

    /// <summary>
    /// Nothing per test to release; the server and config outlive each test.
    /// </summary>
    public void Dispose() { }

    [Fact]
    public void CreateCheckInTwiceAndListRevisions_ThroughTheHubBackEnd()
    {
        var sx = new SprintDAL("alice", "secret").SxServer;
        // Confirms the config took effect and the REST connector was chosen.
        Assert.IsType<Solbetia.Hub.Sprint.Connector.DAL.HubDAL.SprintConnector>(sx);

        var created = sx.CreateAndCheckout(new CreateAndCheckoutSxRequest { UserName = "alice", ProjectNames = new[] { "Campus-" + Guid.NewGuid().ToString("N") } });
        // On failure the status's user message, if any, is shown with the assertion.
        Assert.True(created.ReturnValue, created.SxResponseStatus?.UserMessge);
        // Creating one project returns exactly one project id, used by the later calls.
        long id = long.Parse(created.ArrProjectID.Single());

        // The first check-in uses the baseline and checkout revisions that create-and-checkout
        // returned.
        var first = sx.Checkin(new CheckInSxRequest { UserName = "alice", BaselineRevision = created.NewBaselineRev, CheckoutRevision = created.CheckoutRev, CheckinComments = "core switches", CheckinLabel = "v1" });
        Assert.True(first.ReturnValue, first.SxResponseStatus?.UserMessge);

        // Checking out from the first check-in's baseline gives the checkout revision the second
        // check-in needs.
        var co = sx.Checkout(new CheckoutSxRequest { UserName = "alice", ProjectID = id, BaseLineRevision = first.BaselineRevOut });
        Assert.True(co.ReturnValue, co.SxResponseStatus?.UserMessge);
        var second = sx.Checkin(new CheckInSxRequest { UserName = "alice", BaselineRevision = first.BaselineRevOut, CheckoutRevision = co.CheckoutRevision, CheckinComments = "access layer", CheckinLabel = "v2" });
        Assert.True(second.ReturnValue, second.SxResponseStatus?.UserMessge);

        var revs = sx.GetRevisions(new SxGenericRequest { ProjectID = id });
        Assert.True(revs.ReturnValue);
        DataTable table = revs.TableResultXML.AsDataTable();
        // Revisions come newest first, and the project's creation is listed as a revision with
        // comment "Created".
        Assert.Equal(new[] { "access layer", "core switches", "Created" }, table.Rows.Cast<DataRow>().Select(r => (string)r["COMMENT"]));
        // The newest row's REVISION_ID is the baseline the second check-in returned.
        Assert.Equal(second.BaselineRevOut, table.Rows[0]["REVISION_ID"]);
    }

    [Fact]
    public void CheckinOnAnotherUsersCheckout_IsRefusedWithItsStatus()
    {
        var alice = new SprintDAL("alice", "secret").SxServer;
        var created = alice.CreateAndCheckout(new CreateAndCheckoutSxRequest { UserName = "alice", ProjectNames = new[] { "Branch-" + Guid.NewGuid().ToString("N") } });
        var bob = new SprintDAL("bob", "pw2").SxServer;

        // Bob checks in on a checkout that belongs to alice.
        var res = bob.Checkin(new CheckInSxRequest { UserName = "bob", BaselineRevision = created.NewBaselineRev, CheckoutRevision = created.CheckoutRev });

        Assert.False(res.ReturnValue);
        // The refusal is reported in the response status, not thrown.
        Assert.Equal(SxDetailedActionStatusEnum.CheckinFail_NotCheckedout, res.SxResponseStatus.DetailedActionStatus);
    }

    [Fact]
    public void WrongPassword_IsRefused()
    {
        // Building SprintDAL with a wrong password does not throw; the first call reports the
        // failure.
        var sx = new SprintDAL("alice", "wrong").SxServer;

        var res = sx.CreateAndCheckout(new CreateAndCheckoutSxRequest { UserName = "alice", ProjectNames = new[] { "Nope" } });

        Assert.False(res.ReturnValue);
        Assert.Equal(SxActionStatusEnum.Fail, res.SxResponseStatus.ActionStatus);
        Assert.Equal("Invalid user name or password.", res.SxResponseStatus.UserMessge);
    }
}
