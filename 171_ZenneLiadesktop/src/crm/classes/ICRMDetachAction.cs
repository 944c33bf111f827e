/*
 * Declares a CRM detach step that receives its connector, context, detach and common GUIs, a login
 * action and a BaseObject.
 */
using ZenneLia.desktop.crm.interfaces;
using ZenneLia.desktop.interfaces;
using QuaraVo;
using SolreTo.interfaces.crm;
using RenveRix.common;
using static RenveRix.common.xml.CRMXml;
using System.Windows.Forms;

namespace ZenneLia.desktop.crm.classes
{
	public interface ICRMDetachAction
	{
	    bool Detach(ICRMConnector connector, Context context, ICRMDetachGui detachGui, ICommonGui commonGui, ICRMLoginAction loginAction, BaseObject baseObject);
	}
}
