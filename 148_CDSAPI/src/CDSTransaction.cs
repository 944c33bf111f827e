/*
 * Holds the state of one transaction for a project: its identifiers, which services are enabled,
 * and its wait and failure flags. Every member is an auto-property, and the constructor only fixes
 * starting values.
 */
using System.Data.SQLite;

namespace CDSAPI
{
    public class CDSTransaction
    {
        #region Constructor
        /// <summary>
        /// All four Enable flags start true, every wait, failure and option flag starts false, and
        /// the device count starts at zero. For example, projectName "Lab" gives ProjectName and
        /// TransactionName both "Lab" and an empty TransactionId.
        /// </summary>
        public CDSTransaction(string projectName, string projectPath)
        {
            ProjectPath = projectPath;
            ProjectName = projectName;
            TransactionId = string.Empty;
            TransactionName = projectName;
            ServiceType = string.Empty;
            EnableKTN = true;
            EnablePSIRTs = true;
            EnableFN = true;
            EnableIpv6 = true;
            WaitForKtn = false;
            KtnFailed = false;
            IPv6Failed = false;

            WaitForIPv6 = false;
            SendSNMPAddress = false;
            ThirdParty = false;
            NumOfDevices = 0;
            IsCiscoBrandProtectionProject = false;
            IsEntitledToUploadBrandProtectedInfo = false;
        }

        #endregion

        #region Public properties
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        public string RegId
        {
            get;
            set;
        }

        public string TransactionId
        {
            get;
            set;
        }

        /// <summary>
        /// Starts equal to the project name but can be changed on its own.
        /// </summary>
        public string TransactionName
        {
            get;
            set;
        }

        public string ProjectPath
        {
            get;
            set;
        }

        public string ProjectName
        {
            get;
            set;
        }

        public string ServiceType
        {
            get;
            set;
        }

        public bool EnableKTN
        {
            get;
            set;
        }

        public bool EnablePSIRTs
        {
            get;
            set;
        }

        public bool EnableFN
        {
            get;
            set;
        }

        /// <summary>
        /// These are plain flags: setting a wait or failure flag does not change its partner or the
        /// matching Enable flag.
        /// </summary>
        public bool WaitForKtn
        {
            get;
            set;
        }

        public bool KtnFailed
        {
            get;
            set;
        }

        public bool SendSNMPAddress
        {
            get;
            set;
        }

        public int NumOfDevices
        {
            get;
            set;
        }

        public bool EnableIpv6
        {
            get;
            set;
        }

        public bool IPv6Failed
        {
            get;
            set;
        }

        public bool WaitForIPv6
        {
            get;
            set;
        }

        public bool ThirdParty
        {
            get;
            set;
        }

        public bool IsCiscoBrandProtectionProject
        {
            get;
            set;
        }

        public bool IsEntitledToUploadBrandProtectedInfo
        {
            get;
            set;
        }

        #endregion
    }
}
