/*
 * Runs two steps of a product quoting workflow: a bundle optimizer pass and a stateful service
 * selector. The optimizer pass loads child-to-parent bundle relations from a bundles.json data
 * file and hands the configuration lists to either the complete or the simple optimizer. The
 * service selector must first be initialised with Init, which stores the request parameters and
 * fetches service details and the user profile; later calls read those fields. Applying services
 * validates devices, makes config item curIDs unique, and sends the items in batches of 50 to the
 * find-service call. It then writes the returned items back onto each device through the
 * synchroniser and rebuilds the items with a per-device status. Clearing services or subscriptions
 * resyncs each device without items of the chosen product type and rebuilds the items the same
 * way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Reflection;
using NreAPI;
using ElterixAPI;
using BeldeTia;
using Solbetia.CCWCrossContractTranslator;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using JalreTix;
using BeldeTia.Contract;
using Contract = BeldeTia.Contract;
using Services = BeldeTia.Services;
using Rule = NreAPI.Rule;

namespace CCWMediator
{
    /// <summary>
    /// bundle select verification
    ///     1. single cluster bundle part 
    ///     2. mix bundle bundle part
    ///     3. dual cluster bundle  part
    /// </summary>
    public class CCWBundleOptimizer
    {
        /// <summary>
        /// Reads a JSON string into T with DataContractJsonSerializer. Any failure, such as
        /// malformed text or a type mismatch, is swallowed and gives default(T), which is null for
        /// reference types, so callers must test the result rather than expect an exception.
        /// </summary>
        public static T Deserialise<T>(string json)
        {
            try
            {
                DataContractJsonSerializer ser = new DataContractJsonSerializer(typeof(T));
                // The text is turned into UTF-16 bytes (Encoding.Unicode) for the stream the
                // serializer reads.
                using (MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(json)))
                {
                    return (T)ser.ReadObject(stream);
                }
            }
            catch
            {
                // loading failed.
            }
            return default(T);
        }

        /// <summary>
        /// Builds the child-to-parent bundle map from db\files\cisco\bundles.json. The base folder
        /// is the data root when ApplicationUtils.IsMT() is true, otherwise the folder of the
        /// running assembly. Returns null when the path is empty, the file is absent, parsing gives
        /// null, or reading throws; the exception is logged only when a default logger exists.
        /// </summary>
        private static Dictionary<string, List<string>> GetBundleChildParentRelations()
        {
            string path = null;
            if (ApplicationUtils.IsMT())
            {
                path = NreAPI.ApplicationUtils.DataRootPath;
            }
            else
            {
                path = new FileInfo(Assembly.GetExecutingAssembly().Location).Directory.FullName;
            }

            if (!string.IsNullOrEmpty(path))
            {
                string btlPath = Path.Combine(path, @"db\files\cisco\bundles.json");
                try
                {
                    if (File.Exists(btlPath))
                    {
                        // Deserialise already swallows parse errors and returns null, so the catch
                        // below mainly sees failures from reading the file or from
                        // GetChildParentRelations.
                        var bundleInfos = Deserialise<LinkedList<Solbetia.CiscoCORE.Translator.Contracts.BundleInfoConfig>>(File.ReadAllText(btlPath));
                        if (bundleInfos != null)
                        {
                            return bundleInfos.GetChildParentRelations();
                        }
                    }
                }
                catch (Exception ex)
                {
                    if (ElterixLogger.Instance.DefaultLogger != null)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(ex.ToString());
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Runs the bundle optimizer with the complete search, the same as calling ProceedEx with
        /// bCompleteSearch set to true.
        /// </summary>
        static public IEnumerable<IEnumerable<ConfigItem>> Proceed(IEnumerable<IEnumerable<ConfigItem>> inList, 
            int priceListID,
            Solbetia.CiscoCORE.Translator.Implementation.ICommunicator incommunicator, Solbetia.CiscoCORE.Translator.Implementation.IApplicationLogger appLogger)
        {
            return ProceedEx(inList, priceListID, incommunicator, appLogger, true);
        }

        static public IEnumerable<IEnumerable<ConfigItem>> ProceedEx(IEnumerable<IEnumerable<ConfigItem>> inList,
            int priceListID,
            Solbetia.CiscoCORE.Translator.Implementation.ICommunicator incommunicator, Solbetia.CiscoCORE.Translator.Implementation.IApplicationLogger appLogger, bool bCompleteSearch)
        {
            // The bundle file is read again on every call; a null map, from a missing or
            // unreadable file, is passed on to the optimizer unchanged.
            var btlSet = GetBundleChildParentRelations();

            // A null communicator is replaced with the default one from COREInvoker, so callers
            // may pass null.
            if (incommunicator == null)
            {
                incommunicator = COREInvoker.GetCommunicator();
            }

            // false selects BundleOptimizer and true selects BundleOptimizerComplete; both get the
            // same list, price list ID, bundle map, communicator and logger.
            if (bCompleteSearch == false)
            {
                return Solbetia.CCWCrossContractTranslator.BundleOptimizer.Proceed(inList, priceListID, btlSet, incommunicator, appLogger);
            }
            return Solbetia.CCWCrossContractTranslator.BundleOptimizerComplete.Proceed(inList, priceListID, btlSet, incommunicator, appLogger);
        }
    }

    /// <summary>
    /// Service selection component
    /// 
    /// note: at any operation, when an error occurs the err variable must be set to a user friendly message to display the error.
    /// 
    /// All function can be called without err parameter, in that case a standard message would be shown to the user minus the precise error message.
    /// </summary>
    public class CCWApplyServices
    {
        /// <summary>
        /// State set by Init and read by the later calls. param is kept even when Init fails, and
        /// serviceDetailResults keeps whatever the details call returned, including a result that
        /// carries an Error.
        /// </summary>
        ConfigSetRequestParam param = null;
        Contract.GetServiceDetailsResult serviceDetailResults = null;
        Contract.UserProfileResponse userProfile = null;
        /// <summary>
        /// Maps each ServiceLevel of the service detail items to its item, for TestResultMatching,
        /// which treats a null map as a match. ToDictionary throws on a repeated ServiceLevel, so
        /// each level must appear only once in ItemList.
        /// </summary>
        internal Dictionary<string, Contract.GetServiceDetailsItem> serviceLevelToItemMap = null;

        /// <summary>
        /// Init
        /// 
        /// initialize the services selection module
        /// </summary>
        /// <param name="param"></param>
        public bool Init(ConfigSetRequestParam param)
        {
            // These overloads pass local placeholders, so callers may ignore the message or the
            // communication error.
            string err = null;
            return Init(param, ref err);
        }

        public bool Init(ConfigSetRequestParam param, ref string err)
        {
            CommunicationError cerr = null;
            return Init(param, ref err, ref cerr);
        }

        /// <summary>
        /// Init
        /// 
        /// initialize the services selection module
        /// </summary>
        /// <param name="param"></param>
        /// <param name="err"></param>
        /// 
        /// <returns> if succeeded return true, otherwise return false. Please note in that case HasBeenCanceled will be set as well. </returns>
        public bool Init(ConfigSetRequestParam param, ref string err, ref CommunicationError cerr)
        {
            // param is stored before any check, so later calls use these parameters even if Init
            // returns false.
            this.param = param;
            // Missing credentials fail early with a fixed message; no service call is made and
            // cerr is left as the caller passed it.
            if (string.IsNullOrEmpty(param.UserName) ||
                string.IsNullOrEmpty(param.Password))
            {
                err = "Please note CCW services require user credentials, please set your Cisco credentials in DesignXpert -> Option -> Vendor Specific -> Cisco.";
                return false;
            }

            //getServiceDetailsResult
            serviceDetailResults = ProfileService.ProvideGetServiceDetailsResult(param);
            // cerr tracks the last error seen, first from the details call and then from the user
            // profile.
            cerr = serviceDetailResults == null ? null : serviceDetailResults.Error;

            if (serviceDetailResults != null && serviceDetailResults.Error == null)
            {
                if (serviceDetailResults.ItemList != null)
                {
                    serviceLevelToItemMap = serviceDetailResults.ItemList.ToDictionary((cur) => cur.ServiceLevel);
                }
                // A null profile leaves cerr null, so Init returns false without setting err.
                userProfile = ProfileService.GetUserProfile(param);
                if (userProfile != null)
                {
                    // FixProgramDescription runs before the profile's own error is checked, so it
                    // is applied even when Init then fails.
                    serviceDetailResults.FixProgramDescription(userProfile);
                    cerr = userProfile.Error;
                    if (cerr == null)
                    {
                        return true;
                    }
                }
            }

            // A cancelled call gives false with err untouched; only other communication errors get
            // the generic message. Example: a details result whose Error has HasBeenCanceled false
            // gives false plus this message.
            if (cerr != null && (!cerr.HasBeenCanceled))
            {
                err = "Cannot retrieve services defaults, please make sure your credentials are in order and that you have access to cisco.com";
            }

            return false;//not success.
        }

        /// <summary>
        /// Returns the stored details result, which is null before Init and may hold an Error after
        /// a failed Init.
        /// </summary>
        public Contract.GetServiceDetailsResult ServiceDetailsResult
        {
            get { return serviceDetailResults; }
        }

        /// <summary>
        /// Default service preferences from the user profile, or null when no profile was loaded.
        /// </summary>
        public Contract.ServicePreferences DefaultPreferences
        {
            get { return userProfile == null ? null : userProfile.DefaultServicePreferences; }
        }

        /// <summary>
        /// LoadApplyServicesItems, transform each of the device to the service selection item.
        /// </summary>
        /// <param name="devList"></param>
        /// <returns></returns>
        public IEnumerable<ApplyServicesItem> LoadApplyServicesItems(IEnumerable<Device> devList)
        {
            // Validation uses the parameters stored by Init. A null validation result gives null,
            // and devices for which ApplyServicesItem.Generate returns null are left out.
            IEnumerable<ValidateResult> vrList = PrepareValidateResult(param, devList);
            if (vrList == null) return null;
            return ToApplyServicesItemList(vrList);
        }

        /// <summary>
        /// Makes curID unique across all config items of the validate results, changing the objects
        /// in place. The first pass finds the largest curID and marks each item whose curID was
        /// already seen, so the first holder keeps its ID. The second pass gives each marked item
        /// the next ID above that maximum and moves children that pointed to the old ID. Example:
        /// results with curIDs {1, 2} and {1, 3} give a max of 3, so the second 1 becomes 4 and its
        /// children with ParentID 1 get ParentID 4.
        /// </summary>
        static void FixCurID(IEnumerable<ValidateResult> list)
        {
            HashSet<ConfigItem> invalidConfItemSet = new HashSet<ConfigItem>();
            HashSet<decimal> curIDSet = new HashSet<decimal>();
            decimal maxCurID = 0;
            foreach (var elm in list)
            {
                if (elm.ConfigItems != null)
                {
                    foreach (var ci in elm.ConfigItems)
                    {
                        if (ci.curID > maxCurID)
                        {
                            maxCurID = ci.curID;
                        }
                        if (!curIDSet.Contains(ci.curID))
                        {
                            curIDSet.Add(ci.curID);
                            continue;
                        }
                        invalidConfItemSet.Add(ci);
                    }
                }
            }

            foreach (var elm in list)
            {
                if (elm.ConfigItems == null) continue;
                foreach (var ci in elm.ConfigItems)
                {
                    decimal origCurID = ci.curID;
                    if (invalidConfItemSet.Contains(ci))
                    {
                        maxCurID += 1;
                        ci.curID = maxCurID;
                        // Only the items of the same validate result are scanned, so a parent and
                        // its children are taken to live in one result.
                        foreach (var curCI in elm.ConfigItems)
                        {
                            if (curCI.ParentID == origCurID)
                            {
                                curCI.ParentID = ci.curID;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ApplyServices
        /// 
        /// apply the chosen preference to the configitem list.
        /// The expected result would be mapped to ApplyServicesItem list.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="preference"></param>
        /// <returns></returns>
        public IEnumerable<ApplyServicesItem> ApplyServices(IEnumerable<ApplyServicesItem> list, Contract.ServicePreferences preference = null)
        {
            string err = string.Empty;
            return ApplyServices(ref err, list, preference);
        }

        /// <summary>
        /// The curIDs are made unique over the whole list before batching, so IDs stay distinct
        /// across batches. Items are then sent in batches and the results concatenated; for
        /// example, 120 items go as 50, 50 and 20. err is written only when a batch returns an
        /// error message, so after several failing batches it holds the message of the last one.
        /// </summary>
        public IEnumerable<ApplyServicesItem> ApplyServices(ref string err, IEnumerable<ApplyServicesItem> list, Contract.ServicePreferences preference = null)
        {
            //call this to update the curID.
            FixCurIDs(list);

            int applyBatchSize = 50;

            List<ApplyServicesItem> returnList = new List<ApplyServicesItem>();
            List<ApplyServicesItem> curList = new List<ApplyServicesItem>();

            foreach (var elm in list)
            {
                curList.Add(elm);
                // A full batch is sent at once, and InvokeSigleApplyServices clears curList
                // afterwards so the next batch starts empty.
                if (curList.Count >= applyBatchSize)
                {
                    InvokeSigleApplyServices(ref err, preference, returnList, curList);
                }
            }

            // Sends the remainder that is smaller than a batch; an empty input list makes no call
            // and gives an empty list.
            if (curList.Count > 0)
            {
                InvokeSigleApplyServices(ref err, preference, returnList, curList);
            }
            return returnList;
        }

        void InvokeSigleApplyServices(Contract.ServicePreferences preference,
            List<ApplyServicesItem> returnList,
            List<ApplyServicesItem> curList)
        {
            string err = string.Empty;
            InvokeSigleApplyServices(ref err, preference, returnList, curList);
        }

        /// <summary>
        /// Runs one batch, adds its non-null result to returnList and clears curList even when the
        /// batch gave nothing back.
        /// </summary>
        void InvokeSigleApplyServices(ref string err, Contract.ServicePreferences preference,
            List<ApplyServicesItem> returnList,
            List<ApplyServicesItem> curList)
        {
            var tmpRet = ApplyServicesInternal(ref err, curList, preference);
            if (tmpRet != null)
            {
                returnList.AddRange(tmpRet);
            }
            curList.Clear();
        }

        /// <summary>
        /// Applies FixCurID to the validate results behind the items; items without a
        /// validateResult are skipped.
        /// </summary>
        static void FixCurIDs(IEnumerable<ApplyServicesItem> list)
        {
            FixCurID(ToValidateResultList(list));
        }

        IEnumerable<ApplyServicesItem> ApplyServicesInternal(IEnumerable<ApplyServicesItem> list, Contract.ServicePreferences preference = null)
        {
            string err = string.Empty;
            return ApplyServicesInternal(ref err, list, preference);
        }

        /// <summary>
        /// Apply the services
        /// </summary>
        /// <param name="list"></param>
        /// <param name="preference"></param>
        /// <returns></returns>
        IEnumerable<ApplyServicesItem> ApplyServicesInternal(ref string err, IEnumerable<ApplyServicesItem> list, Contract.ServicePreferences preference = null)
        {
            // vrList is a lazy query, so each loop below re-reads validateResult from the same
            // item objects.
            var vrList = ToValidateResultList(list);
            var ciList = ToConfigItem(vrList);

            // A null preference becomes a new default ServicePreferences. A given preference has
            // its ServiceProgramName replaced from its description, which changes the caller's
            // object.
            if (preference == null)
            {
                preference = new Contract.ServicePreferences();
            }
            else
            {
                FixProgramNameIfRequired(preference);
            }

            var ret = CallFindServiceAPI(param, preference, ciList);

            // Only a non-empty error message reaches err; an error without text leaves err as it
            // was.
            if (ret != null)
            {
                if (ret.Error != null)
                {
                    if (!string.IsNullOrEmpty(ret.Error.ErrMsg))
                    {
                        err = ret.Error.ErrMsg;
                    }
                }
            }

            Dictionary<int, ApplyServicesItemActionStatus> srcToStatusMap = new Dictionary<int, ApplyServicesItemActionStatus>();

            if (ret != null)
            {
                if (ret.Items != null)
                {
                    // The response is split into a per-device map, which UpdateConfigItemList uses
                    // below to build each device's new item list.
                    var devToRetItemMap = ret.SplitFindServiceResponseToMap();
                    if (devToRetItemMap != null)
                    {
                        foreach (var vr in vrList)
                        {
                            // Each device starts as FAILED and keeps that status when it has no
                            // config items or the sync returns null.
                            ApplyServicesItemActionStatus vrStatus = ApplyServicesItemActionStatus.FAILED;
                            if (vr.ConfigItems != null)
                            {
                                IEnumerable<ConfigItem> newConfItems = devToRetItemMap.UpdateConfigItemList(vr.ConfigItems, null);
                                // Servicability is read from the items sent to the service call,
                                // not from the new items.
                                bool foundServicable = vr.ConfigItems.Where((cur) => cur.IsServicable).Count() > 0;

                                bool preferenceCorrect;
                                // A positive duration is split into years and months on every
                                // service item. Example: 30 months gives 2 years and 6 months. A
                                // value of 0 or less leaves the durations from the response.
                                if (preference.DurationInMonth > 0)
                                {
                                    foreach (var service in newConfItems.Where((cur) => cur.ProductType == ProductType.SERVICE))
                                    {
                                        service.SericeDurationYears = preference.DurationInMonth / 12;
                                        service.ServiceDurationMonth = preference.DurationInMonth % 12;
                                    }
                                }

                                // The new items are written back to the device against the price
                                // list of the stored parameters.
                                var syncResult = CCWToNreExtraSyncronizer.SyncDeviceEx(
                                    vr.Source,
                                    param.PriceListInfo.PLID,
                                    newConfItems, false);
                                preferenceCorrect = true;
                                if (preference != null)
                                {
                                    // A device with no servicable item counts as matching without
                                    // the test, so TestResultMatching and its user message run
                                    // only for devices that have one.
                                    preferenceCorrect = !foundServicable || TestResultMatching(preference, vr.Source, newConfItems);
                                }

                                // Order of checks: a sync violation wins over a preference
                                // mismatch, which wins over having no servicable item; only a
                                // device passing all three is SUCCEED.
                                if (syncResult != null)
                                {
                                    if (syncResult.Violated)
                                    {
                                        vrStatus = ApplyServicesItemActionStatus.SCCEED_BUT_FAILED_IN_SYNC;
                                    }
                                    else if (preferenceCorrect == false)
                                    {
                                        vrStatus = ApplyServicesItemActionStatus.SUCCEED_BUT_DIFFERENT;
                                    }
                                    else if (foundServicable == false)
                                    {
                                        vrStatus = ApplyServicesItemActionStatus.SUCCEED_NOT_SUPPORTED;
                                    }
                                    else
                                    {
                                        vrStatus = ApplyServicesItemActionStatus.SUCCEED;
                                    }
                                }
                            }
                            // The status is keyed by the device Index, which ReloadWithStatus uses
                            // to find it again; vr.Source is taken to be non-null here.
                            srcToStatusMap[vr.Source.Index] = vrStatus;
                        }
                        // The devices are validated again, so the returned items show the state
                        // after the sync rather than the items passed in.
                        var ret2 = ReloadWithStatus(vrList, srcToStatusMap);
                        return ret2;
                    }
                }
            }
            // Reached when the response is null, has no items or cannot be split; the original
            // items come back with root items marked CANCELED or FAILED by UpdateGlobal.
            return UpdateGlobal(list, ret);
        }

        /// <summary>
        /// Calls the find-service operation with the given parameters, items and preference, which
        /// may be null on this path, and clears DateRange on each returned item before passing the
        /// response on.
        /// </summary>
        private static FindServiceResponse CallFindServiceAPI(ConfigSetRequestParam param, Contract.ServicePreferences preference, ConfigItem[] ciList)
        {
            var ret = Services.FindServiceSKUsOAGI.Find(
                    param,
                    ciList,
                    preference);
            if (ret != null)
            {
                if (ret.Items != null)
                {
                    foreach (var curItem in ret.Items)
                    {
                        curItem.DateRange = null; // prevent serialization error.
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Only RootApplyServicesItem entries get a status. CANCELED needs a response whose Error
        /// has HasBeenCanceled; every other case, a null response included, gives FAILED.
        /// </summary>
        IEnumerable<ApplyServicesItem> UpdateGlobal(IEnumerable<ApplyServicesItem> col, FindServiceResponse result)
        {
            foreach (var elm in col)
            {
                var ret = elm as RootApplyServicesItem;
                if (ret != null)
                {
                    ret.actionStatus = result != null && result.Error != null && result.Error.HasBeenCanceled ?
                        ApplyServicesItemActionStatus.CANCELED
                        : ApplyServicesItemActionStatus.FAILED;
                }
            }
            return col;
        }

        /// <summary>
        /// reload devices with action status.
        /// </summary>
        /// <param name="vrList"></param>
        /// <param name="statusDict"></param>
        /// <returns></returns>
        IEnumerable<ApplyServicesItem> ReloadWithStatus(IEnumerable<ValidateResult> vrList, Dictionary<int, ApplyServicesItemActionStatus> statusDict)
        {
            // Rebuilds the items from the devices through LoadApplyServicesItems, which validates
            // them again with the stored parameters.
            var newList = LoadApplyServicesItems(vrList.Select((cur) => cur.Source));
            if (newList != null)
            {
                foreach(var cur in newList)
                {
                    var root = cur as RootApplyServicesItem;
                    if (root != null)
                    {
                        var device = root.GetNreDevice();
                        if (device != null)
                        {
                            // The status is looked up by the device Index used as the key in
                            // ApplyServicesInternal.
                            int devIndex = device.Index;
                            var status = ApplyServicesItemActionStatus.FAILED;
                            statusDict.TryGetValue(devIndex, out status);
                            root.actionStatus = status;
                        }
                    }
                }
            }
            return newList;
        }

        /// <summary>
        /// Replaces ServiceProgramName with the name the details result gives for
        /// ServiceProgramDescription; before a details result exists, the preference is left
        /// unchanged.
        /// </summary>
        public void FixProgramNameIfRequired(Contract.ServicePreferences preference)
        {
            if (serviceDetailResults != null)
            {
                preference.ServiceProgramName = serviceDetailResults.GetProgramNameByDescription(preference.ServiceProgramDescription);
            }
        }

        /// <summary>
        /// Checks whether the service levels of the returned items match the chosen preference. A
        /// field matches when it equals the level's base parameter or when the preference leaves it
        /// empty, so an empty preference field acts as a wildcard. Example: with only
        /// ServiceProgramName set, a level whose BaseParams has that program name matches whatever
        /// its other fields hold.
        /// </summary>
        private bool TestResultMatching(Contract.ServicePreferences preference, Device source, IEnumerable<ConfigItem> items)
        {
            if (serviceLevelToItemMap == null) return true;//always true but should not occur
            if (items == null) return false; // no result, thus error.

            // The result is overwritten for each service level, so the last level found in the map
            // decides the result. Items with no known level leave it false.
            bool matches = false;

            // Only distinct non-empty ServiceLevelCode values are checked, and levels missing from
            // the map or without BaseParams are skipped.
            foreach (var sl in items.Where((ci) => !string.IsNullOrEmpty(ci.ServiceLevelCode)).Select((ci) => ci.ServiceLevelCode).Distinct())
            {
                Contract.GetServiceDetailsItem svo = null;
                if (serviceLevelToItemMap.TryGetValue(sl, out svo) && svo.BaseParams != null)
                {
                    matches = (svo.BaseParams.AdvHardwareReplacement == preference.AdvHardwareReplacement || String.IsNullOrEmpty(preference.AdvHardwareReplacement))
                    && (svo.BaseParams.OnsiteFieldEngineer == preference.OnsiteFieldEngineer || String.IsNullOrEmpty(preference.OnsiteFieldEngineer))
                    && (svo.BaseParams.ServiceProgramName == preference.ServiceProgramName || String.IsNullOrEmpty(preference.ServiceProgramName))
                    && ((svo.BaseParams.SoftwareUpdate == preference.SoftwareUpdate) || String.IsNullOrEmpty(preference.SoftwareUpdate));
                }
            }

            // On a mismatch, a new Rule raises a user message naming the device and saying that
            // default services are applied; no message is raised when source is null.
            if (matches == false && source != null)
            {
                Rule r = new Rule();
                r.UserMessage(string.Format("Service selection is not suitable, applying Cisco default services to {0}.", source.GetInstanceNameForBOM()));
            }
            return matches;
        }

        /// <summary>
        /// Clear the services
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public IEnumerable<ApplyServicesItem> ClearServices(IEnumerable<ApplyServicesItem> list)
        {
            // Clears through Clear with the SERVICE product type; ClearSubscription does the same
            // for SUBSCRIPTION.
            return Clear(list, ProductType.SERVICE);
        }

        public IEnumerable<ApplyServicesItem> ClearSubscription(IEnumerable<ApplyServicesItem> list)
        {
            return Clear(list, ProductType.SUBSCRIPTION);
        }


        /// <summary>
        /// GetPrograms
        /// 
        /// retrieve all the supported program corresponding to that user type.
        /// Typically only one would be available for each user type.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<string> GetPrograms()
        {
            // This and the choice lists below return null before a details result exists, and
            // otherwise read from the stored details result.
            if (serviceDetailResults == null) return null;
            return serviceDetailResults.GetPrograms();
        }

        /// <summary>
        /// GetAdHardwareReplacement, 
        /// 
        /// retrieve the possible choice of advanced hardware replacement based on the choosen 
        /// ServiceProgram/Program.
        /// </summary>
        /// <param name="programName"></param>
        /// <returns></returns>
        public IEnumerable<string> GetAdHardwareReplacement(string programName)
        {
            if (serviceDetailResults == null) return null;
            return serviceDetailResults.GetAdHardwareReplacement(programName);
        }

        /// <summary>
        /// GetOnsiteFieldEngineer, 
        /// 
        /// retrieve the possible choice of Onsite Field engineer based on the choosen 
        /// ServiceProgram/Program/AdvHardwareReplacement.
        /// </summary>
        /// <param name="programName"></param>
        /// <returns></returns>
        public IEnumerable<string> GetOnsiteFieldEngineer(string programName, string AdvHardwareReplacement)
        {
            if (serviceDetailResults == null) return null;
            return serviceDetailResults.GetOnsiteFieldEngineer(programName, AdvHardwareReplacement);
        }

        /// <summary>
        /// GetSoftwareUpgrade, 
        /// 
        /// retrieve the possible choice of software upgrade based on the choosen 
        /// ServiceProgram/Program/AdvHardwareReplacement/OnsiteFieldEngineer
        /// 
        /// currently this is not supported
        /// </summary>
        /// <param name="programName"></param>
        /// <returns></returns>
        IEnumerable<string> GetSoftwareUpgrade(string programName, string AdvHardwareReplacement, string OnsiteFieldEngineer)
        {
            if (serviceDetailResults == null) return null;
            return serviceDetailResults.GetSoftwareUpgrade(programName, AdvHardwareReplacement, OnsiteFieldEngineer);
        }

        /// <summary>
        /// Find, find the service corresponding to this config item list.
        /// </summary>
        /// <param name="list"></param>
        /// <param name="preference"></param>
        /// <returns></returns>
        public static Contract.FindServiceResponse Find(ConfigSetRequestParam param, IEnumerable<ApplyServicesItem> list, Contract.ServicePreferences preference = null)
        {
            // Works like the internal Find overload but starts from ApplyServicesItem entries,
            // skipping those without a validateResult. A null preference is passed as is, whereas
            // ApplyServicesInternal substitutes a default.
            IEnumerable<ValidateResult> vrList = ToValidateResultList(list);
            return FindByValidateResult(param, vrList, preference);
        }

        /// <summary>
        /// Re-syncs each device with its config items minus those of the given product type, then
        /// rebuilds the items from the devices. Devices with no config items are not synced but are
        /// still reloaded, and results without a Source are dropped. Init must run first, since
        /// this reads the stored price list.
        /// </summary>
        public IEnumerable<ApplyServicesItem> Clear(IEnumerable<ApplyServicesItem> list, ProductType type)
        {
            var vrList = ToValidateResultList(list);
            foreach (var vr in vrList)
            {
                if (vr.Source != null)
                {
                    if (vr.ConfigItems != null && vr.ConfigItems.Count() > 0)
                    {
                        CCWToNreExtraSyncronizer.SyncDevice(vr.Source,
                            param.PriceListInfo.PLID,
                            vr.ConfigItems.Where((cur) => cur.ProductType != type), false);
                    }
                }
            }

            return LoadApplyServicesItems(vrList.Select((cur) => cur.Source).Where((cur) => cur != null));
        }

        IEnumerable<ApplyServicesItem> ToApplyServicesItemList(IEnumerable<ValidateResult> list)
        {
            List<ApplyServicesItem> returnList = new List<ApplyServicesItem>();
            foreach (var elm in list)
            {
                // Generate receives this instance along with each validate result; results for
                // which it returns null are dropped.
                var ret = ApplyServicesItem.Generate(this, elm);
                if (ret != null)
                {
                    returnList.Add(ret);
                }
            }
            return returnList;
        }

        static IEnumerable<ValidateResult> ToValidateResultList(IEnumerable<ApplyServicesItem> src)
        {
            // The query is lazy: it is evaluated each time it is enumerated and reads the current
            // validateResult of each item.
            return src.Where((elm) => elm.validateResult != null).Select((elm) => elm.validateResult);
        }

        internal static IEnumerable<ValidateResult> PrepareValidateResult(ConfigSetRequestParam param, IEnumerable<Device> devList)
        {
            // Validation gets the stored request parameters with UpdatePriceTransient set to true;
            // the braces below only group the assignments.
            Contract.ValidateGlobalParams vgp = new Contract.ValidateGlobalParams();
            { 
                vgp.VcsParams = param;
                vgp.UpdatePriceTransient = true;
            };

            return ValidateWrapper.Validate(vgp, devList);
        }

        internal static FindServiceResponse FindByValidateResult(ConfigSetRequestParam param, IEnumerable<ValidateResult> list, Contract.ServicePreferences preference = null)
        {
            var ciList = ToConfigItem(list);
            return CallFindServiceAPI(param, preference, ciList);
        }

        /// <summary>
        /// Sends the items to the attach operation and reports only whether a response came back,
        /// not whether it holds an error.
        /// </summary>
        internal static bool AttachByValidateResult(ConfigSetRequestParam param, IEnumerable<ValidateResult> list, Contract.ServicePreferences preference = null)
        {
            var ciList = ToConfigItem(list);
            return Services.FindServiceSKUsOAGI.Attach(param, ciList, preference) != null;
        }

        /// <summary>
        /// Collects the config items of all the validate results.
        /// </summary>
        /// <param name="inList"></param>
        /// <returns></returns>
        private static ConfigItem[] ToConfigItem(IEnumerable<ValidateResult> inList)
        {
            // Flattens the items of all results in input order; results with null items add
            // nothing, and an empty input gives an empty array.
            List<ConfigItem> ciList = new List<ConfigItem>();
            foreach (var elm in inList)
            {
                if (elm.ConfigItems != null)
                {
                    ciList.AddRange(elm.ConfigItems);
                }
            }

            return ciList.ToArray();
        }

        /// <summary>
        /// To find the service corresponding to this list.
        /// </summary>
        /// <param name="param"></param>
        /// <param name="list"></param>
        /// <param name="preference"></param>
        /// <returns></returns>
        static internal Contract.FindServiceResponse Find(ConfigSetRequestParam param, IEnumerable<ValidateResult> list, Contract.ServicePreferences preference = null)
        {
            // Same as FindByValidateResult: flattens the items and calls the find-service
            // operation with the preference as given.
            var ciList = ToConfigItem(list);
            return CallFindServiceAPI(param, preference, ciList);
        }
    }
}
