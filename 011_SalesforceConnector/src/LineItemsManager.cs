/*
 * Inserts and deletes child line-item records of a Salesforce parent object through the shared
 * core. Insertion resolves the target object name and checks products against a price book for
 * standard line-item objects. It then describes the object's fields once and uploads the XML nodes
 * in bounded batches through the action manager. Helpers are built lazily on first use and can be
 * replaced through their setters.
 */
using JalreTix;
using JalreTix.interfaces;
using SalesforceConnector.interfaces;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Xml;

namespace SalesforceConnector
{
    public class LineItemsManager: ILineItemsManager
    {
        private ISalesforceCore _core;
        private ILogger _logger = null;
        private IPrices _prices = null;
        private ISalesforceActionManager _actionManager = null;
        private ISalesforceXml _salesforceXml = null;

        /// <summary>
        /// The core is passed on to each lazily built helper, so it has to be set before any
        /// property or method is used.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public LineItemsManager(ISalesforceCore core)
        {
            _core = core;
        }

        #region Properties

        [ExcludeFromCodeCoverage]
        internal ILogger Logger
        {
            get
            {
                // The default logger is used only when no logger was assigned through the setter.
                if (_logger == null)
                {
                    _logger = ElterixLogger.Instance.DefaultLogger;
                }
                return _logger;
            }
            set { _logger = value; }
        }

        #endregion Properties

        [ExcludeFromCodeCoverage]
        internal IPrices Prices
        {
            get
            {
                // Built on first access from the core and its XML path; a value set earlier is
                // used instead.
                if (_prices == null)
                {
                    _prices = new Prices(_core, _core.SFXmlPath);
                }
                return _prices;
            }
            set => _prices = value;
        }

        [ExcludeFromCodeCoverage]
        internal ISalesforceActionManager ActionManager
        {
            get
            {
                if (_actionManager == null)
                {
                    _actionManager = new SalesforceActionManager(_core);
                }
                return _actionManager;
            }
            set => _actionManager = value;
        }

        [ExcludeFromCodeCoverage]
        internal ISalesforceXml SalesforceXml
        {
            get
            {
                if (_salesforceXml == null)
                {
                    _salesforceXml = new SalesforceXml(_core.SFXmlPath);
                }
                return _salesforceXml;
            }
            set => _salesforceXml = value;
        }

        public bool DeleteLineItemsFromObject(string baseObjectName, string objectName, string recordIdName,
            string objectParentIdName, string objectParentIdValue, ref string message,
            ref RenveRix.common.Consts.ReturnCode rc)
        {
            // Deletion goes straight to the core's query manager, which fills the message and code
            // the caller gets back.
            return _core.QueryManager.DeleteRecordsFromObject( baseObjectName,objectName, recordIdName,
                objectParentIdName, objectParentIdValue, ref message, ref rc);
        }
        
        public bool InsertLineItems(XmlNodeList xmlSource, string instanceName, string objectName, string baseObjectName,
                   string priceBookName, SalesforceXml.CustomObjectBase customObject, string objectParentIdValue,
                   ref string errMsg, ref RenveRix.common.Consts.ReturnCode rc,
                   ref string messageToOutputWindow)
        {
            // Cleared first so the caller sees no stale text when a later step fails; price
            // validation may overwrite it.
            messageToOutputWindow = "";

            bool isCustom = false;
            string searchName = baseObjectName;
            string localErrMsg;
            RenveRix.common.Consts.ReturnCode localRc;
            isCustom = _core.SalesforceXml.GetCustomObjectType(searchName, objectName) == SalesforceConsts.CustomObjectType.CustomObject;
            if (isCustom)
            {
                // The lookup uses its own message and code, so a failed lookup never reaches the
                // caller's errMsg or rc.
                localErrMsg = "";
                localRc = 0;
                if (!_core.ObjectsManager.IsObjectTypeExist(searchName, ref localRc, ref localErrMsg))
                {
                    // When the custom object is not found by its plain name, the suffix is
                    // appended once, e.g. Invoice becomes Invoice__c; a name already ending in __c
                    // is left unchanged.
                    if (!searchName.EndsWith("__c"))
                    {
                        searchName += "__c";
                    }
                }
            }
            // Stays null unless price validation runs, so other objects are uploaded without price
            // entries.
            SortedDictionary<string, Prices.PriceBookEntry> allPrices = null;
            // validate product and prices
            if (objectName == baseObjectName + "LineItem")
            {
                // Runs only for the line-item naming pattern, e.g. base Opportunity with object
                // OpportunityLineItem; on failure nothing is uploaded.
                if (!Prices.ValidateAllProductsExistInPricebook(xmlSource, searchName, objectParentIdValue, priceBookName,
                    ref allPrices, ref errMsg, ref rc, out messageToOutputWindow))
                {
                    return false;
                }
            }
            try
            {
                // The object is described once and its fields are indexed by name for every batch;
                // a duplicate field name makes Add throw, which ends in the catch block.
                SalesforceWebService.Field[] field = _core.SalesforceProxy.DescribeObject(_core.ServiceManager.SFService, objectName).fields;
                Dictionary<string, SalesforceWebService.Field> fieldDic = new Dictionary<string, SalesforceWebService.Field>();
                foreach (SalesforceWebService.Field f in field)
                {
                    // update field dictionary:
                    fieldDic.Add(f.name, f);
                }

                int i, j;
                i = j = 0;
                // Each outer pass fills one batch of at most MaxUpdatesPerBulk nodes, e.g. a limit
                // of 200 with 450 nodes gives batches of 200, 200 and 50; an empty list uploads
                // nothing and returns true.
                while (i < xmlSource.Count)
                {
                    List<XmlNode> objects = new List<XmlNode>();
                    for (j = 0; j < SalesforceXml.MaxUpdatesPerBulk && i < xmlSource.Count; i++)
                    {
                        j++;
                        objects.Add(xmlSource[i]);
                    }

                    // Upload the data.
                    // Call upload multiple records function with all records given

                    if (!ActionManager.UploadLineItems(objects, allPrices,
                        searchName, objectName, instanceName, customObject, objectParentIdValue, fieldDic, ref errMsg, ref rc))
                    {
                        // The first failing batch stops the loop; batches sent before it are not
                        // revisited here.
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Logger.WriteError(ex);
                // After logging, the core turns the exception into the caller's errMsg and rc.
                _core.HandleSalesforceError(ex, ref errMsg, ref rc,"");
                return false;
            }
        }
    }
}
