/*
 * Translates configuration requests through per-call translator states that share one
 * communicator. Translate first verifies the price list, then tries to restore a stored
 * configuration when a path is given, and falls back to a full translation. Both paths resolve the
 * product model, initialise the state, proceed over the request root and package items, service
 * nodes and optional debug XML into a response. Exceptions become a general error carrying the
 * exception text. The remaining public methods answer part-support, bundle-info and initial XAAS
 * request lookups, each with a fresh state.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using Solbetia.CiscoCORE.Translator.Implementation.Constants;
using System.Security;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;

namespace Solbetia.CiscoCORE.Translator.Implementation
{
    public class CORETranslator : ICORETranslator
    {
        /// <summary>
        /// Optional logger, left null when the constructor gets none.
        /// </summary>
        private IApplicationLogger _logger;
        /// <summary>
        /// Passed to every state created here and may be null; translation then treats XAAS as
        /// unsupported and the communicator as not remote.
        /// </summary>
        private ICommunicator communicator;
        /// <summary>
        /// When true, responses also carry the selection and option-tree XML as strings; off by
        /// default.
        /// </summary>
        public bool IsCOREDebug { get; set; }

        /// <summary>
        /// Read only by the restore path, which copies it onto its state.
        /// </summary>
        public bool IsImportMode { get; set; }

        public ICommunicator Communicator
        {
            get
            {
                return communicator;
            }
        }

        public CORETranslator(ICommunicator incommunicator, IApplicationLogger logger = null)
        {
            communicator = incommunicator;
            IsCOREDebug = false;
            IsImportMode = false;
            _logger = logger;
        }

        /// <summary>
        /// Builds a one-item response for the root part: sellable, sequence 1, the root's quantity
        /// and the given price, with service info copied from the root.
        /// </summary>
        private CORETranslatorResponse HandleSpare(CORETranslatorRequest request, int price)
        {
            CORETranslatorResponse resp = new CORETranslatorResponse();
            LinkedList<ConfigCoreItem> list = new LinkedList<ConfigCoreItem>();
            ConfigCoreItem item = new ConfigCoreItem()
            {
                PartNumber = request.Root.ProductName,
                Price = price,
                SelectionSequense = 1,
                ProductType = ProductType.ityp_sellable,
                Qty = request.Root.Quantity
            };
            TranslatorState.UpdateServiceInfo(item, request.Root);
            list.AddLast(item);
            resp.Items = list;
            return resp;
        }

        /// <summary>
        /// Full translation path; returns null when the request has no root.
        /// </summary>
        private CORETranslatorResponse TranslateInternal(CORETranslatorRequest request)
        {
            if (request.Root == null)
            {
                return null;
            }
            ProductType productType = ProductType.ityp_undefined;
            string curr = String.Empty;
            decimal price = 0;
            bool bIsXAAS = false;
            TranslatorState tstate = new TranslatorState(communicator);
            string productFamily = null;
            bool bContractOnly = false;
            // The ref arguments come back filled with type, price, currency, XAAS flag, family and
            // contract-only flag; most of these feed Init below.
            string productModel = tstate.GetProductModel(request.Root.ProductName, request.PriceListId, ref productType, ref price, ref curr, ref bIsXAAS, ref productFamily, ref bContractOnly);
            // The XAAS request is taken only when a communicator exists and supports XAAS, so an
            // XAAS product with no such communicator fails the next check.
            tstate._XAASRootRequest = communicator != null && communicator.SupportXAAS() ? request.Root.XAASRequest : null;
            // An XAAS product without an XAAS request cannot be translated, so it stops here
            // before Init.
            if (bIsXAAS && string.IsNullOrEmpty(tstate._XAASRootRequest))
            {
                return new CORETranslatorResponse()
                {
                    Error = bIsXAAS ? CreateXAASError(request, productModel) : tstate.CreateErrorMessage(request, false)
                };
            }
           
            // When Init fails, XAAS products get the XAAS error and all others get the state's
            // generic error.
            if (!tstate.Init(productModel, request.Root.ProductName, request.Root.Quantity, request.PriceListId, productType, price, curr,request.Root.InstallCountry, productFamily))
            {
                return new CORETranslatorResponse()
                {
                    Error = bIsXAAS ? CreateXAASError(request, productModel) : tstate.CreateErrorMessage(request, false)
                }; ;
            }
          
            if (bIsXAAS && string.IsNullOrEmpty(tstate._XAASRootRequest))
            {
                return new CORETranslatorResponse()
                {
                    Error = CreateXAASError(request, productModel)
                };
            }
            tstate.Proceed(request.Root);
            // Debug strings are filled only with IsCOREDebug; items and the service and
            // date-aligned subscription node lists come straight from the state after Proceed.
            CORETranslatorResponse ret = new CORETranslatorResponse()
            {
                DebugSelections = IsCOREDebug ? tstate._selection.ToString() : null,
                DebugOptionTree = IsCOREDebug ? tstate._currentTree.ToString() : null,
                Items = tstate._retList,
                ServiceNodesList = tstate.serviceNodesList,
                DateAlignedSubscriptionNodesList = tstate.dateAlignedSubscriptionNodesList
            };
            ret.UpdateResponse(request.Root);
            UpdateConfigErrors(request, tstate, ret);
            // Unknown only for a non-local communicator, and only when there is no option tree or
            // the state reports an empty response and the tree has no MAJORLINE element. Because
            // && binds tighter than ||, a null tree alone is enough. Example: remote,
            // HasEmptyResponse true, zero MAJORLINE descendants gives unknown.
            bool bUnknown = communicator != null && !communicator.IsLocal() && (tstate._currentTree == null || tstate.HasEmptyResponse && !tstate._currentTree.Descendants(XName.Get(CoreTags.MAJORLINE)).Any());
            // The unknown error wins; otherwise an XAAS product gets an error only when no items
            // were produced.
            if (bUnknown)
            {
                ret.Error = tstate.CreateErrorMessage(request, bUnknown);
            } else if (bIsXAAS)
            {
                if (ret.Items  == null || ret.Items.Count == 0) {
                    ret.Error = CreateXAASError(request, productModel);
                }
            }
            return ret;
        }


        /// <summary>
        /// Carries the part number in the message and the resolved product model, with the
        /// XAAS-specific failure reason.
        /// </summary>
        private static TranslatorError CreateXAASError(CORETranslatorRequest request, string productModel)
        {
            return     new EntierCORETranslatorError()
            {
                ErrorMessage = $@"Item {request.Root.ProductName} is not supported.",
                FailureReason = TranslateFailureReason.InvalidItemXAAS,
                ProductModel = productModel
            };
        }

        /// <summary>
        /// Overload that discards the empty-response flag.
        /// </summary>
        public bool IsPartNumberSupported(string partNumber)
        {
            bool bIsEmptyResp= false;
            return IsPartNumberSupported(partNumber, ref bIsEmptyResp);
        }

        /// <summary>
        /// A null or empty part number is rejected without a lookup. Otherwise the lookup runs with
        /// price list 0, and the part counts as supported when it yields either a product model or
        /// a currency.
        /// </summary>
        public bool IsPartNumberSupported(string partNumber,ref bool bIsEmptyResp)
        {
            if (string.IsNullOrEmpty(partNumber))
            {
                return false;
            }
            TranslatorState tstate = new TranslatorState(communicator);
            ProductType productType = ProductType.ityp_undefined;
            string curr = null;
            decimal price = 0;
            bool bIsXAAS = false;
            string productFamily = null;
            string productModel= tstate.GetProductModel(partNumber,0 , ref productType, ref price, ref curr, ref bIsXAAS, ref productFamily, ref bIsEmptyResp);
            return  !string.IsNullOrEmpty(productModel) || !string.IsNullOrEmpty(curr);
         }

        /// <summary>
        /// Null or empty part numbers are rejected up front; the price-list check itself is
        /// delegated to a fresh state.
        /// </summary>
        public bool IsPartNumberSupportedInPL(string partNumber, int priceListId, ref bool bIsEmptyResp)
        {
            if (string.IsNullOrEmpty(partNumber))
            {
                return false;
            }
            TranslatorState tstate = new TranslatorState(communicator);
            return tstate.IsPartNumberSupportedInPL(partNumber,priceListId, ref bIsEmptyResp);
        }

        /// <summary>
        /// errResponse is reset to null and is only set, with the state's error, when no document
        /// is built.
        /// </summary>
        public XDocument CreateIntialXAASRequestByCORE(CORETranslatorRequest request, string productModel, ref CORETranslatorResponse errResponse)
        {
            TranslatorState tstate = new TranslatorState(communicator);
            errResponse = null;
            var ret = tstate.CreateIntialXAASRequestByCORE(productModel, request.Root.ProductName, request.PriceListId, request.Root?.InstallCountry);
            if (ret == null)
            {
                errResponse = new CORETranslatorResponse()
                {
                    Error = tstate.CreateErrorMessage(request, false)
                };
            }
            return ret;
        }

        /// <summary>
        /// Single-request entry point.
        /// </summary>
        public CORETranslatorResponse Translate(CORETranslatorRequest request)
        {
            CORETranslatorResponse ret = null;
            try
            {
                string productModel = null;
                string errMsgV= null;
                TranslatorState tstate = new TranslatorState(communicator);
                // On failure, VerifyPL returns the message text through productModel and the error
                // code through errMsgV. Code "CORE - 007" maps to InvalidItem and any other code
                // maps to None. Without message text, the state's generic error is used instead.
                if (!tstate.VerifyPL(request,ref productModel,ref errMsgV))
                {
                    TranslatorError err = null;
                    if (!string.IsNullOrEmpty(productModel))
                    {
                        err = new EntierCORETranslatorError()
                        {
                            ErrorMessage = productModel,
                            ErrorCode = errMsgV,
                            FailureReason = (errMsgV == "CORE - 007" ? TranslateFailureReason.InvalidItem : TranslateFailureReason.None)
                        };
                    }
                    else
                    {
                        err = tstate.CreateErrorMessage(request, false);
                    }
                    return new CORETranslatorResponse()
                    {
                        Error = err
                    };
                }
                // A stored configuration path selects the restore path. A null restore result (no
                // root, failed Proceed or a violation) falls back to full translation.
                if (request != null && request.Root != null && request.Root.IPToCPInfo != null && !string.IsNullOrEmpty(request.Root.IPToCPInfo.StoredConfigPath))
                {
                    ret = RestoreCoreStructure(request);
                }
                if (ret ==  null)
                {
                    ret = TranslateInternal(request);
                }
            }
            catch (Exception e)
            {
                // Any exception from verification, restore or translation ends up here as a
                // GeneralError with the full exception text.
                ret = new CORETranslatorResponse()
                {
                    Error = new GeneralError()
                    {
                        ExceptionMessage = e.ToString()
                    }
                };
             }
            // populate sync key.
            if (ret != null)
            {
                // Applies to restore, full-translation and exception results; the early price-list
                // error return above skips this.
                ret.SyncKey = request.Root != null ? request.Root.SyncKey : null;
                ret.Source = request.Root;
            }
            return ret;
        }

        /// <summary>
        /// Translates each request in list order and keeps only non-null responses. ContentList
        /// stays null when nothing is kept or the input list is null.
        /// </summary>
        public CORETranslatorResponseCompound TranslateCompound(CORETranslatorRequestCompound request)
        {
            if (request == null)
            {
                return null;
            }
            CORETranslatorResponseCompound compound = new CORETranslatorResponseCompound();
            if (request.ContentList != null)
            {
                foreach (CORETranslatorRequest req in request.ContentList)
                {
                    CORETranslatorResponse ret = Translate(req);
                    if (ret != null)
                    {
                        if (compound.ContentList == null)
                        {
                            compound.ContentList = new LinkedList<CORETranslatorResponse>();
                        }
                        compound.ContentList.AddLast(ret);
                    }
                }
            }
            return compound;
        }
        /// <summary>
        /// Restores using CoreTranslatorState with import mode and install country copied in. It
        /// returns an error response only when Init fails. It returns null when Proceed fails or
        /// the state reports a violation, so Translate can fall back.
        /// </summary>
        private CORETranslatorResponse RestoreCoreStructure(CORETranslatorRequest request)
        {
            if (request.Root == null)
            {
                return null;
            }
            CoreTranslatorState tstate = new CoreTranslatorState(communicator);
            tstate.IsImportMode = IsImportMode;
            tstate.installCountry = request?.Root?.InstallCountry;
            ProductType productType = ProductType.ityp_undefined;
            decimal price = 0;
            string curr = string.Empty;
            bool bIsXAAS = false;
            string productFamily = null;
            bool bContractOnly = false;
            string productModel = tstate.GetProductModel(request.Root.ProductName, request.PriceListId, ref productType, ref price, ref curr, ref bIsXAAS, ref productFamily, ref bContractOnly);
            // Same XAAS request rule as the full path, though this path has no XAAS-specific error
            // checks.
            tstate._XAASRootRequest = communicator != null && communicator.SupportXAAS() ? request.Root.XAASRequest : null;
            if (!tstate.Init(productModel, request.Root.ProductName, request.Root.Quantity, request.PriceListId, productType, price, curr, request.Root.InstallCountry, productFamily))
            {
                return new CORETranslatorResponse()
                {
                    Error = tstate.CreateErrorMessage(request, false)
                };
            }
            if (!tstate.Proceed(request.Root))
            {
                return null;
            }
            if (tstate.IsVialated)
            {
                return null;
            }
            CORETranslatorResponse ret = new CORETranslatorResponse()
            {
                DebugSelections = IsCOREDebug ? tstate._selection.ToString() : null,
                DebugOptionTree = IsCOREDebug ? tstate._currentTree.ToString() : null,
                Items = tstate._retList,
                ServiceNodesList = tstate.serviceNodesList,
                DateAlignedSubscriptionNodesList = tstate.dateAlignedSubscriptionNodesList
            };
            ret.UpdateResponse(request.Root);
            UpdateConfigErrors(request, tstate, ret);
            return ret;

        }

        /// <summary>
        /// Flags are set only when the request asks for config errors; the Specified flag marks the
        /// value as present even when it is false.
        /// </summary>
        internal static void UpdateConfigErrors(CORETranslatorRequest request, TranslatorState state, CORETranslatorResponse ret)
        {
            if (request != null && request.CheckConfigErrors)
            {
                ret.HasConfigErrors = state.HasConfigErrors();
                ret.HasConfigErrorsSpecified = true;
            }
        }

        /// <summary>
        /// The wrapper is always returned, even when Categories is null; the collection variant
        /// filters those out.
        /// </summary>
        public BundleInfoConfig GetBundleInfoConfig(string partNumber, int priceListID)
        {
            TranslatorState tstate = new TranslatorState(communicator);
            return new BundleInfoConfig() { PartNumber = partNumber, Categories = tstate.GetBundleInfo(partNumber, priceListID) };
        }

        /// <summary>
        /// Runs the fast bundle on a fresh state and returns the items that state collected.
        /// </summary>
        public IEnumerable<ConfigCoreItem> FastBundle(ConfigTreeItem tree, int priceListID)
        {
            TranslatorState tstate = new TranslatorState(communicator);
            tstate.FastBundle(tree, priceListID);
            return tstate._retList;
        }

        /// <summary>
        /// One lookup per part, in order. Parts with no categories are dropped, so the result can
        /// be shorter than the input.
        /// </summary>
        public LinkedList<BundleInfoConfig> GetBundleInfoConfigForCollection(IEnumerable<string> partNumbers, int priceListID)
        {
            LinkedList<BundleInfoConfig> ret = new LinkedList<BundleInfoConfig>();
            foreach (string part in partNumbers)
            {
                BundleInfoConfig cfg = GetBundleInfoConfig(part, priceListID);
                if (cfg != null && cfg.Categories != null)
                {
                    ret.AddLast(cfg);
                }
            }
            return ret;
        }
    }
}
