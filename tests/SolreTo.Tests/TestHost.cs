/*
 * Gives the connector a host side it can run against without the design application. TestContext
 * ties a system XML path, credentials, a TestApplication and a TestProject, and puts its temp
 * folder beside the project. TestProject keeps attributes in a dictionary, and SaveProject writes
 * them to an XML file that the constructor and OpenProject read back. An uploaded project file
 * therefore carries the values last saved. RecordingObserver collects progress messages,
 * NullLogger drops log output except errors, Ports.Free picks a loopback port, and
 * SystemXml.SharePoint writes the connector's configuration file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using JalreTix;
using JalreTix.interfaces;
using RenveRix.common;
using RenveRix.common.interfaces;
using Consts = RenveRix.common.Consts;

namespace ConnectorTests
{
    /// <summary>The design application's side of a connector: a context over a project file with attributes.</summary>
    public class TestContext : Context
    {
        public TestContext(string systemXmlPath, string projectFile, IConnectorsCredentials credentials)
        {
            // The logger is set up only when no default logger exists yet, so building several
            // contexts keeps the first one.
            if (ElterixLogger.Instance.DefaultLogger == null)
                ElterixLogger.InitManager(new NullLogger());
            SystemXmlPath = systemXmlPath;
            Credentials = credentials;
            Application = new TestApplication();
            Project = projectFile == null ? null : new TestProject(projectFile);
            // With no project file, the temp folder goes beside the system XML instead. The folder
            // is created at once.
            TempPath = Path.Combine(Path.GetDirectoryName(projectFile ?? systemXmlPath), "temp");
            Directory.CreateDirectory(TempPath);
        }

        /// <summary>
        /// This does nothing: the constructor has already set every value Init would take.
        /// </summary>
        public override void Init(Consts.ConnectorType connectorType, string systemXmlPath, IConnectorsCredentials credentials, int projectId) { }
        public override Project Project { get; set; }
        public override string BinPath => AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        public override string TempPath { get; }
        public override Application Application { get; set; }
        public override IConnectorsCredentials Credentials { get; set; }
        public override string SystemXmlPath { get; set; }
    }

    public class TestApplication : Application
    {
        public override string Name { get; set; } = "DesignXpert";
        public override string Version => "9.2.0.0";
        public override long MainWindowHandle { get; set; }
        public override bool GetUserCredentials(ref string username, ref string password) => true;
        public override void BeginAction(string action) { }
        public override void EndAction(string action) { }
    }

    /// <summary>
    /// A project kept as an XML file of attributes (names are unique, the group is kept beside
    /// them); SaveProject writes the attributes into the file, so an uploaded file carries them.
    /// </summary>
    public class TestProject : Project
    {
        private string _path;
        /// <summary>
        /// Keyed by name without regard to case, with the group kept beside the value. The same
        /// name in two groups is stored once, and the last write wins.
        /// </summary>
        public readonly Dictionary<string, KeyValuePair<string, string>> Attributes = new Dictionary<string, KeyValuePair<string, string>>(StringComparer.OrdinalIgnoreCase);
        public int Saves;

        public TestProject(string path)
        {
            _path = path;
            // A missing file leaves the attributes empty, as before the first SaveProject.
            if (File.Exists(path))
                foreach (XElement a in XDocument.Load(path).Root.Elements("attribute"))
                    Attributes[(string)a.Attribute("name")] = new KeyValuePair<string, string>((string)a.Attribute("group"), a.Value);
        }

        public override string ProjectId => "7";
        public override FileInfo ProjectFile => new FileInfo(_path);
        public override string ProjectName => Path.GetFileNameWithoutExtension(_path);
        /// <summary>
        /// Setting a value also replaces the stored group.
        /// </summary>
        public override bool SetAttributeValue(string groupName, string attributeName, string value) { Attributes[attributeName] = new KeyValuePair<string, string>(groupName, value); return true; }
        /// <summary>
        /// The group is ignored. An unknown name gives "" rather than null.
        /// </summary>
        public override string GetAttributeValue(string groupName, string attributeName) => Attributes.TryGetValue(attributeName, out var v) ? v.Value : "";
        public override List<string> GetProjectAttributes() => Attributes.Keys.ToList();
        public override List<string> GetGroupAttributes(string groupName) => Attributes.Where(a => a.Value.Key == groupName).Select(a => a.Key).ToList();
        /// <summary>
        /// Attributes with a null group are gathered under the "" key.
        /// </summary>
        public override Dictionary<string, List<string>> GetGroupsPerAttributes() => Attributes.GroupBy(a => a.Value.Key ?? "").ToDictionary(g => g.Key, g => g.Select(a => a.Key).ToList());
        public override void RemoveAttribute(string groupName, string attributeName) => Attributes.Remove(attributeName);

        public override Consts.SaveProjectResult SaveProject()
        {
            // Saves counts calls, so a test can see how often the connector saved.
            Saves++;
            // Rewrites the whole file each time, writing a null group as "".
            new XDocument(new XElement("project", Attributes.Select(a => new XElement("attribute", new XAttribute("name", a.Key), new XAttribute("group", a.Value.Key ?? ""), a.Value.Value)))).Save(_path);
            return Consts.SaveProjectResult.OK;
        }

        /// <summary>
        /// Reuses the constructor's parsing through a temporary TestProject, then copies its
        /// attributes. Later saves go to the new path.
        /// </summary>
        public override bool OpenProject(string path) { _path = path; Attributes.Clear(); foreach (var a in new TestProject(path).Attributes) Attributes[a.Key] = a.Value; return true; }
        public override bool CloseCurrentProject() => true;
        public override bool Readonly { get; set; }
        public override string GetCalculatedAttribute(string groupName, string attributeName, bool recalculate) => "";
        public override List<string> GetCalculatedAttributes() => new List<string>();
        public override bool ValidateProject(RenveRix.common.xml.Validate validateInfo, ref string errMsg) => true;
        public override bool IsProjectContainsCiscoConfigSet() => false;
        public override bool InvalidateProjectLabels() => true;
        public override void WriteMessageToOutputWindow(string msg) { }
        public override bool AddMissingAttributes(List<string> attributes) => true;
        public override List<DrawingItem> GetDrawings() => new List<DrawingItem>();
        /// <summary>
        /// Report generation is not supported here; calling it throws NotSupportedException.
        /// </summary>
        public override bool GenerateReport(string reportTemplatePath, Consts.Report.Suffix fileReportSuffix, ref string outputReportPath, ref string errMsg, ref Consts.ReturnCode rc) => throw new NotSupportedException();
        public override bool GenerateXmlReport(string reportTemplatePath, ref string outputReportPath, ref string errMsg, ref Consts.ReturnCode rc) => throw new NotSupportedException();
        public override bool GenerateDesignHtmlReport(string outputDirectory) => throw new NotSupportedException();
        public override bool GenerateCiscoConfigSetsFileAsHtml(out string outputPath) => throw new NotSupportedException();
        public override bool GenerateCiscoConfigSetsFileAsMSWord(string wordTemplatePath, out string outputPath) => throw new NotSupportedException();
    }

    /// <summary>Progress messages as the upload progress form receives them.</summary>
    public class RecordingObserver : SyncProgressObserver
    {
        public readonly List<SyncProgressMessage> Messages = new List<SyncProgressMessage>();
        /// <summary>
        /// Adds each message under a lock on the list, so concurrent calls cannot interleave their
        /// adds.
        /// </summary>
        public override void UpdateProgress(SyncProgressMessage msg) { lock (Messages) Messages.Add(msg); }
        public override bool IsFormUploadProgress => false;
        /// <summary>
        /// Never asks to cancel, so a sync runs to its end.
        /// </summary>
        public override bool AskIfToCancel(string caption) => false;
    }

    public class NullLogger : ILogger, ILoggerManager, ILoggerFactory
    {
        public ILogger DefaultLogger => this;
        public ILogger GetLogger(string loggerName) => this;
        public void CreateOneMessageLogger(string logName, object message, JalreTix.Consts.LogMessageLevel level) { }
        public ILoggerManager CreateLoggerManager() => this;
        public void WriteFatal(object obj) { }
        public void WriteFatal(object obj, Exception exception) { }
        public void WriteError(object obj)
        {
            // Errors are written only when CONNECTOR_TEST_LOG names a file; each one is appended
            // as a line there.
            string log = Environment.GetEnvironmentVariable("CONNECTOR_TEST_LOG");
            if (log != null) File.AppendAllText(log, "ERROR " + obj + Environment.NewLine);
        }
        /// <summary>
        /// The exception is dropped; only the message object is logged.
        /// </summary>
        public void WriteError(object obj, Exception exception) { WriteError(obj); }
        public void WriteWarning(object obj) { }
        public void WriteWarning(object obj, Exception exception) { }
        public void WriteInfo(object obj) { }
        public void WriteInfo(object obj, Exception exception) { }
        public void WriteDebug(object obj) { }
        public void WriteDebug(object obj, Exception exception) { }
        public void WriteFatal(string message, string assemblyName, string className, string methodName) { }
        public void WriteError(string message, string assemblyName, string className, string methodName) { WriteError(message); }
        public void WriteWarning(string message, string assemblyName, string className, string methodName) { }
        public void WriteInfo(string message, string assemblyName, string className, string methodName) { }
        public void WriteDebug(string message, string assemblyName, string className, string methodName) { }
    }

    public static class Ports
    {
        /// <summary>A free port on 127.0.0.1.</summary>
        public static int Free()
        {
            // Port 0 lets the system choose a free loopback port, which is read back and then
            // released for the server to bind.
            var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}

namespace ConnectorTests
{
    public static class SystemXml
    {
        /// <summary>A SharePoint connector system XML pointed at the stand-in's site, written into dir.</summary>
        public static string SharePoint(string siteUrl, string dir)
        {
            // Overwrites SharePoint.xml in dir on each call.
            string path = Path.Combine(dir, "SharePoint.xml");
            // Upload location: the Customer attribute, then the fixed folder Designs, inside the
            // Projects library. Metadata: Customer is copied from the project attribute of that
            // name, and Stage is set to the static value Review.
            File.WriteAllText(path, @"<?xml version=""1.0"" encoding=""utf-8""?>
<system>
  <ECMSystem name=""SharePoint"" />
  <Repository name=""SharePoint"" />
  <TempfolderPath>SharePointTemp</TempfolderPath>
  <TargetURL>" + siteUrl + @"</TargetURL>
  <AssemblyPath>SharePointConnector.dll</AssemblyPath>
  <MaxUploadFileSize>10</MaxUploadFileSize>
  <GroupAttributeName>.SharePointECM</GroupAttributeName>
  <DocumentLibraryName>Projects</DocumentLibraryName>
  <DocumentPhysicalLibraryName>Projects</DocumentPhysicalLibraryName>
  <PublishLocationMode>Automatic</PublishLocationMode>
  <CheckInType>MajorCheckIn</CheckInType>
  <ECMMode>Regular</ECMMode>
  <FileUploadLocation>
    <element type=""attribute"">Customer</element>
    <element type=""static"">Designs</element>
  </FileUploadLocation>
  <DxToECM ShowGUI=""1"">
    <DxFile mode=""Mandatory"">
      <Option template=""Project File"" description=""Project file"" type=""Project File"" />
      <ObjectMapping SourceObjName=""Project file"" SourceObjType=""Project"" calc=""ProjectFile"" action=""Upload"" TargetObj="""" TargetField="""" />
      <comment>Project file</comment>
      <metadata>
        <item type=""RegularAttribute""><destination>Customer</destination><source>Customer</source></item>
        <item type=""Static""><destination>Stage</destination><source>Review</source></item>
      </metadata>
    </DxFile>
  </DxToECM>
</system>");
            return path;
        }
    }
}
