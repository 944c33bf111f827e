/*
 * Checks rules the desktop connectors apply to a host project. An upload of a template, or of a
 * project in a network folder, is refused with a message box. A Word template with a project-name
 * bookmark and a header table is filled to make the config sets document. Each test copies the
 * sample Campus.xml into its own temp folder and opens it in the host. The logger gets a test log
 * before any connector code runs, the folder is deleted on Dispose, and parallel test runs are off
 * for the assembly.
 */
using System;
using System.IO;
using System.Linq;
using ConnectorHostTests;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Xunit;
using ZenneLia.desktop;
using ZenneLia.desktop.ecm;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZenneLia.desktop.Tests
{
    /// <summary>Rules the desktop connectors (171) apply to the host's projects before they reach a server.</summary>
    public class DesktopRulesTests : IDisposable
    {
        private readonly string _dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "desktop-" + Guid.NewGuid().ToString("N"))).FullName;

        public DesktopRulesTests()
        {
            JalreTix.ElterixLogger.InitManager(new TestLog());
        }

        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// Copies the sample project into a subfolder of the test folder under the given file name
        /// and returns the host's id for the opened project.
        /// </summary>
        private int Open(string folder, string file)
        {
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(_dir, folder)).FullName, file);
            File.Copy(Path.Combine(ConnectorHost.Bin, "Campus.xml"), path);
            return Host.HostMainFrame.IdOf(Host.HostMainFrame.OpenProject(path, false));
        }

        private string Upload(int project)
        {
            // Writes the connector settings file, with upload-only mode, a maximum upload size of
            // 10 and ShowGUI set to 1.
            string xml = Path.Combine(_dir, "DravoVex.xml");
            File.WriteAllText(xml, "<system><ECMSystem name=\"DravoVex\" /><Repository name=\"DravoVex\" /><TempfolderPath>DravoVexTemp</TempfolderPath>"
                + "<TargetURL>http://127.0.0.1:47312/central/</TargetURL><AssemblyPath>RalnoTor.dll</AssemblyPath><MaxUploadFileSize>10</MaxUploadFileSize>"
                + "<GroupAttributeName>.DravoVexECM</GroupAttributeName><ECMMode>uploadonly</ECMMode><DxToECM ShowGUI=\"1\" /></system>");
            // A second upload within two seconds of the last is ignored.
            System.Threading.Thread.Sleep(2100);
            // Every MessageBoxForm that opens is closed at once and its text is collected; Single
            // requires exactly one message.
            using (var dialogs = new Dialogs().On("MessageBoxForm", box => box.Close()))
            {
                // Upload returns false for both refused projects.
                Assert.False(DxDravoVexApplication.Instance.Upload(project, xml, 0));
                return dialogs.Messages.Single();
            }
        }

        [Fact]
        public void TheCloudRefusesATemplate()
        {
            // A .npt file in a folder named C: is refused as a template.
            Assert.Equal("NPT files cannot be saved to Solbetia Cloud.", Upload(Open("C:", "Campus.npt")));
        }

        [Fact]
        public void TheCloudRefusesAProjectOnANetworkPath()
        {
            // The same project saved as .xml in a folder named share is refused as lying on a
            // network drive.
            Assert.Equal("Project 'Campus' is located on a network drive and could not be saved to Solbetia Cloud.\nYou may copy the project to your local drive and try again.",
                Upload(Open("share", "Campus.xml")));
        }

        [Fact]
        public void TheConfigSetsDocumentIsMadeFromTheWordTemplate()
        {
            string template = Path.Combine(_dir, "ConfigSets.dotx");
            using (var doc = WordprocessingDocument.Create(template, WordprocessingDocumentType.Template))
            {
                doc.AddMainDocumentPart().Document = new Document(new Body(
                    new Paragraph(new BookmarkStart { Name = "ProjectName", Id = "1" }, new Run(new Text("name")), new BookmarkEnd { Id = "1" }),
                    new Table(new TableRow(new TableCell(new Paragraph(new Run(new Text("Config set")))),
                        new TableCell(new Paragraph(new Run(new Text("Access key")))), new TableCell(new Paragraph(new Run(new Text("Name"))))))));
            }
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(_dir, "appdata"));

            string made;
            Assert.True(new DxProject(Open("C:", "Campus.xml"), null).GenerateCiscoConfigSetsFileAsMSWord(template, out made));

            // The returned path uses backslashes, which are turned into '/' before the file is
            // opened.
            using (var doc = WordprocessingDocument.Open(made.Replace('\\', '/'), false))
            {
                Body body = doc.MainDocumentPart.Document.Body;
                // The ProjectName bookmark in the first paragraph is filled with the project's
                // name, Campus.
                Assert.Equal("Campus", body.Elements<Paragraph>().First().InnerText);
                // The host holds no CCW config sets for the project: the table keeps its header only.
                Assert.Single(body.Descendants<TableRow>());
            }
            Assert.EndsWith("Campus.DesignXpertCiscoConfigSet.doc", made);
        }
    }
}
