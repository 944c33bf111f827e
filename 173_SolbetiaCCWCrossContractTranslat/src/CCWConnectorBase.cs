/*
 * Fetches estimate and quote lists, single configuration-set buffers and per-line analytic data
 * from a remote configuration service, and maps each service response into the caller's response
 * types. Every public entry point first asks the param provider for connection parameters and
 * returns an empty response when it gets none. Otherwise it merges request values through
 * HelperBase before calling the service. The estimate and quote variants differ only in the
 * service call and buffer parser they pass to shared routines: DownloadBuffer for raw buffers, and
 * GetCCWAnalytic → GetResponseForRespository → FillAnaliticResponse for analytics. When a
 * price-change adapter is given, HandlePriceAlerts then attaches alerts to each analytic line.
 */
using Solbetia.Foundation.CommunicationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Configurator;
using System;
using System.Collections.Generic;
using System.Linq;
using BeldeTia;
using BeldeTia.Contract;
using BeldeTia.Services;
using DiscountInfoExType = Solbetia.Foundation.CommunicationServiceContract.DiscountInfoExType;
using AllowanceInfoExType = Solbetia.Foundation.CommunicationServiceContract.AllowanceInfoExType;
using DateRangeInfo = Solbetia.Foundation.Configurator.ConfigurationServiceContract.DateRangeInfo;

namespace Solbetia.CCWCrossContractTranslatorBase
{
	/// <summary>
	/// All members are static and the class holds no fields, so each call stands on its own.
	/// </summary>
	public class CCWConnectorBase
	{
		/// <summary>
		/// Lists estimates for the merged parameters. When VendorPriceListID is non-zero, it keeps
		/// only rows whose PriceList equals the ShortDescription of the profile price list with
		/// that PLID. If no profile price list has that PLID, nothing is filtered.
		/// </summary>
		public static OrderListResponse GetEstimates(IConfigSetParamProviderBase paramProvider, OrderListRequest request, Action<string> logInfo, Action<string> logFatal)
		{
			var retResponse = new OrderListResponse();
			var param1 = paramProvider.GetParams();
			// On this path Data stays null, unlike a successful call with no rows, which yields an
			// empty list.
			if (param1 == null) return retResponse;
			var param = HelperBase.GenerateConfigSetParam(request, param1);
			var res = GetEstimateListService.GetConfigsetList(
				new GetConfigsetListRequest(param)
				{
					From = request.From,
					To = request.To,
					MaxNumberOfItems = request.MaxNumberOfItems,
					StartIndex = request.StartIndex
				},logInfo);
			if (res == null) return retResponse;
			retResponse.Data = new List<OrderListResponseItem>();
			retResponse.CiscoTokenViolated = res.TokenViolated;
			PriceListInfo localPriceList = null;

			// The profile lookup is skipped when the token was violated or no rows came back, so
			// it costs an extra service call only when filtering can matter.
			if (!res.TokenViolated && res.Any() && request.VendorPriceListID != 0)
			{
				var userProfileRes = UserProfileOAGI.GetUserProfile(param);
				if (userProfileRes != null && userProfileRes.PriceLists != null)
				{
					localPriceList = userProfileRes.PriceLists.FirstOrDefault(cur => cur.PLID == request.VendorPriceListID);
				}
			}

			foreach (var cur in res)
			{
				if (localPriceList != null)
				{
					// Example: vendor ID 5 resolves to a price list with ShortDescription "A", so
					// a row with PriceList "B" is skipped.
					if (localPriceList.ShortDescription != cur.PriceList) continue;
				}

				var itemResp = new OrderListResponseItem()
				{
					CreatedBy = cur.CreatedBy,
					ID = cur.ConfigurationSetID,
					LastModificationDateTime = cur.LastModificationDateTime,
					Name = cur.ConfigurationSetName,
					PriceList = cur.PriceList,
					Status = ToCustomString(cur.ConfigurationSetStatus),
					PriceListDescription = cur.PriceListDescription,
					CreateDateTime = cur.CreateDateTime
				};
				retResponse.Data.Add(itemResp);
			}
			return retResponse;
		}

