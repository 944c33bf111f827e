/*
 * Validates devices by translating each one into a configuration response, syncing the result back
 * into the device model, building product lines from all responses together and sending them to a
 * validation service whose answers are split back per device. The list-based Validate is the
 * central path: it loads locations, filters the list, translates each device, optionally syncs,
 * collects every response into one ProductLineGenrator, calls the external or internal VCS, and
 * merges status and prices into each ValidateResult. One TranslateParam, built by FilterList or by
 * Validate, is shared by every device translation and by the separately translated items.
 * Single-device overloads wrap the list path and cache the first result under the device variable
 * ".CCWValidateResult", which GetValidateResult reads back. The extension class derives error
 * texts, a summary status and config item collections from finished results.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ElterixAPI;
using NreAPI;
using BeldeTia;
using BeldeTia.Contract;
using Solbetia.CCWCrossContractTranslator;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Implementation;
using JalreTix;
using ProductType = BeldeTia.ProductType;

namespace CCWMediator
{
    public class ValidateWrapper
    {
        /// <summary>
        /// Reads the response stored earlier under the device variable "initialCoreResponse"; if it
        /// is missing or of another type, the `as` cast yields null and that null is passed on to
        /// the private overload.
        /// </summary>
        public static ValidateResult CallVCS(Device dev,string lastRequest,string lastResponse, BeldeTia.ConfigSetRequestParam param)
        {
            var initialCoreResponse = dev.Variable["initialCoreResponse"] as Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponse;
            return CallVCS(lastRequest, lastResponse, initialCoreResponse, param);
        }

        /// <summary>
        /// Rebuilds the result list in its original order, keeping results for other devices as
        /// they are and replacing each result whose source index equals dev.Index with a fresh
        /// validation of dev alone; if that validation returns nothing, the entry is dropped rather
        /// than kept stale.
        /// </summary>
        public static IEnumerable<ValidateResult> Refresh( BeldeTia.Contract.ValidateGlobalParams param, 
            IEnumerable<ValidateResult> origList, Device dev)
        {
            List<ValidateResult> ret = new List<ValidateResult>();
            foreach (var curRes in origList)
            {
                if (curRes.Source.Index == dev.Index)
                {
                    List<Device> devList = new List<Device>() { dev };
                    var validateReturnList = Validate(param, devList);
                    if (validateReturnList != null && validateReturnList.Count() > 0)
                    {
                        ret.AddRange(validateReturnList);
                    }
                }
                else
                {
                    ret.Add(curRes);
                }
            }
            return ret;
        }

        /// <summary>
        /// The role is to filter list of BCAP_Product that their parent SCOPE but belong to BPA (i.e. they are IGNORE_FROM_CCW)
        /// We do this in order to avoid error from COP ("QUOTE_LDAP: ERROR: Abnormal termination of a BPA software upload process").
        /// </summary>
        private static IEnumerable<Device> FilterList(IEnumerable<Device> inList, ref TranslateParam tp)
        {
            // Reset first so the caller can tell from a null tp that no device passed through the
            // filtering branch, including every early return below.
            tp = null;
            if (inList == null || inList.Count() == 0)  
            {
                return inList;
            }
            Device first = inList.First();

            if (first == null)
            {
                return inList;
            }

            Device parent = first.Parent;
            if (parent == null)
            {
                return inList;
            }
            
            // Filtering applies only when the first device's parent is named "SCOPE"; in every
            // other case the input list comes back unchanged and tp stays null.
            if (parent.Name != "SCOPE") 
            {
                return inList;
            }
            // Gathers the index of every device that any list member reports as system-related, so
            // a list member that is itself related to another member is removed below. Example:
            // members 1, 2, 3 where member 1 reports {3} gives a result of 1 and 2.
            HashSet<int> bpaIndexList = new HashSet<int>();
            foreach (var cur in inList)  //cur is presented the BCAP_Product device
            {
                var relatedList = cur.GetSystemRelatedDevices();
                if (relatedList == null)
                {
                    continue;
                }
                foreach (Device curRelated in relatedList) // currently related item is from BPA_Ent Objects
                {
                    if (!bpaIndexList.Contains(curRelated.Index))
                    {
                        bpaIndexList.Add(curRelated.Index);
                    }
                }
            }
            List<Device> retList = new List<Device>();
            foreach (var cur in inList)
            {
                if (!bpaIndexList.Contains(cur.Index))
                {
                    retList.Add(cur);
                    // The TranslateParam is created once, on the first kept device; if every
                    // device is filtered out, the returned list is empty and tp remains null.
                    if (tp == null)
                    {
                        tp = new TranslateParam();
                        tp.bBundleSplitted = true; //MMPLSD-3096 - This flag should be true due to a bug that causes a server memory error 
                        tp.ForConfiguration = true; 
                    }
                }
            }
            return retList;
        }

        public static IEnumerable<ValidateResult> Validate( BeldeTia.Contract.ValidateGlobalParams validateParams, IEnumerable<Device> deviceList)
        {
            return Validate(null, validateParams, deviceList);
        }

        public static IEnumerable<ValidateResult> Validate(ICommunicator communicator, 
            BeldeTia.Contract.ValidateGlobalParams validateParams, IEnumerable<Device> deviceList)
        {
            List<ValidateResult> retList = new List<ValidateResult>();
            TranslateParam tp = null;
            // Locations are loaded for the whole list unless the engine variable "NotUseLocation"
            // holds exactly the string "1".
            var notUseLocation = Device.EngineVariable["NotUseLocation"];
            if (notUseLocation == null || notUseLocation.ToString() != "1")
            {
                Device.LoadLocations(deviceList);
            }

            // A TranslateParam produced by the filter keeps its bBundleSplitted flag; otherwise a
            // default one is made, and in both cases the next lines set the communicator,
            // ForConfiguration and the VcsParams-based communicator.
            IEnumerable<Device> deviceListAfterFilter = FilterList(deviceList, ref tp);
            if (tp == null)
            {
                tp = new TranslateParam();
            }
            tp.Communicator = communicator;
            tp.ForConfiguration = true;
            tp.ParamBasedCommunicator = validateParams?.VcsParams != null? 
                COREInvoker.ChooseOnlineConfigurator(validateParams?.VcsParams):
                null;
            // The progress callback fires before the first device and then every
            // StepsToRefreshProgressInLoad devices; with a step of 10 it fires at devices 0, 10,
            // 20. The flag the callback sets through ref is not read.
            int deviceCounter = 0;
            foreach (var curDevice in deviceListAfterFilter)
            {
                bool dummyBool = false;
                if (validateParams != null 
                    && validateParams.StepsToRefreshProgressInLoad > 0 && 
                    validateParams.VcsParams != null && validateParams.VcsParams.CallbackMethod != null)
                {
                    if (deviceCounter % validateParams.StepsToRefreshProgressInLoad == 0)
                    {
                        validateParams.VcsParams.CallbackMethod("Loading devices...", ref dummyBool);
                    }
                }
                deviceCounter++;
                var curRet = PrepareAndInvokeCORE(validateParams, curDevice, tp);
                if (curRet != null)
                {
                    retList.Add(curRet);
                }
            }
            // Sync runs before product lines are generated because it can replace
            // coreResponse.Items and fills SeparatedItems, both of which the loop below consumes.
            if ( validateParams.ToSync)
            {
                foreach(var cur in retList)
                {
                    Sync(cur, validateParams);
                }
            }

            // One generator collects the responses of all devices so a single product line array
            // is produced and sent in one service call.
            ProductLineGenrator productGenerator = new ProductLineGenrator();
            productGenerator.Mapper = new CrossContractMapper();
            foreach (var cur in retList)
            {
                if (cur.coreResponse != null)
                {
                    productGenerator.AddResponse(cur.coreResponse);
                }
                if (cur.SeparatedItems != null)
                {
                    foreach (var curSeparated in cur.SeparatedItems)
                    {
                        // Each separately uploaded device is translated on its own with the shared
                        // TranslateParam; its response is used only when it yields exactly one
                        // item, and it is stored on the owning result so MergeVCSResults can price
                        // it.
                        var sepratedCoreResponse = COREConfigTreeMediator.ForSeparatedItem(curSeparated, tp);
                        if (sepratedCoreResponse != null && sepratedCoreResponse.Items != null && 
                            sepratedCoreResponse.Items.Count == 1)
                        {
                            productGenerator.AddResponse(sepratedCoreResponse);
                            if (cur.SepatedItemsResponseList == null)
                            {
                                cur.SepatedItemsResponseList = new List<CORETranslatorResponse>();
                            }
                            cur.SepatedItemsResponseList.Add(sepratedCoreResponse);
                        }
                    }
                }
            }
            BeldeTia.ConfigItem[] colProductLines = productGenerator.FillReturnList(validateParams.VcsParams);
            if (validateParams.VcsParams != null)
            {
                // On the external path a token is taken and FillVCS is given the generated lines;
                // when it returns non-null, results are merged from that same array.
                if (validateParams.UseExternalVCS)
                {
                    string accesstoken = BeldeTia.CCWEngineOAGI.TakeToken(validateParams.VcsParams, validateParams.VcsParams.CallbackMethod, 
                        validateParams.VcsParams.UserName, validateParams.VcsParams.Password);
                    if (colProductLines != null && BeldeTia.Services.ValidateConfigServiceOAGI.FillVCS(accesstoken, validateParams.VcsParams, colProductLines) != null)
                    {
                        MergeVCSResults(validateParams, retList, productGenerator, colProductLines);
                        // Clearing the array marks the results as merged, which skips the fallback
                        // split at the end of the method.
                        colProductLines = null;
                    }
                }
                else
                {
                    // When the service answer carries no ResponseList, its error is copied onto
                    // every result of this batch instead of merging.
                    var dummyRetIValidateConfig = CallValidateConfig(validateParams.VcsParams, colProductLines);

                    if (dummyRetIValidateConfig != null)
                    {
                        if (dummyRetIValidateConfig.ResponseList != null)
                        {
                            MergeVCSResults(validateParams, retList, productGenerator, dummyRetIValidateConfig.ResponseList);
                            colProductLines = null;
                        }
                        else
                        {
                            foreach (var cur in retList)
                            {
                                cur.VCSCommunicationError = dummyRetIValidateConfig.Error;
                            }
                        }
                        // Service failures are logged only in infra check mode, with the error
                        // text when the service supplied one.
                        if (dummyRetIValidateConfig.Error != null && validateParams.IsCCWCheckInfraMode)
                        {
                            var logger = ElterixLogger.Instance;
                            if (logger != null && logger.DefaultLogger != null)
                            {
                                if (!string.IsNullOrEmpty(dummyRetIValidateConfig.Error.ErrMsg))
                                {
                                    logger.DefaultLogger.WriteError(
                                        string.Format("Check CCW Infra: VCS Call Failed. Error: {0}. Please check", dummyRetIValidateConfig.Error.ErrMsg));
                                }
                                else
                                {
                                    logger.DefaultLogger.WriteError("Check CCW Infra: VCS Call Failed. Please check.");
                                }
                            }
                        }
                    }
                }
            }
            
            // Reached when no service results were merged, such as no VcsParams, a failed call or
            // an empty answer: the generated lines are still split back per device, but no status
            // or price is set.
            if (colProductLines != null)
            {
                var dictResponseList = productGenerator.SplitItems(colProductLines);
                if (dictResponseList != null)
                {
                    foreach (var cur in retList)
                    {
                        List<BeldeTia.ConfigItem> tmpList = null;
                        if (cur.coreResponse != null && dictResponseList.TryGetValue(cur.coreResponse, out tmpList) && tmpList != null)
                        {
                            cur.ConfigItems = tmpList.ToArray();
                        }
                    }
                }
            }

            return retList;
        }

        /// <summary>
        /// Uses the internal proxy unless vcsParams is non-null and ForceUseExternalVCS is set; a
        /// null vcsParams therefore goes to the internal proxy.
        /// </summary>
        public static BeldeTia.Contract.ValidateConfigResponse CallValidateConfig(ConfigSetRequestParam vcsParams, ConfigItem[] col)
        {
            if (vcsParams == null || !vcsParams.ForceUseExternalVCS)
            {
                return CiscoIPToCPTranslatorProxy.Proxy.CallVCS(vcsParams, col);
            }
            return BeldeTia.Services.ValidateConfigServiceOAGI.CallVCS(vcsParams, col);
        }

        /// <summary>
        /// Writes prices from config items onto the devices named by each item's sync keys; keys
        /// that map to no device are skipped. bTransient chooses between transient attributes and
        /// the persistent forced price attributes.
        /// </summary>
        public static void UpdatePrice(BeldeTia.ConfigItem[] list, bool bTransient)
        {
            if (list == null)
            {
                return;
            }
            foreach (var curItem in list)
            {
                if (curItem.SyncKeys == null)
                {
                    continue;
                }

                foreach (string curSyncKey in curItem.SyncKeys)
                {
                    var curDevice = CCWToNreSyncronizer.DeviceFromSyncKey(curSyncKey);
                    if (curDevice == null)
                    {
                        continue;
                    }
                    // An item identified but not validated gets only a transient text in the
                    // forced price attribute, whatever bTransient is, and none of the numeric
                    // price attributes are touched.
                    if (curItem.IdentifiedButNotValidated)
                    {
                        curDevice.SetTransientAttrValue(NreAPIConstants.NRE_FORCED_PRICE_ATTR_TRANSIENT, "Price doesn't completly supported by Cisco");
                    }
                    else
                    {
                        // Prices are formatted with the en-US culture so the decimal separator is
                        // a dot regardless of the current culture; 12.5 is written as "12.5".
                        string strValue = curItem.Price.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                        if (bTransient)
                        {
                            curDevice.SetTransientAttrValue(NreAPIConstants.NRE_FORCED_PRICE_ATTR_TRANSIENT, strValue);
                        }
                        else
                        {
                            curDevice.GetAttribute(NreAPIConstants.NRE_FORCED_PRICE_ATTR).Value = strValue;
                        }
                        // This marker is always transient, even when prices are written
                        // persistently.
                        curDevice.SetTransientAttrValue(".IgnoreEOLInReport", "1");

                        // When AvoidRegularPrice is true the extended price is written as 0
                        // instead of ExtendedPrice.
                        strValue = (curItem.AvoidRegularPrice() ? 0 : curItem.ExtendedPrice).ToString(
                            System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                        if (bTransient)
                        {
                            curDevice.SetTransientAttrValue(NreAPIConstants.NRE_FORCED_EXTENDED_PRICE_ATTR_TRANSIENT, strValue);
                        }
                        else
                        {
                            curDevice.GetAttribute(NreAPIConstants.NRE_FORCED_EXTENDED_PRICE_ATTR).Value = strValue;
                        }

                        if (bTransient)
                        {
                            curDevice.SetTransientAttrValue(NreAPIConstants.NRE_FORCED_PRICE_SOURCE_ATTR_TRANSIENT, "CCW");
                        }
                        else
                        {
                            curDevice.GetAttribute(NreAPIConstants.NRE_FORCED_PRICE_SOURCE_ATTR).Value = "CCW";
                        }
                        // A duration price is written for SW_FEATURE or SW_UPGRADE items, or for
                        // any item with a non-zero duration price; items that avoid regular price
                        // get 0 only when they carry XAASInfo, and otherwise their duration price
                        // attribute is left as it was.
                        if (!curItem.AvoidRegularPrice())
                        {
                            if (curItem.ProductType == ProductType.SW_FEATURE || curItem.ProductType == ProductType.SW_UPGRADE 
                                || curItem.DurationPrice != 0)
                            {
                                strValue = curItem.DurationPrice.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                                if (bTransient)
                                {
                                    curDevice.SetTransientAttrValue(NreAPIConstants.NRE_FORCED_DURATION_PRICE_ATTR_TRANSIENT, strValue);
                                }
                                else
                                {
                                    curDevice.GetAttribute(NreAPIConstants.NRE_FORCED_DURATION_PRICE_ATTR).Value = strValue;
                                }
                            }
                        }
                        else if (curItem.AvoidRegularPrice() && curItem.XAASInfo != null)
                        {
                            strValue = 0.ToString(System.Globalization.CultureInfo.GetCultureInfo("en-US"));
                            if (bTransient)
                            {
                                curDevice.SetTransientAttrValue(NreAPIConstants.NRE_FORCED_DURATION_PRICE_ATTR_TRANSIENT, strValue);
                            }
                            else
                            {
                                curDevice.GetAttribute(NreAPIConstants.NRE_FORCED_DURATION_PRICE_ATTR).Value = strValue;
                            }
                        }
                    } // If not Identified But Not Validated
                }
            }
        }

        /// <param name="generator">This is the generator that holds all response for all devices together. This may cause issue to offline Configurator in a scenario of multiple devices required products that are based on the same option tree </param>
        private static void MergeVCSResults(BeldeTia.Contract.ValidateGlobalParams validateParams, List<ValidateResult> ret, ProductLineGenrator generator, BeldeTia.ConfigItem[] res)
        {
            // Splits the service answer into lists keyed by the CORETranslatorResponse each line
            // came from, and matches results through their coreResponse.
            if (res == null)
            {
                return;
            }
            Dictionary<CORETranslatorResponse, List<ConfigItem>> dict = generator.SplitItems(res);
            if (dict == null)
            {
                return;
            }
            foreach (var curRes in ret)
            {
                List<ConfigItem> tmpList = null;
                if (curRes.coreResponse != null && dict.TryGetValue(curRes.coreResponse, out tmpList) && tmpList != null)
                {
                    curRes.ConfigItems = tmpList.ToArray();
                    if (curRes.ConfigItems.Count() > 0)
                    {
                        // The status of a device follows the IsValid flag of its first config
                        // item; with no items the status is left unchanged.
                        curRes.Status = curRes.ConfigItems[0].IsValid ? ValidateResultStatus.VALIDATE_SUCCESS : ValidateResultStatus.VALIDATE_FAIL;
                    }
                    MarkValidIfRequired(curRes);
                }
                // Runs even when no match was found; UpdatePrice returns at once when ConfigItems
                // is null.
                if (validateParams.UpdatePrice || validateParams.UpdatePriceTransient)
                {
                    UpdatePrice( curRes.ConfigItems, validateParams.UpdatePriceTransient);
                }

                // Separately uploaded items receive prices but do not affect the status of the
                // owning result.
                if (curRes.SepatedItemsResponseList != null)
                {
                    foreach (var curSeparatedResponse in curRes.SepatedItemsResponseList)
                    {
                        List<ConfigItem> tmpListSep = null;
                        if (dict.TryGetValue(curSeparatedResponse, out tmpListSep) && tmpListSep != null)
                        {
                            if (validateParams.UpdatePrice || validateParams.UpdatePriceTransient)
                            {
                                UpdatePrice(tmpListSep.ToArray(), validateParams.UpdatePriceTransient);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only VALIDATE_SUCCESS and ADJUSTED results mark their source device as valid; a result
        /// without a source is ignored.
        /// </summary>
        private static void MarkValidIfRequired(ValidateResult item)
        {
            if (item.Status == ValidateResultStatus.VALIDATE_SUCCESS || item.Status == ValidateResultStatus.ADJUSTED)
            {
                if (item.Source != null)
                {
                    item.Source.MarkAsValid();
                }
            }
        }

        /// <summary>
        /// This is a basic method to resolve using a device based on CCW MPLS structure, main goal is to set the selections on the device in memory
        /// </summary>
        /// <param name="deviceIndex">Device Index</param>
        public static bool ValidateNoVCS(int deviceIndex)
        {
            // Validates one device with no service call but with sync enabled, and reports whether
            // any result came back.
            return Validate(deviceIndex, null, null, false) != null ? true : false;
        }

        /// <summary>
        /// This is a basic method to resolve using a device based on CCW MPLS structure, main goal is to set the selections on the device in memory
        /// </summary>
        /// <param name="deviceIndex">Device Index</param>
         /// <param name="param">The VCS/Optimization call params</param>
        public static ValidateResult Validate(int deviceIndex, ConfigSetRequestParam param, bool invokeVCS)
        {
            return Validate(deviceIndex, null, param, invokeVCS);
        }

        /// <summary>
        /// Builds default global parameters with ToSync set, and passes VcsParams only when
        /// invokeVCS is true, so no service call is made otherwise; every other flag keeps its
        /// default.
        /// </summary>
        public static ValidateResult Validate(int deviceIndex, ICommunicator communicator, ConfigSetRequestParam param, bool invokeVCS)
        {
            Device dev = Device.GetDevice(deviceIndex);
            if (dev == null)
            {
                return null;
            }
            List<Device> devList = new List<Device>();
            devList.Add(dev);
            BeldeTia.Contract.ValidateGlobalParams validateParams = new BeldeTia.Contract.ValidateGlobalParams();
            validateParams.VcsParams = invokeVCS ? param : null;
            validateParams.ToSync = true;
            var validateReturnList = Validate(communicator, validateParams, devList);
            if (validateReturnList == null || validateReturnList.Count() == 0)
            {
                return null;
            }
            // The first result is cached on the device so GetValidateResult can return it later
            // without validating again.
            dev.Variable[".CCWValidateResult"] = validateReturnList.First();
            return validateReturnList.First();
        }

        /// <summary>
        /// Returns null when the device was never validated through the single-device overload or
        /// the variable holds another type.
        /// </summary>
        public static ValidateResult GetValidateResult(Device device)
        {
            return device.Variable[".CCWValidateResult"] as ValidateResult;
        }

        /// <summary>
        /// Marks the device and, recursively, every physical son returned for the argument true as
        /// not orderable; each son is cast to Device, so sons must be Device instances.
        /// </summary>
        private static void SetNonOrderableInCCWFlag(Device device)  
        {
            device.SetTransientAttrValue(NreAPIConstants.NRE_FORCED_PRICE_ATTR_TRANSIENT, "Non-orderable in CCW");
            var sons = device.GetPhysicalSons(true); //MMPLSD-3077
            foreach (var cur in sons)
            {
                SetNonOrderableInCCWFlag((Device)cur);
            }
        }

        /// <summary>
        /// Sets the unresolved marker on the device and recursively on its physical sons, in the
        /// same way as SetNonOrderableInCCWFlag.
        /// </summary>
        private static void SetUnresolvedCCWFlag(Device device)
        {
            device.SetTransientAttrValue(".CCW Unresolved Transient", "1");
            var sons = device.GetPhysicalSons(true); //MMPLSD-3077
            foreach (var cur in sons)
            {
                SetUnresolvedCCWFlag((Device)cur);
            }
        }

        /// <summary>
        /// Translates one device and records which sub-devices could not be resolved, grouped by
        /// parent location key; a null device yields an empty result with no Source.
        /// </summary>
        private static ValidateResult PrepareAndInvokeCORE(BeldeTia.Contract.ValidateGlobalParams validateParams, Device device, TranslateParam tp)
        {
            ValidateResult ret = new ValidateResult();
            if (device == null)
            {
                return ret;
            }
            ret.Source = device;
            ret.mapOfUnrseolvedDevicesPerParent = new Dictionary<CCWLocationKey, List<Device>>();
            ret.coreResponse = COREConfigTreeMediator.PrepareForEnvelop(device, ret.mapOfUnrseolvedDevicesPerParent, tp);
            // A null response or one with no items means the device cannot be validated; when
            // prices are requested and IsCiscoDevice is true, the device and its subtree are
            // flagged as not orderable.
            if (ret.coreResponse == null || ret.coreResponse.Items == null || ret.coreResponse.Items.Count == 0)
            {
                if (validateParams != null)
                {
                    bool bIsCiscoDevice = device.IsCiscoDevice();
                    if (bIsCiscoDevice)
                    {
                        if (validateParams.UpdatePrice || validateParams.UpdatePriceTransient)
                        {
                            SetNonOrderableInCCWFlag(device);
                        }
                    }
                    
                }
                ret.Status = ValidateResultStatus.CANNOT_VALIDATE_BY_CCW;
                // In infra check mode: no option tree logs a warning, an option tree with
                // selections logs an error with both, and an option tree without selections logs a
                // short error; nothing is logged when the response itself is null.
                if (validateParams != null && validateParams.IsCCWCheckInfraMode)
                {
                    var logger = ElterixLogger.Instance;
                    if (logger != null && logger.DefaultLogger != null && ret.coreResponse != null )
                    {
                        if (string.IsNullOrEmpty(ret.coreResponse.DebugOptionTree))
                        {
                            logger.DefaultLogger.WriteWarning(
                                string.Format("Check CCW Infra: Device '{0}' is not located in CORE. Please check whether it is located in CCW Portal", device.Name));
                        }
                        else if (!string.IsNullOrEmpty(ret.coreResponse.DebugSelections))
                        {
                            logger.DefaultLogger.WriteError(
                                string.Format("Check CCW Infra: Failed to load Device '{0}' from CORE. Please analyse.\r\nCoreRequest:\r\n{1}\r\nCoreResponse:\r\n{2}", 
                                device.Name, ret.coreResponse.DebugSelections, ret.coreResponse.DebugOptionTree));
                        }
                        else
                        {
                            logger.DefaultLogger.WriteError(
                                string.Format("Check CCW Infra: Failed to load Device '{0}' from CORE. Please analyse.", device.Name));
                        }
                    }
                }

                return ret;
            }

            // A successful translation leaves Status at its default; MergeVCSResults sets it later
            // if service results arrive.
            return ret;
        }

        /// <summary>
        /// Classifies unresolved sub-devices, then syncs the translated response back into the
        /// source device with those devices excluded.
        /// </summary>
        private static void Sync(ValidateResult ret, BeldeTia.Contract.ValidateGlobalParams validateParams)
        {
            HashSet<int> unreslovedDevicesIndex = new HashSet<int>();
            foreach (var curKVP in ret.mapOfUnrseolvedDevicesPerParent)
            {
                foreach (var cur1 in curKVP.Value)
                {
                    if (!unreslovedDevicesIndex.Contains(cur1.Index))
                    {
                        // Every unresolved device not included by CCWHelper is excluded from sync,
                        // even when IsCiscoDevice is false and it is not listed in
                        // UnresovedDevices.
                        if (!CCWHelper.IsIncluded(cur1))
                        {
                            unreslovedDevicesIndex.Add(cur1.Index);
                        }
                        if (cur1.IsCiscoDevice() && !CCWHelper.IsIncluded(cur1))
                        {
                            if (ret.UnresovedDevices == null)
                            {
                                ret.UnresovedDevices = new List<Device>();
                            }
                            ret.UnresovedDevices.Add(cur1);
                            // Devices that should be uploaded separately go to SeparatedItems for
                            // their own translation and do not set UNRESOLVED_DEVICES_EXIST, clear
                            // BOM or get the unresolved flag.
                            if (!COREConfigTreeMediator.ShouldBeUploadedSeparately(cur1))  // MMOPCL-155
                            {
                                ret.Status = ValidateResultStatus.UNRESOLVED_DEVICES_EXIST;
                            }
                            else // MMOPCL-155
                            {
                                if (ret.SeparatedItems == null)
                                {
                                    ret.SeparatedItems = new List<Device>();
                                }
                                ret.SeparatedItems.Add(cur1);
                            }
                            if (validateParams != null && validateParams.IsSetBOMNoForUnresolved && !COREConfigTreeMediator.ShouldBeUploadedSeparately(cur1))   // MMOPCL-155
                            {
                                cur1.GetAttribute("BOM(y/n)").Value = "NO";
                            }
                            if (validateParams != null)
                            {
                                if (validateParams.UpdatePrice || validateParams.UpdatePriceTransient)
                                {
                                    if (!COREConfigTreeMediator.ShouldBeUploadedSeparately(cur1))   // MMOPCL-155
                                    {
                                        SetUnresolvedCCWFlag(cur1);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Filled by the synchronizer and used as the new item list only when the sync reports
            // success; otherwise the original items are kept.
            LinkedList<ConfigCoreItem> ItemsToSync = new LinkedList<ConfigCoreItem>();

            if (ret.coreResponse != null
                && ret.coreResponse.Items != null
                && ret.coreResponse.Items.Count > 0)
            {
                // Unresolved devices are passed through only when the external VCS path is in use.
                bool withUnresolved = validateParams!= null && validateParams.UseExternalVCS; // CSCvz96342
                SyncResult syncResult = CCWToNreSyncronizer.Sync(ret.Source,
                    ret.coreResponse,
                    ret.coreResponse.DebugSelections,
                    ret.coreResponse.DebugOptionTree,
                    unreslovedDevicesIndex,
                    ItemsToSync,
                    null,
                    null,
                    withUnresolved,
                    null,
                    validateParams != null && validateParams.IsSetBOMNoUnderBonNoInSync
                    );
                if (syncResult != null && syncResult.Status)
                {
                    ret.coreResponse.Items = ItemsToSync;
                }
            }
        }

        /// <summary>
        /// Regenerates a hierarchical tree from the last request and response plus the initial
        /// response, flattens it into a new response and validates it alone; returns null only when
        /// no tree is generated.
        /// </summary>
        private static ValidateResult CallVCS(string lastRequest, string lastResponse,  CORETranslatorResponse initialCoreResponse, BeldeTia.ConfigSetRequestParam param)
        {

            ICommunicator cmt = COREInvoker.GetCommunicator();
            COREHierarchicalGenerator generator = new COREHierarchicalGenerator(cmt);
            ConfigCoreItemHierarchical ccRoot = generator.Generate(lastRequest, lastResponse, initialCoreResponse);
            if (ccRoot == null)
            {
                return null;
            }
            ProductLineGenrator productGenerator = new ProductLineGenrator();
            Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponse response = new Solbetia.CiscoCORE.Translator.Contracts.CORETranslatorResponse();
            if (response.Items == null)
            {
                response.Items = new LinkedList<ConfigCoreItem>();
            }
            ValidateWrapperHelper.FlatConfigCoreItemHierarchical(ccRoot, response.Items);

            productGenerator.Mapper = new CrossContractMapper();
            productGenerator.AddResponse(response);
            // The external service is used only when param is non-null and ForceUseExternalVCS is
            // set, as in CallValidateConfig.
            var dummyRetIValidateConfig = param != null && param.ForceUseExternalVCS ?
                BeldeTia.Services.ValidateConfigServiceOAGI.CallVCS(param, productGenerator.FillReturnList(null)) :
                CiscoIPToCPTranslatorProxy.Proxy.CallVCS(param, productGenerator.FillReturnList(null));
            ValidateResult dummyRes = new ValidateResult();
            if (dummyRetIValidateConfig != null)
            {
                if (dummyRetIValidateConfig.ResponseList != null && dummyRetIValidateConfig.ResponseList.Count() > 0)
                {
                    // Status follows the IsValid flag of the first returned item; when the service
                    // returns nothing, the result keeps its default status and no config items.
                    dummyRes.Status = dummyRetIValidateConfig.ResponseList[0].IsValid ? ValidateResultStatus.VALIDATE_SUCCESS : ValidateResultStatus.VALIDATE_FAIL;
                    dummyRes.ConfigItems = dummyRetIValidateConfig.ResponseList;
                }
                dummyRes.VCSCommunicationError = dummyRetIValidateConfig.Error;
            }
            return dummyRes;
        }

        /// <summary>
        /// Converts validation results into upload states keyed by device index: FAILED becomes
        /// CCO, PARTIAL stays PARTIAL, SUCCESS becomes CCW.
        /// </summary>
        public static IntemidiateState ValidateCollectionToIntemidiateState(IEnumerable<ValidateResult> validateCollection)
        {
            IntemidiateState retState = new IntemidiateState();
            UploadServiceInputParam uParam = new UploadServiceInputParam();

            List<Device> enhancedList = new List<Device>();
            
            retState.InputParam = uParam;

            foreach (var cur in validateCollection)
            {
                // Results whose source has no catalog number are skipped entirely, getting neither
                // a state nor a place in the device list.
                if (string.IsNullOrEmpty(cur.Source.CatalogNum))
                {
                    continue; // This should never happen
                }

                UploadEntityState entityState = UploadEntityState.NONE;
                switch (cur.GetCoreStatus())
                {
                    case COREStatus.FAILED:
                        entityState = UploadEntityState.CCO;
                        break;
                    case COREStatus.PARTIAL:
                        entityState = UploadEntityState.PARTIAL;
                        break;
                    case COREStatus.SUCCESS:
                        entityState = UploadEntityState.CCW;
                        break;
                    default:
                        entityState = UploadEntityState.NONE;
                        break;
                }

                retState[cur.Source.Index] = entityState;
                enhancedList.Add(cur.Source);
                IEnumerable<Device> realList = null;
                if (cur.UnresovedDevices != null && cur.UnresovedDevices.Count > 0)
                {
                    realList = cur.UnresovedDevices.RealUnresolved();
                }
                // Unresolved devices with a catalog number are also given the CCO state; those
                // that are uploaded separately are left out of this marking.
                if (realList != null && realList.Count() > 0)
                {
                    List<Device> newlyAdded = new List<Device>(); 
                    foreach (var dev in realList)
                    {
                        if (string.IsNullOrEmpty(dev.CatalogNum))
                        {
                            newlyAdded.Add(dev);
                        }
                        else
                        {
                            retState[dev.Index] = UploadEntityState.CCO; // This is actually the CCO state on a sub-item that is also a CCO
                        }
                    }
                    // All unresolved devices are appended to the device list, including those
                    // uploaded separately.
                    enhancedList.AddRange(cur.UnresovedDevices);
                }
            }
            // DeviceList is assigned only when at least one device was collected; otherwise it
            // keeps its default.
            if (enhancedList.Count > 0)
            {
                retState.InputParam.DeviceList = enhancedList;
            }
            return retState;
        }
    }

    public static class ValidateWrapperExtension
    {
        /// <summary>
        /// Returns one entry per result that has config items, even when its error list comes out
        /// empty; Dictionary.Add throws if two results share the same source device.
        /// </summary>
        public static Dictionary<Device, IEnumerable<string>> GetServicesError(this IEnumerable<ValidateResult> res)
        {
            Dictionary<Device, IEnumerable<string>> ret = new Dictionary<Device, IEnumerable<string>>();
            foreach(var item in res)
            {
                if (item.ConfigItems != null)
                {
                    List<string> list = new List<string>();
                    list.AddServiceErrors(item);
                    ret.Add(item.Source, list);
                }
            }
            return ret;
        }

        /// <summary>
        /// Collects only ERROR messages: every error of an SW_FEATURE item, and for other items
        /// only errors caused by the user. ConfigItems must be non-null.
        /// </summary>
        public static void AddServiceErrors(this List<string> list, ValidateResult item)
        {
            foreach (var curConfigItem in item.ConfigItems)
            {
                if (curConfigItem.ConfigMessages != null)
                {
                    bool bIsSW = curConfigItem.ProductType == BeldeTia.ProductType.SW_FEATURE ? true : false; // MMCIT-1276

                    foreach (var curConfigMessage in curConfigItem.ConfigMessages)
                    {
                        if (curConfigMessage.MsgType == BeldeTia.MessageType.ERROR)
                        {
                            if (bIsSW ||
                                curConfigMessage.Cause == BeldeTia.MessageCause.USER)
                            {
                                list.Add(curConfigItem.FormatMessage(curConfigMessage.Message, curConfigMessage.MsgType));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// FAILED for a null or untranslatable result, PARTIAL when any unresolved device is not
        /// uploaded separately, otherwise SUCCESS; unresolved devices that are all uploaded
        /// separately still count as SUCCESS.
        /// </summary>
        public static COREStatus GetCoreStatus(this ValidateResult res)
        {
            if (res == null)
            {
                return COREStatus.FAILED;
            }
            if (res.Status == ValidateResultStatus.CANNOT_VALIDATE_BY_CCW)
            {
                return COREStatus.FAILED;
            }
            if (res.UnresovedDevices != null && res.UnresovedDevices.RealUnresolved().Count() > 0)
            {
                return COREStatus.PARTIAL;
            }
            return COREStatus.SUCCESS;
        }

        /// <summary>
        /// Keeps only unresolved devices that are not uploaded separately; the filter is lazy and
        /// runs again on each enumeration.
        /// </summary>
        public static IEnumerable<Device> RealUnresolved(this IEnumerable<Device> unresovedDevices)
        {
            return unresovedDevices.Where( cur => !COREConfigTreeMediator.ShouldBeUploadedSeparately(cur) );
        }

        /// <summary>
        /// Returns null for a null input and skips results with null or empty ConfigItems.
        /// </summary>
        public static IEnumerable<IEnumerable<ConfigItem>> GetConfigItemsFromResults(this IEnumerable<ValidateResult> resList)
        {
            if (resList == null)
            {
                return null;
            }
            return resList.Where(cur => cur.ConfigItems != null && cur.ConfigItems.Any()).Select(cur => cur.ConfigItems);
        }
    }
}
