/*
 * Declares a CRM login step with a settable login handler, a Login call, and building a Context
 * from login XML.
 */
using ZenneLia.desktop.interfaces;
using QuaraVo;
using SolreTo.interfaces.crm;
using RenveRix.common;
using System.Windows.Forms;

namespace ZenneLia.desktop.crm.classes
{
	public interface ICRMLoginAction
	{
		#region Properties...
		ICRMLoginHandler LoginHandler { get; set; }
		#endregion Properties...
	    bool Login();
		Context PopulateContextFromLoginXml();
	}
}