		/// <summary>
		/// Follows the same flow as GetEstimates, but the user profile is always loaded. Each quote
		/// row carries a price-list description that must be mapped to a ShortDescription and
		/// currency, and the vendor filter compares against Description instead of
		/// ShortDescription.
		/// </summary>
		public static OrderListResponse GetQuotes(IConfigSetParamProviderBase paramProvider, OrderListRequest request, Action<string> logInfo, Action<string> logFatal)
		{
			var retResponse = new OrderListResponse();
			var param1 = paramProvider.GetParams();
			if (param1 == null) return retResponse;
			var param = HelperBase.GenerateConfigSetParam(request, param1);
			var res = GetQuoteListService.GetConfigsetListNew(new GetConfigsetListRequest(param)
			{
				From = request.From,
				To = request.To,
				MaxNumberOfItems = request.MaxNumberOfItems,
				StartIndex = request.StartIndex
			},logInfo);
			if (res == null) return retResponse;
			retResponse.Data = new List<OrderListResponseItem>();
			retResponse.CiscoTokenViolated = res.TokenViolated;
			PriceListInfo localPriceList = null;
			var userProfileRes = UserProfileOAGI.GetUserProfile(param);
			// Grouping by Description and keeping the first entry lets ToDictionary succeed when
			// several price lists share a description. The dictionary is null when the profile or
			// its price lists are null.
			var priceListDic = userProfileRes?.PriceLists?.GroupBy(cur=>cur.Description)
				.ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault());
			// The filter price list is resolved only when there are items and a non-zero vendor
			// ID.
			if (res.Items != null)
			{
				if (res.Items.Any())
				{
					if (request.VendorPriceListID != 0)
					{
						if (userProfileRes != null)
						{
							if (userProfileRes.PriceLists != null)
							{
								localPriceList = userProfileRes.PriceLists.FirstOrDefault(cur => cur.PLID == request.VendorPriceListID);
							}
						}
					}
				}
			}

			if(res.Items!=null)
			foreach (var cur in res.Items)
			{
				if (localPriceList != null)
				{
					if (localPriceList.Description != cur.PriceList) continue;
				}
					PriceListInfo plInfo = null;
					// A null PriceList is never used as a dictionary key, because TryGetValue
					// throws on null. Such rows, and rows whose description has no entry, get a
					// null PriceList and PriceListCurrency, while PriceListDescription keeps the
					// raw value.
					if (cur.PriceList != null)
					{
						if (priceListDic == null || !priceListDic.TryGetValue(cur.PriceList, out plInfo))
						{
							plInfo = null;
						}
					}
					var itemResp = new OrderListResponseItem()
					{
						ID = cur.QuoteID,
						LastModificationDateTime = cur.LastModificationDateTime,
						PriceList = plInfo?.ShortDescription,
						Status = cur.Status,
						PriceListDescription = cur.PriceList,
						CreateDateTime = cur.CreateDateTime,
						PriceListCurrency =  plInfo?.Currency,
						DealID = cur.DealID,
						DealConsumption = cur.DealConsumption,
						DealTotal = cur.DealTotal,
						DealType = cur.DealType,
					};
					retResponse.Data.Add(itemResp);
				
			}
			return retResponse;
		}

		/// <summary>
		/// Returns the name for the four listed statuses and null for any other member or undefined
		/// value, so the result can differ from Enum.ToString.
		/// </summary>
		public static string ToCustomString(ConfigSetStatus value)
		{
			switch (value)
			{
				case ConfigSetStatus.INVALID: return "INVALID";
				case ConfigSetStatus.UNKNOWN: return "UNKNOWN";
				case ConfigSetStatus.UNVERIFIED: return "UNVERIFIED";
				case ConfigSetStatus.VALID: return "VALID";
			}
			return null;
		}
		
