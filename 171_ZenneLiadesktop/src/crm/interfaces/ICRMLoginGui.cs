/*
 * Abstracts the CRM login dialog, which fills the username, password, token, remember-me flag,
 * message and return code by reference.
 */
using System.Windows.Forms;
using SolreTo.interfaces.crm;
using RenveRix.common;

namespace ZenneLia.desktop.crm.interfaces
{
	public interface ICRMLoginGui
	{
		DialogResult GetDataFromLoginDialog(ICRMConnector connector, Context context, ref string username, ref string password,
			ref string token, ref bool rememberMe,
			ref string errMsg, ref Consts.ReturnCode rc);

	}
}
