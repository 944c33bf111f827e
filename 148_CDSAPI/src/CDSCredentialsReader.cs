using System.Net;

using ProxySettingHelper;
using ProxySettingHelper.Utils;

using JalreTix;


namespace CDSAPI
{
    /// <summary>
    /// This class is used to read credentials and proxy information.
    /// </summary>
    public class CDSCredentialsReader
    {
        public CDSCredentialsReader()
        {}


        /// <summary>
        /// Returns the application credentials; the base implementation returns null.
        /// 
        /// *** *** ***
        /// 
        /// If you change the signature of GetAppCridentials, then you must
        /// upgrade the CDS version number to break the binary compatibility
        /// of the other assemblies.  
        /// 
        /// *** *** ***
        /// </summary>
        /// <returns></returns>
        public virtual NetworkCredential GetAppCridentials()
        {
            return null;
        }

        public virtual IWebProxy GetProxy( ProxyType type )
        {
            // Proxy lookup goes to the shared ProxySetting instance unless a derived reader
            // overrides it.
            return ProxySetting.Instance.GetProxy(type);
        }


    }
}