		/// <summary>
		/// Both wrappers pass the matching service call, with true as its second argument, into
		/// DownloadBuffer.
		/// </summary>
		public static CCWBufferResponse DownloadEstimateBuffer(IConfigSetParamProviderBase paramProvider, CCWUploadRequest request, Action<string> logInfo, Action<string> logFatal)
		{
			return DownloadBuffer(paramProvider, request, 
				cur=>GetEstimateServiceOAGI.GetConfigSetResponse(cur, true), 
				logInfo, logFatal);
		}
		public static CCWBufferResponse DownloadQuoteBuffer(IConfigSetParamProviderBase paramProvider, CCWUploadRequest request, Action<string> logInfo, Action<string> logFatal)
		{
			return DownloadBuffer(paramProvider, request, 
				cur=> GetQuoteServiceOAGI.GetConfigSetResponse(cur, true), 
				logInfo,logFatal);
		}
		/// <summary>
		/// Returns the raw response buffer for one configuration set, together with its author,
		/// modifier, owner and date metadata. The method supplies the service call, so estimates
		/// and quotes share this code.
		/// </summary>
		public static CCWBufferResponse DownloadBuffer(IConfigSetParamProviderBase paramProvider, CCWUploadRequest request,
			Func<ConfigSetRequestParam, GetConfigSetServiceResponse> method,
			Action<string> logInfo, Action<string> logFatal)
		{
			if (logInfo != null)
			{
				logInfo("Start DownloadFromCCW");
			}
			var ret = new CCWBufferResponse();
			var param1 = paramProvider.GetParams();
			if (param1 == null) return ret;
			var param = HelperBase.GenerateConfigSetParam(request, param1);
			// The ID is assigned after the merge, so the service always receives the request's ID
			// whatever the merge filled in.
			param.ConfigSetID = request.ID;
			if (param == null)
			{
				if (logFatal != null)
				{
					logFatal("DownloadFromCCW: param1 == null");
				}
			}
			if (logInfo != null)
			{
				logInfo("DownloadFromCCW:  User name = " + param.UserName + "  request.ID = " + request.ID);
			}
			var estResp = method(param);
			if (logInfo != null)
			{
				logInfo($"DownloadFromCCW: After  method.Invoke count = {estResp?.Count}");
			}
			// When the service returns null, Buffer is null and every other field keeps its
			// default.
			ret.Buffer = estResp?.ResponseBuffer;
			if (estResp != null)
			{
				// A response with no items is treated as a failure and classified. A non-empty
				// response leaves Error unset even when it carries a message.
				if (!estResp.Any())
				{
					ret.Error = FillBufferError(estResp);
				}
				// Each date is copied, and its Supported flag set, only when the service supplied
				// it. Callers must check the flag instead of the default DateTime.
				if (estResp.LastModificationDateTime != null)
				{
					ret.LastModificationDateTime = estResp.LastModificationDateTime.Value;
					ret.LastModificationDateTimeSupported = true;
				}
				if (estResp.DocumentDateTime != null)
				{
					ret.DocumentDateTime = estResp.DocumentDateTime.Value;
					ret.DocumentDateTimeSupported = true;
				}

				ret.CreatedBy = estResp.CreatedBy;
				ret.LastModifydBy = estResp.LastModifiedBy;
				ret.QuoteOwner = estResp.QuoteOwner;
			}

			return ret;
		}

