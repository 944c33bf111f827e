using RenveRix.common;
using RenveRix.common.interfaces;
using SalesforceConnector;
using Consts = RenveRix.common.Consts;

namespace SalesforceConnectorDesktopUtils.Link
{
    /// <summary>
    /// Wires the link view and presenter together and returns the record the user selected.
    /// </summary>
    internal class LinkActivator
    {
        /// <summary>
        /// view is optional: tests pass their own, otherwise the real browser dialog is used.
        /// </summary>
        internal bool GetDataFromLinkDialog(ICRM crm, Context ctx, string objectTypeName, ref string objectInstanceId,
            ref string errMsg, ref Consts.ReturnCode rc, ILinkView view)
        {
            SalesforceCore core = crm.CRMUnderlineObject as SalesforceCore;
            LinkPresenter presenter = new LinkPresenter(view ?? new FormLink(), core, ctx, objectTypeName);
            if (!presenter.Run(ref errMsg, ref rc))
                return false;
            objectInstanceId = presenter.SelectedId;
            return true;
        }
    }
}
