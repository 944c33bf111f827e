/*
 * Declares showing CRM link details: Show receives the context, a BaseObject, the project link
 * attributes and the GUI that displays project attributes.
 */
using RenveRix.common;
using ZenneLia.desktop.crm.interfaces;
using ZenneLia.desktop.interfaces;
using SolreTo.interfaces.crm;
using RenveRix.common.xml;
using static RenveRix.common.xml.CRMXml;
using System.Windows.Forms;

namespace ZenneLia.desktop.crm.classes
{
	public interface ICRMShowDetailsAction
	{
		bool Show(Context context, BaseObject baseObject,
			ICRMProjectLinkAttributes crmProjectLinkAttributes, ICRMProjectAttributesGui crmProjectAttributesGui);
	}
}
