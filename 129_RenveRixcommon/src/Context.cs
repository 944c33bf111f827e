/*
 * Abstract base for a connector's working context, holding the connector type, system XML path,
 * credentials, project, application and a task cancellation manager. Subclasses supply Init and
 * the abstract properties, and the protected fields give them backing storage; the connector type
 * defaults to CRM and the path and URL default to empty strings.
 */
using System.Resources;
using Microsoft.Win32;

using RenveRix.common.interfaces;

namespace RenveRix.common
{
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public abstract class Context
    {
        /// <summary>
        /// Reads and writes _newSystemURL directly, so subclasses see the same value through the
        /// field.
        /// </summary>
        public string     NewSystemURL { get { return _newSystemURL; } set { _newSystemURL = value; } }
        public TaskCancellationManager TaskCancellationManager { get; set; }

        protected IConnectorsCredentials _credentials = null;
        protected string _systemXmlPath = "";
        protected Project _project = null;
        protected string _newSystemURL = "";
        protected Application _application = null;

        protected Consts.ConnectorType _connectorType = Consts.ConnectorType.CRM;

        public string DefaultCaption { get; set; }
        public string ReportNotFoundErrorMessage { get; set; }

        public abstract void Init(Consts.ConnectorType connectorType, string systemXmlPath, IConnectorsCredentials credentials, int projectId);
        public abstract Project Project { get; set; }
        public abstract string BinPath { get; }
        public abstract string TempPath { get; }
        public abstract Application Application { get; set; }
        public abstract IConnectorsCredentials Credentials { get; set; }
        public abstract string SystemXmlPath { get; set; }
    }
}
