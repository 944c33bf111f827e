/*
 * Stores, reads and removes the XAAS request text on a Device as an attribute, and passes report
 * lookups on to XAASHelper.
 */
using NreAPI;

namespace CCWMediator
{
    using Solbetia.CCWCrossContractTranslator;

    public class NreXAASHeleper
    {
        private static readonly string XAASAttrName = NreAPIConstants.NRE_XAAS_REQUEST_ATTR_NAME;

        private static readonly string XAASAttrGroupName = NreAPIConstants.NRE_XAAS_GROUP_ATTR_NAME;

        public static void SetXAASInfo(Device dev, string str)
        {
            if (dev == null)
            {
                return;
            }

            // A null or empty string removes the attribute instead of storing an empty value. A
            // null device is ignored.
            if (!string.IsNullOrEmpty(str))
            {
                dev.SetAttributeValue(XAASAttrGroupName, XAASAttrName, str);
            }
            else
            {
                dev.RemoveAttribute(XAASAttrName);
            }
        }

        public static string GetXAASInfo(Device dev)
        {
            // Reads by attribute name alone, without the group name used when the value is set.
            return dev.GetAttribute(XAASAttrName).SafeValue.ToString();
        }

        public static string GerReportInfo(string request)
        {
            return XAASHelper.GerReportInfo(request);
        }
    }
}
