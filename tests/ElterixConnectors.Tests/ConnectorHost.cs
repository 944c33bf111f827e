using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;

namespace ConnectorHostTests
{
    /// <summary>
    /// The design application as the connectors see it, once per test process: the host stand-in
    /// with projects it opens, the connectors installed in this test's folder (HKLM App Paths
    /// SolbeTia.exe "Path"), the registration the host was installed with, and the SharePoint,
    /// Salesforce and DravoVex stand-ins on this machine with the system XMLs pointing at them.
    /// The connectors take a path without a drive colon for a network or relative one, so the
    /// projects and the application-data folder sit under a folder named "C:"; and they lower-case
    /// paths under the install folder, so that is reached through an all-lower-case link.
    /// </summary>
    public sealed class ConnectorHost
    {
        public const string SharePointUser = "jo", SharePointDomain = "DESIGN", SharePointPassword = "pw-1";
        public const string SalesforceUser = "jo@design.test", SalesforcePassword = "pw-1", SalesforceToken = "TOKEN";
        public const string CloudUser = "ana.cloud", CloudPassword = "Blue-Sky-42";

        private static ConnectorHost _instance;
        public static ConnectorHost Instance => _instance ?? (_instance = new ConnectorHost());

        public static string Bin => AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        public readonly string Drive, Install;
        public readonly SharePointServer.SharePointServer SharePoint;
        public readonly SalesforceServer.SalesforceServer Salesforce;
        public readonly DravoVexCloud.DravoVexCloud Cloud;
        public readonly string SharePointXml, SalesforceXml, DravoVexXml;

