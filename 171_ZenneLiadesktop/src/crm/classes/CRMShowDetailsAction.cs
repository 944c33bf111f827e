/*
 * Shows the CRM attributes mapped to a project in a properties window. Show builds an XML string
 * with one attribute element per mapping, pairing the friendly name with the value read from the
 * link attributes, and passes it with a caption to the attributes GUI. It always returns true.
 */
using RenveRix.common;
using RenveRix.common.xml;
using System.Collections.Generic;
using System.Security;
using System.Text;
using ZenneLia.desktop.classes;
using ZenneLia.desktop.crm.interfaces;

namespace ZenneLia.desktop.crm.classes
{
    class CRMShowDetailsAction : ICRMShowDetailsAction
    {
        public virtual bool Show(Context context, CRMXml.BaseObject baseObject, ICRMProjectLinkAttributes crmProjectLinkAttributes, ICRMProjectAttributesGui crmProjectAttributesGui)
        {
            StringBuilder strBuilder = new StringBuilder(1000);
            strBuilder.Append("<xml>");

            List<RepositoryToDX.ObjectMapping> attrs = crmProjectLinkAttributes.ProjectAttributes;
            foreach (RepositoryToDX.ObjectMapping mapping in attrs)
            {
                string attrName = mapping.TargetAttributeName;
                string attrValue = crmProjectLinkAttributes.GetAttributeValue(attrName);
                string friendlyName = mapping.TargetAttributeFriendlyName;
                // SecurityElement.Escape turns XML special characters into entities, so "A&B"
                // becomes "A&amp;B" and cannot break the markup. An empty mapping list yields
                // "<xml></xml>".
                strBuilder.Append("<attribute><Name>" + SecurityElement.Escape(friendlyName) + "</Name><Value>" + SecurityElement.Escape(attrValue) + "</Value></attribute>");

            }
            strBuilder.Append("</xml>");

            string objName = crmProjectLinkAttributes.CRMLinkedObjectName;
            // For example, label "Account" and object name "X" give "Account 'X' properties".
            string windowCaption = string.Format("{0} '{1}' properties", baseObject.Label, objName);

            // Should not be null because we don't call this function if we have no mapping attribute from CRM to DX.
            crmProjectAttributesGui.ShowProjectAttributes(context, windowCaption, strBuilder.ToString());

            return true;
        }
    }
}
