using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectorHostTests
{
    /// <summary>The host's connector objects (150) calling the connectors' desktop entries (171), with their dialogs answered.</summary>
    public class HostConnectorsTests
    {
        /// <summary>
        /// The singleton is shared by every test, so each test opens a project under its own name
        /// and checks file paths or records built from that name.
        /// </summary>
        private readonly ConnectorHost _host = ConnectorHost.Instance;
        /// <summary>
        /// These are the form type names that Dialogs.On matches the two login dialogs by.
        /// </summary>
        private const string SharePointLogin = "SharePointConnector.FormLogin", SalesforceLogin = "SalesforceConnectorDesktopUtils.Login.FormLogin";

        [Fact]
        public void ASharePointLoginWithAWrongPasswordIsRefused()
        {
            int project = _host.Open("Refused");
            // A handler is keyed by form type name, so only the login form and plain message boxes
            // are answered here. Disposing the Dialogs instance at the end of the using block ends
            // the answering.
            using (var dialogs = new Dialogs()
                .On(SharePointLogin, form => Dialogs.SharePointLogin(form, "wrong"))
                .On("MessageBoxForm", box => box.Close()))
            {
                // The wrong password makes the login entry return false instead of throwing. The
                // message box handler only closes the box, so its text is still recorded.
                Assert.False(ConnectorHost.Call("SharePointLogin", project, _host.SharePointXml));
                Assert.StartsWith("Login to SharePoint failed.", dialogs.Messages.Single());
            }
        }

        [Fact]
        public void APublishedProjectCheckedOutAndCheckedInAgainGetsANewVersion()
        {
            int project = _host.Open("Campus");
            // A message box that offers Yes gets Yes, which accepts questions such as the
            // check-out offer. Any other box gets OK.
            using (var dialogs = new Dialogs()
                .On(SharePointLogin, form => Dialogs.SharePointLogin(form, ConnectorHost.SharePointPassword))
                .On("QuaraVo.ui.CustomQuestionMessageBoxWithoutCloseButton", form => Dialogs.Press(form, "Publish"))
                .On("MessageBoxForm", box => Dialogs.Press(box, box.Controls.OfType<Button>().Any(b => b.Text == "Yes") ? "Yes" : "OK"))
                .On("QuaraVo.ui.FormUploadFiles", form =>
                {
                    // The repository box is cleared before OK so that no further window is left
                    // open after the upload.
                    Dialogs.Find<CheckBox>(form, c => c.Name == "checkBoxOpenRepository").Checked = false;
                    Dialogs.Press(form, "buttonOK");
                }))
            {
                Assert.True(ConnectorHost.Call("SharePointLogin", project, _host.SharePointXml));
                // The two false arguments are passed through to SharePointPublish unchanged.
                Assert.True(ConnectorHost.Call("SharePointPublish", project, _host.SharePointXml, false, false));
                // After the first publish, the design file has exactly one version.
                Assert.Equal(new[] { "1.0" }, _host.SharePoint.VersionsOf("Projects/Designs/Campus.xml"));

                // The device is renamed so that the check-in has a changed project to upload.
                Host.HostMainFrame.ProjectById(project).FindDevice("Edge").Name = "Edge router";
                Assert.True(ConnectorHost.Call("SharePointCheckIn", project, _host.SharePointXml));

                // The check-in adds a second major version, giving 1.0 then 2.0, and keeps the
                // first.
                Assert.Equal(new[] { "1.0", "2.0" }, _host.SharePoint.VersionsOf("Projects/Designs/Campus.xml"));
                // The publish confirmation is the question that the Yes branch of the message box
                // handler answered.
                Assert.Contains("Project 'Campus' was successfully published.\nDo you want to check out the project file for editing?", dialogs.Messages);
                Assert.Contains("Synchronization with SharePoint completed successfully", dialogs.Messages);
            }
        }

        [Fact]
        public void ADiscardedCheckOutLeavesThePublishedVersionAndItsHistory()
        {
            int project = _host.Open("Branch");
            // The versions dialog is closed inside its handler, so the rows are copied out here to
            // be checked after the session ends.
            string[] versions = null;
            using (var dialogs = new Dialogs()
                .On(SharePointLogin, form => Dialogs.SharePointLogin(form, ConnectorHost.SharePointPassword))
                .On("QuaraVo.ui.CustomQuestionMessageBoxWithoutCloseButton", form => Dialogs.Press(form, "Publish"))
                .On("MessageBoxForm", box => Dialogs.Press(box, box.Controls.OfType<Button>().Any(b => b.Text == "Yes") ? "Yes" : "OK"))
                .On("QuaraVo.ui.FormECMVersions", form =>
                {
                    // Only the first column of each row is read, which holds the version label.
                    versions = Dialogs.Find<DataGridView>(form).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + "").ToArray();
                    form.Close();
                }))
            {
                // Session is given every step as one comma-separated list. The last step opens the
                // versions dialog that is answered above.
                Assert.True(ConnectorHost.Call("Session", project, _host.SharePointXml, "SharePointLogin,SharePointPublish,SharePointDiscardCheckOut,SharePointVersionHistory"));
            }
            // Discarding the check-out leaves the history at the single published version.
            Assert.Equal(new[] { "1.0" }, versions);
            Assert.Equal(new[] { "1.0" }, _host.SharePoint.VersionsOf("Projects/Designs/Branch.xml"));
        }

        [Fact]
        public void TheCloudUploadSavesTheProjectAsANewPackage()
        {
            int project = _host.Open("Cloud");
            // The cloud flow shows no login form; only its final message box is answered.
            using (var dialogs = new Dialogs().On("MessageBoxForm", box => Dialogs.Press(box, "OK")))
            {
                Assert.True(ConnectorHost.Call("CloudUpload", project, _host.DravoVexXml));
                Assert.Equal(new[] { "Synchronization with DravoVex completed successfully" }, dialogs.Messages);
            }
            // The package is expected in the folder that holds Drive, under cloud, the project
            // name and 1.
            string package = Path.Combine(Path.GetDirectoryName(_host.Drive), "cloud", "Cloud", "1");
            Assert.True(File.Exists(Path.Combine(package, "package.zip")));
        }

        [Fact]
        public void AProjectLinkedToAnOpportunityIsShownSynchronisedWithItsFileAttachedAndDetached()
        {
            var sf = _host.Salesforce;
            // Two opportunities share one account, so the link dialog must pick Store rollout by
            // name rather than take the first record.
            string account = sf.Insert("Account", new Dictionary<string, string> { { "Name", "Acme Retail" } });
            sf.Insert("Opportunity", new Dictionary<string, string> { { "Name", "Campus refresh" }, { "StageName", "Prospecting" }, { "AccountId", account } });
            string opportunity = sf.Insert("Opportunity", new Dictionary<string, string> { { "Name", "Store rollout" }, { "StageName", "Prospecting" }, { "AccountId", account } });
            int project = _host.Open("Retail");
            string[] details = null;
            using (var dialogs = new Dialogs()
                .On(SalesforceLogin, form => Dialogs.SalesforceLogin(form, ConnectorHost.SalesforcePassword))
                .On("SalesforceConnectorDesktopUtils.Link.FormLink", form => Dialogs.LinkRecord(form, "Store rollout"))
                .On("QuaraVo.ui.FormEntityDetails", form =>
                {
                    // Each details row is rendered as "label: value" from the first two columns of
                    // the list view.
                    details = Dialogs.Find<ListView>(form).Items.Cast<ListViewItem>().Select(i => i.Text + ": " + i.SubItems[1].Text).ToArray();
                    form.Close();
                })
                .On("MessageBoxForm", box => Dialogs.Press(box, box.Controls.OfType<Button>().Any(b => b.Text == "Yes") ? "Yes" : "OK"))
                .On("QuaraVo.ui.FormUploadFiles", form =>
                {
                    Dialogs.Find<CheckBox>(form, c => c.Name == "checkBoxOpenRepository").Checked = false;
                    Dialogs.Press(form, "buttonOK");
                }))
            {
                // The text after the colon in SalesforceLink names the object type to link to.
                Assert.True(ConnectorHost.Call("Session", project, _host.SalesforceXml,
                    "SalesforceLogin,SalesforceLink:Opportunity,SalesforceShowDetails,SalesforceSynchronize,SalesforceDetach"));
                // The first message recorded is the link confirmation, which comes before the
                // synchronize and detach messages.
                Assert.Equal("Link project 'Retail' to Opportunity 'Store rollout'?", dialogs.Messages.First());
            }
            // The details show the linked opportunity's Id and Name, and its account's name as
            // Customer.
            Assert.Equal(new[] { "Opportunity Id: " + opportunity, "Opportunity Name: Store rollout", "Customer: Acme Retail" }, details);
            // Synchronize attached exactly one file, parented to the linked opportunity.
            Assert.Equal(opportunity, sf.Records("Attachment").Single().Fields["ParentId"]);
            Assert.Equal("Designed in DesignXpert", sf.Records("Opportunity").Single(r => r.Fields["Id"] == opportunity).Fields["Description"]);
            // After detach, a missing BaseObjectType attribute and an empty one both compare as
            // "".
            Assert.Equal("", Host.HostProjectAttributes.Find(Host.HostMainFrame.ProjectById(project), "BaseObjectType")?.Value ?? "");
        }

        [Fact]
        public void ASalesforceLoginWithAWrongPasswordIsRefused()
        {
            // The project has its own name, so the refusal runs on a fresh project rather than on
            // one already logged in.
            int project = _host.Open("Refused by Salesforce");
            using (var dialogs = new Dialogs()
                .On(SalesforceLogin, form => Dialogs.SalesforceLogin(form, "wrong"))
                .On("MessageBoxForm", box => box.Close()))
            {
                Assert.False(ConnectorHost.Call("SalesforceLogin", project, _host.SalesforceXml));
                // The failure text is followed by a newline and then the resource text looked up
                // under SF_LOGIN_FAILED_MESSAGE.
                Assert.Equal(new[] { "Login to salesforce.com failed.\n" + RenveRix.common.Helper.Instance.GetResourceKey("SF_LOGIN_FAILED_MESSAGE") }, dialogs.Messages);
            }
        }

        [Fact]
        public void TheHostProgramUpgradesAnOlderSalesforceXml()
        {
            string xml = Path.Combine(_host.Drive, "Salesforce.old.xml");
            // The current Salesforce XML is rewritten into an older shape. The assembly path moves
            // into the Repository element as SFRepository.dll. The first DxFile becomes readonly
            // with upload="1". An empty protectedContent element is added.
            File.WriteAllText(xml, File.ReadAllText(_host.SalesforceXml).Replace("<AssemblyPath>SalesforceConnector.dll</AssemblyPath>", "")
                .Replace("<Repository name=\"salesforce.com\" />", "<Repository name=\"salesforce.com\"><AssemblyPath>SFRepository.dll</AssemblyPath></Repository>")
                .Replace("<DxFile mode=\"Mandatory\">", "<DxFile mode=\"readonly\" upload=\"1\">").Replace("</system>", "<protectedContent value=\"\" /></system>"));
            string project = Path.Combine(ConnectorHost.Bin, "Campus.xml");

            // The host's command line invokes SalesforceUpgradeXml in ElterixConnectors.dll with
            // the argument 1 and the path of the old file. It uses Campus.xml as the project, and
            // an exit code of 0 means success.
            Assert.Equal(0, Host.Program.Main(new[] { project, "call", Path.Combine(ConnectorHost.Bin, "ElterixConnectors.dll"), "HostConnectors", "SalesforceUpgradeXml", "1", xml }));

            var doc = System.Xml.Linq.XDocument.Load(xml);
            Assert.Equal("SalesforceConnector.dll", (string)doc.Root.Element("Repository").Element("AssemblyPath"));
            // The readonly DxFile comes back as Mandatory and the second stays Hidden.
            Assert.Equal(new[] { "Mandatory", "Hidden" }, doc.Descendants("DxFile").Select(f => (string)f.Attribute("mode")));
            Assert.Null(doc.Descendants("DxFile").First().Attribute("upload"));
            // The rewritten protectedContent value must match the content hash of the upgraded
            // file itself.
            Assert.Equal(RenveRix.common.Helper.Instance.ComputeContentHash(xml), (string)doc.Root.Element("protectedContent").Attribute("value"));
        }
    }
}