        private ConnectorHost()
        {
            JalreTix.ElterixLogger.InitManager(new TestLog());
            string root = Path.Combine(Path.GetTempPath(), "connectors-" + Guid.NewGuid().ToString("N"));
            Drive = Directory.CreateDirectory(Path.Combine(root, "C:")).FullName;
            EventHandler clean = (s, e) => { try { Directory.Delete(root, true); } catch (IOException) { } };
            AppDomain.CurrentDomain.DomainUnload += clean;
            AppDomain.CurrentDomain.ProcessExit += clean;
            string appData = Path.Combine(Drive, "appdata");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
            // The user once chose not to see the cloud's first-save notice again.
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(appData, "Solbetia", "DesignXpert")).FullName, "DontShowCloudInitMsg.txt"), "");
            Install = Path.Combine(root, "install");
            System.Diagnostics.Process.Start("ln", "-s \"" + Bin + "\" \"" + Install + "\"").WaitForExit();
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\SolbeTia.exe"))
                key.SetValue("Path", Install);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\SolbeTia\Solbetia DesignXpert\Registration"))
            {
                key.SetValue("User Name", CloudUser);
                key.SetValue("Password", CloudPassword);
            }

            SharePoint = new SharePointServer.SharePointServer(FreePort(), Path.Combine(root, "sharepoint"))
                .AddUser(SharePointDomain + "\\" + SharePointUser, SharePointPassword, "Jo Miller", "jo@design.test").Start();
            // The Salesforce login and record-page addresses are App.config settings, read by the connector here, before
            // any SOAP client runs: under Mono, in the test runner's AppDomain, System.Web's configuration system takes
            // over once one has run, and appSettings read empty from then on.
            Salesforce = new SalesforceServer.SalesforceServer(new Uri(SalesforceConnector.SalesforceConsts.SfEnvironmentUrl.Production).Port,
                Path.Combine(root, "salesforce"), SalesforceUser, SalesforcePassword, SalesforceToken).Start();
            // The DravoVex client reads the cloud's address from db/files/common/DravoVexCloud.xml beside it.
            Cloud = new DravoVexCloud.DravoVexCloud(47312, Path.Combine(root, "cloud"), CloudUser, CloudPassword);
            Cloud.Start();

            SharePointXml = Write("SharePoint.xml", "SharePointConnector.dll", SharePoint.SiteUrl, @"
  <ECMSystem name=""SharePoint"" />
  <DocumentLibraryName>Projects</DocumentLibraryName>
  <DocumentPhysicalLibraryName>Projects</DocumentPhysicalLibraryName>
  <PublishLocationMode>Automatic</PublishLocationMode>
  <CheckInType>MajorCheckIn</CheckInType>
  <GroupAttributeName>.SharePointECM</GroupAttributeName>
  <FileUploadLocation><element type=""static"">Designs</element></FileUploadLocation>
  <DxToECM ShowGUI=""1"">" + ProjectFile + "</DxToECM>");
            DravoVexXml = Write("DravoVex.xml", "RalnoTor.dll", Cloud.Realm, @"
  <ECMSystem name=""DravoVex"" />
  <UploadDialogClass>RalnoTorDesktopUtils,PrineRia.FilesUploadDialogDravoVex</UploadDialogClass>
  <UploadFilesMode>OneZipFile</UploadFilesMode>
  <ECMMode>uploadonly</ECMMode>
  <RequiredStatusAttribute>false</RequiredStatusAttribute>
  <GroupAttributeName>.DravoVexECM</GroupAttributeName>
  <DxToECM ShowGUI=""1"">" + ProjectFile + "</DxToECM>");
            SalesforceXml = Write("Salesforce.xml", "SalesforceConnector.dll", Salesforce.LoginUrl, @"
  <GroupAttributeName>SFDC</GroupAttributeName>
  <Attach><Storage>Salesforce</Storage><FieldName>Attachment</FieldName></Attach>
  <BaseObjectType name=""Opportunity"" label=""Opportunity"">
    <DxToRepository ShowGUI=""1"">" + ProjectFile + @"
      <DxFile mode=""Hidden""><ObjectMapping SourceObjName=""Static"" SourceObjType="""" extra=""Designed in DesignXpert"" calc=""Attribute"" action=""UpdateField"" TargetObj="""" TargetField=""Description"" /></DxFile>
    </DxToRepository>
    <RepositoryToDx>
      <RequestString sourceSQL=""Id,Name,Amount,Account.Name"" count=""4"" validationQuestion=""Link project '{0}' to Opportunity '{1}'?"" type=""Opportunity"" buttons=""YesNoCancel"" />
      <ObjectMapping SourceID=""0"" TargetObj=""Project"" TargetAttribute=""Opportunity Id"" TargetAttributeFriendlyName=""Opportunity Id"" TargetAttrGroup=""SFDC"" IsObjectId=""true"" />
      <ObjectMapping SourceID=""1"" TargetObj=""Project"" TargetAttribute=""Opportunity Name"" TargetAttributeFriendlyName=""Opportunity Name"" TargetAttrGroup=""SFDC"" IsObjectName=""true"" />
      <ObjectMapping SourceID=""3"" TargetObj=""Project"" TargetAttribute=""Customer"" TargetAttributeFriendlyName=""Customer"" TargetAttrGroup=""SFDC"" />
    </RepositoryToDx>
  </BaseObjectType>", "salesforce.com");
        }

        private const string ProjectFile = @"
    <DxFile mode=""Mandatory"">
      <Option template=""Project File"" description=""Project file"" type=""Project File"" />
      <ObjectMapping SourceObjName=""Project file"" SourceObjType=""Project"" calc=""ProjectFile"" action=""Upload"" TargetObj="""" TargetField="""" />
    </DxFile>";

        private string Write(string name, string assembly, string url, string body, string repository = null)
        {
            string path = Path.Combine(Drive, name);
            File.WriteAllText(path, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<system>\n  <Repository name=\"" + (repository ?? Path.GetFileNameWithoutExtension(name))
                + "\" />\n  <TempfolderPath>" + Path.GetFileNameWithoutExtension(name) + "Temp</TempfolderPath>\n  <TargetURL>" + url + "</TargetURL>\n  <AssemblyPath>" + assembly + "</AssemblyPath>\n  <MaxUploadFileSize>10</MaxUploadFileSize>"
                + body + "\n</system>\n");
            return path;
        }

        private static int FreePort()
        {
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Opens a project of three devices named name, with the given project attributes ("group/name"
        /// and value), as the host's active project; its id.
        /// </summary>
        public int Open(string name, params string[] attributes)
        {
            XDocument project = XDocument.Load(Path.Combine(Bin, "Campus.xml"));
            project.Root.SetAttributeValue("Name", name);
            for (int i = 0; i + 1 < attributes.Length; i += 2)
                project.Root.Add(new XElement("ProjectAttribute", new XAttribute("Group", attributes[i].Split('/')[0]),
                    new XAttribute("Name", attributes[i].Split('/')[1]), new XAttribute("Value", attributes[i + 1])));
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Drive, name)).FullName, name + ".xml");
            project.Save(path);
            return Host.HostMainFrame.IdOf(Host.HostMainFrame.OpenProject(path, false));
        }

        /// <summary>Calls an entry of the host's connector objects (ElterixConnectors HostConnectors).</summary>
        public static bool Call(string entry, params object[] args)
        {
            Type type = Assembly.Load("ElterixConnectors").GetType("HostConnectors", true);
            return (bool)type.GetMethod(entry, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, args);
        }
    }

    /// <summary>The connectors' log: warnings and errors go to the file CONNECTOR_TEST_LOG names, if any.</summary>
    public sealed class TestLog : JalreTix.interfaces.ILogger, JalreTix.interfaces.ILoggerManager, JalreTix.interfaces.ILoggerFactory
    {
        private static void Write(string level, object message)
        {
            string log = Environment.GetEnvironmentVariable("CONNECTOR_TEST_LOG");
            if (log != null) lock (typeof(TestLog)) File.AppendAllText(log, level + " " + message + Environment.NewLine);
        }
        public JalreTix.interfaces.ILogger DefaultLogger => this;
        public JalreTix.interfaces.ILogger GetLogger(string loggerName) => this;
        public JalreTix.interfaces.ILoggerManager CreateLoggerManager() => this;
        public void CreateOneMessageLogger(string logName, object message, JalreTix.Consts.LogMessageLevel level) { }
        public void WriteFatal(object obj) => Write("FATAL", obj);
        public void WriteFatal(object obj, Exception exception) => Write("FATAL", obj + " " + exception);
        public void WriteError(object obj) => Write("ERROR", obj);
        public void WriteError(object obj, Exception exception) => Write("ERROR", obj + " " + exception);
        public void WriteWarning(object obj) => Write("WARN", obj);
        public void WriteWarning(object obj, Exception exception) => Write("WARN", obj);
        public void WriteInfo(object obj) { }
        public void WriteInfo(object obj, Exception exception) { }
        public void WriteDebug(object obj) { }
        public void WriteDebug(object obj, Exception exception) { }
        public void WriteFatal(string message, string assemblyName, string className, string methodName) => Write("FATAL", message);
        public void WriteError(string message, string assemblyName, string className, string methodName) => Write("ERROR", message);
        public void WriteWarning(string message, string assemblyName, string className, string methodName) => Write("WARN", message);
        public void WriteInfo(string message, string assemblyName, string className, string methodName) { }
        public void WriteDebug(string message, string assemblyName, string className, string methodName) { }
    }

    /// <summary>
    /// Answers the dialogs the connectors open, as the user would: each new form is handed, once,
    /// to the answer given for its type, on the form's own thread (progress windows and their
    /// messages run on a thread of their own); message box texts are kept in order.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        private readonly Dictionary<string, Action<Form>> _answers = new Dictionary<string, Action<Form>>();
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        private readonly System.Threading.Timer _timer;
        public readonly List<string> Messages = new List<string>();

        public Dialogs()
        {
            _timer = new System.Threading.Timer(_ =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    Action<Form> answer;
                    if (!form.Visible || _answered.Contains(form) || !_answers.TryGetValue(form.GetType().FullName, out answer)
                        && !_answers.TryGetValue(form.GetType().Name, out answer)) continue;
                    _answered.Add(form);
                    if (form.GetType().Name == "MessageBoxForm") lock (Messages) Messages.Add(MessageText(form));
                    form.BeginInvoke(new Action(() => answer(form)));
                }
            }, null, 250, 250);
        }

        /// <summary>The answer to forms of a type (its full name, or its name for a message box).</summary>
        public Dialogs On(string formType, Action<Form> answer)
        {
            _answers[formType] = answer;
            return this;
        }

        public void Dispose() => _timer.Dispose();

        public static T Find<T>(Form form, Func<T, bool> which = null) where T : Control
            => All(form).OfType<T>().First(c => which == null || which(c));

        public static IEnumerable<Control> All(Control parent)
            => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Presses the button with that text or name.</summary>
        public static void Press(Form form, string button)
            => Find<Button>(form, b => b.Text.Replace("&", "") == button || b.Name == button).PerformClick();

        /// <summary>The text of a message box (Mono keeps it in a field of its message box form).</summary>
        public static string MessageText(Form box)
        {
            FieldInfo field = box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            return field == null ? box.Text : (string)field.GetValue(box);
        }

        /// <summary>The Salesforce login form: logs in as the stand-in's user with that password.</summary>
        public static void SalesforceLogin(Form form, string password)
        {
            Find<TextBox>(form, t => t.Name == "textBoxUsername").Text = ConnectorHost.SalesforceUser;
            Find<TextBox>(form, t => t.Name == "textBoxPassword").Text = password;
            Find<TextBox>(form, t => t.Name == "textBoxToken").Text = ConnectorHost.SalesforceToken;
            Press(form, "buttonOK");
        }

        /// <summary>
        /// The link form's browser: opens the page the form starts on, clicks the link with that text
        /// and presses Select. Mono's WebBrowser has no engine, so the pages are fetched here and the
        /// browser's Navigated event is raised on each page reached, as the engine raises it.
        /// </summary>
        public static void LinkRecord(Form form, string linkText)
        {
            WebBrowser browser = Find<WebBrowser>(form);
            MethodInfo navigated = typeof(WebBrowser).GetMethod("OnNavigated", BindingFlags.Instance | BindingFlags.NonPublic);
            var request = (System.Net.HttpWebRequest)System.Net.WebRequest.Create((Uri)form.GetType().GetField("_startingUri", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form));
            request.Proxy = null;
            using (var response = request.GetResponse())
            {
                navigated.Invoke(browser, new object[] { new WebBrowserNavigatedEventArgs(response.ResponseUri) });
                string page = new StreamReader(response.GetResponseStream()).ReadToEnd();
                string href = System.Text.RegularExpressions.Regex.Match(page, "<a href=\"([^\"]+)\">" + linkText + "</a>").Groups[1].Value;
                navigated.Invoke(browser, new object[] { new WebBrowserNavigatedEventArgs(new Uri(response.ResponseUri, href)) });
            }
            Press(form, "buttonSelect");
        }

        /// <summary>The SharePoint sign-in form (site, user, password, domain): signs in with that password.</summary>
        public static void SharePointLogin(Form form, string password)
        {
            TextBox[] boxes = All(form).OfType<TextBox>().ToArray();
            boxes[1].Text = ConnectorHost.SharePointUser;
            boxes[2].Text = password;
            boxes[3].Text = ConnectorHost.SharePointDomain;
            ((Button)form.AcceptButton).PerformClick();
        }
    }
}
