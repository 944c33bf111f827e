// The revisions and assignment dialogs (174) as the host runs them, against the Sprint stand-in started here on
// 127.0.0.1:18777 with three users of the data collection and two projects of alice's checked in twice. Run from
// the folder of NnetRevisionControl.dll, under a display (the dialogs wait for the user):
//   cd 174_NnetRevisionControl/bin/Debug/net48 && PASSWORD=secret csharp ../../../../tests/NnetRevisionControl.Tests/revision-control-jobs.csx
// PASSWORD=wrong shows the server's refusal. The host's `call` returns once the assignment dialog is shown, so the
// script then runs the message loop the host would run while it is up.
LoadAssembly("System.Windows.Forms.dll");
LoadAssembly("Host.exe");
LoadAssembly("../../../../stubs/SprintServer/bin/Debug/net48/SprintServer.exe");
using System.IO;

var server = new SprintServer.SprintServer(18777, new Dictionary<string, string> { { "alice", "secret" }, { "bob", "pw2" } });
server.AddUser("alice", "alice@example.com", "Alice Adams", "Manager");
server.AddUser("bob", "bob@example.com", "Bob Brown", "Engineer");
server.AddUser("carol", "carol@example.com", "Carol Clark", "Engineer");
server.Start();
foreach (var name in new[] { "Campus", "Data Center" })
{
    string[] ids; string co, rev;
    server.Store.CreateAndCheckout("alice", new[] { name }, out ids, out co, out rev);
    server.Store.Checkin("alice", rev, co, "core switches", "v1", out rev);
    server.Store.Checkout("alice", long.Parse(ids[0]), rev, out co);
    server.Store.Checkin("alice", rev, co, "access layer", "v2", out rev);
}
var folder = Directory.CreateDirectory("db/common");
File.WriteAllText("db/common/SprintHubDAL.config", "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"HubServerName\" value=\""
    + server.BaseUrl + "\"/><add key=\"Enable\" value=\"true\"/></appSettings></configuration>");

string project = "../../../../tests/DxAPI.Tests/Campus.xml", password = Environment.GetEnvironmentVariable("PASSWORD") ?? "secret";
string views = File.ReadAllText("../../../../tests/NnetRevisionControl.Tests/Views.xml");
string user = "<UserDetails><Name value=\"alice\"/><Email value=\"alice@example.com\"/><RoleName value=\"Manager\"/><Groups/></UserDetails>";
global::Host.Program.Main(new[] { project, "call", "NnetRevisionControl.dll", "NnetRevisionControl.NnetRevisionsInvoker", "InvokeRevisions",
    "alice", password, "1001", "1001|3", "session-1", "", "false", "false", "" });
global::Host.Program.Main(new[] { project, "call", "NnetRevisionControl.dll", "NnetRevisionControl.AssignmentInvoker", "InvokeAssignment",
    "alice", password, views, user, "http://127.0.0.1/files", "sites/dc", "" });
var dialog = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().FirstOrDefault();
if (dialog != null) System.Windows.Forms.Application.Run(dialog);
server.Stop();
