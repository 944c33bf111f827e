using System.IO;
using System.Linq;
using System.Windows.Forms;
using ConnectorHostTests;
using ELTERIX.GARNOVEX.Foundation.SharePointForceMode;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SharePointForceMode.Tests
{
    /// <summary>The host's project hooks (074) publishing to the SharePoint site of the runtime's favourites.</summary>
    public class ProjectEventsTests
    {
        /// <summary>
        /// ln -sfn replaces an existing link on a rerun instead of creating a new link inside the
        /// folder it points to; the target is relative, so it resolves from the link's own folder.
        /// </summary>
        private static void Link(string folder, string name, string target)
            => System.Diagnostics.Process.Start("ln", "-sfn " + target + " \"" + Path.Combine(folder, name) + "\"").WaitForExit();

        [Fact]
        public void SavingANewProjectPublishesItToSharePoint()
        {
            ConnectorHost host = ConnectorHost.Instance;
            // The runtime's favourites, as the connector names them (lower-casing the install folder's
            // path) and, through links to the same folders, as the hooks name them (in capitals).
            string favourites = Directory.CreateDirectory(Path.Combine(ConnectorHost.Bin, "db", "files", "favorites", "default")).FullName;
            // The real folders and file must exist before the links to them are made.
            File.WriteAllText(Path.Combine(favourites, "sharepoint.xml"), File.ReadAllText(host.SharePointXml));
            // Each link is made inside a folder the previous step has already linked, so the
            // capitalised path resolves one level at a time: DB, then DB/FILES, and so on down to
            // SharePoint.xml.
            Link(ConnectorHost.Bin, "DB", "db");
            Link(Path.Combine(ConnectorHost.Bin, "db"), "FILES", "files");
            Link(Path.Combine(ConnectorHost.Bin, "db", "files"), "FAVORITES", "favorites");
            Link(Path.Combine(ConnectorHost.Bin, "db", "files", "favorites"), "Default", "default");
            Link(favourites, "SharePoint.xml", "sharepoint.xml");
            int project = host.Open("Depot");
            // Every dialog the hook raises is answered here; a dialog without a handler would
            // block the test.
            using (var dialogs = new Dialogs()
                .On("SharePointConnector.FormLogin", form => Dialogs.SharePointLogin(form, ConnectorHost.SharePointPassword))
                .On("QuaraVo.ui.CustomQuestionMessageBoxWithoutCloseButton", form => Dialogs.Press(form, "Publish"))
                .On("MessageBoxForm", box => Dialogs.Press(box, box.Controls.OfType<Button>().Any(b => b.Text == "Yes") ? "Yes" : "OK")))
            {
                string err = "";
                // The project is new on the site, so saving it publishes it as version 1.0.
                Assert.True(ProjectEvents.OnSaveProject(project, "Depot", 1, ref err));
            }
            Assert.Equal(new[] { "1.0" }, host.SharePoint.VersionsOf("Projects/Designs/Depot.xml"));
        }
    }
}
