/*
 * Abstracts the link dialogs: a confirmation that returns a string, and a dialog that fills the
 * object instance id, message and return code by reference.
 */
using SolreTo.interfaces.crm;
using RenveRix.common;
using static RenveRix.common.xml.CRMXml;

namespace ZenneLia.desktop.crm.interfaces
{
	public interface ICRMLinkGui
	{

		string ConfitmLink(string question, string crmSystemName);

		bool GetDataFromLinkDialog(ICRMConnector connector, Context context, string objectTypeName, ref string objectInstanceId,
			ref string errMsg, ref Consts.ReturnCode rc);

	}
}
