/*
 * Reads and updates the system XML file at context.SystemXmlPath. The getters parse it through
 * ECMXml on every call, and the setters rewrite the first TargetURL element with System.Xml.
 * UpdateXmlIfSystemUrlChanged writes only when a new, different URL was supplied, and then also
 * refreshes the protected content and clears the status attribute value.
 */
using ZenneLia.desktop.ecm.interfaces;
using RenveRix.common;
using RenveRix.common.xml;
using JalreTix;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace ZenneLia.desktop.ecm.classes
{
    [ExcludeFromCodeCoverage]
    class ECMXmlHelper : IECMXmlHelper
    {
        public bool UpdateXmlIfSystemUrlChanged(Context context, IECMStatusAttributeHelper ecmStatusAttributeHelper)
        {
            ECMXml ecmXml = new ECMXml(context.SystemXmlPath);

            // Example: with TargetUrl "a" and NewSystemURL "b" the file is rewritten and true
            // returned; an empty NewSystemURL or one equal to "a" leaves the file untouched and
            // returns false.
            if (!string.IsNullOrEmpty(context.NewSystemURL) &&
            ecmXml.TargetUrl != context.NewSystemURL)
            {
                ElterixLogger.Instance.DefaultLogger.WriteInfo("User changed the server to " + context.NewSystemURL + ". Change it in xml.");

                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(context.SystemXmlPath);
                // Only the first TargetURL element under the root is changed; if there is none,
                // the indexer yields null and the assignment below throws.
                XmlNode node = xmlDoc.DocumentElement.GetElementsByTagName("TargetURL")[0];
                node.InnerText = context.NewSystemURL;
                xmlDoc.Save(context.SystemXmlPath);

                Helper.Instance.UpdateProtectedContent(context.SystemXmlPath);

                // Clears the shared status attribute value, the same reset InitStatusAttribute
                // performs in the versions helper.
                ecmStatusAttributeHelper.StatusAttributeValue = "";
                return true;
            }

            return false;
        }

        public DxToECM GetDxToECMFromXml(Context context)
        {
            ECMXml ecmXml = new ECMXml(context.SystemXmlPath);

            return ecmXml.DxToECM;
        }

        public string GetTargetURL(Context context)
        {
            ECMXml ecmXml = new ECMXml(context.SystemXmlPath);

            return ecmXml.TargetUrl;
        }

        /// <summary>
        /// Writes NewSystemURL without comparing it, even when empty. Unlike
        /// UpdateXmlIfSystemUrlChanged, it neither refreshes the protected content nor clears the
        /// status attribute.
        /// </summary>
        public void SetTargetURL(Context context)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(context.SystemXmlPath);
            XmlNode node = xmlDoc.DocumentElement.GetElementsByTagName("TargetURL")[0];
            node.InnerText = context.NewSystemURL;
            xmlDoc.Save(context.SystemXmlPath);
        }
    }
}