		/// <summary>
		/// Checks are made in priority order: token violation first, then the missing or non-accessible
		/// failure status, then any message text. Only when none of these apply is Unknown
		/// returned.
		/// </summary>
		private static CCWBufferError FillBufferError(GetConfigSetServiceResponse resp)
		{
			if (resp.IsTokenVilation)
			{
				return new CCWBufferError()
				{
					Status = CCWBufferErrorStatus.TokenViolationError
				};
			}
			// Failure statuses other than the two listed fall through to the message check.
			switch (resp.EnityFailureStatus)
			{
				case EnityFailureStatusType.EntityMissingError:
					return new CCWBufferError()
					{
						Status = CCWBufferErrorStatus.EntityMissingError,
						ErrMsg = resp.ErrorMessage
					};
				case EnityFailureStatusType.EntityNonAccessibleError:
					return new CCWBufferError()
					{
						Status = CCWBufferErrorStatus.EntityNonAccessibleError,
						ErrMsg = resp.ErrorMessage
					};
			}

			// Example: no token violation, no listed failure status and the message "timeout" give
			// BufferWithError with that text.
			if (!string.IsNullOrEmpty(resp.ErrorMessage))
			{
				return new CCWBufferError()
				{
					Status = CCWBufferErrorStatus.BufferWithError,
					ErrMsg = resp.ErrorMessage
				};
			}

			return new CCWBufferError()
			{
				Status = CCWBufferErrorStatus.Unknown
			};
		}

		/// <summary>
		/// Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5 gives 2 and 3.5
		/// gives 4. Values outside the Int32 range throw and are replaced by 1.
		/// </summary>
		private static int ParseQty(decimal val)
		{
			try
			{
				return Convert.ToInt32(val);
			}
			catch
			{
				return 1;
			}
		}

		/// <summary>
		/// MSG is checked first, so an MSG item carrying XAASInfo is still MSG. Any other item with
		/// XAASInfo, or a subscription product type, counts as XAAS.
		/// </summary>
		private static OrderAnalyticCategory GetAnalyticCategory(ConfigItem ci)
		{
			if (ci.ProductType == ProductType.MSG) return OrderAnalyticCategory.MSG;
			if (ci.ProductType == ProductType.SWSubscriptionProduct || ci.XAASInfo != null)
				return OrderAnalyticCategory.XAAS;
			return OrderAnalyticCategory.Undefined;
		}
		/// <summary>
		/// The buffer parser maps a null buffer to null, and any other string goes to the quote
		/// parser.
		/// </summary>
		public static OrderAnalyticResponse GetQuoteAnalytic(IConfigSetParamProviderBase paramProvider,
			RepositoryRequest request, IPriceChangeAdapter priceChangeAdaper, Action<string> logInfo, Action<string> logFatal)
		{
			return GetCCWAnalytic(paramProvider, request, GetQuoteServiceOAGI.GetConfigSetResponse, cur =>
			{
				if (cur == null) return null;
				return cur.ParseFromQuoteResponseBuffer();
			}, priceChangeAdaper, logInfo, logFatal);
		}

		public static OrderAnalyticResponse GetEstimateAnalytic(IConfigSetParamProviderBase paramProvider,
			RepositoryRequest request, IPriceChangeAdapter priceChangeAdaper, Action<string> logInfo, Action<string> logFatal)
		{
			return GetCCWAnalytic(paramProvider, request, GetEstimateServiceOAGI.GetConfigSetResponse, cur =>
			{
				if (cur == null) return null;
				return cur.ParseFromEstimateResponseBuffer();
			}, priceChangeAdaper, logInfo, logFatal);
		}

