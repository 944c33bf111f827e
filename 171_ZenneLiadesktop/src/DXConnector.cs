/*
 * Connects the desktop add-in to DesignXpert by building and refreshing the shared Context that
 * holds the connector XML path, the current project and the login credentials. UpdateContext
 * either calls an injected delegate or SetContext, which asks the helper for a new DxContext
 * whenever the XML path or project id changes and carries the old credentials forward.
 * DxContext.Init loads saved credentials from a per-system login XML when none are given.
 * DxApplication reads the version from the registry and passes user and action calls to DxAPI, and
 * static helpers show check-out and error message boxes.
 */
using System;
using System.IO;
using System.Xml;
using ZenneLia.desktop.classes;
using ZenneLia.desktop.utils;
using DxAPI;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;
using JalreTix;
using RenveRix.common.xml;
using System.Windows.Forms;
using ZenneLia.desktop.interfaces;
using System.Runtime.InteropServices;
using RenveRix.common;
using SolreTo.classes.ecm;
using SolreTo.interfaces;

namespace ZenneLia.desktop
{
    /// <summary>
    /// Base for connector entry points: holds the current Context and lets tests replace the
    /// helper, logger, usage tracker and context setter through properties, each falling back to a
    /// default when left null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "This class requires to be public")]

    public class DxConnectorApplicationBase
    {
        /// <summary>
        /// Backing field for DxConnectorAppHelper, which creates a DxConnectorAppHelper on first
        /// read if nothing was injected.
        /// </summary>
        protected IDxConnectorAppHelper f;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal Context Context { get; set; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal IDxConnectorAppHelper DxConnectorAppHelper
        {
            get
            {
                if (f == null)
                    f = new DxConnectorAppHelper();
                return f;
            }
            set
            {
                f = value;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JalreTix.interfaces.ILogger DependencyLogger { get; set; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JalreTix.interfaces.ILogger Logger
        {
            get
            {
                // An injected logger wins; otherwise the shared default logger is used on every
                // read.
                if (DependencyLogger == null)
                    return ElterixLogger.Instance.DefaultLogger;
                return DependencyLogger;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal JalreTix.Analytics.interfaces.IUsageTracker DependencyUsageTracker { get; set; }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected JalreTix.Analytics.interfaces.IUsageTracker UsageTracker
        {
            get
            {
                if (DependencyUsageTracker == null)
                    return JalreTix.Analytics.UsageTracker.Instance;
                return DependencyUsageTracker;
            }
        }

        public delegate void SetContextDelegate(int projectId, string crmXmlPath, ConnectorType connectorType);
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SetContextDelegate SetContextDelegateMethod { get; set; }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected void UpdateContext(int projectId, string crmXmlPath, ConnectorType connectorType = ConnectorType.CRM)
        {
            //Since we want to be able to mock and test this procedure, we had to do indirection for all calls that are related with
            //static methods -> Application.GetCurrentContext
            SetContextDelegate methodToCall;
            // A test can assign SetContextDelegateMethod to stand in for SetContext; when it is
            // null the real SetContext runs.
            if (SetContextDelegateMethod != null)
            {
                methodToCall = SetContextDelegateMethod;
            }
            else
            {
                methodToCall = new SetContextDelegate(SetContext);
            }

            // DynamicInvoke passes the arguments as an object array by reflection, so their order
            // must match the delegate's parameters (projectId, path, connectorType).
            methodToCall.DynamicInvoke(new object[] { projectId, crmXmlPath, connectorType });
        }

        internal void SetContext(int projectId, string connectorXmlPath, ConnectorType connectorType = ConnectorType.CRM)
        {
            Logger.WriteDebug("SetContext [start]. Project is " + projectId + ". Xml:" + connectorXmlPath + ". Context is " + (Context == null ? "null" : "not null"));

            // First call: a new context is initialised with null credentials, so Init falls back
            // to the saved login file.
            if (Context == null)
            {
                Context = DxConnectorAppHelper.CreateDxContext();
                Context.Init(connectorType, connectorXmlPath, null, projectId);
            }
            else
            {
                // Credentials are kept so a rebuilt context does not lose the current login.
                IConnectorsCredentials crd = Context.Credentials;
                RenveRix.common.Project newProject = Context.Project;
                // Project is read through the context's Project getter, which may switch to
                // DesignXpert's active project before the id check.
                if (Context.Project.ProjectId != projectId.ToString())
                {
                    //might need to be created if its new
                    newProject = DxConnectorAppHelper.CreateDxProject(projectId, Context);
                }

                // A new context is built only when the path or project id differs; for example,
                // with a context on project 5 and path A, a call with (7, A) rebuilds it using the
                // old credentials, while (5, A) leaves it unchanged.
                if (connectorXmlPath != Context.SystemXmlPath || Context.Project.ProjectId != projectId.ToString())
                {
                    Context = DxConnectorAppHelper.CreateDxContext();
                    // The id comes from newProject, which is the helper's result when the project
                    // changed and otherwise the existing project.
                    Context.Init(connectorType, connectorXmlPath, crd, int.Parse(newProject.ProjectId));
                }
            }

            Logger.WriteDebug("SetContext [End]. Project is " + projectId + ". Xml:" + connectorXmlPath + ". Context is " + (Context == null ? "null" : "not null"));
        }
        /// <summary>
        /// Returns false and shows an information box only when the file is checked out and the
        /// check-out user differs from the logged-on user; a null fileInfo returns true.
        /// </summary>
        public static bool CheckIfCheckoutByOtherUser(ECMFileInfo fileInfo, string systemName)
        {
            if (fileInfo != null)
            {
                if (fileInfo.IsCheckOut && fileInfo.LoggedOnUser != fileInfo.CheckoutUser)
                {
                    // Only the text after the last '/' and after the first '#' is shown:
                    // "/docs/a.dwg" checked out by "ABC#user1" gives "File 'a.dwg' ... by user1.";
                    // with no such character, IndexOf returns -1 and the whole string is used.
                    var message = "File '" +
                                  fileInfo.FilePath.Substring(fileInfo.FilePath.LastIndexOf("/") + 1) +
                                  "' is checked out or locked for editing by " +
                                  fileInfo.CheckoutUser.Substring(fileInfo.CheckoutUser.IndexOf("#") + 1) + ".";
                    string checkedOutUser = fileInfo.CheckoutUser.Substring(fileInfo.CheckoutUser.IndexOf("#") + 1);
                    MessageBox.Show(message, "Solbetia adapter for " + systemName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }

            return true;
        }

        public static void ShowErrorMessage(EcmActions action, string message, ReturnCode rc, string systemName)
        {
            // The resource text replaces the message only when no message was given and the code
            // is ErrorNoConnection.
            if (string.IsNullOrEmpty(message) && rc == ReturnCode.ErrorNoConnection)
                message = Helper.Instance.GetResourceKey("NO_INTERNET_CONNECTION_MESSAGE");

            // Any action other than CheckIn or CheckOut is reported as a login failure.
            if (action == EcmActions.CheckIn)
            {
                message = "Check In to " + systemName + " failed.\n" + message;
            }
            else if (action == EcmActions.CheckOut)
            {
                message = "Check Out from " + systemName + " failed.\n" + message;
            }
            else
                message = "Login to " + systemName + " failed.\n" + message;

            // The log entry says "Login failed" for every action; the full prefixed message
            // follows it.
            if (ElterixLogger.Instance.DefaultLogger != null)
                ElterixLogger.Instance.DefaultLogger.WriteError("Login failed. Message: " + message);
             var title = systemName + " Login";
            if (action == EcmActions.CheckIn)
                title = systemName + " Check In";
            else if (action == EcmActions.CheckOut)
                title = systemName + " Check out";
            ICommonGui commongui = new CommonGui();
            commongui.ShowMessage(null, message, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    public class DxApplication : RenveRix.common.Application
    {
        IRegistryHelper _registryHelper;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public IRegistryHelper RegistryHelperDependency
        {
            get
            {
                if (_registryHelper == null)
                    _registryHelper = RegistryHelper.Instance;
                return _registryHelper;
            }
            set
            {
                _registryHelper = value;
            }
        }

        private long _mainWindowHandle;

        /// <summary>
        /// The setter ignores its value, so Name is always "DesignXpert".
        /// </summary>
        public override string Name { get { return "DesignXpert"; } set { } }

        public override string Version
        {
            get
            {
                // Read on every access from the HKLM registration key through the replaceable
                // registry helper.
                return RegistryHelperDependency.GetValueFromRegistry(Microsoft.Win32.Registry.LocalMachine,
                    "SOFTWARE\\Solbetia\\Solbetia DesignXpert\\Registration", "Product Version");
            }

        }

        public override long MainWindowHandle { get { return _mainWindowHandle; } set { _mainWindowHandle = value; } }

        public override bool GetUserCredentials(ref string username, ref string password)
        {
            // DxAPI fills username and password through the ref parameters; only the username is
            // logged.
            var afterPop = DxAPI.Application.GetRegistrationInfo(ref username, ref password);
            ElterixLogger.Instance.DefaultLogger.WriteInfo("Username: " + username);
            return afterPop;
        }
        private string EncryptDesignXpertData(string inputStr)
        {
            // Turns the ASCII bytes of the input into Base64 text; characters outside ASCII become
            // '?' before encoding.
            return Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes(inputStr));
        }

        public static string DecryptDesignXpertData(string decodeData)
        {
            // Reverses EncryptDesignXpertData; input that is not valid Base64 makes
            // FromBase64String throw FormatException.
            byte[] data = Convert.FromBase64String(decodeData);
            string decodedData = System.Text.Encoding.ASCII.GetString(data);
            return decodedData;
        }
        
        /// <summary>
        /// BeginAction and EndAction forward the action name to the running DesignXpert instance.
        /// </summary>
        public override void BeginAction(string action)
        {
            DxAPI.Application.ActiveApplication.BeginAction(action);
        }

        public override void EndAction(string action)
        {
            DxAPI.Application.ActiveApplication.EndAction(action);
        }
    }

    /// <summary>
    /// DesignXpert context: Init must run before Project is read, since the Project getter compares
    /// against _project.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable")]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    // The reason we have internal classes is because StyleCop requires that the files will have file naming convention.
    // In our case, we need to create 2 projects (PDM and SharePoint - but both using DX) - so in the naming convention we use DxApplication
    internal class DxContext : Context
    {
        public DxContext()
        {
        }
        public override void Init(ConnectorType connectorType, string systemXmlPath, IConnectorsCredentials credentials, int dxProjectId)
        {
            _systemXmlPath = systemXmlPath;
            // The project is always rebuilt from the given id, even when the context already had
            // one.
            _project = new DxProject(dxProjectId, this);
            _connectorType = connectorType;
            // Passed credentials take priority; otherwise the saved login file is read, which can
            // still leave _credentials null.
            if (credentials == null)
            { 
                credentials = GetPersistCredentials();
            }
            _credentials = credentials;
        }

        public RenveRix.common.Project ActiveProject
        {
            get
            {
                // Each read queries DesignXpert and returns a new DxProject, or null when no
                // project is open.
                var dxProject = DxAPI.Application.ActiveApplication.ActiveProject;
                if (dxProject != null)
                    return new DxProject(dxProject.GetProjectID(), this);

                return null;
            }
        }

        public void SetProject(int dxProjectId)
        {
            _project = new DxProject(dxProjectId, this);
        }

        private Credentials GetPersistCredentials()
        {
            string systemName = "";
            // The system name comes from the CRM XML for CRM connectors and from the ECM XML for
            // any other type.
            if (_connectorType == ConnectorType.CRM)
            {
                var systemXml = new CRMXml(_systemXmlPath);
                systemName = systemXml.CRMName;
            }
            else
            {
                var systemXml = new ECMXml(_systemXmlPath);
                systemName = systemXml.SystemName;
            }

            // For example, a system named "Sys" with BinPath "C:\bin" gives "C:\bin\SysLogin.xml".
            var filePath = DxHelper.Instance.BinPath + "\\" + systemName + "Login.xml";
            var xml = new LoginXml(filePath);

            // A missing file returns null rather than empty credentials.
            if (!File.Exists(filePath))
            {
                ElterixLogger.Instance.DefaultLogger.WriteInfo("Could not find file " + filePath);
                return null;
            }

            //Load Xml
            string username = xml.Username;
            string password = xml.Password;
            string token = xml.Token;
            string domain = xml.Domain;

            // Credentials count as dirty unless the connector is ECM and username, password and
            // domain are all non-empty; CRM credentials are always dirty.
            bool finalDirty = true;

            if (_connectorType == ConnectorType.ECM)
            {
                if (!string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(password) && !string.IsNullOrEmpty(domain))
                    finalDirty = false;
            }

            return new Credentials(username, password, token, domain, finalDirty);
        }

        public override RenveRix.common.Application Application
        {
            get
            {
                // Created on first read if no application was assigned.
                if (_application == null)
                    _application = new DxApplication();
                return _application;
            }
            set
            {
                _application = value;
            }
        }

        public override string BinPath { get { return DxHelper.Instance.BinPath; } }

        public override string TempPath { get { return DxHelper.Instance.DesignXpertTempPath; } }
        public override IConnectorsCredentials Credentials
        {
            get
            {
                return _credentials;
            }
            set
            {
                _credentials = value;
            }
        }

        public override string SystemXmlPath
        {
            get
            {
                return _systemXmlPath;
            }
            set
            {
                _systemXmlPath = value;
            }
        }

        public override RenveRix.common.Project Project
        {
            get
            {
                // ActiveProject is read twice here, creating two DxProject objects; when
                // DesignXpert's open project has a different id, the stored project is replaced by
                // it.
                if (ActiveProject != null && ActiveProject.ProjectId != _project.ProjectId)
                    _project = ActiveProject;
                return _project;
            }
            set
            {
                _project = value;
            }
        }
    }
}
