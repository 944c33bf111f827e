/*
 * Finds service SKUs for a set of configuration items through a remote find-service call, and lets
 * Attach turn the results into service lines placed under their hardware. Find filters the items,
 * copies each root product's install location to its direct children, and builds a request. It
 * then either calls the service directly or goes through an optional cache, whose stored value is
 * a Response holding the serialized acknowledgement. CallToFindServiceAPI fills that Response and
 * reports communication errors through a ref argument. Find then deserializes the reply and groups
 * secondary services under the primary item before them; on failure it falls back to a generic
 * offline error.
 */
namespace BeldeTia.Services
{
    using BeldeTia.Contract;
    using BeldeTia.OAGI1;
    using ProductType = BeldeTia.ProductType;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using System.Text;
    using System.Web;
    using System.Web.UI;

    public class FindServiceSKUsOAGI
    {
        /// <summary>
        /// Sets the offline message only when ret has no error yet, so a more specific
        /// CommunicationError already stored on ret is kept.
        /// </summary>
        private static void ServiceResponseGenericError(ref FindServiceResponse ret)
        {
            if (ret.Error == null)
            {
                ret.Error = new CommunicationError { ErrMsg = @"Online Pricing and Validation failed.  DesignXpert is currently operating in offline mode – validation and pricing cannot be guaranteed.  When ready, please connect to the Internet to resume access to Cisco’s dynamic online pricing and configuration/validation model.", HasBeenCanceled = false, IsFormatted = true };
            }
        }

        /// <summary>
        /// Pins locations to root products, which are Product items with ParentID 0. A direct child
        /// of a root takes the root's location and is marked forced. Any other item with a nonzero
        /// parent loses its location, and roots keep their own.
        /// </summary>
        private static void FixLocation(IEnumerable<ConfigItem> list)
        {
            if (list == null)
                return;
            // Root products must have distinct curID values, because ToDictionary throws on a
            // duplicate key and Find calls this before its try block.
            var rootLocations = list.Where((cur) => cur.ProductType == ProductType.Product && cur.ParentID == 0).ToDictionary((cur) => cur.curID, (cur) => cur.InstallLocation);
            if (rootLocations == null)
                return;
            foreach (var curItem in list)
            {
                CCWLocation parentLocation = null;
                // Example: root 5 is at location L. An item with ParentID 5 gets L and
                // ForceLocation true. An item whose parent is that child (ParentID 9, not a root)
                // gets a null location. If L is null, the child keeps its own location but is
                // still forced.
                if (rootLocations.TryGetValue(curItem.ParentID, out parentLocation))
                {
                    if (parentLocation != null)
                        curItem.InstallLocation = parentLocation;
                    curItem.ForceLocation = true;
                }
                else if (curItem.ParentID != 0)
                    curItem.InstallLocation = null;
            }
        }

        /// <summary>
        /// Cached value: the acknowledgement serialized to a string, plus the success and cancel
        /// flags set by CallToFindServiceAPI.
        /// </summary>
        [DataContract]
        private class Response
        {
            [DataMember]
            internal string acknowledgeConfigurationTypeStr;
            [DataMember]
            internal bool succeded;
            [DataMember]
            internal bool beenCanceled;
        }

        /// <summary>
        /// Passed to the cache and to CallToFindServiceAPI; the string key that Find builds for the
        /// cache uses only param.UserName and the serialized req.
        /// </summary>
        private class Request
        {
            internal ConfigSetRequestParam param;
            internal ProcessConfigurationType req;
        }

        /// <summary>
        /// Estimates the size of a cache entry as 3 plus two bytes per character of the stored
        /// string; for example, a 100-character acknowledgement gives 3 + 200 = 203.
        /// </summary>
        private static int GetCacheEntitySize(Response rsp)
        {
            const int ITEMSIZE = 3;
            var initSize = ITEMSIZE;
            if (rsp != null)
            {
                if (rsp.acknowledgeConfigurationTypeStr != null)
                {
                    initSize += sizeof(char) * rsp.acknowledgeConfigurationTypeStr.Length;
                }
            }
            return initSize;
        }