		/// <summary>
		/// Builds a period from subscription terms when there is a positive initial term or both
		/// requested dates; otherwise, or for a null item, it returns null. decimal.ToInt32
		/// truncates, so an initial term of 12.9 gives 12. When the start date is absent DateRange
		/// is null. With no end date, EndDate is default and EndDateSupported is false.
		/// </summary>
		private static PeriodInfoType GetPeriodInfoTypeForXAAS(ConfigItem configItem)
		{
			if (configItem?.XAASInfo?.Terms != null)
			{
				if (configItem.XAASInfo.Terms.InitialTerm > 0 ||
				    
					(configItem.XAASInfo.Terms.RequestedStartDate != null &&
				     configItem.XAASInfo.Terms.RequestedEndDate != null))
				{
					return new PeriodInfoType()
					{
						Duration = decimal.ToInt32(configItem.XAASInfo.Terms.InitialTerm),
						InheritedFromID = configItem.curID.ToString(),
						DateRange = configItem.XAASInfo.Terms.RequestedStartDate==null?null:
							new DateRangeInfo() 
						{
							StartDate = configItem.XAASInfo.Terms.RequestedStartDate.Value, 
							EndDate  = configItem.XAASInfo.Terms.RequestedEndDate==null?default(DateTime):configItem.XAASInfo.Terms.RequestedEndDate.Value,
							EndDateSupported = configItem.XAASInfo.Terms.RequestedEndDate !=null 
							
						}
					};
				}
			}
			return null;
		}

		/// <summary>
		/// Walks up the ParentID chain, starting with the item itself, and returns the first item
		/// whose terms pass the same test as GetPeriodInfoTypeForXAAS. Example: item 7 has no terms
		/// and its parent 3 has InitialTerm 36, so item 3 is returned.
		/// </summary>
		private static ConfigItem GetXAASRootPredecessor(decimal id, Dictionary<decimal, ConfigItem> dict, int level = 0)
		{
			if (level == 10) return null;//in most cases it will be first iteration; the limit is just a safety measure from infinite loop
			ConfigItem retVal = null;
			// Parent ID 0 marks the top of the chain, and an ID missing from the dictionary also
			// ends the walk.
			if (id == 0) return null;
			if (!dict.TryGetValue(id, out retVal))
			{
				return null;
			}

			if (retVal.XAASInfo?.Terms != null)
			{
				if (retVal.XAASInfo.Terms.InitialTerm > 0 ||
				    (retVal.XAASInfo.Terms.RequestedStartDate != null &&
				     retVal.XAASInfo.Terms.RequestedEndDate != null))
				{
					return retVal;
				}
			}

			return GetXAASRootPredecessor(retVal.ParentID, dict, level + 1);
		}

		/// <summary>
		/// The provider's parameters go in unmerged. The merge with the request happens inside
		/// GetResponseForRespository, and no price-list fix callback is passed.
		/// </summary>
		public static OrderAnalyticResponse GetCCWAnalytic(IConfigSetParamProviderBase paramProvider, RepositoryRequest request, 
			Func<ConfigSetRequestParam, GetConfigSetServiceResponse> callToCCW, 
			Func<string, GetConfigSetServiceResponse> parseFromBuffer, 
			IPriceChangeAdapter priceChangeAdapter,
			Action<string> logInfo, 
			Action<string> logFatal)
		{
			if (logInfo != null)
			{
				logInfo("Start DownloadFromCCW");
			}
			var ret = new OrderAnalyticResponse();
			var param = paramProvider.GetParams();
			if (param == null) return ret;
			var resp = GetResponseForRespository(logInfo, logFatal, param, request, callToCCW, parseFromBuffer, null);
			FillAnaliticResponse(priceChangeAdapter, logInfo, ret, resp);
			return ret;
		}

