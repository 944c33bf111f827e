/*
 * Declares a CRM link step that takes only the object type name and returns a success flag.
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
	public interface ICRMLinkAction
	{
		bool Link(string objectTypeName);
	}
}
