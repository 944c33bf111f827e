/*
 * Exposes the CRM connector's storage, price-book and line-item queries to callers through a
 * handler interface. Nearly every member forwards directly to the connector. GetCurrentPriceBook
 * is the exception: it first reads the stored price-book id from the project, using the base
 * object's ObjectId mapping that the helper resolves.
 */
using System.Collections.Generic;
using RenveRix.common.xml;
using QuaraVo.interfaces;
using System.Diagnostics.CodeAnalysis;

namespace SolreTo.classes.crm
{
    public class CRMUtilsHandler: interfaces.crm.ICRMUtilsHandler
    {
        private RenveRix.common.interfaces.ICRM _crm;
        private RenveRix.common.Context _context;
        /// <summary>
        /// Public so another helper can be assigned; the constructor sets one over the same
        /// context.
        /// </summary>
        public interfaces.crm.ICRMHelper Helper;

        [ExcludeFromCodeCoverage]
        public CRMUtilsHandler(RenveRix.common.Context ctx, RenveRix.common.interfaces.ICRM crm)
        {
            _crm = crm;
            _context = ctx;
            Helper = new CRMHelper(_context);
        }

        [ExcludeFromCodeCoverage]
        public ICRMDesktopUtils CRMDesktopUtils => _crm as ICRMDesktopUtils;

        public bool IsCRMSupportStorage
        {
            get
            {
                return _crm.IsStorageExist;
            }
        }

        public bool IsCRMSupportAuxiliaryFiles
        {
            get
            {
                return _crm.CanUploadAuxiliaryFiles;
            }
        }

        public bool GetAvailableStorages(ref Dictionary<string, string> storages)
        {
            return _crm.GetAvailableStorages(ref storages);
        }

        public bool IsObjectTypeExist(string objectTypeName, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            return _crm.IsObjectTypeExist(objectTypeName, ref errMsg, ref rc);
        }

        public bool GetValidStoragesForSpecificObject(string objectName, ref List<string> validRepositories)
        {
            return _crm.GetValidStoragesForSpecificObject(objectName, ref validRepositories);
        }

        /// <summary>
        /// Needs a linked base object, since Helper.BaseObject supplies the mapping; the value of
        /// the attribute that the ObjectId mapping targets is passed to the connector as the
        /// price-book id, along with the flag allowing a default price book to be created.
        /// </summary>
        public bool GetCurrentPriceBook(string objectName, ref string currentPriceBook, bool createDefaultPriceBookIfNotExist, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            RepositoryToDX.ObjectMapping objectId = Helper.BaseObject.RepositoryToDX.ObjectId;
            string priceBookId = _context.Project.GetAttributeValue(objectId.TargetAttrGroup, objectId.TargetAttributeName);
            return _crm.GetCurrentPriceBook(objectName, priceBookId, ref currentPriceBook, createDefaultPriceBookIfNotExist, ref errMsg, ref rc);
        }

        /// <summary>
        /// Forwards to the connector's GetAvailablePriceBooks and keeps the method name as declared
        /// on the interface.
        /// </summary>
        public bool GetAvailablePriceBoos(ref List<string> availablePriceBooks, ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc)
        {
            return _crm.GetAvailablePriceBooks(ref availablePriceBooks, ref errMsg, ref rc);
        }

        public bool IsXmlContainsNativeLineItems(string objectName)
        {
            return _crm.IsXmlContainsNativeLineItems(objectName);
        }

        public string DefaultStorage
        {
            get
            {
                return _crm.DefaultStorage;
            }
        }

        public bool AllowUserSelectMetadataSynchDirection
        {
            get
            {
                return _crm.AllowUserSelectMetadataSynchDirection;
            }
        }
    }
}
