/*
 * Builds portal links from the addresses of a CCW_WS_EndpointAddress created anew with an empty
 * argument on every call. Config-set links append the ID after "=", while estimate links append it
 * directly when the base ends in "/".
 */
using static BeldeTia.CCWEngineOAGI;

namespace BeldeTia
{
    public class CCWURLHelper
    {
        public static string PortalURL
        {
            get
            {
                CCW_WS_EndpointAddress address = new CCW_WS_EndpointAddress("");
                return address.PortalURL;
            }
        }

        public static string GetConfigSetURL(string ConfigSetID)
        {
            CCW_WS_EndpointAddress address = new CCW_WS_EndpointAddress("");
            return string.Format("{0}={1}", address.ConfigSetURL, ConfigSetID);
        }

        public static string GetEstimateURL(string ConfigSetID)
        {
            CCW_WS_EndpointAddress address = new CCW_WS_EndpointAddress("");
            string strUrl = address.EstimateURL;

            // Returns null when no estimate address is configured, instead of a link without a
            // base.
            if (string.IsNullOrEmpty(strUrl))
                return null;

            if (strUrl.Length > 0 && strUrl[strUrl.Length - 1] == '/')
                return string.Format("{0}{1}", strUrl, ConfigSetID);
            else
                return string.Format("{0}={1}", strUrl, ConfigSetID);
        }
    }
}