		/// <summary>
		/// Copies header data and one analytic line per item into ret. When resp is null no field
		/// of ret is set.
		/// </summary>
		public static void FillAnaliticResponse(IPriceChangeAdapter priceChangeAdapter, Action<string> logInfo, OrderAnalyticResponse ret, GetConfigSetServiceResponse resp)
		{
			if (resp != null)
			{
				// Keyed by line ID, keeping the first line for each ID. It is used only for the
				// ancestor lookup when SKUDuration is computed.
				var dict = resp
					.GroupBy(cur => cur.curID)
					.ToDictionary(cur => cur.Key, cur => cur.FirstOrDefault());

				if (logInfo != null)
				{
					logInfo($"DownloadFromCCW: After  GetEstimateServiceOAGI.GetConfigSetResponse count = {resp.Count}");
				}
				ret.OrderID = resp.ID;
				ret.CreatedBy = resp.CreatedBy;
				ret.LastModifydBy = resp.LastModifiedBy;
				ret.Name = resp.Name;
				ret.PriceListName = resp.PriceListInfo?.ShortDescription;
				ret.PriceListDescripton = resp.PriceListInfo?.Description;
				ret.PriceListCurrency = resp.PriceListInfo?.Currency;
				// A non-empty quote status wins; otherwise the configuration-set status name is
				// used, which may be null for unlisted values.
				ret.Status = !string.IsNullOrEmpty(resp.QuoteStatus)?resp.QuoteStatus: ToCustomString(resp.ConfigurationSetStatus);
				if (resp.LastModificationDateTime != null)
				{
					ret.LastModificationDateTime = resp.LastModificationDateTime.Value;
					ret.LastModificationDateTimeSupported = true;
				}
				if (resp.DocumentDateTime != null)
				{
					ret.DocumentDateTime = resp.DocumentDateTime.Value;
					ret.DocumentDateTimeSupported = true;
				}
				
				// As in DownloadBuffer, an error is filled only when the response has no items.
				if (!resp.Any())
				{
					ret.Error = FillBufferError(resp);
				}
				ret.ConfigurationSetStatusInt = (int) resp.ConfigurationSetStatus;
				ret.ConfigurationSetStatusString = resp.ConfigurationSetStatus.ToString();
				ret.DealID = resp.DealID;
				ret.QuoteOwner = resp.QuoteOwner;
				if (resp.NetPriceProtectionDate != null)
				{
					ret.NetPriceProtectionDate = resp.NetPriceProtectionDate.Value;
					ret.NetPriceProtectionDateSupported = true;

				}
				ret.EndCustomerName = resp.EndCustomerName;
				// The single install location is wrapped in a one-element set so the shared
				// location translator can be reused.
				if (resp.InstallLocation != null)
				{
					ret.Locations = TranslatorBase.GenerateNLocationSet(new CCWLocationSet()
					{
						Locations = new CCWLocation[] { resp.InstallLocation }
					});
				}

				// SKUDuration: a line with no DateRange and no positive month duration takes its
				// period from itself or its nearest ancestor with subscription terms. Otherwise
				// its own data is used, with Duration 0 when the date range has an end date.
				// Example: no DateRange and 12 months gives Duration 12 and a null DateRange. In
				// QuotingInfo, null prices become 0 with their Supported flag false.
				ret.OrderContent = resp.Select(cur => new OrderAnalyticItem()
				{
					LineNumberID = cur.curID,
					ParentID = cur.ParentID,
					ProductName = cur.PartNumber,
					Qty = ParseQty(cur.Qty),
					ExtendedPrice = cur.ExtendedPrice,
					UnitPrice = cur.Price,
					CCWLineNumber = cur.CCWLineNumber?.Value,
					Description = cur.Description,
					DiscountPercent = cur.DiscountPercent,
					DurationPrice = cur.DurationPrice,
					ProductTypeInt = (int)cur.ProductType,
					ProductTypeString = cur.ProductType.ToString(),
					IsSystemSelected = cur.IsSystemSelected || cur.ProductType == ProductType.XaaSSystemComponent ,
					AnalyticCategory= GetAnalyticCategory(cur),
					CCWID = cur?.ServerID?.Value,
					CCWParentID = cur?.ServerParentID?.Value,
					Locations = cur.InstallLocation == null ? null : TranslatorBase.GenerateNLocationSet(new CCWLocationSet()
					{
						Locations = new CCWLocation[] { cur.InstallLocation }
					}),
					QuotingInfo = cur.QuotingInfo == null ? null : new QuotingInfoExType()
					{
						Discounts = cur.QuotingInfo?.Discounts?.Select(cur1 => new DiscountInfoExType()
						{
							Name = cur1.Name,
							Value = cur1.Value,
							DecimalValue = cur1.DecimalValue
						}).ToList(),
						Allowances = cur.QuotingInfo?.Allowances?.Select(cur1 => new AllowanceInfoExType()
						{
							Name = cur1.Name,
							Value = cur1.Value,
							Currency = cur1.Currency
						}).ToList(),
						ExtendedPrice = cur.QuotingInfo.ExtendedPrice ?? 0,
						ExtendedPriceSupported = cur.QuotingInfo.ExtendedPrice != null,
						NetPrice = cur.QuotingInfo.NetPrice,
						TotalPrice = cur.QuotingInfo.TotalPrice ?? 0,
						TotalPriceSupported = cur.QuotingInfo.TotalPrice != null,
						UnitPrice = cur.QuotingInfo.UnitPrice ?? 0,
						UnitPriceSupported =  cur.QuotingInfo.UnitPrice!=null
					},
					BuyMethod = cur.BuyMethod,
					GroupName = cur.GroupName,
					SKUDuration = ((cur.DateRange==null) && (cur.GetTotalDurationInMonth()<=0)) ? CCWConnectorBase.GetPeriodInfoTypeForXAAS(CCWConnectorBase.GetXAASRootPredecessor(cur.curID, dict)) :  new PeriodInfoType()
					{
						DateRange = cur.DateRange == null?null:
							
							new DateRangeInfo()
							{
								StartDate = cur.DateRange.StartDate,
								EndDateSupported = cur.DateRange.EndDateSupported,
								EndDate = cur.DateRange.EndDate
							},
						Duration = cur.DateRange!=null&&cur.DateRange.EndDateSupported ? 0 : cur.GetTotalDurationInMonth()
						
					}
				}).ToList();
			}

			// For a freshly created ret, OrderContent is non-null only when resp was non-null, so
			// alerts are looked up only for real content.
			if (priceChangeAdapter != null && ret.OrderContent !=null)
			{
				HandlePriceAlerts(priceChangeAdapter, ret, resp);
			}
		}

