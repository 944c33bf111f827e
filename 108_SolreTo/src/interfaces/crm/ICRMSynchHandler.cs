/*
 * Declares CRM synchronization in two forms: one reporting to a progress observer with SyncInfo
 * and a separate output-window message, one taking auxiliary files, a line-items flag and a
 * metadata direction.
 */
using System.Collections.Generic;
using System.IO;
using RenveRix.common;

namespace SolreTo.interfaces.crm
{
    public interface ICRMSynchHandler
    {
        bool Synchronize(string rootUrl,string listName, SyncProgressObserver observer, SyncInfo syncInfo, ref string errMsg, ref Consts.ReturnCode rc, ref string errorMessageToOutputWindow);
        bool Synchronize(string rootUrl, string listName, List<FileInfo> auxiliaryFiles, bool synchronizeLineItems,Consts.MetadataSynchDirection direction, ref string errMsg, ref Consts.ReturnCode rc);
        bool GetSystemURLAfterSynch(ref string url, ref string errMsg, ref Consts.ReturnCode rc);
        void CancelSynch();
    }
}
