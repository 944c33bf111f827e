/*
 * Implements a translator interface by building validate-configuration requests for a remote SOAP
 * service through a WCF client, sending them and turning the replies into the caller's types.
 * TranslateCompound converts request content to major lines through RequestState. It sends them,
 * resends any lines whose reply held non-orderable items, and hands the merged replies back to
 * RequestState. CallVCS and TranslateCp2Ip share PrepareAndInvokeVCSCall, which builds lines with
 * a ConfigItemAnalyzer; CallVCS then flattens the returned line tree into parent-linked ConfigItem
 * records. ConfigSetRequest must be set before any call, and the user profile is fetched once and
 * cached in UserInfo, which also sets the token-violation flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Solbetia.CiscoCORE.Translator.Contracts;
using CRT = Solbetia.CiscoCORE.Translator.Contracts;
using SC = Solbetia.CCWCrossContractTranslator;
using System.ServiceModel;

using CCWE = BeldeTia;

namespace CiscoIPToCPTranslatorProxy
{
    using System.Runtime.ExceptionServices;
    using System.Security.Cryptography.X509Certificates;
    using ConfigService;
    /// <summary>
    /// One instance serves one ConfigSetRequest: the cached UserInfo is not refreshed if
    /// ConfigSetRequest is swapped afterwards, so use a new instance for another request.
    /// </summary>
    public class Proxy : ICORETranslator
    {
        #region Privates
        /// <summary>
        /// Stays false until a profile lookup runs; PrepareAndInvokeVCSCall checks it to stop
        /// before any network call is made.
        /// </summary>
        private bool _TokenViolation = false;
        #endregion

        #region Props
        public CCWE.ConfigSetRequestParam ConfigSetRequest { get; set; }
        /// <summary>
        /// A caller may preset this to skip the profile lookup; while it is null,
        /// GetUserProfileHandlerResponse fills it on first use.
        /// </summary>
        public ConfigService.UserProfileHandlerResponse UserInfo { get; set; }
        public bool ForEstimate { get; set; }
        /// <summary>
        /// Chooses the SERVICEVALIDATION validate option in GenerateConfigRequest; when false the
        /// option is INITIAL.
        /// </summary>
        public bool ForServiceValidation { get; set; }
        public bool IsServiceDurationFlexable
        {
            get
            {
                // With no ConfigSetRequest this reads false. When true, PrepareAndInvokeVCSCall
                // marks request lines and their direct child lines with flexible service and
                // subscription duration.
                return this.ConfigSetRequest != null ? this.ConfigSetRequest.IsServiceDurationFlexable : false;
            }
        }
        public bool TokenViolation
        {
            get
            {
                // Reflects only the lookup done by this instance; if UserInfo was preset, no
                // lookup runs and this stays false.
                return this._TokenViolation;
            }
        }

        #endregion

        #region Public static method

        /// <summary>
        /// Static entry point: hands the parameters to CallVCSLogic together with a callback, and
        /// the callback does the actual call through an instance of this class.
        /// </summary>
        public static CCWE.Contract.ValidateConfigResponse CallVCS(CCWE.ConfigSetRequestParam param, CCWE.ConfigItem[] payLoad)
        {
            return CCWE.Services.ValidateConfigServiceOAGI.CallVCSLogic(param, payLoad, false,
                            delegate (CCWE.ConfigSetRequestParam requestParam, CCWE.ConfigItem[] payLoadItems, string token, bool forServiceValidation)
                            {
                                // A fresh proxy per callback, so each call does its own profile
                                // lookup and no cached UserInfo carries over between calls.
                                Proxy proxy = new Proxy()
                                {
                                    ConfigSetRequest = requestParam,
                                    ForServiceValidation = forServiceValidation
                                };
                                return proxy.CallVCS(payLoadItems);
                            });
        }
        #endregion

        #region Private methods for TranslateMulti2Multi
        /// <summary>
        /// Records each orderable reply line under its lineId, overwriting any entry already there.
        /// On the second pass this replaces first-pass results for resent lines, and a reply with
        /// no ConfigResponse leaves the map as it was.
        /// </summary>
        void FillMajorLineMapFromResponse(ValidateConfigsResponse vcr, Dictionary<long, MajorLineType> resMap)
        {
            if (vcr.ConfigResponse == null)
                return;

            foreach (MajorLineType line in vcr.ConfigResponse.majorLine)
                if (!line.AmINonOderable())
                    resMap[line.lineId] = line;
        }

        /// <summary>
        /// Sends one request and returns the reply, or null on failure with the reason written to
        /// ret.Header. The one exception is a null result with no communication error: that returns
        /// null without touching the header. Any exception is caught and reported the same way.
        /// </summary>
        private ValidateConfigsResponse InvokeRequest(ValidateConfigsRequest req, CORETranslatorResponseCompound ret, ref CCWE.CommunicationError err)
        {
            try
            {
                // ConfigSetRequest is read here before any null check, so a null ConfigSetRequest
                // raises an exception that the catch below reports as the header error.
                CCWE.CCWEngineOAGI.CCW_WS_EndpointAddress ccw_ws_endpointAddress = this.ConfigSetRequest.ccw_ws_endpointAddress;
                // The endpoint URL must be non-empty text. Otherwise control falls through to the
                // missing-URL error below without creating a client.
                if (ccw_ws_endpointAddress.IPToCP != null && ccw_ws_endpointAddress.IPToCP.Length > 0)
                {
                    // The using block disposes the client once the call returns. The binding is
                    // built with the application's web proxy when ConfigSetRequest supplies one.
                    using (Config_Services_ValidateConfigsClient client = new Config_Services_ValidateConfigsClient(CCWE.CCWEngineOAGI.GetBinding(this.ConfigSetRequest != null ? this.ConfigSetRequest.ApplicationWebProxy : null), new System.ServiceModel.EndpointAddress(ccw_ws_endpointAddress.IPToCP)))
                    {
                        // The logging behavior must be added before the call so that its traffic
                        // goes to the request's logger.
                        client.Endpoint.Behaviors.Add(new Elterix.Communication.Helpers.LogEndpointBehavior(this.ConfigSetRequest.Logger, false));
                        // Username and password credentials come from the system account in
                        // ConfigSetRequest, not from the end user.
                        client.ClientCredentials.UserName.UserName = this.ConfigSetRequest.SystemUserName;
                        client.ClientCredentials.UserName.Password = this.ConfigSetRequest.SystemPassword;
                        // ProgressInvoker runs the ValidateConfigs operation with the logger and
                        // progress callback. The code treats a null result as failure and reads
                        // the reason from err.
                        ValidateConfigsResponse result = CCWE.ProgressInvoker<Config_Services_ValidateConfigs, ValidateConfigsRequest, ValidateConfigsResponse>.Invoke(this.ConfigSetRequest.Logger, this.ConfigSetRequest.CallbackMethod, client, req, ((Config_Services_ValidateConfigs)client).ValidateConfigs, out err);
                        if (result == null)
                        {
                            // Only a non-null err produces a header; otherwise the caller gets
                            // null and no error text.
                            if (err != null)
                            {
                                ret.Header = new CRT.ResponseHeader()
                                {
                                    Error = new CRT.GeneralError()
                                    {
                                        ErrorMessage = err.ErrMsg
                                    }
                                };
                            }
                            return null;
                        }
                        return result;
                    }
                }
                // Only this path sets an error code (GeneralServerError); the other error headers
                // carry just a message.
                ret.Header = new CRT.ResponseHeader()
                {
                    Error = new CRT.GeneralError()
                    {
                        ErrorMessage = "Missing Cisco URL File",
                        GenErrorCode = TranslatorServiceReturnCode.GeneralServerError
                    }
                };
                return null;
            }
            catch (Exception ex)
            {
                // Exception.ToString includes the exception type and stack trace, so the header
                // message carries all of it.
                ret.Header = new CRT.ResponseHeader()
                {
                    Error = new CRT.GeneralError()
                    {
                        ErrorMessage = ex.ToString()
                    }
                };
            }
            return null;
        }
        #endregion

        #region ICORETranslator implement

        /// <summary>
        /// Single-item translation always throws; callers must use TranslateCompound.
        /// </summary>
        public CRT.CORETranslatorResponse Translate(CORETranslatorRequest request)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Lazy, one-time lookup. If the service returns null, UserInfo stays null and the next
        /// call tries again. The token flag is overwritten on each lookup.
        /// </summary>
        public ConfigService.UserProfileHandlerResponse GetUserProfileHandlerResponse()
        {
            if (this.UserInfo == null)
            {
                Communication.UserProfileService service = new Communication.UserProfileService();
                this.UserInfo = service.GetService(this.ConfigSetRequest);
                this._TokenViolation = service.TokenViolation;
            }
            return this.UserInfo;
        }

        /// <summary>
        /// Builds the common request header that both send paths start from.
        /// PrepareAndInvokeVCSCall later overrides dataControl and responsePathFormat. It also
        /// writes the resolved price list back into ConfigSetRequest.PriceListInfo, so it changes
        /// caller state. ConfigSetRequest must be set, and UserInfo must be non-null after the
        /// lookup, because GetPriceListInfo is called on it.
        /// </summary>
        public ValidateConfigsRequest GenerateConfigRequest()
        {
            // Must run first: the price list and partner fields below read UserInfo, and
            // PrepareAndInvokeVCSCall relies on this lookup having set the token flag.
            this.GetUserProfileHandlerResponse();

            ValidateConfigsRequest req = new ValidateConfigsRequest(new ConfigRequestType());

            req.ConfigRequest.uiAction = ConfigService.UiActionEnum.PRODUCTCFGUI;
            req.ConfigRequest.uiActionSpecified = true;
            // A new GUID per built request. TranslateCompound reuses this same object for its
            // resend, so both sends share one requestId.
            req.ConfigRequest.requestId = System.Guid.NewGuid().ToString();
            req.ConfigRequest.consumerName = "Solbetia";
            req.ConfigRequest.operation = ConfigService.ConfigOperationEnum.VALIDATE;
            req.ConfigRequest.validateOption = this.ForServiceValidation ? ConfigService.ValidateOptionEnum.SERVICEVALIDATION : ConfigService.ValidateOptionEnum.INITIAL;
            req.ConfigRequest.validateOptionSpecified = true;
            req.ConfigRequest.validationErrorLevel = ConfigService.ValidationErrorLevelEnum.ALLERROR;
            req.ConfigRequest.validationErrorLevelSpecified = true;
            req.ConfigRequest.priceCheckOption = ConfigService.PriceCheckOptionEnum.LISTPRICE;
            req.ConfigRequest.priceCheckOptionSpecified = true;
            req.ConfigRequest.repriceconfigs = true;
            req.ConfigRequest.responsePathFormat = ConfigService.ResponsePathFormatEnum.BOTH;
            req.ConfigRequest.responsePathFormatSpecified = true;
            // The base request allows only refurbished items; PrepareAndInvokeVCSCall replaces
            // this list with one that also allows non-web-orderable items.
            req.ConfigRequest.dataControl = new ConfigService.DataControlEnum[] {
                ConfigService.DataControlEnum.ALLOW_REFURBISHED
            };
            req.ConfigRequest.overrideTimeStamp = ConfigService.YNEnum.Y;
            req.ConfigRequest.overrideTimeStampSpecified = true;
            req.ConfigRequest.header = new ConfigService.HeaderType();
            // When the caller gave no price list, a new one with a fixed default id is created and
            // passed to GetPriceListInfo.
            if (this.ConfigSetRequest.PriceListInfo == null)
            {
                this.ConfigSetRequest.PriceListInfo = new CCWE.PriceListInfo();
                this.ConfigSetRequest.PriceListInfo.PLID = 1109;
            }

            req.ConfigRequest.header.priceList = this.UserInfo.GetPriceListInfo(this.ConfigSetRequest.PriceListInfo);
            if (req.ConfigRequest.header.priceList != null)
            {
                // The returned price list id must be numeric text; int.Parse throws otherwise, and
                // nothing here catches it, so the exception reaches the caller.
                this.ConfigSetRequest.PriceListInfo.PLID = int.Parse(req.ConfigRequest.header.priceList.id);
                this.ConfigSetRequest.PriceListInfo.Name = req.ConfigRequest.header.priceList.priceListName;
                this.ConfigSetRequest.PriceListInfo.Description = req.ConfigRequest.header.priceList.priceListDesc;
                this.ConfigSetRequest.PriceListInfo.Currency = req.ConfigRequest.header.priceList.currencyCode;
                this.ConfigSetRequest.PriceListInfo.ShortDescription = req.ConfigRequest.header.priceList.priceListCode;
            }

            // May be null; the partner entry below then falls back to null address and item and a
            // default item element name.
            UserBillToType billToType = this.UserInfo.GetBillToType();

            // Spaces are removed and case is ignored before parsing; "re sale", for example,
            // becomes "resale" and parses to Resale. A name with no matching enum member makes
            // Enum.Parse throw.
            req.ConfigRequest.header.intendedUse = string.IsNullOrEmpty(this.ConfigSetRequest.PurchaseOrderType) ?
                                                        IntendedUseEnum.Resale : // Cisco IPToCP default to be Resale, Flow Design doc
                                                        (IntendedUseEnum)Enum.Parse(typeof(IntendedUseEnum), this.ConfigSetRequest.PurchaseOrderType.Replace(" ", string.Empty), true);
            req.ConfigRequest.header.intendedUseSpecified = true;

            req.ConfigRequest.header.partnerInfo = new PartnerInfoType[]
            {
                new PartnerInfoType()
                {
                     userId = this.ConfigSetRequest.UserName,
                    channelType = (UserInfo != null && this.UserInfo.UserProfileResponse != null)  ?  this.UserInfo.UserProfileResponse.channelType : ChannelType.I,
                     billingAddress = billToType != null ? billToType.billingAddress : null,
                    Item = billToType != null ? billToType.Item : null,
                    ItemElementName = billToType != null ? Extensions.Convert(billToType.ItemElementName) : ItemChoiceType.partnerSfdcId
                }
            };

            // Without an install location only the country code is sent; otherwise the full
            // address is converted by CreateAdressInfo.
            req.ConfigRequest.header.installSite = this.ConfigSetRequest.InstallLocation == null ? new AddressInfoType()
            {
                country = this.ConfigSetRequest.CountryCode
            } : Extensions.CreateAdressInfo(this.ConfigSetRequest.InstallLocation);

            req.ConfigRequest.header.attachMode = AttachModeType.AutoAttach; // no drop artifact flow design doc
            req.ConfigRequest.header.attachModeSpecified = true;
            return req;
        }

        /// <summary>
        /// Two-pass validation. It sends all lines, then resends only the request lines whose reply
        /// contained non-orderable items after dropping those items, and merges both replies by
        /// lineId before RequestState parses them. Failures on either send return the response with
        /// the error header filled in by InvokeRequest.
        /// </summary>
        public CRT.CORETranslatorResponseCompound TranslateCompound(CORETranslatorRequestCompound request)
        {
            // The state keeps the link between request content and generated lines that
            // ParseResponseMajorLines needs at the end.
            var state = new RequestState(this);

            CORETranslatorResponseCompound response = new CORETranslatorResponseCompound();
            MajorLineType[] majorLineArr = state.GeneratMajorLineItem(request.ContentList);
            // Nothing to send: the response goes back empty, without a header or error.
            if (majorLineArr == null)
                return response;

            var vcsReq = GenerateConfigRequest();
            vcsReq.ConfigRequest.majorLine = majorLineArr;

            CCWE.CommunicationError err = null;
            // Errors reach the caller only through response.Header; err is passed along but not
            // otherwise read here.
            ValidateConfigsResponse vcr = InvokeRequest(vcsReq, response, ref err);
            if (vcr == null)
                return response;

            var resMap = new Dictionary<long, MajorLineType>();
            FillMajorLineMapFromResponse(vcr, resMap);

            var returnedLines = new LinkedList<MajorLineType>();
            // Deal with bad products that are returned to require additional processing
            foreach (MajorLineType line in majorLineArr)
            {
                MajorLineType resLine = null;
                // Lines missing from the map, including reply lines that were themselves
                // non-orderable and filtered out, are not resent.
                if (resMap.TryGetValue(line.lineId, out resLine))
                {
                    var nonOrderableItems = new HashSet<long>();
                    resLine.CollectNonOderableItems(nonOrderableItems);
                    if (nonOrderableItems.Count > 0)
                    {
                        // The collected item ids are handed to the request line's DropAvoidList
                        // before the line is queued for the second send.
                        line.DropAvoidList(nonOrderableItems);
                        returnedLines.AddLast(line);
                    }
                }
            }

            // Use only previously not orderable items in request for second request
            if (returnedLines.Count > 0)
            {
                // The same request object is reused, so header settings and requestId stay the
                // same and only the line list changes.
                vcsReq.ConfigRequest.majorLine = returnedLines.ToArray();
                vcr = InvokeRequest(vcsReq, response, ref err);
                if (vcr == null)
                    return response;

                // Second-pass entries overwrite first-pass ones with the same lineId; lines that
                // were not resent keep their first results.
                FillMajorLineMapFromResponse(vcr, resMap);
            }

            state.ParseResponseMajorLines(request, response, resMap);

            return response;
        }
        #endregion



        #region Method for Cisco IPTOCP translate

        /// <summary>
        /// Uses the BOTH path format. The reply is parsed and saved to the legacy file only when
        /// both a reply and an analyzer exist, so an early rejection or a failed call skips both
        /// steps.
        /// </summary>
        public ServiceResponse TranslateCp2Ip(LinkedList<CCWE.ConfigItem> request)
        {
            CCWE.CommunicationError err;
            ServiceResponse serviceResponse;
            ConfigItemAnalyzer configItemAnalyzer;
            ValidateConfigsResponse vcresponse;
            this.PrepareAndInvokeVCSCall(request, ResponsePathFormatEnum.BOTH, out serviceResponse, out configItemAnalyzer, out vcresponse, out err);
            if (vcresponse != null && configItemAnalyzer != null)
            {
                configItemAnalyzer.ParseCp2IpRespons(vcresponse);
                configItemAnalyzer.SaveCp2IpResponsToLegacyFile(this.ConfigSetRequest);
            }
            return serviceResponse;
        }

        #endregion

        #region CallVCS

        /// <summary>
        /// Null input returns null. Otherwise a response object always comes back with Error set
        /// from the call, and ResponseList stays null when there is no reply or no items.
        /// </summary>
        public CCWE.Contract.ValidateConfigResponse CallVCS(CCWE.ConfigItem[] requestList)
        {
            if (requestList == null)
                return null;

            var validateConfigResponse = new CCWE.Contract.ValidateConfigResponse();
            var configList = new LinkedList<CCWE.ConfigItem>();
            // Copied into a linked list because PrepareAndInvokeVCSCall and the analyzer take a
            // LinkedList.
            foreach (CCWE.ConfigItem configItem in requestList)
                configList.AddLast(configItem);

            CCWE.CommunicationError err;
            ServiceResponse serviceResponse;
            ConfigItemAnalyzer configItemAnalyzer;
            ValidateConfigsResponse vcresponse;
            // CONFIGPATH format here, unlike the BOTH format used by TranslateCp2Ip.
            this.PrepareAndInvokeVCSCall(configList, ResponsePathFormatEnum.CONFIGPATH, out serviceResponse, out configItemAnalyzer, out vcresponse, out err);
            validateConfigResponse.Error = err;

            if (vcresponse == null || configItemAnalyzer == null)
                return validateConfigResponse;

            validateConfigResponse.ResponseList = this.GetFlatConfigItemArray(configItemAnalyzer, vcresponse);
            return validateConfigResponse;
        }
        /// <summary>
        /// Shared send path. It builds the base request first, because that triggers the profile
        /// lookup that sets the token flag and UserInfo. Then it rejects token violations and
        /// 2T-channel users, and only then builds lines with the analyzer and sends them. On an
        /// early rejection the analyzer and vcresponse stay null and only err is set.
        /// </summary>
        private void PrepareAndInvokeVCSCall(LinkedList<CCWE.ConfigItem> request, ResponsePathFormatEnum responsePath,
                                             out ServiceResponse serviceResponse, out ConfigItemAnalyzer configItemAnalyzer,
                                             out ValidateConfigsResponse vcresponse, out CCWE.CommunicationError err)
        {
            serviceResponse = null;
            configItemAnalyzer = null;
            vcresponse = null;

            var req = this.GenerateConfigRequest();

            // A formatted error with TokenViolated set lets the caller tell a credential problem
            // apart from other failures.
            if (_TokenViolation)
            {
                err = new CCWE.CommunicationError()
                {
                    ErrMsg = "Connection failed. Make sure you have Internet connection and that you have the correct credentials and access to Cisco.com.",
                    IsFormatted = true,
                    TokenViolated = true
                };
                return;
            }


            // Checked after the token test, so a user with both problems gets the token error.
            if (this.UserInfo != null && this.UserInfo.IsChannelType2T())
            {
                configItemAnalyzer = null;
                // no service level price avaliable for T-channel.
                err = new CCWE.CommunicationError()
                {
                    ErrMsg = "You do not have permission to perform this action with your current CCO ID. In order to resolve this issue please contact Cisco directly",
                    IsFormatted = true
                };
                return;
            }

            // Replaces the base data-control list so that non-web-orderable items are also
            // accepted.
            req.ConfigRequest.dataControl = new ConfigService.DataControlEnum[] {
                ConfigService.DataControlEnum.ALLOW_NON_WEB_ORDERABLE,
                ConfigService.DataControlEnum.ALLOW_REFURBISHED
            };
            req.ConfigRequest.responsePathFormat = responsePath;
            // UserInfo is already cached by the lookup inside GenerateConfigRequest, so this
            // returns it without a second lookup.
            var userInfo = this.GetUserProfileHandlerResponse();
            // A user counts as not logged in when there is no profile response or its ccoId is
            // empty.
            bool isNonLoginUser = userInfo != null && userInfo.UserProfileResponse != null ? string.IsNullOrEmpty(userInfo.UserProfileResponse.ccoId) : true;
            configItemAnalyzer = new ConfigItemAnalyzer(request, isNonLoginUser);
            // The analyzer keeps the source items so that flattening can later map reply lineIds
            // back to sync keys, notes and discounts.
            req.ConfigRequest.majorLine = configItemAnalyzer.MajorLineCollection.ToArray();
            // Only two levels get the flex flags: each top-level line and its direct child major
            // lines, not deeper descendants.
            if (req.ConfigRequest.majorLine != null && this.IsServiceDurationFlexable)
            {
                foreach (MajorLineType majorLine in req.ConfigRequest.majorLine)
                {
                    majorLine.flexServiceDuration = ConfigService.YNEnum.Y;
                    majorLine.flexServiceDurationSpecified = true;
                    majorLine.flexSubscriptionDuration = ConfigService.YNEnum.Y;
                    majorLine.flexSubscriptionDurationSpecified = true;
                    if (majorLine.majorLine != null)
                    {
                        foreach (MajorLineType subMajorLine in majorLine.majorLine)
                        {
                            subMajorLine.flexServiceDuration = ConfigService.YNEnum.Y;
                            subMajorLine.flexServiceDurationSpecified = true;
                            subMajorLine.flexSubscriptionDuration = ConfigService.YNEnum.Y;
                            subMajorLine.flexSubscriptionDurationSpecified = true;
                        }
                    }
                }
            }
            // A throwaway compound response, used only to capture the header error that
            // InvokeRequest writes.
            var response = new CRT.CORETranslatorResponseCompound();
            CCWE.CommunicationError communicationError = null;
            vcresponse = this.InvokeRequest(req, response, ref communicationError);
            err = communicationError;
            // Converts header-only failures, such as a missing URL or a caught exception where err
            // stays null, into a CommunicationError so callers always read a single err.
            if (err == null && vcresponse == null && response.Header != null && response.Header.Error != null)
                err = new CCWE.CommunicationError() { ErrMsg = response.Header.Error.ErrorMessage };
        }
        /// <summary>
        /// Returns null rather than an empty array when the reply has no ConfigResponse or the tree
        /// produced no items. Top-level lines get parent id 0.
        /// </summary>
        private CCWE.ConfigItem[] GetFlatConfigItemArray(ConfigItemAnalyzer configItemAnalyzer, ValidateConfigsResponse vcresponse)
        {
            var cfgItemList = new List<CCWE.ConfigItem>();
            if (vcresponse.ConfigResponse == null)
                return null;
            this.GetMajorLineToConfigItemArray(configItemAnalyzer, 0, vcresponse.ConfigResponse.majorLine, ref cfgItemList);
            if (cfgItemList.Count > 0)
                return cfgItemList.ToArray();

            return null;
        }
        private void GetMajorLineToConfigItemArray(ConfigItemAnalyzer analyzer, decimal parentID, MajorLineType[] majorLineArr, ref List<CCWE.ConfigItem> configItemList)
        {
            if (majorLineArr == null)
                return;
            if (majorLineArr.Length == 0)
                return;

            foreach (MajorLineType majorLine in majorLineArr)
            {
                // A lineId of 0 takes the next value of analyzer.maxCount (for example 40 becomes
                // 41) and keeps the counter advanced. InstallLocation is null when the line has no
                // install site, or when it is nested and the analyzer has no location for it;
                // top-level lines with a site always get one.
                CCWE.ConfigItem majorLineConfigItem = new CCWE.ConfigItem()
                {
                    ParentID = parentID,
                    curID = majorLine.lineId == 0 ? ++analyzer.maxCount : (decimal)majorLine.lineId,
                    ConfigErrorMessages = this.GetStringConfigErrorMessage(majorLine),
                    ConfigMessages = this.GetConfigErrorMessage(majorLine),
                    ConfigPath = majorLine.configPath,
                    IsSystemSelected = majorLine.selectionFlag == SelectionType.SYSTEM,
                    IsValid = majorLine != null ? majorLine.status == StatusType.VALID : false,
                    OverrideSourceInfo = new CCWE.VersionInfoType()
                    {
                        InfoSource = CCWE.InfoSourceEnum.MajorLineUserSelection
                    },
                    PartNumber = majorLine.itemName,
                    Price = Convert.ToDecimal(majorLine.unitListPrice),
                    ExtendedPrice = majorLine.extendedListPriceSpecified ? Convert.ToDecimal(majorLine.extendedListPrice) : 0,
                    Qty = majorLine.quantity,
                    ProductType = SC.Translator.ConvertType(majorLine.GetProductType()),
                    SyncKeys = analyzer.GetSynkKey(majorLine.lineId),
                    Note = analyzer.GetNote(majorLine.lineId),
                    PathMapping = analyzer.GetPathMapping(majorLine.lineId),
                    IsServicable = analyzer.GetIsServicable(majorLine.lineId),
                    IsAddedByVCS = !analyzer.IsInSource(majorLine.lineId),
                    DiscountPercent = analyzer.GetDiscount(majorLine.lineId),
                    Description = majorLine.description,
                     InstallLocation = majorLine.installSite == null  || ((parentID != 0)&& analyzer.GetInstallLocation(majorLine.lineId) == null) ? null :
                                        new CCWE.Contract.CCWLocation()
                                                {
                                                    CountryCode = majorLine.installSite.country,
                                                    StateOrProvince = majorLine.installSite.state,
                                                    Street1 = majorLine.installSite.streetAddress,
                                                    LocationType = CCWE.Contract.CCWLocationType.ShipTo,
                                                    City = majorLine.installSite.city,
                                                    ZipCode = majorLine.installSite.zipcode
                                                }
                };

                configItemList.Add(majorLineConfigItem);

                // Children take this item's curID as their ParentID, including ids just drawn from
                // the counter.
                this.GetMajorLineToConfigItemArray(analyzer, majorLineConfigItem.curID, majorLine.majorLine, ref configItemList);
                this.GetMinorLineToConfigItemArray(analyzer, majorLineConfigItem.curID, majorLine.minorLine, ref configItemList);
                this.GetServiceLineToConfigItemArray(analyzer, majorLineConfigItem.curID, majorLine.serviceLine, ref configItemList);
            }
        }
        /// <summary>
        /// Same mapping as major lines, minus validity and install location, plus special flags;
        /// minor lines only recurse into service lines.
        /// </summary>
        private void GetMinorLineToConfigItemArray(ConfigItemAnalyzer analyzer, decimal parentID, MinorLineType[] minorLineArr, ref List<CCWE.ConfigItem> configItemList)
        {
            if (minorLineArr == null)
                return;
            if (minorLineArr.Length == 0)
                return;

            foreach (MinorLineType minorLine in minorLineArr)
            {
                CCWE.ConfigItem minorLineConfigItem = new CCWE.ConfigItem()
                {
                    ParentID = parentID,
                    curID = minorLine.lineId == 0 ? ++analyzer.maxCount : (decimal)minorLine.lineId,
                    ConfigErrorMessages = this.GetStringConfigErrorMessage(minorLine),
                    ConfigMessages = this.GetConfigErrorMessage(minorLine),
                    ConfigPath = minorLine.configPath,
                    IsSystemSelected = minorLine.selectionFlag == SelectionType.SYSTEM,
                    OverrideSourceInfo = new CCWE.VersionInfoType()
                    {
                        InfoSource = CCWE.InfoSourceEnum.MajorLineUserSelection
                    },
                    PartNumber = minorLine.itemName,
                    Price = Convert.ToDecimal(minorLine.unitListPrice),
                    ExtendedPrice = minorLine.extendedListPriceSpecified ? Convert.ToDecimal(minorLine.extendedListPrice) : 0,
                    Qty = minorLine.quantity,
                    ProductType = SC.Translator.ConvertType(minorLine.GetProductType()),
                    SyncKeys = analyzer.GetSynkKey(minorLine.lineId),
                    Note = analyzer.GetNote(minorLine.lineId),
                    SpecialFlags = this.ParseSpecialFlags(minorLine),
                    PathMapping = analyzer.GetPathMapping(minorLine.lineId),
                    IsServicable = analyzer.GetIsServicable(minorLine.lineId),
                    IsAddedByVCS = !analyzer.IsInSource(minorLine.lineId),
                    DiscountPercent = analyzer.GetDiscount(minorLine.lineId),
                    Description = minorLine.description,
                };

                configItemList.Add(minorLineConfigItem);
                this.GetServiceLineToConfigItemArray(analyzer, minorLineConfigItem.curID, minorLine.serviceLine, ref configItemList);
            }
        }
        /// <summary>
        /// Returns null unless redundancy is specified or the default flag is set. Example:
        /// redundancy REDUNDANT with default false gives HasRedundancy false, Redundant true and
        /// Defaulted left unset.
        /// </summary>
        private CCWE.SpecialFlags ParseSpecialFlags(MinorLineType line)
        {
            if (line == null)
                return null;


            CCWE.SpecialFlags specialFlags = null;
            if (line.redundancySpecified)
            {
                if (specialFlags == null)
                    specialFlags = new CCWE.SpecialFlags();
                specialFlags.HasRedundancy = line.redundancy == RedundancyType.SELECTED;
                specialFlags.Redundant = line.redundancy == RedundancyType.REDUNDANT;
            }

            if (line.@default)
            {
                if (specialFlags == null)
                    specialFlags = new CCWE.SpecialFlags();
                specialFlags.Defaulted = line.@default;
            }

            return specialFlags;
        }
        /// <summary>
        /// Service lines are leaves: they are added without recursion and carry durations and date
        /// ranges.
        /// </summary>
        private void GetServiceLineToConfigItemArray(ConfigItemAnalyzer analyzer, decimal parentID, ServiceLineType[] serviceLineArr, ref List<CCWE.ConfigItem> configItemList)
        {
            if (serviceLineArr == null)
                return;
            if (serviceLineArr.Length == 0)
                return;

            foreach (ServiceLineType serviceLine in serviceLineArr)
            {
                // The duration is split into whole years and leftover months. A duration of 36
                // gives 3 years and 0 months; 18 gives 1 year and 6 months; with no service period
                // the result is 1 year and 0 months.
                CCWE.ConfigItem serviceLineConfigItem = new CCWE.ConfigItem()
                {
                    ParentID = parentID,
                    curID = serviceLine.lineId == 0 ? ++analyzer.maxCount : (decimal)serviceLine.lineId,
                    ConfigErrorMessages = this.GetStringConfigErrorMessage(serviceLine),
                    ConfigMessages = this.GetConfigErrorMessage(serviceLine),
                    OverrideSourceInfo = new CCWE.VersionInfoType()
                    {
                        InfoSource = CCWE.InfoSourceEnum.MajorLineUserSelection
                    },
                    PartNumber = serviceLine.itemName,
                    Price = Convert.ToDecimal(serviceLine.unitListPrice),
                    ExtendedPrice = serviceLine.extendedListPriceSpecified ? Convert.ToDecimal(serviceLine.extendedListPrice) : 0,
                    DurationPrice = serviceLine.durationListPriceSpecified ? Convert.ToDecimal(serviceLine.durationListPrice) : 0,
                    Qty = serviceLine.quantity,
                    SericeDurationYears = serviceLine.servicePeriod != null ? Convert.ToInt32(serviceLine.servicePeriod.duration) / 12 : 1,
                    ServiceDurationMonth = serviceLine.servicePeriod != null ? Convert.ToInt32(serviceLine.servicePeriod.duration) % 12: 0,
                    ServiceLevelCode = serviceLine.serviceLevelName,
                    ProductType = SC.Translator.ConvertType(serviceLine.GetProductType()),
                    SyncKeys = analyzer.GetSynkKey(serviceLine.lineId),
                    Note = analyzer.GetNote(serviceLine.lineId),
                    IsAddedByVCS = !analyzer.IsInSource(serviceLine.lineId),
                    IsSecondaryService = analyzer.IsSecondaryService(serviceLine.lineId),
                    DiscountPercent = analyzer.GetDiscount(serviceLine.lineId),
                    Description = serviceLine.description,
                };
                    // A date range exists only when a start date is specified. The end date and
                    // EndDateSupported are set only when an end date is specified too.
                    if (serviceLine.servicePeriod != null && serviceLine.servicePeriod.startDateSpecified)
                {
                    serviceLineConfigItem.DateRange = new CCWE.DateRangeInfo();
                    serviceLineConfigItem.DateRange.StartDate = serviceLine.servicePeriod.startDate;
                    if (serviceLine.servicePeriod.endDateSpecified)
                    {
                        serviceLineConfigItem.DateRange.EndDate = serviceLine.servicePeriod.endDate;
                        serviceLineConfigItem.DateRange.EndDateSupported = serviceLine.servicePeriod.endDateSpecified;
                    }
                }
                configItemList.Add(serviceLineConfigItem);
            }
        }
        /// <summary>
        /// Collects only the description of each entry in the message array. It returns null for
        /// other line types or when there are no messages, and an empty array is possible.
        /// </summary>
        private string[] GetStringConfigErrorMessage(object genericLine)
        {
            if (!(genericLine is ProductInfoOutType) && !(genericLine is ServiceLineType))
                return null;

            ErrorType[] errArr = null;
            if (genericLine is ProductInfoOutType)
                errArr = (genericLine as ProductInfoOutType).message;
            else if (genericLine is ServiceLineType)
                errArr = (genericLine as ServiceLineType).message;

            if (errArr == null)
                return null;

            List<string> stringMsgList = new List<string>();
            foreach (ErrorType err in errArr)
                stringMsgList.Add(err.description);

            return stringMsgList.ToArray();
        }
        /// <summary>
        /// Merges message entries with validation messages, which are read only for
        /// ProductInfoOutType. CONFIGERROR maps to Error, OKAY, INFO and SUCCESS map to INFO, and
        /// anything else maps to Warning. A cause of SERVICECONFIGERROR maps to SoftwareService.
        /// Validation messages become Error for CONFIGERROR or SYSTEMEXCEPTION and Warning
        /// otherwise.
        /// </summary>
        private CCWE.ConfigMessage[] GetConfigErrorMessage(object genericLine)
        {
            if (!(genericLine is ProductInfoOutType) && !(genericLine is ServiceLineType))
                return null;

            ErrorType[] errArr = null;
            ConfigMessageType[] msgArr = null;
            if (genericLine is ProductInfoOutType)
            {
                var prod = genericLine as ProductInfoOutType;
                errArr = prod.message;
                msgArr = prod.validationMessages;
            }
            else if (genericLine is ServiceLineType)
                errArr = (genericLine as ServiceLineType).message;

            List<CCWE.ConfigMessage> configMessages = new List<CCWE.ConfigMessage>();
            if (errArr != null)
            {
                foreach (ErrorType err in errArr)
                    configMessages.Add(new CCWE.ConfigMessage()
                    {
                        MsgType = err.severity == SeverityEnum.CONFIGERROR ? CCWE.MessageType.Error :
                                 (err.severity == SeverityEnum.OKAY ||
                                  err.severity == SeverityEnum.INFO ||
                                  err.severity == SeverityEnum.SUCCESS) ? CCWE.MessageType.INFO :
                                  CCWE.MessageType.Warning,
                        Cause = err.cause.Equals("SERVICECONFIGERROR") ? CCWE.MessageCause.SoftwareService : CCWE.MessageCause.None,
                        Message = err.description
                    });
            }

            if (msgArr != null)
            {
                foreach (ConfigMessageType msg in msgArr)
                    configMessages.Add(new CCWE.ConfigMessage()
                    {
                        MsgType = msg.severity == BridgeSeverityEnum.CONFIGERROR ||
                             msg.severity == BridgeSeverityEnum.SYSTEMEXCEPTION ? CCWE.MessageType.Error : CCWE.MessageType.Warning,
                        Message = msg.message
                    });
            }

            // Null rather than an empty array when neither source produced a message.
            return configMessages.Count <= 0 ? null : configMessages.ToArray();
        }
        #endregion
    }
}
