/*
 * Declares check-out, check-in, discard and check-in cancellation for an ECM file, plus a validity
 * test for an EcmActions value.
 */
using SolreTo.classes.ecm;
using RenveRix.common;

namespace SolreTo.interfaces.ecm
{
    public interface IECMFileActionsHandler
    {
        /// <summary>
        /// The downloaded file path and file status come back through ref parameters.
        /// </summary>
        bool CheckOut(bool toDownloadLatestVersion, ref string downloadFilePath, ref Consts.ECMFileInfo fileStatus, ref string errMsg, ref Consts.ReturnCode rc);

        bool DiscardCheckOut(ref string errMsg, ref Consts.ReturnCode rc);

        void CancelCheckIn();

        bool CheckIn(ref string errMsg, ref Consts.ReturnCode rc);

        /// <summary>
        /// This CheckIn overload reports through a progress observer and a separate output-window
        /// message.
        /// </summary>
        bool CheckIn(string rootUrl, string listName, SyncProgressObserver observer, SyncInfo syncInfo, ref string errMsg, ref Consts.ReturnCode rc, ref string errorMessageToOutputWindow);

        bool CheckIsValidAction(EcmActions action,ref string errMsg, ref Consts.ReturnCode rc);
    }
}
