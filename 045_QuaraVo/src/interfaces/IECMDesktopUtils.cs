/*
 * Contracts for ECM desktop helpers and their factory, which builds them from an IECM and a
 * Context. Dialog methods return user input through ref parameters, along with ref error text and
 * a return code. The remaining members customize XML, apply upload settings and show messages over
 * a parent form.
 */
using System.Windows.Forms;
using RenveRix.common;
using static RenveRix.common.Consts;
using RenveRix.common.interfaces;

namespace QuaraVo.interfaces
{
    public interface IECMDesktopUtils
    {
        DialogResult GetDataFromLoginDialog(Context ctx, ref string username, ref string password, ref string domain, ref string token, ref string serverUrl, ref bool useDefaultCredentials, ref bool rememberMe,  ref string errMsg, ref ReturnCode rc);
        bool GetPublishPathFromDialog(string rootUrl, ref string selectedPath, ref string errMsg, ref ReturnCode rc);
        bool CustomizeXml(Context ctx, ref string errMsg, ref ReturnCode rc);
        DialogResult BrowseProjectFile(Form parent, string initUrl, ref string fileUrl);
        bool SetUploadSettings(RenveRix.common.interfaces.IECM iECM, Context ctx, ref string errMsg, ref ReturnCode rc);
        void ShowFinishMessage(Form parent);
        DialogResult ShowCheckOutNoConnectionErrorMessage(Form parent);
    }

    public interface IECMDesktopUtilsCreator
    {
        IECMDesktopUtils CreateECMDesktopUtils(RenveRix.common.interfaces.IECM ecm, Context context);
    }
}