		/// <summary>
		/// SplitPayLoad divides the items into lists, and the lists are grouped by country. For
		/// each country, alerts are fetched once for the distinct part numbers in that group. Each
		/// analytic line then gets the alert list for its part number.
		/// </summary>
		private static void HandlePriceAlerts(IPriceChangeAdapter priceChangeAdapter, OrderAnalyticResponse ret,
			GetConfigSetServiceResponse resp)
		{
			var splits = resp.ToArray().SplitPayLoad();
			if (splits != null)
			{
				// The country comes from the first top-level line (ParentID 0) in the list. When
				// that is empty, the response's install location is used.
				var dict = splits.GroupBy(curList =>
						{
							var country = curList.FirstOrDefault(cur => cur.ParentID == 0)?.InstallLocation?.CountryCode;
							if (string.IsNullOrEmpty(country))
							{
								country = resp.InstallLocation?.CountryCode;
							}

							return country;
						})
					.SelectMany(group =>
					{
						Dictionary<string, List<PriceAlert>> dic = null;
						var parts = group.SelectMany(cur => cur).Select(cur => cur.PartNumber).Distinct();
						if (resp.PriceListInfo != null && resp.PriceListInfo.PLID!=0)
						{
							dic = priceChangeAdapter.GetPriceAlerts(resp.PriceListInfo.PLID, group.Key, parts);
						}
						// When both a non-zero PLID and a ShortDescription exist, this second call
						// replaces the first result, so the ShortDescription lookup wins.
						if (!string.IsNullOrEmpty(resp.PriceListInfo?.ShortDescription))
						{
							dic = priceChangeAdapter.GetPriceAlerts(resp.PriceListInfo.ShortDescription, group.Key, parts);
						}
						return group.SelectMany(cur => cur).Select(cur =>
						{
							List<PriceAlert> retVal = null;
							// Lines whose part number has no entry, or whose group got no
							// dictionary, get a null list.
							if (dic != null && !dic.TryGetValue(cur.PartNumber, out retVal))
							{
								retVal = null;
							}

							return new {curID = cur.curID, list = retVal};
						});
					}).GroupBy(cur => cur.curID).ToDictionary(cur => cur.Key,
						cur => cur.FirstOrDefault().list);
				foreach (var cur in ret.OrderContent)
				{
					List<PriceAlert> list = null;
					// Lines with no entry keep whatever PriceAlerts they already had.
					if (dict.TryGetValue(cur.LineNumberID, out list))
					{
						cur.PriceAlerts = list;
					}
				}
			}
		}

