/*
 * Holds a project's attribute mappings as ObjectMapping entries, a lookup of one attribute value
 * by name, and the linked CRM object name.
 */
using System.Collections.Generic;
using static RenveRix.common.xml.RepositoryToDX;

namespace ZenneLia.desktop.crm.interfaces
{
	public interface ICRMProjectLinkAttributes
	{
		#region Properties...
        List<ObjectMapping> ProjectAttributes { get; set; }
        string GetAttributeValue(string attributeName);
        string CRMLinkedObjectName { get; set; }
        #endregion Properties...
    }
}
