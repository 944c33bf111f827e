/*
 * Abstracts the ECM login dialog. Every parameter except the connector and context is passed by
 * reference: the credentials, token, system URL, default-credentials and remember-me flags,
 * message and return code.
 */
using System;
using System.Windows.Forms;
using SolreTo.interfaces.ecm;
using RenveRix.common;

namespace ZenneLia.desktop.ecm.interfaces
{
	public interface IECMLoginGui
	{
		#region Methods...
		
        DialogResult GetDataFromLoginDialog(IECMConnector connector, Context context,
        ref String username, ref String password, ref String domain, ref String token, ref String newSystemURL,
        ref bool useDefaultCredentials, ref bool rememberMe, ref String errMsg, ref Consts.ReturnCode rc);

		#endregion Methods...
	}
}
