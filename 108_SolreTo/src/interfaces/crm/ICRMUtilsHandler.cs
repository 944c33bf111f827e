/*
 * Declares CRM capability queries: storage and auxiliary-file support, storages, object types,
 * price books and line-item detection, with desktop utilities alongside.
 */
using System.Collections.Generic;
using QuaraVo.interfaces;
using RenveRix.common;

namespace SolreTo.interfaces.crm
{
    public interface ICRMUtilsHandler
    {
        ICRMDesktopUtils CRMDesktopUtils { get; }

        bool IsCRMSupportStorage { get; }
        bool IsCRMSupportAuxiliaryFiles { get; }

        /// <summary>
        /// Like GetValidStoragesForSpecificObject, this returns its results through a ref
        /// collection and has no errMsg and rc pair.
        /// </summary>
        bool GetAvailableStorages(ref Dictionary<string, string> storages);
        bool IsObjectTypeExist(string objectTypeName, ref string errMsg, ref Consts.ReturnCode rc);
        bool GetValidStoragesForSpecificObject(string objectName, ref List<string> validRepositories);
        /// <summary>
        /// The current price book's name comes back through currentPriceBook; the flag asks for a
        /// default to be created when none exists.
        /// </summary>
        bool GetCurrentPriceBook(string objectName, ref string currentPriceBook, bool createDefaultPriceBookIfNotExist, ref string errMsg, ref Consts.ReturnCode rc);
        bool GetAvailablePriceBoos(ref List<string> availablePriceBooks, ref string errMsg, ref Consts.ReturnCode rc);
        bool IsXmlContainsNativeLineItems(string objectName);
        string DefaultStorage { get; }
        bool AllowUserSelectMetadataSynchDirection { get; }        
    }
}
