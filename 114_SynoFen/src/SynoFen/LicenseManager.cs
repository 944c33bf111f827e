/*
 * Initializes the licensing library once per process through a lazily created shared instance.
 * InitializeTSLicensing chooses between a key stored in the application resources and the current
 * user name, records whether the call succeeded, and turns any failure into a false result.
 */
using System;
using System.Text;
using com.soldetro.licensing;
using com.soldetro.service;
using com.soldetro.util;
using java.io;
using SynoFen.Properties;

namespace SynoFen
{
    class LicenseManager
    {
        public bool isDeploymentMode
        {
            get { return m_bDeploymentMode; }
            set { m_bDeploymentMode = value; }
        }
        private bool m_bDeploymentMode = false;

        public bool isLicensingInitialized
        {
            get { return m_bLicensingInitialized; }
            set { m_bLicensingInitialized = value; }
        }
        private bool m_bLicensingInitialized = false;
        private static LicenseManager m_Instance = null;
        public static LicenseManager Instance 
        {
            get 
            {
                if (m_Instance == null)
                {
                    m_Instance = new LicenseManager();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Returns true once initialization has succeeded; any exception from the library calls is
        /// caught, leaving isLicensingInitialized false, so the method returns false and a later
        /// call tries again.
        /// </summary>
        public bool InitializeTSLicensing(bool bDeploymentMode)
        {
            // After a success, later calls return true at once and keep the first deployment mode,
            // whatever bDeploymentMode they pass.
            if (this.isLicensingInitialized)
                return true;

            this.isDeploymentMode = bDeploymentMode;
            try
            {
                if (this.isDeploymentMode)
                {
                    // Deployment mode passes the string stored under the TsDeploymentLicenseKey
                    // resource name; otherwise the user name from Environment.UserName is set
                    // before the no-argument initialization.
                    TSLicenseManager.initTSSLicensing(global::SynoFen.Properties.Resources.ResourceManager.GetString("TsDeploymentLicenseKey"));
                }
                else
                {
                    TSLicenseManager.setUserName(Environment.UserName);
                    TSLicenseManager.initTSSLicensing();
                }
                // Reached only if the initialization call returned without throwing.
                this.isLicensingInitialized = true;
            }
            catch (FileNotFoundException ee)
            {
                
            }
            catch (java.io.IOException ee)
            {
                
            }
            catch (TSLicenseRuntimeException ee)
            {
                
            }
            catch (TSServiceException ee)
            {
                int code = ee.getErrorCode();
            }
            catch (Exception ee)
            {

            }

            return this.isLicensingInitialized;
        }

        
    }
}
