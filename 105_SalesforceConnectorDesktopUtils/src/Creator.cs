using QuaraVo.interfaces;
using RenveRix.common.interfaces;

namespace SalesforceConnectorDesktopUtils
{
    /// <summary>
    /// Factory through which the host obtains the desktop utilities; each call returns a new
    /// Services bound to the given CRM.
    /// </summary>
    public class Creator : ICRMDesktopUtilsCreator
    {
        /// <summary>
        /// Creates a CRM desktop utils services instance.
        /// </summary>
        /// <param name="crm">CRM interface</param>
        /// <returns>CRM services instance</returns>
        public ICRMDesktopUtils CreateCRMDesktopUtils(ICRM crm)
        {
            return new Services(crm);
        }
    }
}
