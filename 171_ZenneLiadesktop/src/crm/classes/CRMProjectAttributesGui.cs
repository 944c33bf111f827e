/*
 * Shows the project attributes xml in a modal FormEntityDetails owned by the main window. When the
 * CRM name starts with "salesforce" in any letter case, every "__c" is removed from the caption,
 * so "Invoice__c" becomes "Invoice".
 */
using System.Diagnostics.CodeAnalysis;
using ZenneLia.desktop.crm.interfaces;
using RenveRix.common;
using static RenveRix.common.xml.CRMXml;
using RenveRix.common.xml;
using QuaraVo.ui;
using SolreTo.interfaces.crm;

namespace ZenneLia.desktop.crm.classes
{
    [ExcludeFromCodeCoverage]
    class CRMProjectAttributesGui : ICRMProjectAttributesGui
    {
        public void ShowProjectAttributes(Context context, string caption, string xml)
        {
            CRMXml crmXml = new CRMXml(context.SystemXmlPath);
            if (crmXml.CRMName.ToLower().StartsWith("salesforce"))
                caption = caption.Replace("__c", "");

            FormEntityDetails frm = new FormEntityDetails(context, caption, xml);
            frm.ShowDialog(Helper.Instance.MainWindowHandle);
        }
    }
}
