/*
 * Declares the host services a connector relies on: building a Context and Project, checking and
 * upgrading XML, copying files relative to a bin directory, persisting the active project, and
 * turning exceptions into messages.
 */
using System;
using System.Windows.Forms;
using RenveRix.common;
using RenveRix.common.xml;
using JalreTix;
using Consts = RenveRix.common.Consts;

namespace ZenneLia.desktop
{
	public interface IDxConnectorAppHelper
	{
		Context CreateDxContext();
		Project CreateDxProject(int projectId, Context context);

		bool WarnIfXmlChangedManually(string xmlPath);

		bool UpgradeXml(int projectId, string crmXmlPath, string connectorName = "salesforce.com");

        string BinDirectoryPath { get; }
		bool IsFileExist(string filename);
        void CopyFile(string source, string destination);

        void PersistProject(Consts.ConnectorType connectorType, object services);
        int GetActiveProjectId();

		/// <summary>
		/// Results come back through the ref message and return-code parameters, so callers pass in
		/// their own variables.
		/// </summary>
		void ErrorHandler(Exception ex, ref string errMsg, ref Consts.ReturnCode rc);

    }

	
}
