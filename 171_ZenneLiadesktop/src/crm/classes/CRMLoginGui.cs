/*
 * Gets login data for a CRM connection by passing the context and the ref fields (username,
 * password, token, remember-me flag, error text and return code) to the ICRMDesktopUtils given in
 * the constructor. The connector argument is not used, and the dialog result is returned
 * unchanged.
 */
using System.Diagnostics.CodeAnalysis;
using ZenneLia.desktop.crm.interfaces;
using QuaraVo.interfaces;
using System.Windows.Forms;
using ZenneLia.desktop.interfaces;
using ZenneLia.desktop.classes;

using Consts = RenveRix.common.Consts;
using SolreTo.interfaces.crm;

namespace ZenneLia.desktop.crm.classes
{
    [ExcludeFromCodeCoverage]
    class CRMLoginGui : ICRMLoginGui
    {
        internal ICRMDesktopUtils CRMDesktopUtils { get; set; }

        public CRMLoginGui(ICRMDesktopUtils crmDesktopUtils)
        {
            CRMDesktopUtils = crmDesktopUtils;
        }

        public DialogResult GetDataFromLoginDialog(ICRMConnector connector, RenveRix.common.Context context, ref string username, ref string password, ref string token, ref bool rememberMe, ref string errMsg, ref Consts.ReturnCode rc)
        {
            return CRMDesktopUtils.GetDataFromLoginDialog(context, ref username, ref password, ref token, ref rememberMe, ref errMsg, ref rc);
        }
    }
}
