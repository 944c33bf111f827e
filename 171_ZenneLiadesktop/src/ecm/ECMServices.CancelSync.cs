using System;
using SolreTo.interfaces.ecm;
using static RenveRix.common.Consts;

namespace ZenneLia.desktop.ecm
{
    internal partial class ECMServices
    {
        /// <summary>
        /// Walks login handler, publish handler, then file actions handler to reach the check-in
        /// cancel callback. A missing link in the chain, or an exception, gives null.
        /// </summary>
        internal Delegates.CancelSyncDelegate CancelSyncDelegate
        {
            get
            {
                try
                {
                    string errMsg = "";
                    ReturnCode rc = ReturnCode.Success;
                    IECMPublishHandler publishHandler = Connector.LoginHandler == null ? null : Connector.LoginHandler.GetECMPublishHandler(ref errMsg, ref rc);
                    IECMFileActionsHandler fileActionsHandler = publishHandler == null ? null : publishHandler.GetECMFileActionsHandler(ref errMsg, ref rc);
                    if (fileActionsHandler == null)
                    {
                        Logger.WriteError("Failed to get fileActionsHandler");
                        return null;
                    }
                    return fileActionsHandler.CancelCheckIn;
                }
                catch (Exception e)
                {
                    Logger.WriteError(e);
                    return null;
                }
            }
        }
    }
}
