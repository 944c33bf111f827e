/*
 * Thin adapter that collects login credentials through the injected desktop utilities.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using ZenneLia.desktop.ecm.interfaces;
using SolreTo.interfaces.ecm;
using RenveRix.common;
using QuaraVo.interfaces;

namespace ZenneLia.desktop.ecm.classes
{
    [ExcludeFromCodeCoverage]
    public class ECMLoginGui : IECMLoginGui
    {
        internal IECMDesktopUtils ECMDesktopUtils { get; set; }
        public ECMLoginGui(IECMDesktopUtils ecmDesktopUtils)
        {
            ECMDesktopUtils = ecmDesktopUtils;
        }

        public DialogResult GetDataFromLoginDialog(IECMConnector connector
            , Context context
            , ref string username
            , ref string password
            , ref string domain
            , ref string token
            , ref string newSystemURL
            , ref bool useDefaultCredentials
            , ref bool rememberMe
            , ref string errMsg
            , ref Consts.ReturnCode rc)
        {
            // Forwards the context and every ref field, so the values the dialog fills in, plus
            // errMsg and rc, come back to the login action through this call.
            return ECMDesktopUtils.GetDataFromLoginDialog(context, ref username
            , ref password, ref domain, ref token, ref newSystemURL, ref useDefaultCredentials
            , ref rememberMe, ref errMsg, ref rc);
        }
    }
}
