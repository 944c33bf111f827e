/*
 * Exercises the connector forms directly, without a live connection. It covers the upload progress
 * form fed from another thread, the upload dialog's file list and version, the versions grid, the
 * metadata grid, the reports tree, the customizer wait window and the XML generators. Each case
 * gets its own temp folder and a TestContext built from a generated system XML with a loopback
 * address and a project file path. Controls are looked up by name through Find. The cases run one
 * at a time because they share static form state and the set of open forms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using QuaraVo.ui;
using QuaraVo.ui.customizer;
using RenveRix.common;
using RenveRix.common.interfaces;
using Xunit;
using Consts = RenveRix.common.Consts;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ConnectorTests
{
    /// <summary>The shared connector forms: upload, progress, versions and metadata.</summary>
    public class QuaraVoTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "qv-" + Guid.NewGuid().ToString("N"));
        private readonly TestContext _ctx;

        public QuaraVoTests()
        {
            Directory.CreateDirectory(_dir);
            // The system XML is written into the case's folder, and the project file path points
            // to Campus.npz in that folder.
            _ctx = new TestContext(SystemXml.SharePoint("http://127.0.0.1:1/sites/design", _dir), Path.Combine(_dir, "Campus.npz"), null);
        }

        public void Dispose() { Directory.Delete(_dir, true); }

        /// <summary>
        /// Searches every descendant. Single throws when no control or more than one control has
        /// the name, so a wrong or repeated name fails the case.
        /// </summary>
        private static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>
        /// Every message reports a total of 4 steps and differs only in state and text.
        /// </summary>
        private static SyncProgressMessage Msg(SyncProgressState state, string text) => new SyncProgressMessage(text, "Synchronize", state, 4, "salesforce.com", Consts.ConnectorType.CRM);

        [Fact]
        public void TheProgressFormCountsTheStepsTheSynchronizerReportsFromItsThread()
        {
            using (FormUploadProgress form = new FormUploadProgress(_ctx, "salesforce.com", 4, Consts.ConnectorType.CRM, null))
            {
                form.Show();
                Thread sync = new Thread(() =>
                {
                    SyncProgressObserver observer = form.ProgressObserver;
                    observer.UpdateProgress(Msg(SyncProgressState.Initialize, "Saving the project..."));
                    observer.UpdateProgress(Msg(SyncProgressState.InProgress, "Updating fields"));
                    observer.UpdateProgress(Msg(SyncProgressState.InProgress, ""));
                    observer.UpdateProgress(Msg(SyncProgressState.InProgress, "Attaching Campus.npz"));
                });
                // The observer is called from a worker thread. The main thread pumps DoEvents
                // until that thread ends, so updates marshalled to the form get handled.
                sync.Start();
                while (sync.IsAlive) System.Windows.Forms.Application.DoEvents();

                Assert.Equal("Synchronization with salesforce.com in progress, please wait...", Find<Label>(form, "labelWait").Text);
                // Of the three in-progress messages only two are counted. So the label reads 2 of
                // 4 and the bar shows 2/4 = 50 percent.
                Assert.Equal("Attaching Campus.npz  (2 of 4 steps)", Find<Label>(form, "labelAction").Text);
                Assert.Equal(50, Find<ProgressBar>(form, "progressBarUpload").Value);
            }
        }

        [Fact]
        public void TheUploadDialogHandsOnOnlyTheTickedFilesAndTheChosenVersion()
        {
            // Adds a document-report file option before the closing DxToECM tag, so the dialog has
            // a report besides the project file.
            File.WriteAllText(_ctx.SystemXmlPath, File.ReadAllText(_ctx.SystemXmlPath).Replace("</DxToECM>", @"
    <DxFile mode=""Default"">
      <Option template=""Bill of materials.docx"" description=""Bill of materials"" type=""Document Report"" />
      <ObjectMapping SourceObjName=""Bill of materials"" SourceObjType=""Report"" calc=""DocumentReport"" action=""Upload"" TargetObj="""" TargetField="""" />
    </DxFile>
  </DxToECM>"));
            FilesUploadDialogModel model = new FilesUploadDialogModel
            {
                _context = _ctx, ConnectorType = Consts.ConnectorType.ECM, CloudSystemName = "SharePoint", BaseObjectName = "",
                ValidStoragesForSpecificObject = new List<string>(), Storages = new Dictionary<string, string>(),
                ListFieldsMetadata = new Dictionary<string, ListColumnMetadata>(), EcmTitleFieldName = "", CloudGroupAttrName = ".SharePointECM",
                CheckInTypes = new List<Consts.CheckInType> { Consts.CheckInTypes.Minor, Consts.CheckInTypes.Major },
                CurrentPriceBook = "", DefaultStorage = ""
            };
            using (FormUploadFiles form = new FormUploadFiles(model))
            {
                // Adds each DxFile the XML lists, then the auxiliary files; the asserts after this
                // show which of them come out ticked.
                foreach (RenveRix.common.xml.DxToSystem.DXFile file in new RenveRix.common.xml.ECMXml(_ctx.SystemXmlPath).DxToECM.DxFiles)
                    form.AddFile(file);
                form.AddAuxiliaryFiles();

                SyncInfo info = form.SyncInfo;
                // Only the project file is handed on; the report option added above is not ticked.
                Assert.Equal(new[] { "Project File" }, info.FilesToUpload.Values.ToArray());
                Assert.Equal(1, info.NumSelectedFiles);
                // Major is chosen even though Minor comes first in CheckInTypes.
                Assert.Equal(Consts.CheckInTypes.Major.DisplayName, info.VersionType);
            }
        }

        /// <summary>
        /// GetVersions appends the stored list to the one passed in. The operations the form should
        /// not use throw NotSupportedException, so a call to one fails the case.
        /// </summary>
        private class Versions : IECMVersionsHelper
        {
            public List<Consts.ECMVersionInfo> Stored = new List<Consts.ECMVersionInfo>();
            public bool GetVersions(string filePath, string listName, ref List<Consts.ECMVersionInfo> versions, ref string errMsg, ref Consts.ReturnCode rc)
            {
                versions.AddRange(Stored);
                return true;
            }
            public bool CheckVersioningEnabled(string rootUrl, string listName, ref string errMsg, ref Consts.ReturnCode rc) => true;
            public bool DeleteVersion(string filePath, string listName, string version, ref string errMsg, ref Consts.ReturnCode rc) => throw new NotSupportedException();
            public bool RestoreVersion(string filePath, string listName, string version, ref string newVersion, ref string errMsg, ref Consts.ReturnCode rc) => throw new NotSupportedException();
            public bool DownloadVersion(string filePath, string listName, string version, string destination, ref string errMsg, ref Consts.ReturnCode rc) => throw new NotSupportedException();
            public bool InitStatusAttribute() => true;
            public bool CheckOut(bool toDownloadLatestVersion, ref string downloadFilePath, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc) => throw new NotSupportedException();
            public bool SetStatusAttribute(Consts.ECMFileInfo status) => true;
        }

        [Fact]
        public void TheVersionsFormListsTheNewestVersionFirst()
        {
            // Versions 3.0 and 2.0 share a timestamp, and 3.0 is added first. So their order in
            // the grid cannot come from the time alone.
            DateTime day = new DateTime(2024, 3, 1, 9, 0, 0);
            Versions versions = new Versions();
            versions.Stored.Add(new Consts.ECMVersionInfo("1.0", "u1", day, 10, "first"));
            versions.Stored.Add(new Consts.ECMVersionInfo("3.0", "u3", day.AddDays(1), 12, "third"));
            versions.Stored.Add(new Consts.ECMVersionInfo("2.0", "u2", day.AddDays(1), 11, "second"));
            // An empty starting list is passed, so every row comes from the helper's GetVersions.
            // The title uses the file name taken from the path.
            using (FormECMVersions form = new FormECMVersions(_ctx, new List<Consts.ECMVersionInfo>(), versions, "SharePoint", "Projects", "/sites/design/Projects/Acme/Campus.npz", ""))
            {
                Assert.Equal("Versions saved for 'Campus.npz' on SharePoint", form.Text);
                DataGridView grid = Find<DataGridView>(form, "dataGridViewVersions");
                Assert.Equal(new[] { "3.0", "2.0", "1.0" }, grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["ColumnVersion"].Value).ToArray());
                Assert.Equal("third", grid.Rows[0].Cells["ColumnComments"].Value);
            }
        }

        [Fact]
        public void TheMetadataFormShowsAUserByLoginSavesItsIdAndDropsAttributesTheProjectNoLongerHas()
        {
            // The Owner row's static value "14" is the id of the second user, so the grid shows
            // that user's login and saving writes the id back. Region maps to an attribute missing
            // from the project's list ("Customer", "Stage"), so it is dropped on save.
            var users = new List<Consts.UserDetails> { new Consts.UserDetails("Jo", "DESIGN\\jo", "jo@design.test", "12", false), new Consts.UserDetails("Al", "DESIGN\\al", "al@design.test", "14", false) };
            var columns = new Dictionary<string, ListColumnMetadata>
            {
                { "Owner", new ListColumnMetadata("Owner", "Owner", ListColumnMetadata.DataType.PersonOrGroup, false, users, false) },
                { "Customer", new ListColumnMetadata("Customer", "Customer", ListColumnMetadata.DataType.Text, false, null, false) },
                { "Region", new ListColumnMetadata("Region", "Region", ListColumnMetadata.DataType.Text, false, null, false) },
            };
            var rows = new Dictionary<string, ProjectAttrToListColumnPair>
            {
                { "Owner", new ProjectAttrToListColumnPair("Owner", ListColumnMetadata.MetadataSourceType.Static, "14") },
                { "Customer", new ProjectAttrToListColumnPair("Customer", ListColumnMetadata.MetadataSourceType.RegularAttribute, "Customer") },
                { "Region", new ProjectAttrToListColumnPair("Region", ListColumnMetadata.MetadataSourceType.RegularAttribute, "Old region") },
            };
            using (FormFileMetadata form = new FormFileMetadata())
            {
                string errMsg; Consts.ReturnCode rc = Consts.ReturnCode.Success;
                Assert.True(form.Initialize(rows, columns, 7, new List<string> { "Customer", "Stage" }, new List<string>(), "for review", false, out errMsg, ref rc), errMsg);
                DataGridView grid = Find<DataGridView>(form, "dataGridViewMetadata");
                Assert.Equal("DESIGN\\al", grid.Rows[0].Cells[3].Value);

                Dictionary<string, ProjectAttrToListColumnPair> saved = null;
                form.SaveDataFromGrid(ref saved);
                Assert.Equal(new[] { "Owner", "Customer" }, saved.Keys.ToArray());
                Assert.Equal("14", saved["Owner"].Value);
                Assert.Equal("for review", form.Comment);
            }
        }

        [Fact]
        public void TheMetadataFormSavesATypedUserOfAColumnWithoutAUserList()
        {
            // No user list is given, so the typed login is saved unchanged rather than mapped to
            // an id.
            var columns = new Dictionary<string, ListColumnMetadata> { { "Owner", new ListColumnMetadata("Owner", "Owner", ListColumnMetadata.DataType.PersonOrGroup, false, null, false) } };
            var rows = new Dictionary<string, ProjectAttrToListColumnPair> { { "Owner", new ProjectAttrToListColumnPair("Owner", ListColumnMetadata.MetadataSourceType.Static, "DESIGN\\jo") } };
            using (FormFileMetadata form = new FormFileMetadata())
            {
                string errMsg; Consts.ReturnCode rc = Consts.ReturnCode.Success;
                Assert.True(form.Initialize(rows, columns, 7, new List<string>(), new List<string>(), "", false, out errMsg, ref rc), errMsg);
                Dictionary<string, ProjectAttrToListColumnPair> saved = null;
                form.SaveDataFromGrid(ref saved);
                Assert.Equal("DESIGN\\jo", saved["Owner"].Value);
            }
        }

        [Fact]
        public void TheReportsTreeOfAMissingInfoLogClosesWithNoReport()
        {
            // The info log file does not exist, so the dialog returns Cancel without any input and
            // no report is selected.
            using (InfoLogReportsTreeView tree = new InfoLogReportsTreeView(Path.Combine(_dir, "InfoLog.xml")))
            {
                Assert.Equal(DialogResult.Cancel, tree.ShowDialog());
                Assert.Equal("", tree.SelectedReport);
            }
        }

        /// <summary>
        /// InitCustomizer always throws. The constructor assert in the next case shows that the
        /// base constructor calls it.
        /// </summary>
        private class FailingCustomizer : FormCustomizerBase
        {
            public FailingCustomizer(string sysXmlPath) : base(sysXmlPath, "Settings", null, Consts.ConnectorType.ECM) { }
            public override void InitCustomizer() { throw new IOException("settings unreadable"); }
        }

        [Fact]
        public void TheWaitWindowClosesWhenTheCustomizerSetupFails()
        {
            // The context is static on the base class and must be set before a customizer is
            // built.
            FormCustomizerBase.Context = _ctx;
            Assert.Throws<IOException>(() => new FailingCustomizer(_ctx.SystemXmlPath));
            // Gives a wait window time to show. One that is still open is closed on its own thread
            // through Invoke before the assert, so a failure does not leave it behind.
            Thread.Sleep(500);
            InitWaitMsgForm wait = System.Windows.Forms.Application.OpenForms.OfType<InitWaitMsgForm>().FirstOrDefault();
            if (wait != null) wait.Invoke(new Action(wait.Close));
            Assert.Null(wait);
        }

        [Fact]
        public void TheCustomizerWritesAnAmpersandInPathsStoragesAndCommentsAsValidXml()
        {
            // The path, storage and comment all contain an ampersand. XDocument.Parse throws on a
            // bare ampersand, so parsing the joined output proves it was escaped, and reading the
            // values back shows them unescaped.
            string report = Path.Combine(_dir, "R&D", "Racks.xlsx");
            var reports = new List<Consts.CustomizerBase.AttachmentItem> { new Consts.CustomizerBase.AttachmentItem { ReportPath = report, Description = "Racks", Storage = "R&D share" } };
            System.Xml.Linq.XDocument doc = System.Xml.Linq.XDocument.Parse("<DxToECM>" +
                XmlGeneratorBase.GenerateProjectFileElement(Consts.ShowMode.Mandatory, "Project", null, "R&D share", "") +
                XmlGeneratorBase.GenerateConfigSetsElement(Consts.ShowMode.Optional, "Config sets", null, @"R&D\ConfigSets.dot", "R&D share", "") +
                XmlGeneratorBase.GenerateAttachmentsElement(_ctx, reports, null, new Dictionary<string, string> { { report, "racks & cables" } }) + "</DxToECM>");

            Assert.Equal(new[] { "R&D share", "R&D share", "R&D share" }, doc.Descendants("ObjectMapping").Select(m => (string)m.Attribute("Storage")));
            // The project file option writes "Project File", the config sets option writes its
            // template path, and the attachment writes its report path.
            Assert.Equal(new[] { "Project File", @"R&D\ConfigSets.dot", report }, doc.Descendants("Option").Select(o => (string)o.Attribute("template")));
            Assert.Equal("racks & cables", (string)doc.Descendants("comment").Single());
        }
    }
}
