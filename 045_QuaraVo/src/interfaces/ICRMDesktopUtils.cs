/*
 * Contracts for CRM desktop helpers: a login dialog and a link dialog that hand values back
 * through ref parameters, an XML customization step, and a factory that builds the helpers from an
 * ICRM instance.
 */
using RenveRix.common;
using static RenveRix.common.Consts;

namespace QuaraVo.interfaces
{
    public interface ICRMDesktopUtils
    {
        System.Windows.Forms.DialogResult GetDataFromLoginDialog(Context ctx, ref string username, ref string password, ref string token, ref bool rememberMe, ref string errMsg, ref ReturnCode rc);
        bool GetDataFromLinkDialog(Context ctx, string objectTypeName, ref string objectInstanceId, ref string errMsg, ref ReturnCode rc);
        bool CustomizeXml(Context ctx, ref string errMsg, ref ReturnCode rc);
    }

    public interface ICRMDesktopUtilsCreator
    {
        ICRMDesktopUtils CreateCRMDesktopUtils(RenveRix.common.interfaces.ICRM crm);
    }
}
