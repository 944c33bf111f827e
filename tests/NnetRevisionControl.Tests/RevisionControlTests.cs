/*
 * Each test builds its own project on one shared in-process REST server, then drives the revisions
 * dialog, the assignment dialog or AssignmentLogic directly. It checks the results against the
 * server. Project suffixes a random string to every name, so tests never meet each other's data on
 * the shared store. AsUser runs a UI call while a timer answers its dialogs and message boxes.
 * Tests run one at a time because the server, the host, Application.OpenForms and
 * HostAdvisors.Opened are process-wide.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Host;
using NnetRevisionControl;
using Solbetia.Hub.Sprint.Connector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The revisions and assignment dialogs as the host invokes them, over the Sprint stand-in on 127.0.0.1 (REST back
// end, db/common/SprintHubDAL.config beside the connector, here pointed at the port the tests' stand-in took; the
// assignment views and the signed-in user are the project's, Campus.xml). A timer plays the user: it clicks the dialog's buttons
// and closes message boxes, keeping their text.
public class RevisionControlTests
{
    /// <summary>
    /// A static initializer runs once for the class, so every test talks to this one server and its
    /// store.
    /// </summary>
    static readonly SprintServer.SprintServer Server = StartServer();
    static readonly string ProjectFile = Path.Combine(Path.GetDirectoryName(typeof(RevisionControlTests).Assembly.Location), "Campus.xml");
    /// <summary>
    /// The project's Views element is kept as XML text; Xml() parses it again wherever an
    /// XmlDocument is needed.
    /// </summary>
    static readonly string Views = System.Xml.Linq.XDocument.Load(ProjectFile).Root.Element("Views").ToString();

    static SprintServer.SprintServer StartServer()
    {
        // Port 0 lets the OS choose a free loopback port; the listener stops at once so the server
        // can bind that port itself.
        var l = new TcpListener(IPAddress.Loopback, 0); l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port; l.Stop();
        // Only the first two accounts get passwords here; the third is used only as an assignee.
        var server = new SprintServer.SprintServer(port, new Dictionary<string, string> { ["alice"] = "secret", ["bob"] = "pw2" });
        server.AddUser("alice", "alice@example.com", "Alice Adams", "Manager");
        server.AddUser("bob", "bob@example.com", "Bob Brown", "Engineer");
        server.AddUser("carol", "carol@example.com", "Carol Clark", "Engineer");
        server.Start();
        // The connector's config goes under db/common beside its assembly; CreateDirectory does
        // nothing if the folder already exists.
        string dir = Path.Combine(Path.GetDirectoryName(typeof(SprintDAL).Assembly.Location), "db", "common");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "SprintHubDAL.config"),
            "<?xml version=\"1.0\"?><configuration><appSettings>" +
            $"<add key=\"HubServerName\" value=\"{server.BaseUrl}\"/><add key=\"TimeOut\" value=\"20000\"/><add key=\"Enable\" value=\"true\"/>" +
            "</appSettings></configuration>");
        NativeHost.Start();
        return server;
    }

    /// <summary>A project of alice's, checked in twice; its id, and the revision "access layer" (the newest).</summary>
    static long Project(string name, out string newest)
    {
        string[] ids; string co, baseline;
        // The 6-character suffix from a new Guid gives each call its own project, e.g.
        // "Campus-3f9a1c".
        Server.Store.CreateAndCheckout("alice", new[] { name + "-" + Guid.NewGuid().ToString("N").Substring(0, 6) }, out ids, out co, out baseline);
        // The out parameter replaces baseline with the revision of this first check-in.
        Server.Store.Checkin("alice", baseline, co, "core switches", "v1", out baseline);
        // A second checkout, against the new baseline, is needed before the project can be checked
        // in again.
        Server.Store.Checkout("alice", long.Parse(ids[0]), baseline, out co);
        // This second check-in is the newest revision, and its id leaves through newest.
        Server.Store.Checkin("alice", baseline, co, "access layer", "v2", out newest);
        return long.Parse(ids[0]);
    }

    /// <summary>
    /// An empty email gives a user with no address, as the no-email test needs.
    /// </summary>
    static string User(string name, string email, string role) =>
        $"<UserDetails><Name value=\"{name}\"/><Email value=\"{email}\"/><RoleName value=\"{role}\"/><Groups/></UserDetails>";

    /// <summary>Runs the job while a timer hands each open dialog to the user; message boxes are closed, their text kept.</summary>
    static T AsUser<T>(Func<T> job, Action<Form> user, List<string> messages)
    {
        // A Windows Forms timer ticks on the UI thread through the message loop, so it acts only
        // while the job pumps messages, such as inside a modal dialog.
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            // The list is copied first because closing a form while enumerating OpenForms would
            // change the collection.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                if (f.GetType().Name == "MessageBoxForm")
                {
                    // The message text comes from a non-public field of the message box form, read
                    // by reflection before the form is closed.
                    messages.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
                    f.Close();
                }
                else if (f.Visible) user(f);
        };
        timer.Start();
        // Disposing in finally stops the timer even when the job throws.
        try { return job(); }
        finally { timer.Dispose(); }
    }

    /// <summary>
    /// Searches nested controls too; Single throws unless exactly one control has that name.
    /// </summary>
    static void Click(Form f, string button) => ((Button)f.Controls.Find(button, true).Single()).PerformClick();

    [Fact]
    public void RevisionsDialog_ViewOpensTheNewestRevisionInAnAdvisor()
    {
        string newest;
        long id = Project("Campus", out newest);
        string xml = "";
        var messages = new List<string>();

        // The response XML comes back through the ref argument.
        bool ok = AsUser(() => NnetRevisionsInvoker.InvokeRevisions("alice", "secret", id.ToString(), "", "", "", false, false, ref xml),
            f => Click(f, "m_btnView"), messages);

        Assert.True(ok);
        Assert.Equal("<revisionControlResponse status=\"SUCCEED\" />", xml);
        Assert.Empty(messages);
        // Last() is this test's advisor, since tests run one at a time.
        HostAdvisor advisor = HostAdvisors.Opened.Last();
        Assert.Equal(newest, advisor.RevisionId);
        Assert.True(advisor.ReadOnly);
    }

    [Fact]
    public void RevisionsDialog_WrongPassword_ShowsTheServerRefusalAndOpensEmpty()
    {
        string newest;
        long id = Project("Branch", out newest);
        string xml = "";
        var messages = new List<string>();
        int advisors = HostAdvisors.Opened.Count;

        bool ok = AsUser(() => NnetRevisionsInvoker.InvokeRevisions("alice", "wrong", id.ToString(), "", "s1", "", false, false, ref xml),
            f => Click(f, "btnCancel"), messages);

        Assert.True(ok);
        Assert.Contains("Server response: Invalid user name or password.", messages);
        // An unchanged count shows the refused sign-in opened no advisor.
        Assert.Equal(advisors, HostAdvisors.Opened.Count);
    }

    [Fact]
    public void AssignmentThroughTheHost_AssignsAProjectAndTheServerKeepsIt()
    {
        string newest;
        long id = Project("Data Center", out newest);
        var messages = new List<string>();

        int rc = AsUser(() => Host.Program.Main(new[] { ProjectFile, "assignment", typeof(AssignmentInvoker).Assembly.Location, "alice", "secret", "http://127.0.0.1/files", "sites/dc", "" }), f =>
        {
            var grid = (Infragistics.Win.UltraWinGrid.UltraGrid)f.Controls.Find("ultraGrid1", true).Single();
            // The row is found by ENTITY_ID equal to the project id; the unboxed int is widened to
            // long for the comparison.
            var cell = grid.Rows.Cast<Infragistics.Win.UltraWinGrid.UltraGridRow>().Single(r => (int)r.Cells["ENTITY_ID"].Value == id).Cells["ASSIGNMENT"];
            cell.Activate();
            cell.Value = "bob@example.com";
            Click(f, "okButton");
        }, messages);

        Assert.Equal(0, rc);
        Assert.Empty(messages);
        // A fresh AssignmentLogic reloads the task list from the server, proving the edit made in
        // the dialog was stored there.
        var alice = new AssignmentLogic("alice", "secret", Xml(Views), Xml(User("alice", "alice@example.com", "Manager")), "http://127.0.0.1/files", "sites/dc");
        string err;
        Assert.True(alice.GetTaskList(new Control(), "NON-VAS", out err), err);
        Assert.Equal("bob@example.com", alice.m_dt.Rows.Find(id)["ASSIGNMENT"]);
    }

    [Fact]
    public void ApplyChanges_OnATaskAnotherUserAssignedMeanwhile_ReturnsItAsAConflict()
    {
        string newest, err, msg;
        long id = Project("Warehouse", out newest);
        var ctrl = new Control();
        var alice = new AssignmentLogic("alice", "secret", Xml(Views), Xml(User("alice", "alice@example.com", "Manager")), "", "");
        var bob = new AssignmentLogic("bob", "pw2", Xml(Views), Xml(User("bob", "bob@example.com", "Manager")), "", "");
        Assert.True(alice.GetTaskList(ctrl, "UNASSIGNED", out err), err);
        Assert.True(bob.GetTaskList(ctrl, "UNASSIGNED", out err), err);
        DataTable conflicts;

        // The second account assigns the task first, so the server's latest value is the third
        // account's address.
        bob.m_dt.Rows.Find(id)["ASSIGNMENT"] = "carol@example.com";
        Assert.True(bob.ApplyChanges(ctrl, "UNASSIGNED", false, out msg, out err, out conflicts), err);
        alice.m_dt.Rows.Find(id)["ASSIGNMENT"] = "bob@example.com";
        // The first account's table still holds the value from before that change, so its edit is
        // reported as a conflict instead of being applied.
        alice.ApplyChanges(ctrl, "UNASSIGNED", false, out msg, out err, out conflicts);

        DataRow conflict = conflicts.Rows.Cast<DataRow>().Single();
        // A conflict row pairs the server's latest value with the value this user tried to send.
        Assert.Equal(new object[] { "ASSIGNMENT", "carol@example.com", "bob@example.com", "Outside the assignment scope." },
            new[] { conflict["COLUMN_NAME"], conflict["LATEST_DATA"], conflict["USER_DATA"], conflict["ACTION"] });
        Assert.Equal(AssignmentLogic.ADDITIONAL_INFO_MSG, msg);
    }

    [Fact]
    public void ApplyChanges_TheServerRefusesTheUpdate_KeepsTheEditsToSendAgain()
    {
        string newest, err, msg;
        long id = Project("Lab", out newest);
        var ctrl = new Control();
        var alice = new AssignmentLogic("alice", "secret", Xml(Views), Xml(User("alice", "alice@example.com", "Manager")), "", "");
        Assert.True(alice.GetTaskList(ctrl, "UNASSIGNED", out err), err);
        // The same grid, now sent with a password the server no longer accepts.
        var refused = new AssignmentLogic("alice", "changed", Xml(Views), Xml(User("alice", "alice@example.com", "Manager")), "", "") { m_dt = alice.m_dt };
        DataTable conflicts;

        refused.m_dt.Rows.Find(id)["ASSIGNMENT"] = "bob@example.com";

        Assert.False(refused.ApplyChanges(ctrl, "UNASSIGNED", false, out msg, out err, out conflicts));
        Assert.True(refused.GetIsChanged());
        Assert.True(alice.ApplyChanges(ctrl, "UNASSIGNED", false, out msg, out err, out conflicts), err);
        // The NON-VAS list is reloaded from the server to confirm the resent assignment was kept.
        Assert.True(alice.GetTaskList(ctrl, "NON-VAS", out err), err);
        Assert.Equal("bob@example.com", alice.m_dt.Rows.Find(id)["ASSIGNMENT"]);
    }

    [Fact]
    public void AssignmentDialog_UserWithoutAnEmail_IsToldTheActionFailed()
    {
        var messages = new List<string>();

        // The user callback does nothing, so the dialog stays open after the call and is closed by
        // hand on the next line.
        bool shown = AsUser(() => AssignmentInvoker.InvokeAssignment("alice", "secret", Views, User("alice", "", "Manager"), "", "", ""), f => { }, messages);
        Application.OpenForms.OfType<Assignment>().Single().Close();

        Assert.True(shown);
        Assert.Contains(AssignmentLogic.NO_EMAIL_MSG, messages);
    }

    static XmlDocument Xml(string text)
    {
        var doc = new XmlDocument();
        doc.LoadXml(text);
        return doc;
    }
}