		/// <summary>
		/// Obtains the configuration-set response from one of four repository source types.
		/// ID-based sources merge the parameters, set ConfigSetID and call the service.
		/// Buffer-based sources skip the service and parse the stored string. The first type check
		/// that matches wins.
		/// </summary>
		public static GetConfigSetServiceResponse GetResponseForRespository(Action<string> logInfo, Action<string> logFatal, ConfigSetRequestParam param, object request, Func<ConfigSetRequestParam, GetConfigSetServiceResponse> callToCCW, Func<string, GetConfigSetServiceResponse> parseFromBuffer, Action<ConfigSetRequestParam, GetConfigSetServiceResponse> fixPLForResponse)
		{
			GetConfigSetServiceResponse resp = null;
			// Only RepositoryRequest and OptimizeRepositoryRequest supply a source. Any other
			// request leaves src null, so no branch runs and resp stays null.
			var src = (request as RepositoryRequest)?.Source??(request as OptimizeRepositoryRequest)?.Source;
			if (src is EstimateIDRepositorySource)
			{
				var param1 = HelperBase.GenerateConfigSetParamFromObject(request, param);
				param1.ConfigSetID = ((EstimateIDRepositorySource) src).EstimateID;
				if (param1 == null)
				{
					if (logFatal != null)
					{
						logFatal("GetResponseForRespository: param1 == null");
					}
				}

				if (logInfo != null)
				{
					logInfo("GetResponseForRespository:  User name = " + param1.UserName + "  request.ID = " +
					        param1.ConfigSetID);
				}

				resp = callToCCW(param1);
			}else
			if (src is IDBasedRepositorySource)
			{
				var param1 = HelperBase.GenerateConfigSetParamFromObject(request, param);
				param1.ConfigSetID = ((IDBasedRepositorySource)src).ID;
				if (param1 == null)
				{
					if (logFatal != null)
					{
						logFatal("GetResponseForRespository: param1 == null");
					}
				}

				if (logInfo != null)
				{
					logInfo("GetResponseForRespository:  User name = " + param1.UserName + " request.ID = " +
					        param1.ConfigSetID);
				}

				resp = callToCCW(param1);
			}else
			if (src is EstimateBufferRepositorySource)
			{
				if (logInfo != null)
				{
					logInfo($"CheckBuffer Is not Empty {!string.IsNullOrEmpty(((EstimateBufferRepositorySource) src).CCWResponse)}");
				}
				resp = parseFromBuffer(((EstimateBufferRepositorySource) src).CCWResponse);
			}else
			if (src is BufferBasedRepositorySource)
			{
				if (logInfo != null)
				{
					logInfo($"CheckBuffer Is not Empty {!string.IsNullOrEmpty(((BufferBasedRepositorySource) src).Buffer)}");
				}
				resp = parseFromBuffer(((BufferBasedRepositorySource) src).Buffer);
			}

			// The callback receives the unmerged parameters and is called even when resp is null.
			if (fixPLForResponse != null)
			{
				fixPLForResponse(param, resp);
			}
			return resp;
		}
	}
}
