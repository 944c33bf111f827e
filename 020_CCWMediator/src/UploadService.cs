/*
 * Builds configuration-item payloads from an upload request and sends them to a remote config-set
 * or estimate service. PrepareOrder reloads the shared server configuration, obtains a token when
 * no local mode is set, and resolves the price list name. It then has a ProductLineGenrator build
 * an IntemidiateState, and may run a validation pass and an RF replacement search, storing their
 * results on that state. UploadOrderEx reads the same state, so PrepareOrder must run first. It
 * reshapes the payload (RF overrides, quantity factors, device sync, consolidation), uploads it,
 * and for estimates reads the upload back to copy line numbers and verify it. The remaining entry
 * points produce XML, fetch config sets or create one directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Xml.Linq;
using BeldeTia;
using BeldeTia.Contract;
using CCWMediator;
using OAGICCW;
using BeldeTia.Services;

using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Implementation;

using Solbetia.CiscoCORE.Translator.JARCommunicator;
using ProductType = BeldeTia.ProductType;

namespace CCWMediator
{
    public class UploadService
    {
        /// <summary>
        /// Shared by every call in this class; PrepareOrder reloads it on each call before reading
        /// its local-mode flags.
        /// </summary>
        static ServerConfig serverConfig = ServerConfig.GetInstance();
        /// <summary>
        /// Sets the price list Name from the helper's lookup by PLID when a helper instance exists,
        /// otherwise from Description. Does nothing when the request or its price list info is
        /// null.
        /// </summary>
        static void FixLoggerAndPLInfo(UploadServiceInputParam dxParams)
        {
            if (dxParams.ConfigSetRequestParam != null && dxParams.ConfigSetRequestParam.PriceListInfo != null)
            {
                dxParams.ConfigSetRequestParam.PriceListInfo.Name = PriceListInfoHelper.Instance != null ? PriceListInfoHelper.Instance.GetPriceListName(dxParams.ConfigSetRequestParam.PriceListInfo.PLID.ToString()) :
                                 dxParams.ConfigSetRequestParam.PriceListInfo.Description;
                // The lookup can yield null or empty, so Description is the final fallback and
                // Name is set whenever price list info is present.
                if (string.IsNullOrEmpty(dxParams.ConfigSetRequestParam.PriceListInfo.Name))
                {
                    dxParams.ConfigSetRequestParam.PriceListInfo.Name = dxParams.ConfigSetRequestParam.PriceListInfo.Description;
                }
            }
        }

        /// <summary>
        /// Validates the generator's current items through the external service and adds the
        /// indexes of items that do not match the service's answer to the generator's
        /// UnSupportedDvcIndex. Returns without change when no generator is set.
        /// </summary>
        static void UpdateResponseDataByExternalVCS(IntemidiateState intermidiateState, ref bool bCancel)
        {
            if (intermidiateState.Generator != null)
            {
                intermidiateState.Generator.Mapper = new Solbetia.CCWCrossContractTranslator.CrossContractMapper();                
                ConfigItem[] interimPayload = intermidiateState.Generator.FillReturnList(intermidiateState?.InputParam?.ConfigSetRequestParam);
                ValidateConfigResponse vcsresult = ValidateConfigServiceOAGI.CallVCS(intermidiateState.InputParam.ConfigSetRequestParam, interimPayload);
                // Non-orderable lines are filtered only from a non-empty list. The count is tested
                // again below because filtering can leave the list empty.
                if (vcsresult != null  && vcsresult.ResponseList != null && vcsresult.ResponseList.Count() > 0)
                {
                    vcsresult.ResponseList = vcsresult.ResponseList.FilterOutNonOrderable(true);
                }
                if (vcsresult != null && vcsresult.ResponseList != null && vcsresult.ResponseList.Count() > 0)
                {
                    // Response items and the interim payload are both turned into sync-key index
                    // lists; every index found in only one of them counts as unsupported.
                    var vcsunsupportedItemslist = MergeToUnsupportedDevIndex(intermidiateState.Generator.FillListWithConfigItemArray(vcsresult.ResponseList).ToList(),
                        interimPayload.ToList());
                    intermidiateState.VCSCommunicationError = vcsresult.Error;
                    intermidiateState.Generator.UnSupportedDvcIndex.AddRange(vcsunsupportedItemslist);
                }
                else if (vcsresult != null)
                {
                    intermidiateState.VCSCommunicationError = vcsresult.Error;
                }
            }
        }

        /// <summary>
        /// Works like the external variant but calls the translator proxy with the generator's own
        /// request parameters. Any non-null reply is merged, without filtering out non-orderable
        /// lines.
        /// </summary>
        static void UpdateResponseDataByIntenallVCS(IntemidiateState intermidiateState)
        {            
            if (intermidiateState.Generator != null)
            {
                intermidiateState.Generator.Mapper = new Solbetia.CCWCrossContractTranslator.CrossContractMapper();                                                               
                ConfigItem[] interimPayload = intermidiateState.Generator.FillReturnList(intermidiateState?.InputParam?.ConfigSetRequestParam);                
                var payload = CiscoIPToCPTranslatorProxy.Proxy.CallVCS(intermidiateState.Generator.inputParams.ConfigSetRequestParam, interimPayload);
                if (payload != null)
                {
                    var vcsunsupportedItemslist = MergeToUnsupportedDevIndex(intermidiateState.Generator.FillListWithConfigItemArray(payload.ResponseList).ToList(),
                        interimPayload.ToList());
                    intermidiateState.Generator.UnSupportedDvcIndex.AddRange(vcsunsupportedItemslist);
                    intermidiateState.VCSCommunicationError = payload.Error;
                }
            }
        }


        /// <summary>
        /// Returns every sync-key index that appears in only one of the two lists. Indexes found
        /// only in the second list come first, in scan order; then come first-list indexes that
        /// were never matched, in dictionary order. Example: first {1,2}, second {2,3} gives [3,1].
        /// </summary>
        private static List<int> MergeToUnsupportedDevIndex(List<ConfigItem> responseIndexList, List<ConfigItem> vcsIndexList)
        {
            List<int> unsupportedItemslist = new List<int>();
            Dictionary<int, bool> validateConfigItems = new Dictionary<int, bool>();
            foreach(ConfigItem item in responseIndexList)
            {
                var indexes = item.SyncKeysToIntList();
                if(indexes != null)
                {
                    foreach(int index in indexes)
                    {
                        // Dictionary.Add throws ArgumentException if the same index comes twice
                        // from the first list.
                        validateConfigItems.Add(index, false);
                    }
                }
            }
            foreach(ConfigItem item in vcsIndexList)
            {
                var indexes = item.SyncKeysToIntList();
                if(indexes != null)
                {
                    foreach(int index in indexes)
                    {
                        // An index that is absent from the first list and repeated in the second
                        // list is added once for each time it appears.
                        if(!validateConfigItems.ContainsKey(index))
                        {
                            unsupportedItemslist.Add(index);
                        }
                        else
                        {
                            validateConfigItems[index] = true;
                        }
                    }
                }
            }
            // Entries still false were returned by the service but were not in the sent payload.
            foreach (var item in validateConfigItems)
            {
                if (!item.Value)
                    unsupportedItemslist.Add(item.Key);
            }
            return unsupportedItemslist;
        }
        




        /// <summary>
        /// Copies values the service wrote on CCW items back onto their mapped core items. Core
        /// items get RefCode, Price and error messages; service items get Price and error messages
        /// but no RefCode.
        /// </summary>
        internal static void UpdateConfigSetItems(Solbetia.CCWCrossContractTranslator.CrossContractMapper mapper)
        {
            foreach(KeyValuePair<BeldeTia.ConfigItem, ConfigCoreItem>kvp in mapper.CCWItemToCoreItemMap)
            {
                kvp.Value.RefCode = kvp.Key.RefCode;
                kvp.Value.Price = kvp.Key.Price;
                kvp.Value.ConfigErrorMessages = kvp.Key.ConfigErrorMessages;
            }
            foreach(KeyValuePair <BeldeTia.ConfigItem, ServiceItem>kvp in mapper.CoreItemToServiceItemMap)
            {
                kvp.Value.Price = kvp.Key.Price;
                kvp.Value.ConfigErrorMessages = kvp.Key.ConfigErrorMessages;
            }
        }

        /// <summary>
        /// Builds input parameters from the arguments with the EXTERNAL update call type and runs
        /// PrepareOrder. It then always runs the external validation on the result and returns the
        /// generator's response list, or null when no generator is set.
        /// </summary>
        public static IEnumerable<CORETranslatorResponse> ExtrarctCCWInfo(ConfigSetRequestParam param, OperationLogger logger, IEnumerable<NreAPI.Device> deviceList)
        {
            UploadServiceInputParam dxParams = new UploadServiceInputParam();
            dxParams.ConfigSetRequestParam = param;
            dxParams.Logger = logger;
            dxParams.DeviceList = deviceList;
            dxParams.UpdateConfigCoreItemDataCall = UpdateConfigCoreItemDataCallTypeEnum.EXTERNAL;
            bool bCancel = false;
            IntemidiateState retVal = PrepareOrder(dxParams, ref bCancel);

            UpdateResponseDataByExternalVCS(retVal, ref bCancel);

            if (retVal.Generator == null)
            {
                return null;
            }
            return retVal.Generator.ResposeList;
        }

        /// <summary>
        /// Serialises the XML produced by GenerateXMLDoc, and returns null whenever that document
        /// is null.
        /// </summary>
        public static string GenerateXML(UploadServiceInputParam dxParams)
        {
            XDocument xdoc = GenerateXMLDoc(dxParams);
            if (xdoc == null)
            {
                return null;
            }
            return xdoc.ToString();
        }

        /// <summary>
        /// Returns false without writing when no document is produced. Otherwise it saves to
        /// filePath, and errors from XDocument.Save reach the caller.
        /// </summary>
        public static bool GenerateXMLFile(UploadServiceInputParam dxParams, string filePath)
        {
            XDocument xdoc = GenerateXMLDoc(dxParams);
            if (xdoc == null)
            {
                return false;
            }
            xdoc.Save(filePath);
            return true;
        }

        /// <summary>
        /// Runs the full PrepareOrder pass, including any validation and RF search its parameters
        /// ask for. It then turns the generator's payload into a document with CCWXMLParser. A null
        /// state or payload yields null.
        /// </summary>
        public static XDocument GenerateXMLDoc(UploadServiceInputParam dxParams)
        {
            bool bCancel = false;
            IntemidiateState retVal = PrepareOrder(dxParams, ref bCancel);
            if (retVal == null)
            {
                return null;
            }
            ConfigItem[] payLoad = retVal.Generator.GetPayLoad(retVal);

            if (payLoad == null)
            {
                return null;
            }
            var doc = CCWXMLParser.Create(payLoad);
            return doc;
        }

        /// <summary>
        /// Creates the state that the other steps share. The generator is built first, the token is
        /// fetched, price list info is fixed, and only then does the generator prepare the order.
        /// InputParam and Generator are stored on the state before the validation and RF steps
        /// because those steps read them from there.
        /// </summary>
        public static IntemidiateState PrepareOrder(UploadServiceInputParam dxParams,  ref bool bCancel)
        {
            serverConfig.Load();

            ProductLineGenrator generator = new ProductLineGenrator();
            generator.UseTransientDiscount = dxParams.UseTransientDiscount;
            String token = null;
            // A token is requested only when neither local invocation nor the local server is
            // configured; otherwise the generator gets null.
            if (!serverConfig.UseCOREInvocationLocal && !serverConfig.UseLocalServer)
            {
                token = CCWEngineOAGI.TakeToken(dxParams.ConfigSetRequestParam, dxParams.ConfigSetRequestParam.CallbackMethod, dxParams.ConfigSetRequestParam.UserName, dxParams.ConfigSetRequestParam.Password);

            }
            // Runs before generator.PrepareOrder so that the generator sees the resolved price
            // list name.
            FixLoggerAndPLInfo(dxParams);
            IntemidiateState retVal = generator.PrepareOrder(dxParams, token);
            retVal.InputParam = dxParams;
            retVal.Generator = generator;

            // Validation runs only in PreEvaluation upload mode and when CallVCS is set;
            // ForceUseExternalVCS chooses the external service over the translator proxy.
            if (dxParams.ConfigSetRequestParam.UploadMode == ConfigSetRequestParam.PrepareConfigSetMethod.PreEvaluation &&
                dxParams.CallVCS)                
            {

                if (dxParams.ConfigSetRequestParam.ForceUseExternalVCS)
                {
                    UpdateResponseDataByExternalVCS(retVal, ref bCancel); 
                    
                }
                else
                {
                    UpdateResponseDataByIntenallVCS(retVal);
                    
                }
            }


            // The RF search result is kept in state.RFReplacmentCandiates, which UploadOrderEx
            // reads later.
            if(dxParams.LookForRFRepacement)
                SearchForRFReplacment(retVal, ref bCancel);
            return retVal;
        }


        /// <summary>
        /// Never writes order parameters back to devices, because it passes false for
        /// bUpdateOrderParams.
        /// </summary>
        public static UploadServiceOutputParam UploadOrder(IntemidiateState state)
        {
            UploadServiceOutputParam result = UploadOrderEx(state, false);
            return result;
        }

        /// <summary>
        /// Resets bCancel, then asks the RF optimizer for replacement candidates for the
        /// generator's payload. It uses the input's communicator or, when that is null, the one
        /// COREInvoker.GetCommunicator(null, null) returns. Parent candidates come from
        /// ParentSelectorHelper. A progress delegate is created only when the request has a
        /// CallbackMethod. Requires state.Generator to be set.
        /// </summary>
        public static void SearchForRFReplacment(IntemidiateState state, ref bool bCancel)
        {
            bCancel = false;
            ParentSelectorHelper helper = new ParentSelectorHelper(null);
            var result = Solbetia.CCWCrossContractTranslator.RFOptimizerCrossContractInvoker.RFOptimize(state.InputParam?.ConfigSetRequestParam, state.InputParam?.Communicator != null ?
                state.InputParam?.Communicator : COREInvoker.GetCommunicator(null, null),
                  state.Generator.GetPayLoad(state), null, (cur) => { return helper.GetParentCandidates(cur); },
                  state.InputParam?.ConfigSetRequestParam?.CallbackMethod != null ? new Solbetia.CiscoCORE.Translator.Implementation.RFOptimizer.ProgressMethod(state.InputParam.ConfigSetRequestParam.CallbackMethod) : null,
                  true, ref bCancel);
            state.RFReplacmentCandiates = result;
        }

        /// <summary>
        /// Gives each item a new sequential id above max and advances max past them. Any ParentID
        /// that pointed to an item in the same array is remapped; zero and outside parents stay as
        /// they are. Example: max 10, ids [1,2,3], parents [0,1,1] gives ids [11,12,13], parents
        /// [0,11,11], and max 13.
        /// </summary>
        private static void UpdateIds(ref decimal max, ConfigItem[] curConfig)
        {
            Dictionary<decimal, decimal> map = new Dictionary<decimal, decimal>();
            foreach (var item in curConfig.ToArray())
            {
                max++;
                map[item.curID] = max;
            }
            foreach (var item in curConfig)
            {
                decimal repValue = default(decimal);
                if (map.TryGetValue(item.curID, out repValue))
                {
                    item.curID = repValue;
                }
                repValue = default(decimal);
                // ParentID zero marks a root, so it is never remapped.
                if (item.ParentID != decimal.Zero && map.TryGetValue(item.ParentID, out repValue))
                {
                    item.ParentID = repValue;
                }
            }
        }
        /// <summary>
        /// Applies the per-root quantity factors from SynckKeyToUpdateQtyFactor to each pack, a
        /// root plus its children, as SplitPayLoad returns them. The payload is returned unchanged
        /// when there is no factor map, the payload is empty or splitting fails.
        /// </summary>
        private static ConfigItem[] UpdatePayloadByFactor(ConfigItem[] payLoad, IntemidiateState state)
        {
            if (state.InputParam == null || state.InputParam.SynckKeyToUpdateQtyFactor == null ||
                !state.InputParam.SynckKeyToUpdateQtyFactor.Any() || !payLoad.Any())
                return payLoad;
            var packs = payLoad.SplitPayLoad();
            if (packs == null)
                return payLoad;
            List<ConfigItem[]> updatedPacks = new List<ConfigItem[]>();
            // max stays zero until the first duplication. After that every later pack is
            // renumbered too, so its ids stay above those given to the copies.
            decimal max = default(decimal);
            foreach (var packItems in packs)
            {
                if (max > decimal.Zero)
                {
                    UpdateIds(ref max, packItems);
                }
                var item = packItems.FirstOrDefault(cur => cur.ParentID == decimal.Zero);
                if (item != null && item.SyncKeys != null && item.SyncKeys.FirstOrDefault() != null)
                {
                    int factor = 0;
                    // A root whose first sync key has no factor keeps its pack unchanged. A factor
                    // below 1 falls through every branch, so that pack is dropped from the result.
                    if (!state.InputParam.SynckKeyToUpdateQtyFactor.TryGetValue(item.SyncKeys.FirstOrDefault(), out factor))
                    {
                        updatedPacks.Add(packItems);
                    }
                    else if (factor >= 1)
                    {
                        updatedPacks.Add(packItems);
                        // A direct subscription child of the root means quantities are not scaled.
                        // Instead the pack is kept and factor minus 1 renumbered copies are added;
                        // for example, factor 3 gives the original plus 2 copies.
                        var subscriptoin = packItems.FirstOrDefault(cur => cur.ParentID == item.curID && cur.ProductType == ProductType.SUBSCRIPTION);
                        if (subscriptoin != null)
                        {
                            if (max == decimal.Zero)
                            {
                                // Starting from the highest id in the whole payload keeps the
                                // copies' ids clear of every original id.
                                max = payLoad.Max(cur => cur.curID);
                            }
                            new NreAPI.Rule().UserMessage(string.Format("Item {0} contains subscription {1}, changing items quantity could impact subscription SKU, therefor item {0} has been duplicated {2} times, instead of updating its quantity.", item.PartNumber, subscriptoin.PartNumber, factor - 1));
                            for (int i = 1; i < factor; ++i)
                            {
                                var duplicate = packItems.Clone(false).ToArray();
                                UpdateIds(ref max, duplicate);
                                updatedPacks.Add(duplicate);
                            }
                        }
                        else
                        {
                            // Without a subscription, every item in the pack has Qty and
                            // ExtendedPrice multiplied; for example, factor 3 on Qty 2 gives 6.
                            new NreAPI.Rule().UserMessage(string.Format("The quantity of the item {0} was updated from {1} to {2}.", item.PartNumber, item.Qty, item.Qty * factor));
                            foreach (var evaluatr in packItems)
                            {
                                evaluatr.Qty = evaluatr.Qty * factor;
                                evaluatr.ExtendedPrice = evaluatr.ExtendedPrice * factor;
                            }
                        }
                    }
                    //else nothing to do.
                }
                else
                {
                    updatedPacks.Add(packItems);
                }
            }
            // Flattens the packs back into one array in pack order, copies directly after their
            // original.
            return updatedPacks.SelectMany(cur => cur).ToArray();
        }
        /// <summary>
        /// Merges packs whose item dictionaries have equal keys into the first such pack by scaling
        /// its quantities. It is skipped when the flag is off, price list info is missing or any
        /// quantity factor is set, so it never runs together with a non-empty factor map.
        /// </summary>
        private static ConfigItem[] ConsolidateIdenticalConfiguration(IntemidiateState state, ConfigItem[] payLoad)
        {
            if ((state == null || state.InputParam == null || !state.InputParam.ConsolidateIdenticalConfiguration ||
                state.InputParam?.ConfigSetRequestParam?.PriceListInfo == null ||
                (state.InputParam.SynckKeyToUpdateQtyFactor != null && state.InputParam.SynckKeyToUpdateQtyFactor.Any())))
                return payLoad;
            var packs = payLoad.SplitPayLoad();
            List<Tuple<ConfigItem[], Dictionary<string, ConfigItem>, ConfigItem>> updated = new List<Tuple<ConfigItem[], Dictionary<string, ConfigItem>, ConfigItem>>();
            foreach (var curConfig in packs)
            {
                // Packs with no root, a subscription child, cloud XAASInfo or no dictionary are
                // kept with a null dictionary, so later packs are never merged into them.
                var root = curConfig.FirstOrDefault(cur => cur.ParentID == decimal.Zero);
                if (root == null)
                {
                    updated.Add(Tuple.Create(curConfig, null as Dictionary<string, ConfigItem>, root));
                    continue;
                }
                var subscriptoin = curConfig.FirstOrDefault(cur => cur.ParentID == root.curID && cur.ProductType == ProductType.SUBSCRIPTION);
                if (subscriptoin != null)
                {
                    new NreAPI.Rule().UserMessage(string.Concat("Item ", root.PartNumber, " contains a subscription ", subscriptoin.PartNumber, ", therefore it is uploaded without consolidation."));
                    updated.Add(Tuple.Create(curConfig, null as Dictionary<string, ConfigItem>, root));
                    continue;
                }
                if (root.XAASInfo != null)
                {
                    new NreAPI.Rule().UserMessage("Item " + root.PartNumber + " is a cloud subscription, therefore it is uploaded without consolidation.");
                    updated.Add(Tuple.Create(curConfig, null as Dictionary<string, ConfigItem>, root));
                    continue;
                }
                var curDict = BeldeTia.Contract.Extensions.ToDictionaryAlignQty(curConfig);
                if (curDict == null)
                {
                    updated.Add(Tuple.Create(curConfig, null as Dictionary<string, ConfigItem>, root));
                    continue;
                }
                bool bFound = false;
                // Only packs kept with a dictionary are candidates, and the first one whose keys
                // match absorbs the current pack.
                foreach (var item in updated.Where(cur => cur.Item2 != null))
                {
                    if (BeldeTia.Contract.Extensions.AreEqualsKeys(curDict, item.Item2))
                    {
                        // Every item in the kept pack is scaled by (prev + current root Qty) /
                        // prev. Example: kept root 2 with a child 4, current root 3, gives newQty
                        // 5, root 5 and child 10. The kept root is updated too, so the next merge
                        // starts from 5.
                        decimal prevQty = item.Item3.Qty;
                        decimal newQty = (prevQty + root.Qty);
                        foreach (var consolidated in item.Item1)
                        {
                            consolidated.Qty = consolidated.Qty * newQty / prevQty;
                        }
                        bFound = true;
                        break;
                    }
                }
                // A pack with no match is kept as a new consolidation candidate; a matched pack is
                // left out of the result.
                if (!bFound)
                {
                    updated.Add(Tuple.Create(curConfig, curDict, root));
                }
            }

            return updated.SelectMany(cur => cur.Item1).ToArray();
        }

        /// <summary>
        /// When SyncWithCCW is set, syncs the device behind each pack's root if any item in the
        /// pack has no sync keys. It uses the same skip conditions as consolidation, apart from the
        /// flag.
        /// </summary>
        private static void SyncUploadeStateIfRequired(IntemidiateState state, ConfigItem[] payLoad)
        {
            if (state == null || state.InputParam == null || !state.InputParam.SyncWithCCW ||
                state.InputParam?.ConfigSetRequestParam?.PriceListInfo == null ||
                (state.InputParam.SynckKeyToUpdateQtyFactor != null && state.InputParam.SynckKeyToUpdateQtyFactor.Any())
                )
                return;
            var packs = payLoad.SplitPayLoad();
            if (packs == null)
                return;
            foreach (var curConfig in packs)
            {
                if (curConfig.Any(cur =>
                {
                    return cur.SyncKeys == null || !cur.SyncKeys.Any();
                }))
                {
                    var root = curConfig.FirstOrDefault(cur => cur.ParentID == decimal.Zero);
                    if (root != null && root.SyncKeys != null && root.SyncKeys.Any())
                    {
                        // The root's first sync key is used as an integer device index;
                        // Convert.ToInt32 throws FormatException on non-numeric text.
                        var device = NreAPI.Device.GetDevice(Convert.ToInt32(root.SyncKeys.FirstOrDefault()));
                        if (device != null)
                        {
                            var dev = device.PhysicalParent;
                            // Sync is skipped only for a device that has a physical parent with
                            // VendorID 88.
                            if (dev == null || dev.VendorID != 88)
                                CCWToNreExtraSyncronizer.SyncDeviceEx(device, state.InputParam.ConfigSetRequestParam.PriceListInfo.PLID, curConfig, true, false, state.InputParam.XAASCommunicator, state.InputParam.ConfigSetRequestParam);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the upload pipeline on a state from PrepareOrder and builds the output parameters.
        /// Returns null when the generator yields no payload, and an error response when the
        /// reshaped payload is empty. For estimates with bUpdateOrderParams, writes the new config
        /// set id onto the uploaded devices.
        /// </summary>
        public static UploadServiceOutputParam UploadOrderEx(IntemidiateState state, bool bUpdateOrderParams)
        {
            UploadServiceOutputParam errParam = null;

            ConfigItem[] payLoad = state.Generator.GetPayLoad(state);            
            // RF replacements replace the whole payload, but only when the override call returns a
            // non-empty list.
            if (state.RFReplacmentCandiates?.Item2 != null && state.RFReplacmentCandiates.Item2.Any())
            {
                var rfOverrider = Solbetia.CCWCrossContractTranslator.RFOptimizerCrossContractInvoker.OverideAndValidate(state.InputParam.ConfigSetRequestParam, state.RFReplacmentCandiates);
                if (rfOverrider?.ResponseList != null && rfOverrider.ResponseList.Any())
                {
                    payLoad = rfOverrider.ResponseList.ToArray();
                }
            }
            if (payLoad != null)
            {
                // Quantity factors are applied first. Sync and consolidation both skip themselves
                // when a factor map is present, so each of them only sees unfactored packs.
                payLoad = UpdatePayloadByFactor(payLoad, state);
                if (payLoad.Count() == 0)
                {
                    errParam = new UploadServiceOutputParam() { ResponseParam = new ConfigSetResponseParam { ErrorMsg = " - Estimate contains no data." } };
                    return errParam;
                }
                // Sync runs before consolidation, so devices are synced per original pack before
                // identical packs are merged away.
                SyncUploadeStateIfRequired(state, payLoad);
                payLoad = ConsolidateIdenticalConfiguration(state, payLoad);                
                ConfigSetResponseParam uploadResult = null;
                // An UploadSystemType outside these two cases leaves uploadResult null, and the
                // output then wraps null.
                switch (state.InputParam.UploadSystemType)
                {
                    case CCWUploadSystemType.CONFIG_SET_TYPE:
                        uploadResult = uploadResult = UploadServiceOAGI.Upload(state.InputParam.ConfigSetRequestParam, payLoad);
                        break;
                    case CCWUploadSystemType.ESTIMATE_TYPE:
                        if (state.InputParam.ConfigSetRequestParam != null && state.InputParam.ConfigSetRequestParam != null)
                        {
                            ProfileService.FixPriceList(state.InputParam.ConfigSetRequestParam);
                        }
                        uploadResult = UploadServiceEstimateOAGI.Upload(state.InputParam.ConfigSetRequestParam, payLoad, state.InputParam.VerfyEstimate);
                        break;
                }

                UploadServiceOutputParam retVal = new UploadServiceOutputParam(uploadResult);
                if (uploadResult != null)
                {
                    // Device bookkeeping happens only when the upload returned a ConfigSetID.
                    if (!string.IsNullOrEmpty(uploadResult.ConfigSetID))
                    {
                        // For estimates, every device of a replaced item is tagged, through its
                        // sync keys, with a transient attribute holding the replacement part
                        // number.
                        if (state.RFReplacmentCandiates?.Item2 != null && state.RFReplacmentCandiates.Item2.Any() && state.InputParam.UploadSystemType == CCWUploadSystemType.ESTIMATE_TYPE)
                        {
                            foreach (var valirem in state.RFReplacmentCandiates.Item2.Values)
                            {
                                if (valirem.ReplacingMap != null)
                                {
                                    foreach (var item in valirem.ReplacingMap)
                                    {
                                        var newItemPartNumber = item.Value?.PartNumber;
                                        if (item.Key.SyncKeys != null && newItemPartNumber != null)
                                        {
                                            foreach (var itemKey in item.Key.SyncKeys)
                                            {
                                                var dev = NreAPI.Device.GetDevice(Convert.ToInt32(itemKey));
                                                if (dev != null)
                                                {
                                                    dev.SetTransientAttrValue(NreAPI.NreAPIConstants.NRE_CCW_ESTIMATE_REPLACED_BY_IN_UPLOAD + "Tr", newItemPartNumber);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Collects the sync-key indexes of every uploaded item, including RF
                        // replacements and factor copies.
                        for (int i = 0; i < payLoad.Length; ++i)
                        {
                            if (payLoad[i].SyncKeys != null)
                            {
                                retVal.UploadedDevicesNreIndexes.AddRange(payLoad[i].SyncKeysToIntList()); 
                            }
                        }
                        // Indexes of the old items in each replacement group's key. The list is
                        // created only when there is one, so it stays null otherwise.
                        if (state.RFReplacmentCandiates?.Item2 != null)
                        {
                            foreach (var item in state.RFReplacmentCandiates.Item2)
                            {
                                foreach (ConfigItem old in item.Key.Where(cur => cur.SyncKeys != null && cur.SyncKeys.Any()))
                                {
                                    if (retVal.ReplacedDevicesNreIndexes == null)
                                        retVal.ReplacedDevicesNreIndexes = new List<int>();
                                    retVal.ReplacedDevicesNreIndexes.AddRange(old.SyncKeysToIntList());
                                }
                            }
                        }

                        if (bUpdateOrderParams && state.InputParam.UploadSystemType == CCWUploadSystemType.ESTIMATE_TYPE)
                        {
                            UpdateOrderParams(NreAPI.OrderInfoType.ESTIMATE, uploadResult, payLoad);
                        }
                    }

                    // Indexes marked unsupported during validation are reported as failed, even
                    // when no ConfigSetID was returned.
                    if (state.Generator.UnSupportedDvcIndex.Count > 0)
                    {
                        retVal.FailedDevicesNreIndexes.AddRange(state.Generator.UnSupportedDvcIndex);
                    }
                    retVal.SpareMap = state.Generator != null ? state.Generator.SpareMap : null;

                    if (state.InputParam.SyncWithCCW || state.InputParam.VerfyEstimate)
                    {
                        if( state.InputParam.UploadSystemType == CCWUploadSystemType.ESTIMATE_TYPE)
                        {
                            if (!string.IsNullOrEmpty(uploadResult?.ConfigSetID))
                            {
                                if (state.InputParam.SyncWithCCW)
                                {
                                    if (!string.IsNullOrEmpty(state.InputParam.ConfigSetRequestParam?.ccw_ws_endpointAddress.NavigateEstimatePageWebAPI))
                                    {
                                        // Call navigateEstimatePage webAPI to ensure new configset on is activated.
                                        UploadServiceEstimateOAGI.EmulateNavigateEstimate(state.InputParam.ConfigSetRequestParam, uploadResult.ConfigSetID);
                                    }
                                }
                                // The request's ConfigSetID is swapped for the new id only during
                                // the read-back, then restored so the caller's request is
                                // unchanged afterwards.
                                var current = state.InputParam.ConfigSetRequestParam.ConfigSetID;
                                state.InputParam.ConfigSetRequestParam.ConfigSetID = uploadResult.ConfigSetID;
                                var getResult = GetEstimateServiceOAGI.GetConfigSetResponse(state.InputParam.ConfigSetRequestParam, state.InputParam.VerfyEstimate);
                                state.InputParam.ConfigSetRequestParam.ConfigSetID = current;

                                if (getResult != null && state.InputParam.SyncWithCCW)
                                {
                                    // Pairs uploaded items with the fetched items and copies the
                                    // server's CCW line number and ServerID onto each one before
                                    // device attributes are updated.
                                    var equalItems = BeldeTia.Contract.Extensions.GetSyncMap(payLoad, getResult);
                                    foreach (var map in equalItems)
                                    {
                                        map.Key.CCWLineNumber = map.Value.CCWLineNumber;
                                        map.Key.ServerID = map.Value.ServerID;
                                    }
                                    CCWToNreExtraSyncronizer.UpdateAttrs(payLoad);
                                }
                                if (state.InputParam.VerfyEstimate)
                                {
                                    if (retVal.Context == null)
                                    {
                                        retVal.Context = new UploadResultContext();
                                    }
                                    // The verification state compares the sent payload, the upload
                                    // result and the read-back.
                                    retVal.Context.VerifyUploadState = VerifyUploadInfo.VerfyEstimate(payLoad, uploadResult, getResult);
                                    if (state.InputParam.ConfigSetRequestParam?.ccw_ws_endpointAddress != null && state.InputParam.ConfigSetRequestParam.ccw_ws_endpointAddress.RFBannerInUpload)
                                    {
                                        // ContainsRF is true when any part number ends in "-RF",
                                        // compared in upper case, so "-rf" also counts.
                                        retVal.Context.ContainsRF = payLoad != null && payLoad.Any(cur => !string.IsNullOrEmpty(cur.PartNumber) && cur.PartNumber.ToUpper().EndsWith("-RF"));
                                    }
                                }                                    
                            }
                        }
                    }
                }
                return retVal;
            }

            return errParam;
        }

        /// <summary>
        /// Delegates to the generator's static check on the same state.
        /// </summary>
        public static bool HasDiscountViolation(IntemidiateState state)
        {
            return ProductLineGenrator.HasDiscountViolation(state);
        }

        /// <summary>
        /// Builds a payload directly with a null token and no validation, RF, factor, sync or
        /// consolidation step. It always uploads as a config set, whatever UploadSystemType is, and
        /// returns null when no payload is built.
        /// </summary>
        public static ConfigSetResponseParam CreateConfigSet(UploadServiceInputParam dxParams)
        {
            ProductLineGenrator generator = new ProductLineGenrator();
            generator.UseTransientDiscount = dxParams.UseTransientDiscount;
            String token = null;
            FixLoggerAndPLInfo(dxParams);
            ConfigItem[] payLoad = generator.GeneratePayLoad(dxParams, token, dxParams.DeviceList);

            if (payLoad == null)
            {
                return null;
            }
            return UploadServiceOAGI.Upload(dxParams.ConfigSetRequestParam, payLoad);
        }

        /// <summary>
        /// Fetches a config set through the service that matches UploadSystemType; Err is passed by
        /// reference to that service. Any other type returns null.
        /// </summary>
        public static string GetConfigSet(UploadServiceInputParam dxParams, ref string Err)
        {
            FixLoggerAndPLInfo(dxParams);
            string retVal = null;
            switch (dxParams.UploadSystemType)
            {
                case CCWUploadSystemType.CONFIG_SET_TYPE:
                    retVal = GetConfigSetOAGI.GetConfigSet(dxParams.ConfigSetRequestParam, ref Err);
                    break;
                case CCWUploadSystemType.ESTIMATE_TYPE:
                    retVal = GetEstimateServiceOAGI.GetConfigSet(dxParams.ConfigSetRequestParam, ref Err);
                    break;
            }

            return retVal;
        }

        /// <summary>
        /// Asks the user profile service whether the request's profile is 2-tier.
        /// </summary>
        public static bool Is2Tier(UploadServiceInputParam dxParams)
        {
            return new CiscoIPToCPTranslatorProxy.Communication.UserProfileService().Is2Tier(dxParams.ConfigSetRequestParam);
        }

        /// <summary>
        /// Writes the config set id and access key as order values of the given type onto every
        /// device named by the items' sync keys. Does nothing when the response has no ConfigSetID,
        /// and skips devices the lookup cannot find.
        /// </summary>
        public static void UpdateOrderParams(NreAPI.OrderInfoType type, ConfigSetResponseParam param, IEnumerable<ConfigItem> items)
        {
            if (string.IsNullOrEmpty(param.ConfigSetID))
            {
                return;
            }
            foreach(ConfigItem item in items)
            {
                if (item.SyncKeys != null)
                {
                    foreach (string itemKey in item.SyncKeys)
                    {
                        var dev = NreAPI.Device.GetDevice(Convert.ToInt32(itemKey));
                        if (dev != null)
                        {
                            dev.SetOrderVal(type, param.ConfigSetID, param.AccessKey);
                        }
                    }
                }
            }
        }
    }
}
