/*
 * Drives the SharePoint project hooks against a test connector host. Publish copies the host's
 * SharePoint favourites into the runtime's favourites folder, opens a project and saves it while
 * scripted dialog handlers log in and press buttons. The tests then check the published versions
 * or the check-in status. Parallel runs are turned off because the tests share the host, its
 * folders and static application state.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ConnectorHostTests;
using ELTERIX.GARNOVEX.Foundation.SharePointForceMode;
using ZenneLia.desktop.ecm;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SharePointForceMode.Tests
{
    /// <summary>The host's project hooks (074) publishing to the SharePoint site of the runtime's favourites.</summary>
    public class ProjectEventsTests
    {
        /// <summary>
        /// Makes a symbolic link with ln -sfn, which replaces an earlier link of that name, and
        /// waits for ln to finish; only the link name is quoted, so a target must contain no
        /// blanks.
        /// </summary>
        private static void Link(string folder, string name, string target)
            => System.Diagnostics.Process.Start("ln", "-sfn " + target + " \"" + Path.Combine(folder, name) + "\"").WaitForExit();

        /// <summary>Saves a new project, which publishes it to SharePoint checked in; its id.</summary>
        private static int Publish(ConnectorHost host, string name)
        {
            // The runtime's favourites, as the connector names them (lower-casing the install folder's
            // path) and, through links to the same folders, as the hooks name them (in capitals).
            string favourites = Directory.CreateDirectory(Path.Combine(ConnectorHost.Bin, "db", "files", "favorites", "default")).FullName;
            File.WriteAllText(Path.Combine(favourites, "sharepoint.xml"), File.ReadAllText(host.SharePointXml));
            // Each link is made inside the folder made or linked just before it, so
            // DB/FILES/FAVORITES/Default/SharePoint.xml resolves to the same file as the
            // lower-case path.
            Link(ConnectorHost.Bin, "DB", "db");
            Link(Path.Combine(ConnectorHost.Bin, "db"), "FILES", "files");
            Link(Path.Combine(ConnectorHost.Bin, "db", "files"), "FAVORITES", "favorites");
            Link(Path.Combine(ConnectorHost.Bin, "db", "files", "favorites"), "Default", "default");
            Link(favourites, "SharePoint.xml", "sharepoint.xml");
            int project = host.Open(name);
            // The handlers act only inside this using block: the login form gets the SharePoint
            // password, the question is answered Publish, and message boxes get Yes when they
            // offer it and OK otherwise.
            using (var dialogs = new Dialogs()
                .On("SharePointConnector.FormLogin", form => Dialogs.SharePointLogin(form, ConnectorHost.SharePointPassword))
                .On("QuaraVo.ui.CustomQuestionMessageBoxWithoutCloseButton", form => Dialogs.Press(form, "Publish"))
                .On("MessageBoxForm", box => Dialogs.Press(box, box.Controls.OfType<Button>().Any(b => b.Text == "Yes") ? "Yes" : "OK")))
            {
                string err = "";
                // OnSaveProject must return true; err is its by-reference error text.
                Assert.True(ProjectEvents.OnSaveProject(project, name, 1, ref err));
            }
            return project;
        }

        [Fact]
        public void SavingANewProjectPublishesItToSharePoint()
        {
            ConnectorHost host = ConnectorHost.Instance;
            Publish(host, "Depot");
            // A first publish of a new project gives exactly one version, 1.0, of
            // Projects/Designs/<name>.xml.
            Assert.Equal(new[] { "1.0" }, host.SharePoint.VersionsOf("Projects/Designs/Depot.xml"));
        }

        [Fact]
        public void SaveAsOfACheckedInProjectGoesAhead()
        {
            int project = Publish(ConnectorHost.Instance, "Annex");
            string err = "";
            // Close and Save checks the project in.
            using (new Dialogs().On("QuaraVo.ui.FormUploadFiles", form => Dialogs.Press(form, "Check In")).On("MessageBoxForm", box => Dialogs.Press(box, "OK")))
                ProjectEvents.OnCloseProject(project, "Annex", true, ref err);
            // After the check-in, the application's status must be Publish, and Save As must then
            // be allowed.
            Assert.Equal(DxSharePointApplication.DxProjectStatus.Publish, DxSharePointApplication.Instance.ProjectSharePointStatus);
            Assert.True(ProjectEvents.OnBeforeSaveAsProject(project, "Annex", 0, ref err));
        }
    }
}