        /// <summary>
        /// Returns the size function as object because Response is private, so a public signature
        /// cannot name Func&lt;Response, int&gt;.
        /// </summary>
        public static object GetCacheEntitySizeMethod()
        {
            return new Func<Response, int>((cur) => GetCacheEntitySize(cur));
        }

        public static FindServiceResponse Find(ConfigSetRequestParam param, ConfigItem[] list, ServicePreferences preference = null, UpdateServiceInfo updateServiceInfo = null, ICommuicatorCache cache = null)
        {
            var ret = new FindServiceResponse();
            // Without updateServiceInfo, existing SERVICE and SUBSCRIPTION lines are dropped so
            // that only hardware is sent. With it, items keep only when they have no XAASInfo or
            // when curID is 0.
            var wrkList = (updateServiceInfo == null ? list.Where(elem => elem.ProductType != ProductType.SERVICE && elem.ProductType != ProductType.SUBSCRIPTION) : list.Where(cur => cur.XAASInfo == null || cur.curID == 0)).ToArray();
            if (wrkList == null)
            {
                ServiceResponseGenericError(ref ret);
                return ret;
            }
            FixLocation(wrkList);
            // Empty credentials give the generic offline error without any network call or cache
            // lookup.
            if (string.IsNullOrEmpty(param.UserName) || string.IsNullOrEmpty(param.Password))
            {
                ServiceResponseGenericError(ref ret);
                return ret;
            }
            ProcessConfigurationType sent = OAGIRequestHelper.GenerateRequest(param, wrkList, RequestType.FIND_SERVICE_SKU, preference, updateServiceInfo);
            if (sent == null)
            {
                ServiceResponseGenericError(ref ret);
                return ret;
            }
            var key = new Request
            {
                param = param,
                req = sent
            };
            // Starts non-null so that the direct, uncached path has an object for
            // CallToFindServiceAPI to fill; the cache path replaces it.
            Response response = new Response();
            AcknowledgeConfigurationType rsp = null;
            var outErr = default(CommunicationError);
            bool justAddedToCache = false;
            if (cache == null)
            {
                rsp = CallToFindServiceAPI(key, ref outErr, response);
            }
            else
            {
                // The first lambda builds the string key and the second creates the value.
                // justAddedToCache is set only inside the second lambda, so it tells whether the
                // value came fresh from the service or from the cache.
                response = cache.GetValue<Request, Response>(key,
                        (key1) =>
                        {
                            // The key is the user name followed by the UTF-8 serialized request,
                            // Base64-encoded inside "/CCWRequest/[...]". Two users sending the
                            // same request therefore get separate entries.
                            string toKey = AsyncInvoker<Request, string, Request>.SerializeObjectUTF8<ProcessConfigurationType>(key1.req);
                            if (key1.param.UserName != null)
                            {
                                toKey = key1.param.UserName + toKey;
                            }
                            var buff = System.Text.Encoding.UTF8.GetBytes(toKey);
                            return $@"/CCWRequest/[{System.Convert.ToBase64String(buff)}]";
                        },
                        (key1) =>
                        {
                            Response rv = new Response();
                            // outErr is a captured local, so errors from a fresh call reach Find;
                            // on a cache hit it stays null.
                            CallToFindServiceAPI(key1, ref outErr, rv);
                            justAddedToCache = true;
                            return rv;
                        });
                // A missing, failed or empty response triggers cache.ChangePrefix(), and rsp stays
                // null in that case. Otherwise the stored string is deserialized back into the
                // acknowledgement.
                if (response == null || !response.succeded || response.acknowledgeConfigurationTypeStr == null)
                {
                    cache.ChangePrefix();
                }
                else
                    rsp = AsyncInvoker<Request, string, Request>.XmlDeserializeFromString(response.acknowledgeConfigurationTypeStr, typeof(AcknowledgeConfigurationType)) as AcknowledgeConfigurationType;
                // Logs the request and the stored response only for cache hits, with an operation
                // prefix that includes the cache's LogPrefix when it has one.
                if (!justAddedToCache)
                {
                    if (param.Logger != null)
                    {
                        var pref = (cache != null ? cache.LogPrefix : null) is string tmp && !string.IsNullOrEmpty(tmp) ? $@"cached_{tmp}_FindServices_" : @"cached_FindServices_";
                        param.Logger.WriteOperationMessage(new BeldeTia.Helpers.LogInfo() { Operation = pref, Text = AsyncInvoker<Request, string, Request>.SerializeObjectUTF8<ProcessConfigurationType>(sent), Direction = @"Request" }, EventLogEntryType.Information);
                        param.Logger.WriteOperationMessage(new BeldeTia.Helpers.LogInfo() { Operation = pref, Text = response != null ? response.acknowledgeConfigurationTypeStr : null, Direction = @"Response" }, EventLogEntryType.Information);
                    }
                }

            }
            if (response == null)
            {
                ServiceResponseGenericError(ref ret);
                return ret;
            }
            else
                ret.Error = outErr;
            if (!response.succeded)
            {
                // A cancelled token request returns null instead of a response, so callers must
                // handle null; Attach then returns an empty result.
                if (response.beenCanceled)
                    return null;
                else
                {
                    ServiceResponseGenericError(ref ret);
                    return ret;
                }
            }
            try
            {
                if (rsp != null)
                {
                    var findRsp = OAGIRequestHelper.ParseFindServices(rsp);
                    // Grouping happens only when both preference and updateServiceInfo are null.
                    // Example: [A, s1, B, s2, s3], where s items are secondary, gives A{s1} and
                    // B{s2, s3}. A secondary item that comes before any primary one is dropped.
                    if (findRsp != null && preference == null && updateServiceInfo == null)
                    {
                        var resp = new List<FindServiceResponseItem>();
                        FindServiceResponseItem hw = null;
                        foreach (var cur in findRsp)
                        {
                            if (!cur.IsSecondaryService)
                            {
                                resp.Add(cur);
                                hw = cur;
                            }
                            else if (hw != null)
                            {
                                if (hw.SecondaryItems == null)
                                    hw.SecondaryItems = new List<FindServiceResponseItem>();
                                hw.SecondaryItems.Add(cur);
                            }
                        }
                        ret.Items = resp.ToArray();
                    }
                    else
                    {
                        ret.Items = findRsp;
                    }
                    // Only when no items came back are the service's own error messages pulled
                    // from the acknowledgement.
                    if (ret.Items == null || !ret.Items.Any())
                    {
                        var errors = OAGIRequestHelper.GetErrorsOfFindServices(rsp);
                        if (errors != null)
                        {
                            ret.ErrorMessages = errors.ToArray();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                ServiceResponseGenericError(ref ret);
            }
            return ret;
        }

        private static AcknowledgeConfigurationType CallToFindServiceAPI(Request request, ref CommunicationError err, Response resp)
        {
            // Resets err first, so a cancelled call or one without a token reports no
            // communication error.
            err = null;
            AcknowledgeConfigurationType rsp = null;
            bool beenCanceled = false;
            // A cancel is recorded on resp, and Find turns it into a null return.
            var token = CCWEngineOAGI.TakeToken(request.param, request.param.CallbackMethod, request.param.UserName, request.param.Password, out beenCanceled);
            if (beenCanceled)
            {
                if (resp != null)
                {
                    resp.beenCanceled = true;
                }
                return rsp;
            }
            // With no token, resp.succeded stays false, so Find reports the generic offline error.
            if (string.IsNullOrEmpty(token))
            {
                return rsp;
            }
            try
            {
                using (var fsc = CCWEngineOAGI.GenerateFindServiceSkuDetailsClient(request.param, request.param.Logger, token, request.param.UserName, request.param.AccessKey, request.param.ApplicationWebProxy))
                {
                    var msg = OAGIRequestHelper.CreateMessaging(@"NGCfindServiceSkuDetailsService.cisco.com");
                    // The acknowledgement is null when the invoke fails; err then holds what the
                    // invoker reported.
                    rsp = ProgressInvokerEx<B2BNGCService_b2b_config_findServiceSkuDetailsPortType, Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.Invoke(request.param.Logger, request.param.CallbackMethod, fsc, ref msg, request.req, new ProgressInvokerEx<B2BNGCService_b2b_config_findServiceSkuDetailsPortType, Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.InvokeMethod(fsc.b2bngcFindServiceSkuDetails), ref err);
                    if (resp != null)
                    {
                        // Success means only that a non-null acknowledgement came back, not that
                        // the service found any SKUs.
                        resp.succeded = rsp != null;
                        resp.acknowledgeConfigurationTypeStr = AsyncInvoker<string, string, string>.SerializeObjectUTF8<AcknowledgeConfigurationType>(rsp);
                    }
                }
            }
            catch (Exception ex2)
            {
                // Exceptions are only traced. rsp is still returned, and resp keeps whatever was
                // set before the throw.
                System.Diagnostics.Trace.WriteLine(ex2.ToString());
            }
            return rsp;
        }

        public static AttachServicesResponse Attach(ConfigSetRequestParam param, ConfigItem[] list, ServicePreferences preference)
        {
            var resp = new AttachServicesResponse();
            // Runs Find without a cache. A null result, which means the token request was
            // cancelled, leaves resp with neither Error nor Items.
            FindServiceResponse fsr = Find(param, list, preference);
            if (fsr != null)
            {
                if (fsr.Error != null)
                    resp.Error = fsr.Error;
                else if (fsr.Items != null)
                {
                    // Each chunk from SplitPayLoad becomes one AttachServicesItem holding its
                    // hardware lines followed by their new service lines.
                    var localItems = list.SplitPayLoad();
                    // New service lines take IDs above the largest existing curID; for example,
                    // with a maximum of 40 the first added service gets 41. list must be non-empty
                    // here, because Max throws on an empty sequence.
                    var tmpGUID = list.Max(cur => cur.curID);
                    var hwToSW = new Dictionary<decimal, FindServiceResponseItem>();
                    // Maps each hardware ID (RefID) to one non-subscription service; a later item
                    // with the same RefID replaces an earlier one, so each hardware line gets at
                    // most one service.
                    foreach (var curItem in fsr.Items)
                    {
                        if (!curItem.IsSubscription)
                            hwToSW[curItem.RefID] = curItem;
                    }
                    resp.Items = new List<AttachServicesItem>();
                    foreach (var curBuff in localItems)
                    {
                        var hwItems = curBuff.Where<ConfigItem>((ConfigItem elem) => elem.ProductType != ProductType.SERVICE).ToList<ConfigItem>();
                        AttachServicesItem curAttached = new AttachServicesItem();
                        var sw = new List<ConfigItem>();
                        foreach (var curHW in hwItems)
                        {
                            FindServiceResponseItem swItem = null;
                            if (hwToSW.TryGetValue(curHW.curID, out swItem) && !swItem.IsSubscription)
                            {
                                ++tmpGUID;
                                sw.Add(new ConfigItem()
                                {
                                    curID = tmpGUID,
                                    ParentID = curHW.curID,
                                    PartNumber = swItem.ServicePartNumber,
                                    SericeDurationYears = swItem.DurationInMonths / 12,
                                    ServiceDurationMonth = swItem.DurationInMonths % 12,
                                    ServiceLevelCode = swItem.ServiceLevel,
                                    IsSecondaryService = swItem.IsSecondaryService,
                                    ProductType = ProductType.SERVICE,
                                    Description = swItem.ServiceDescription
                                });
                            }
                        }
                        curAttached.Items = hwItems.Concat(sw).ToArray();
                        resp.Items.Add(curAttached);
                    }
                }
            }
            return resp;
        }
    }

}
