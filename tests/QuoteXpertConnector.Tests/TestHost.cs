/*
 * Implements the design application's side of the connector for tests, keeping everything in
 * memory. A context bundles the settings path, credentials, an application and a project. The
 * project keeps attributes in a dictionary keyed by group and name, which is where the connector
 * reads and writes them during login, selection and upload. Members the tests do not rely on throw
 * NotSupportedException, so an unexpected call fails the test instead of passing silently. A
 * logger that discards every message is installed only when none is set yet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JalreTix;
using JalreTix.interfaces;
using RenveRix.common;
using RenveRix.common.interfaces;
using Consts = RenveRix.common.Consts;

namespace QuoteXpertConnector.Tests
{
    /// <summary>The design application's side of the connector: a context over a project with attributes.</summary>
    class TestContext : Context
    {
        /// <summary>
        /// The logger manager is process-wide and many contexts are built during a run, so
        /// NullLogger is installed only if no default logger exists yet.
        /// </summary>
        public TestContext(string systemXmlPath, string user, string password)
        {
            if (ElterixLogger.Instance.DefaultLogger == null)
                ElterixLogger.InitManager(new NullLogger());
            SystemXmlPath = systemXmlPath;
            Credentials = new Credentials(user, password, "", "", false);
            Application = new TestApplication();
            Project = new TestProject();
        }

        /// <summary>
        /// Does nothing, because the constructor already sets every value the tests need.
        /// </summary>
        public override void Init(Consts.ConnectorType connectorType, string systemXmlPath, IConnectorsCredentials credentials, int projectId) { }
        public override Project Project { get; set; }
        /// <summary>
        /// The test output folder, which is where the bundled QuoteXpert.system.xml is read from.
        /// </summary>
        public override string BinPath => AppDomain.CurrentDomain.BaseDirectory;
        public override string TempPath => Path.GetTempPath();
        public override Application Application { get; set; }
        public override IConnectorsCredentials Credentials { get; set; }
        public override string SystemXmlPath { get; set; }
    }

    class TestApplication : Application
    {
        public override string Name { get; set; } = "DesignXpert";
        public override string Version => "9.2.0.0";
        public override long MainWindowHandle { get; set; }
        /// <summary>
        /// Reports success without touching username or password, so any credential prompt keeps
        /// the values already passed in.
        /// </summary>
        public override bool GetUserCredentials(ref string username, ref string password) => true;
        public override void BeginAction(string action) { }
        public override void EndAction(string action) { }
    }

    class TestProject : Project
    {
        /// <summary>
        /// Keys are the group and attribute names joined by "|": (".QX", "DesignBucket Id") becomes
        /// ".QX|DesignBucket Id", and ("", "Customer") becomes "|Customer".
        /// </summary>
        public readonly Dictionary<string, string> Attributes = new Dictionary<string, string>();
        public override string ProjectId => "1";
        public override FileInfo ProjectFile => null;
        public override string ProjectName => "Campus";
        /// <summary>
        /// Overwrites any earlier value under the same group and name, and always reports success.
        /// </summary>
        public override bool SetAttributeValue(string groupName, string attributeName, string value) { Attributes[groupName + "|" + attributeName] = value; return true; }
        /// <summary>
        /// An attribute that was never set reads as an empty string, not null.
        /// </summary>
        public override string GetAttributeValue(string groupName, string attributeName) => Attributes.TryGetValue(groupName + "|" + attributeName, out var v) ? v : "";
        /// <summary>
        /// Only ungrouped attributes, whose keys start with "|", are listed, with that prefix
        /// removed, so "|Site" is reported as "Site".
        /// </summary>
        public override List<string> GetProjectAttributes() => Attributes.Keys.Where(k => k.StartsWith("|")).Select(k => k.Substring(1)).ToList();
        /// <summary>
        /// Operations the tests do not use throw, so a connector path that reaches one of them
        /// fails the test loudly.
        /// </summary>
        public override Consts.SaveProjectResult SaveProject() => throw new NotSupportedException();
        public override void RemoveAttribute(string groupName, string attributeName) => throw new NotSupportedException();
        public override List<string> GetGroupAttributes(string groupName) => throw new NotSupportedException();
        public override Dictionary<string, List<string>> GetGroupsPerAttributes() => throw new NotSupportedException();
        public override bool GenerateReport(string reportTemplatePath, Consts.Report.Suffix fileReportSuffix, ref string outputReportPath, ref string errMsg, ref Consts.ReturnCode rc) => throw new NotSupportedException();
        public override bool GenerateXmlReport(string reportTemplatePath, ref string outputReportPath, ref string errMsg, ref Consts.ReturnCode rc) => throw new NotSupportedException();
        public override bool GenerateDesignHtmlReport(string outputDirectory) => throw new NotSupportedException();
        public override string GetCalculatedAttribute(string groupName, string attributeName, bool recalculate) => throw new NotSupportedException();
        public override List<string> GetCalculatedAttributes() => throw new NotSupportedException();
        public override bool GenerateCiscoConfigSetsFileAsHtml(out string outputPath) => throw new NotSupportedException();
        public override bool GenerateCiscoConfigSetsFileAsMSWord(string wordTemplatePath, out string outputPath) => throw new NotSupportedException();
        public override bool ValidateProject(RenveRix.common.xml.Validate validateInfo, ref string errMsg) => throw new NotSupportedException();
        /// <summary>
        /// Returns false instead of throwing, so a caller that checks this sees a project without
        /// config sets.
        /// </summary>
        public override bool IsProjectContainsCiscoConfigSet() => false;
        public override bool InvalidateProjectLabels() => throw new NotSupportedException();
        public override bool OpenProject(string path) => throw new NotSupportedException();
        public override bool CloseCurrentProject() => throw new NotSupportedException();
        public override bool Readonly { get; set; }
        /// <summary>
        /// Messages for the output window are dropped.
        /// </summary>
        public override void WriteMessageToOutputWindow(string msg) { }
        public override bool AddMissingAttributes(List<string> attributes) => throw new NotSupportedException();
        public override List<DrawingItem> GetDrawings() => throw new NotSupportedException();
    }

    /// <summary>
    /// Serves as factory, manager and logger at once: DefaultLogger and GetLogger both return this
    /// instance, so every logger name maps to one sink that discards everything.
    /// </summary>
    class NullLogger : ILogger, ILoggerManager, ILoggerFactory
    {
        public ILogger DefaultLogger => this;
        public ILogger GetLogger(string loggerName) => this;
        public void CreateOneMessageLogger(string logName, object message, JalreTix.Consts.LogMessageLevel level) { }
        public ILoggerManager CreateLoggerManager() => this;
        public void WriteFatal(object obj) { }
        public void WriteFatal(object obj, Exception exception) { }
        public void WriteError(object obj) { }
        public void WriteError(object obj, Exception exception) { }
        public void WriteWarning(object obj) { }
        public void WriteWarning(object obj, Exception exception) { }
        public void WriteInfo(object obj) { }
        public void WriteInfo(object obj, Exception exception) { }
        public void WriteDebug(object obj) { }
        public void WriteDebug(object obj, Exception exception) { }
        public void WriteFatal(string message, string assemblyName, string className, string methodName) { }
        public void WriteError(string message, string assemblyName, string className, string methodName) { }
        public void WriteWarning(string message, string assemblyName, string className, string methodName) { }
        public void WriteInfo(string message, string assemblyName, string className, string methodName) { }
        public void WriteDebug(string message, string assemblyName, string className, string methodName) { }
    }
}
