using System;
using System.Net;
using Solbetia.PartnerServices.CDS.DTO;

using ProxySettingHelper;

namespace CDSAPI
{
    /// <summary>
    /// This class returns the credentials and proxy information
    /// to the SOAP header. The username and password are used
    /// for the main authentication to the web service.  This class
    /// enhances the ILogin interface originally written when CDSAPI was written.
    /// </summary>
    public class Login : ILogin
    {


        /// <summary>
        /// Static, so the credentials are fetched once and shared by every Login instance for the
        /// life of the process.
        /// </summary>
        static NetworkCredential _cred;

        public NetworkCredential MyCred
        {
            get
            {
                // A null result is not cached, so the fetch is retried on each access until it
                // returns credentials.
                if (_cred == null)
                {
                    _cred = CDSEngine.GetNetworkCredentials();  
                }
                return _cred;
            }

        }

        public String Username
        {
            get
            {
                // With no credentials both Username and Password return an empty string, never
                // null.
                if ( this.MyCred != null )
                {
                    return this.MyCred.UserName;
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// This is the main password for the CDS web service.
        /// </summary>
        public String Password
        {
            get
            {
                if (this.MyCred != null)
                {
                    return this.MyCred.Password;
                }
                else
                {
                    return String.Empty;
                }
            }
        }
	
        /// <summary>
        /// 'Proxy' object implements IWebProxy interface
        /// </summary>
        public IWebProxy Proxy
        {
            // Not cached: the proxy is requested again on every access.
            get { return CDSEngine.GetProxy(); }
        }



    }


}
