/*
 * Validates product configurations against a remote validation service and returns the validated
 * lines as ConfigItem arrays. CallVCS takes a token and passes to CallVCSLogic, which splits
 * top-level service items off from the rest. It sends those service items a second time, each
 * paired with a catalog-resolved ATO parent, and merges both results. Each validation call goes
 * through CallVCSInternal, which picks a SOAP client or one of two REST endpoints by which
 * endpoint addresses are set. FixPayLoad then copies caller-side data back onto the returned lines
 * by matching curID. FillVCS is a separate path that sends split payload groups in parallel over
 * SOAP.
 */
using BeldeTia.Contract;
using BeldeTia.OAGI1;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace BeldeTia.Services
{
    /// <summary>
    /// Static helpers only; no state is kept between calls, so every call gets its token and
    /// endpoints through ConfigSetRequestParam.
    /// </summary>
    public class ValidateConfigServiceOAGI
    {
        #region NewVCS
        /// <summary>
        /// Sends each payload group as its own SOAP request and merges every acknowledgement back
        /// into the group's items; ret carries only an error and is never given a ResponseList
        /// here.
        /// </summary>
        public static VCSResponse FillVCS(string token, ConfigSetRequestParam param, ConfigItem[] payLoad)
        {
            var ret = new VCSResponse();
            try
            {
                var pairs = Contract.Extensions.SplitPayLoad(payLoad);
                // One invoker unit per group, so index runs from 0 to pairs.Count - 1 in step with
                // the foreach.
                var tasks = new ProgressInvokerUnitEx<B2BNGCService_b2b_config_validateConfigurationPortType, Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>[pairs.Count];
                int index = 0;
                // Keyed by the group array itself, which links each generated request back to the
                // items it must be merged into.
                var requests = new Dictionary<ConfigItem[], ProcessConfigurationType>();
                foreach (var pair in pairs)
                {
                    var request = OAGIRequestHelper.GenerateRequest(param, pair, RequestType.VALIDATE, null, null);
                    requests[pair] = request;
                    tasks[index] = new ProgressInvokerUnitEx<B2BNGCService_b2b_config_validateConfigurationPortType, Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>()
                    {
                        Channel = CCWEngineOAGI.GenerateConfigCheckClient(param, param.Logger, token, param.UserName, param.Password,
                                                                        param.ApplicationWebProxy),
                        Message = OAGIRequestHelper.CreateMessaging("NGCvalidateConfigurationService.cisco.com"),
                        Request = request
                    };
                    // The unit's Channel is cast back to the concrete client so its validate
                    // method can be bound as the call to run.
                    tasks[index].Function = new ProgressInvokerUnitEx<B2BNGCService_b2b_config_validateConfigurationPortType,
                        Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.InvokeMethod(((B2BNGCService_b2b_config_validateConfigurationPortTypeClient)tasks[index].Channel).b2bngcValidateConfiguration);
                    ++index;
                }
                CommunicationError err = null;
                // Runs all units and returns responses keyed by request object; err is set on a
                // communication failure.
                var responses = MultyProgressInvokerEx<B2BNGCService_b2b_config_validateConfigurationPortType, Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.Invoke(param.CallbackMethod, tasks, ref err);
                if (responses == null || err != null)
                {
                    ret.Error = err;
                    return ret;
                }

                // Merging stops at the first request with a missing or null response, so later
                // groups are left unmerged and no error is reported.
                foreach (var pair in requests)
                {
                    if (!responses.ContainsKey(pair.Value))
                    {
                        return ret;
                    }

                    var response = responses[pair.Value];
                    if (response == null)
                    {
                        return ret;
                    }

                    OAGIRequestHelper.MergeVCSResponse(response, pair.Key);
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported as a generic CommunicationError without a message;
                // only the stack trace is written to Trace.
                ret.Error = new CommunicationError();
                Trace.WriteLine(ex.StackTrace);
            }

            return ret;
        }

        /// <summary>
        /// Default entry point: the token is taken here and each validation pass goes through
        /// CallVCSInternal.
        /// </summary>
        public static Contract.ValidateConfigResponse CallVCS(ConfigSetRequestParam param, ConfigItem[] payLoad)
        {
            return CallVCSLogic(param, payLoad, true, CallVCSInternal);
        }

        /// <summary>
        /// Validates non-service items and top-level service items apart, because a standalone
        /// service is sent with a generated ATO parent. When bHandleToken is false the caller's
        /// method must supply its own token handling, and ids are matched by curID instead of
        /// SourceID.
        /// </summary>
        public static Contract.ValidateConfigResponse CallVCSLogic(ConfigSetRequestParam param, ConfigItem[] payLoad, bool bHandleToken, Func<ConfigSetRequestParam, ConfigItem[], string, bool, Contract.ValidateConfigResponse> method)
        {
            // A null payload yields null, not an empty response.
            if (payLoad == null)
            {
                return null;
            }

            // Without bHandleToken the token stays null here and is only fetched later if service
            // items need a catalog lookup.
            var tk = bHandleToken ? CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password) : null;
            if (bHandleToken && tk == null)
            {
                return new Contract.ValidateConfigResponse()
                {
                    Error = new CommunicationError()
                    {
                        TokenViolated = true,
                        IsFormatted = true,
                        ErrMsg = "Connection failed. Make sure you have Internet connection and that you have the correct credentials and access to Cisco.com."
                    }
                };
            }

            // Top-level services are items with ParentID 0 and ProductType SERVICE; nested
            // services go with their parents in the normal pass.
            var serviceReqs = payLoad.Where(cur => cur.ParentID == 0 && cur.ProductType == ProductType.SERVICE);
            if (!serviceReqs.Any())
            {
                // With no standalone services the whole payload is sent once, without the service
                // indicator.
                return method(param, payLoad, tk, false);
            }
            var serviceResps = payLoad.Where(cur => !(cur.ParentID == 0 && cur.ProductType == ProductType.SERVICE));
            // If the payload holds only standalone services, an empty list stands in for the first
            // call so the merge at the end still has a base.
            var vcsResp = !serviceResps.Any() ? new Contract.ValidateConfigResponse()
            {
                ResponseList = new ConfigItem[] { }
            } : method(param, serviceResps.ToArray(), tk, false);
            // An error or missing list from the first pass ends the call before the catalog is
            // queried.
            if (vcsResp.Error != null || vcsResp.ResponseList == null)
            {
                return vcsResp;
            }

            CommunicationError err = null;
            // Reached only when bHandleToken is false, since a null token otherwise returned
            // earlier.
            if (tk == null)
            {
                tk = CCWEngineOAGI.TakeToken(param, param.CallbackMethod, param.UserName, param.Password);
                if (tk == null)
                {
                    return new Contract.ValidateConfigResponse()
                    {
                        Error = new CommunicationError()
                        {
                            TokenViolated = true,
                            IsFormatted = true,
                            ErrMsg = "Connection failed. Make sure you have Internet connection and that you have the correct credentials and access to Cisco.com."
                        }
                    };
                }
            }

            // Maps each distinct service part number to an ATO part number; part numbers absent
            // from the result are treated as invalid below.
            var catalogResps = CatalogService.GetServiceToProduct(param, tk, serviceReqs.Select(cur => cur.PartNumber).Distinct(), out err);
            if (catalogResps == null || err != null)
            {
                vcsResp.Error = err;
                return vcsResp;
            }
            // Starting new ids above every id already used keeps generated ATO and invalid-item
            // ids from clashing; e.g. service ids 3 and 5 with returned ids up to 7 give 7, so the
            // first generated id is 8.
            decimal nOffsetId = serviceReqs.Max(cur => cur.curID);
            if (vcsResp.ResponseList.Any())
            {
                nOffsetId = Math.Max(nOffsetId, vcsResp.ResponseList.Max(cur => cur.curID));
            }
            var locationDic = new Dictionary<decimal, CCWLocation>();
            List<ConfigItem> atoAndService = new List<ConfigItem>();
            List<ConfigItem> partNumberInvalid = new List<ConfigItem>();
            foreach (var serviceReq in serviceReqs)
            {
                string atoPartNumber = null;
                // A service part number the catalog does not return becomes an invalid SERVICE
                // line with an error message and is not sent for validation.
                if (!catalogResps.TryGetValue(serviceReq.PartNumber, out atoPartNumber))
                {
                    //It is a invalid service code that we cannot locate it at CCW DB.
                    var retService = new ConfigItem();
                    retService.ProductType = ProductType.SERVICE;
                    retService.ParentID = 0;
                    retService.IsValid = false;
                    retService.InstallLocation = serviceReq.InstallLocation;
                    // With token handling a fresh id is used and SourceID keeps the input id;
                    // otherwise the input id is reused.
                    if (bHandleToken)
                    {
                        nOffsetId++;
                        retService.curID = nOffsetId;
                    }
                    else
                    {
                        retService.curID = serviceReq.curID;
                    }
                    retService.SourceID = serviceReq.curID;
                    retService.ConfigMessages = new ConfigMessage[]
                    {
                new ConfigMessage()
                {
                    MsgType = MessageType.ERROR,
                    Cause = MessageCause.SERVICE,
                    Message = string.Format("{0} is not located by Cisco Catalog Service.", serviceReq.PartNumber)
                }
                    };
                    partNumberInvalid.Add(retService);
                    continue;
                }

                // Each resolved service is sent as a child of a new ATO line carrying the catalog
                // part number and the service quantity.
                var atoCfg = new ConfigItem();
                atoCfg.InstallLocation = serviceReq.InstallLocation;
                // Incremented before use, so with nOffsetId 7 this ATO line gets curID 8.
                nOffsetId++;
                atoCfg.PartNumber = atoPartNumber;
                atoCfg.curID = nOffsetId;
                atoCfg.ProductType = ProductType.ATO;
                atoCfg.Qty = serviceReq.Qty;
                atoCfg.SpecialFlags = new SpecialFlags();
                atoAndService.Add(atoCfg);

                // The service keeps its input curID so its result can be matched back to the
                // request, and points at the new ATO line as parent.
                var service = new ConfigItem();
                service.PartNumber = serviceReq.PartNumber;
                service.SyncKeys = serviceReq.SyncKeys;
                service.SericeDurationYears = serviceReq.SericeDurationYears;
                service.ServiceDurationMonth = serviceReq.ServiceDurationMonth;
                service.ServiceLevelCode = serviceReq.ServiceLevelCode;
                service.Qty = serviceReq.Qty;
                service.ProductType = ProductType.SERVICE;
                service.curID = serviceReq.curID;
                service.ParentID = atoCfg.curID;
                // The install location is stashed by service id and put back on the result, since
                // it is not copied onto the service line sent.
                locationDic[serviceReq.curID] = serviceReq.InstallLocation;
                atoAndService.Add(service);
            }

            // Second pass over ATO and service pairs, this time with the service indicator set.
            var vcsResp1 = !atoAndService.Any() ? new Contract.ValidateConfigResponse()
            {
                ResponseList = new ConfigItem[] { }
            } : method(param, atoAndService.ToArray(), tk, true);
            var ret1 = new List<ConfigItem>();
            if (vcsResp1.Error == null)
            {
                // Results are keyed by SourceID with token handling and by curID without it; if
                // several results share a key the first wins.
                Dictionary<decimal, ConfigItem> vcsRetDic1 = vcsResp1.ResponseList != null ?
                    vcsResp1.ResponseList.GroupBy(cur => bHandleToken ? cur.SourceID : cur.curID).ToDictionary(pair => pair.Key, pair => pair.FirstOrDefault()) : new Dictionary<decimal, ConfigItem>();
                foreach (var one in atoAndService)
                {
                    ConfigItem val = null;
                    CCWLocation location = null;
                    // Only service ids were stored, so ATO lines get a null location.
                    if (!locationDic.TryGetValue(one.curID, out location))
                    {
                        location = null;
                    }
                    // Only SERVICE results are kept; the generated ATO lines are dropped and the
                    // service is shown top-level again with ParentID 0.
                    if (vcsRetDic1.TryGetValue(one.curID, out val))
                    {
                        if (val.ProductType == ProductType.SERVICE)
                        {
                            val.ParentID = 0;
                            val.IsValid = true;
                            val.InstallLocation = location;
                            ret1.Add(val);
                        }
                    }
                    else if (one.ProductType == ProductType.SERVICE)
                    {
                        // A service sent but absent from the results is returned as invalid and
                        // flagged IdentifiedButNotValidated, with SourceID set to its own id.
                        one.ParentID = 0;
                        one.IsValid = false;
                        one.InstallLocation = location;
                        one.SourceID = one.curID;
                        one.IdentifiedButNotValidated = true;
                        one.ConfigMessages = new ConfigMessage[] { new ConfigMessage(){ 
                            MsgType = MessageType.ERROR,
                            Cause = MessageCause.SERVICE,
                            Message = "Standalone service validation is not completely supported by Cisco."
                        } };
                        ret1.Add(one);
                    }
                }
            }
            else if(vcsResp1.Error != null || vcsResp1.ResponseList == null)
            {
                // An error from the second pass is returned on the first pass's response, which
                // still holds the non-service results.
                vcsResp.Error = vcsResp1.Error;
                return vcsResp;
            }

            // The final list is non-service results, then validated services, then
            // catalog-rejected services, merged by Union so items equal under ConfigItem's
            // equality appear once.
            vcsResp.ResponseList = vcsResp.ResponseList.Union(ret1).Union(partNumberInvalid).ToArray();
            return vcsResp;
        }

        /// <summary>
        /// Runs one validation call and returns the result lines with caller data copied back;
        /// returns null when no request could be built.
        /// </summary>
        private static Contract.ValidateConfigResponse CallVCSInternal(ConfigSetRequestParam param, ConfigItem[] payLoad, string token, bool bSetServiceIndicator)
        {
            // Input lines by curID for FixPayLoad; on duplicate ids the first item is kept.
            var payLoadDic = new Dictionary<decimal, ConfigItem>();
            foreach (var item in payLoad)
            {
                if (!payLoadDic.ContainsKey(item.curID))
                {
                    payLoadDic.Add(item.curID, item);
                }
            }

            var resp = new Contract.ValidateConfigResponse();
            // The SOAP client is used only when neither REST endpoint address is set.
            if (param.ccw_ws_endpointAddress == null || (string.IsNullOrEmpty(param.ccw_ws_endpointAddress.ValidateConfigurationWebAPI) && string.IsNullOrEmpty(param.ccw_ws_endpointAddress.ValidateConfigurationB2BWebAPI)))
            {
                var request = OAGIRequestHelper.GenerateRequest(param, payLoad, RequestType.VALIDATE, null, null);
                if (request == null)
                {
                    return null;
                }
                var client = CCWEngineOAGI.GenerateConfigCheckClient(param, param.Logger, token, param.UserName, param.Password,
                                                                        param.ApplicationWebProxy);
                var message = OAGIRequestHelper.CreateMessaging("NGCvalidateConfigurationService.cisco.com");
                // Must be assigned before being passed by ref; the invoker stores any
                // communication failure in it, and it becomes resp.Error as is.
                CommunicationError err = null;
                var response = ProgressInvokerEx<B2BNGCService_b2b_config_validateConfigurationPortType, Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>
                   .Invoke(param.Logger, param.CallbackMethod, client, ref message, request, new ProgressInvokerEx<B2BNGCService_b2b_config_validateConfigurationPortType,
                   Messaging, ProcessConfigurationType, AcknowledgeConfigurationType>.InvokeMethod(client.b2bngcValidateConfiguration), ref err);
                resp.Error = err;

                // A null response, or a missing data area, configuration or line list below,
                // returns resp with no ResponseList.
                if (response != null)
                {
                    var ret1 = new List<ConfigItem>();
                    if (response.DataArea == null)
                    {
                        return resp;
                    }
                    var configuration = response.DataArea.Configuration;
                    if (configuration == null || configuration.Count() <= 0 || configuration[0] == null)
                    {
                        return resp;
                    }
                    var lines = response.DataArea.Configuration[0].ConfigurationLine;
                    if (lines == null)
                    {
                        return resp;
                    }

                    foreach (var line in lines)
                    {
                        // Lines without a LineNumber are skipped and so never reach the response.
                        if (line.LineNumber == null)
                        {
                            continue;
                        }
                        var item = new ConfigItem(line);
                        // The service flag FillInfo sets is kept in a local and not used further.
                        bool bSetServiceIndicator1 = false;
                        if (line.ConfiguredItem != null && line.ConfiguredItem.Count() > 0)
                        {
                            OAGIRequestHelper.FillInfo(ref bSetServiceIndicator1, item, line.ConfiguredItem[0]);
                        }
                        ret1.Add(item);
                    }

                    FixPayLoad(resp, payLoadDic, ret1);
                }
            }
            else
            {
                // When both REST addresses are set, the B2B endpoint is chosen.
                if (!string.IsNullOrEmpty(param.ccw_ws_endpointAddress.ValidateConfigurationB2BWebAPI))
                {
                    return CallWebAPIVCSB2B(param, payLoad, token, bSetServiceIndicator, payLoadDic, resp);
                }
                return CallWebAPIVCS(param, payLoad, token, bSetServiceIndicator, payLoadDic, resp);
            }

            return resp;
        }

        private static Contract.ValidateConfigResponse CallWebAPIVCS(ConfigSetRequestParam param, ConfigItem[] payLoad, string token, bool bSetServiceIndicator, Dictionary<decimal, ConfigItem> payLoadDic, Contract.ValidateConfigResponse resp)
        {
            // Builds the request from the payload, sends it as JSON or XML per UseJson, and parses
            // the acknowledgement into lines.
            var request = OAGI4RequestHelper.CreateVCSRequest(param, payLoad, bSetServiceIndicator);
            if (request == null)
            {
                return null;
            }
            var bIsJson = param.UseJson;
            // JSON bodies are wrapped so the request sits under a ProcessConfiguration member; XML
            // is serialized directly as UTF-8.
            var requestStr = bIsJson ? JSONHeleper.ToJson(new EmbedRequest(){ProcessConfiguration = request}):
                AsyncInvoker<string, string, OAGI4.ProcessConfigurationType>.SerializeObjectUTF8(request);
            if (requestStr == null)
            {
                return null;
            }
            CommunicationError err = null;
            var responseStr = CallRESTVCS(param, token, requestStr, bIsJson, out err);
            resp.Error = err;
            // An empty response leaves resp with only the error from the call.
            if (!string.IsNullOrEmpty(responseStr))
            {
                OAGI4.AcknowledgeConfigurationType respObj = null;
                if (bIsJson)
                {
                    // The JSON reply is expected to wrap the acknowledgement under an
                    // AcknowledgeConfiguration member.
                    var embedResp = JSONHeleper.Deserialise<EmbedResesponse>(responseStr);
                    if (embedResp != null)
                    {
                        respObj = embedResp.AcknowledgeConfiguration;
                    }
                }
                else
                {
                    respObj = AsyncInvoker<string, string, OAGI4.AcknowledgeConfigurationType>.XmlDeserializeFromString(responseStr, typeof(OAGI4.AcknowledgeConfigurationType)) as OAGI4.AcknowledgeConfigurationType;
                }
                if (respObj != null)
                {
                    var ret1 = OAGI4RequestHelper.ParseConfigItemsFromAcknowledgeConfigurationType(respObj);
                    FixPayLoad(resp, payLoadDic, ret1);
                }
            }
            return resp;
        }

        private static Contract.ValidateConfigResponse CallWebAPIVCSB2B(ConfigSetRequestParam param, ConfigItem[] payLoad, string token, bool bSetServiceIndicator, Dictionary<decimal, ConfigItem> payLoadDic, Contract.ValidateConfigResponse resp)
        {
            var request = B2BConfigCustomHelper.CreateVCSRequest(param, payLoad, bSetServiceIndicator);
            if (request == null)
            {
                return null;
            }
            var bIsJson = param.UseJson;
            // The request body is always serialized as XML here, whatever UseJson is set to.
            var requestStr = AsyncInvoker<string, string, B2BConfigCustom.ProcessConfiguration>.SerializeObjectUTF8(request);
            if (requestStr == null)
            {
                return null;
            }
            CommunicationError err = null;
            var responseStr = CallRESTVCSB2B(param, token, requestStr, bIsJson, out err);
            resp.Error = err;
            if (!string.IsNullOrEmpty(responseStr))
            {
                B2BConfigCustom.AcknowledgeConfiguration respObj = null;
                // The reply is always read as XML; a body that does not deserialize leaves resp
                // without a ResponseList.
                respObj = AsyncInvoker<string, string, B2BConfigCustom.AcknowledgeConfiguration>.XmlDeserializeFromString(responseStr, typeof(B2BConfigCustom.AcknowledgeConfiguration)) as B2BConfigCustom.AcknowledgeConfiguration;
                if (respObj != null)
                {
                    var ret1 = B2BConfigCustomHelper.ParseConfigItemsFromAcknowledgeConfigurationType(respObj);
                    FixPayLoad(resp, payLoadDic, ret1);
                }
            }
            return resp;
        }

        public static string CallRESTVCS(ConfigSetRequestParam param, string token, string requestStr, bool bIsJson, out CommunicationError err)
        {
            // Builds a POST to the Web API validation address with bearer-token auth; content type
            // and accepted type both follow bIsJson.
            var createRequest = (HttpWebRequest)WebRequest.Create(param.ccw_ws_endpointAddress.ValidateConfigurationWebAPI);
            var bNeedRetry = false;
            createRequest.Method = "POST";
            createRequest.ContentType = bIsJson ? "application/json" : "application/xml";
            createRequest.Accept = bIsJson ? "application/json" : "application/xml";
            createRequest.Headers["Authorization"] = "Bearer " + token;
            if (param != null && param.ApplicationWebProxy != null)
            {
                createRequest.Proxy = param.ApplicationWebProxy;
            }
            // err must be assigned before being passed by ref below.
            err = null;
            // Accepts compressed replies and declares the request body as gzip-encoded.
            createRequest.Headers["Accept-Encoding"] = "gzip,deflate";
            createRequest.Headers["Content-Encoding"] = "gzip";
            // The tag and optional .json suffix are passed to the shared helper; the retry flag it
            // returns is not used.
            return HttpRequestHelper.InvokeHttpRequest(param, requestStr, createRequest, "VCSOAGI10", bIsJson ? ".json" : null, false, ref err, ref bNeedRetry);
        }

        public static string CallRESTVCSB2B(ConfigSetRequestParam param, string token, string requestStr, bool bIsJson, out CommunicationError err)
        {
            // Same as CallRESTVCS but posts to the B2B validation address.
            var createRequest = (HttpWebRequest)WebRequest.Create(param.ccw_ws_endpointAddress.ValidateConfigurationB2BWebAPI);
            var bNeedRetry = false;
            createRequest.Method = "POST";
            createRequest.ContentType = bIsJson ? "application/json" : "application/xml";
            createRequest.Accept = bIsJson ? "application/json" : "application/xml";
            createRequest.Headers["Authorization"] = "Bearer " + token;
            if (param != null && param.ApplicationWebProxy != null)
            {
                createRequest.Proxy = param.ApplicationWebProxy;
            }
            err = null;
            createRequest.Headers["Accept-Encoding"] = "gzip,deflate";
            createRequest.Headers["Content-Encoding"] = "gzip";
            // Called with the tag VCSB2B so this endpoint's calls are told apart from the OAGI
            // one.
            return HttpRequestHelper.InvokeHttpRequest(param, requestStr, createRequest, "VCSB2B", bIsJson ? ".json" : null, false, ref err, ref bNeedRetry);
        }

        /// <summary>
        /// DataContract and DataMember mark the wrapper the JSON request is serialized from.
        /// </summary>
        [DataContract]
        class EmbedRequest
        {
            [DataMember]
            public OAGI4.ProcessConfigurationType ProcessConfiguration { get; set; }
        }

        /// <summary>
        /// Wrapper the JSON reply is deserialized into; the acknowledgement is read from its single
        /// member.
        /// </summary>
        [DataContract]
        public class EmbedResesponse
        {
            [DataMember]
            public OAGI4.AcknowledgeConfigurationType AcknowledgeConfiguration { get; set; }
        }

        /// <summary>
        /// Copies caller-held fields from input lines onto the matching result lines and sets them
        /// as resp.ResponseList.
        /// </summary>
        private static void FixPayLoad(Contract.ValidateConfigResponse resp, Dictionary<decimal, ConfigItem> payLoadDic, List<ConfigItem> ret1)
        {
            // Runs before matching, so lookups use the curID values as this step leaves them.
            Contract.Extensions.FixCurIdAndParentID(ret1);
            foreach (var line in ret1)
            {
                ConfigItem sourceItem = null;
                if (payLoadDic.TryGetValue(line.curID, out sourceItem))
                {
                    if (sourceItem.SyncKeys != null)
                    {
                        // A new list is built so later changes to the result's keys do not touch
                        // the input item's list.
                        line.SyncKeys = new LinkedList<string>();
                        foreach (var syncKey in sourceItem.SyncKeys)
                        {
                            line.SyncKeys.AddLast(syncKey);
                        }
                    }
                    if(sourceItem.ExtSyncKeys != null)
                    {
                        line.ExtSyncKeys = new LinkedList<string>(sourceItem.ExtSyncKeys);
                    }
                    line.IsServicable = sourceItem.IsServicable;
                    line.PathMapping = sourceItem.PathMapping;
                    line.DiscountPercent = sourceItem.DiscountPercent;
                    line.Note = sourceItem.Note;
                    // SPARE is restored from the input, while every other result type stays as the
                    // service returned it.
                    if (sourceItem.ProductType == ProductType.SPARE)
                    {
                        line.ProductType = ProductType.SPARE;
                    }
                    // Only XaaS lines whose SourceID is the input's curID and whose input had a
                    // parent get that parent back.
                    if (line.XAASInfo != null && line.ParentID == 0
                        && sourceItem.XAASInfo != null && sourceItem.ParentID != 0 && line.SourceID == sourceItem.curID)
                    {
                        //The response of OAGI do not have parent-children relationship. The above code checks xaas service item,
                        //and copeies the parent-child relationship from input if one input has parent-child relationship.
                        line.ParentID = sourceItem.ParentID;
                    }
                }
                else
                {
                    // A result line with no input of the same curID is marked as added by the
                    // validation service.
                    line.IsAddedByVCS = true;
                }
            }
            resp.ResponseList = ret1.ToArray();
        }

        #endregion
    }
}
