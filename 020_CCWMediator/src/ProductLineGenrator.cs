/*
 * Turns a list of devices into configuration line items for upload by driving a
 * COREConfigTreeMediator, collecting its CORETranslatorResponse objects in resposeList and later
 * parsing the accepted ones into the inherited line list. PrepareOrder clears the shared state,
 * creates the mediator, translates one device at a time or the whole list at once, and then uses
 * CheckGlobalErrors to decide whether the returned IntemidiateState carries a blocking error or
 * this generator. GetPayLoad takes that state and builds the final ConfigItem array.
 * CreateGenerator must run before translation or UnSupportedDvcIndex, because it creates the
 * mediator they use. The static helpers read and write device attributes for service levels,
 * secondary services, stored pricing and subscription durations, and UcssDurationFileParser loads
 * a month count per key from a file once per process.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BeldeTia;
using BeldeTia.Contract;
using Solbetia.CCWCrossContractTranslator;
using ElterixAPI;
using NreAPI;
using Solbetia.CiscoCORE.Translator.Contracts;
using Solbetia.CiscoCORE.Translator.Implementation;
using Solbetia.CiscoCORE.Translator.Contracts.Extensions;
using ProductType = BeldeTia.ProductType;

namespace CCWMediator {
	public class ProductLineGenrator : Solbetia.CCWCrossContractTranslator.ProductLineGeneratorBase {
		public string ErrorMessage {
			get {
				return errorMessage;
			}
		}
		private string token;
		/// <summary>
		/// Passed to the mediator on every Translate call and emptied by Reset.
		/// </summary>
		private Dictionary<int, string> spareMap = new Dictionary<int, string>();
		private ServerConfig serverConfig = ServerConfig.GetInstance();
		/// <summary>
		/// Set through the progress callback's ref argument and cleared only by Reset.
		/// </summary>
		private bool bCanceled;
		private COREConfigTreeMediator cOREConfigTreeMediator;
		private string errorMessage;

		internal UploadServiceInputParam inputParams;
		/// <summary>
		/// Sync keys of root items that are not valid, gathered by FillListWithConfigItemArray;
		/// only Reset empties it, so repeated fills add to it.
		/// </summary>
		internal List<int> nonValid = new List<int>();
		private bool bUseTransientDiscount = false;

		public Dictionary<int, string> SpareMap {
			get {
				return spareMap;
			}
			set {
				spareMap = value;
			}
		}

		/// <summary>
		/// Reads through the mediator, so it throws if used before CreateGenerator has run.
		/// </summary>
		public List<int> UnSupportedDvcIndex {
			get {
				return cOREConfigTreeMediator.UnSupportedDvcIndex;
			}
		}

		/// <summary>
		/// Falls back to 0 when the input, its request or its price list info is missing.
		/// </summary>
		private int PriceListID {
			get {
				if (inputParams != null && inputParams.ConfigSetRequestParam != null && inputParams.ConfigSetRequestParam.PriceListInfo != null) {
					return inputParams.ConfigSetRequestParam.PriceListInfo.PLID;
				}
				return 0;
			}
		}

		private OperationLogger logger {
			get {
				if (inputParams == null) {
					return null;
				}
				return inputParams.Logger;
			}
		}

		private BeldeTia.ProgressCallbackMethod CallbackMethod {
			get {
				if (inputParams == null) {
					return null;
				} else if (inputParams.ConfigSetRequestParam == null) {
					return null;
				}
				return inputParams.ConfigSetRequestParam.CallbackMethod;
			}
		}

		public LinkedList<CORETranslatorResponse> ResposeList {
			get {
				return resposeList;
			}
		}

		public bool UseTransientDiscount {
			get {
				return bUseTransientDiscount;
			}
			set {
				bUseTransientDiscount = value;
			}
		}

		/// <summary>
		/// Returns true when the whole upload must fail, with the reason in errMsg. A stored
		/// ErrorMessage wins, and any GeneralError fails at once. Otherwise it fails only if every
		/// response has an error and all of them are EntireTranslatorError. With three responses
		/// that each carry EntireTranslatorError, the flag stays true and the "All design items"
		/// text is returned. If one response has no error, it returns false with an empty errMsg.
		/// An empty list also returns false.
		/// </summary>
		private bool CheckGlobalErrors(ref string errMsg) {
			bool bError = false;
			bool bEnableUploadForComNonCli = true;
			errMsg = "All design items are non CCW compliant. Upload has failed.";
			// errMsg already holds the default text here, but PrepareOrder reads it only when true
			// is returned.
			if (resposeList == null) {
				return false;
			}

			if (!string.IsNullOrEmpty(ErrorMessage)) {
				errMsg = ErrorMessage;
				return true;
			}

			foreach (CORETranslatorResponse cur in resposeList) {
				if (cur.Error == null) {
					bEnableUploadForComNonCli = false;
					continue;
				}
				bError = true;
				if (cur.Error is GeneralError) {
					errMsg = "System failed to identify CCW compliancy at Cisco.com. Please try later.";
					return true;
				} else if (!(cur.Error is EntireTranslatorError)) {
					bEnableUploadForComNonCli = false;
				}
			}

			if (!bError || !bEnableUploadForComNonCli) {
				errMsg = string.Empty;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Uses the first sync key as a device ID. Root items get the device's install location.
		/// When locations are supported, the device's Notes text is copied, cut to 300 characters.
		/// With LOCATION_SUPPORTED_WITH_DEFAULT and no notes, "project - drawing path" is used
		/// instead. Any exception, such as a non-numeric key, is swallowed, so the item may be left
		/// partly updated.
		/// </summary>
		protected override void UpdateLocationAndNotes(BeldeTia.ConfigItem item) {

			if (item.SyncKeys != null && item.SyncKeys.Count > 0) {
				string strID = item.SyncKeys.FirstOrDefault();
				try {
					Device device = Device.GetDevice(Convert.ToInt32(strID));
					if (device != null) {
						if (item.ParentID == 0) {
							item.InstallLocation = GetCCWLocation(device);
						}
						if (inputParams != null && inputParams.SupportLocations != ElterixSupportLocationsType.LOCATION_NOT_SUPPORTED) {
							string strValue = device.GetAttribute("Notes").SafeValue.ToString();
							if (!string.IsNullOrEmpty(strValue)) {
								if (strValue != null && strValue.Length > 300) {
									strValue = strValue.Substring(0, 300);
								}
								item.Note = strValue;
							} else if (inputParams.SupportLocations == ElterixSupportLocationsType.LOCATION_SUPPORTED_WITH_DEFAULT) {
								string strProject = device.GetProjectName();
								string strFile = device.GetAttribute(".DrawingFullPath").SafeValue.ToString();
								if (!string.IsNullOrEmpty(strProject) && !string.IsNullOrEmpty(strFile)) {
									strValue = string.Format("{0} - {1}", strProject, strFile);
									if (strValue.Length > 300) {
										// If the full path makes the note too long, only the part
										// after the last backslash is kept: "Proj - C:\a\b.vsd"
										// becomes "Proj - b.vsd". The bounds check makes sure a
										// non-empty name follows the backslash.
										int pos = strFile.LastIndexOf("\\");
										if (pos > 0 && pos < (strFile.Length - 1)) {
											strValue = string.Format("{0} - {1}", strProject, strFile.Substring(pos + 1));
										}
										if (strValue.Length > 300) {
											strValue = strValue.Substring(0, 300);
										}
									}
									item.Note = strValue;
								}
							}
						}
					}
				} catch {
				}
			}

		}
		/// <summary>
		/// Returns the DeviceType entry of the nearest location set, walking up physical parents
		/// until one is found. A device that has a set without a DeviceType entry yields null, and
		/// its parents are not searched.
		/// </summary>
		public static CCWLocation GetCCWLocation(Device dev) {
			if (dev != null) {
				CCWLocationSet OriginalLocationSet = dev.Variable[".CCWLocationSet"] as CCWLocationSet;
				if (OriginalLocationSet != null && OriginalLocationSet.Locations != null) {
					return OriginalLocationSet.Locations.FirstOrDefault((CCWLocation cur) => {
						return cur.LocationType == CCWLocationType.DeviceType;
					});

				}
				Device parent = dev.PhysicalParent;
				if (parent != null) {
					return GetCCWLocation(parent);
				}
			}
			return null;
		}
		/// <summary>
		/// Replaces the DeviceType entry, or creates a new set holding only installLocation. A
		/// read-only list is first copied into a List so that Remove and Add can work on it.
		/// </summary>
		public static void OverideInstallLocation(Device device, CCWLocation installLocation) {
			CCWLocationSet OriginalLocationSet = device.Variable[".CCWLocationSet"] as CCWLocationSet;
			if (OriginalLocationSet != null && OriginalLocationSet.Locations != null) {
				CCWLocation cur = OriginalLocationSet.Locations.FirstOrDefault((CCWLocation curLoc) => {
					return curLoc.LocationType == CCWLocationType.DeviceType;
				});
				if (OriginalLocationSet.Locations.IsReadOnly) {
					OriginalLocationSet.Locations = new List<CCWLocation>(OriginalLocationSet.Locations);
				}
				if (cur != null) {
					OriginalLocationSet.Locations.Remove(cur);
				}
				OriginalLocationSet.Locations.Add(installLocation);
			} else {
				device.Variable[".CCWLocationSet"] = new CCWLocationSet {
					Locations = new List<CCWLocation> { installLocation }
				};
			}
		}

		/// <summary>
		/// Reset runs first so that responses, lines and errors from an earlier call do not leak
		/// into this one.
		/// </summary>
		public IntemidiateState PrepareOrder(UploadServiceInputParam dxParams, string Token) {
			Reset();
			CreateGenerator(dxParams, Token);
			IntemidiateState state = new IntemidiateState();
			bool bHasError = false;
			if (dxParams.ConfigSetRequestParam.UploadMode == ConfigSetRequestParam.PrepareConfigSetMethod.OneByOne) {
				TranlateLogicByOne(dxParams, ref bHasError);
			} else {
				TranlateLogicByMany(dxParams, ref bHasError);
			}
			string strMsg = string.Empty;
			if (CheckGlobalErrors(ref strMsg)) {
				state.ErrorMessage = strMsg;
			} else {
				// Only a state without a global error carries the generator, and GetPayLoad needs
				// that generator to produce anything.
				state.InputParam = dxParams;
				state.Generator = this;
				if (bHasError) {
					// Some responses failed but not enough to block everything, so the caller is
					// asked whether to upload only part of the design.
					state.ErrorMessage = @"Some of given items are not completely CCW compliant. Do you wish to upload design partially?";
				}
			}
			return state;
		}

		/// <summary>
		/// In the Mapper case the line list is already built and is returned as it is. Otherwise
		/// each response is kept or skipped by its integer sync key. Responses the state marks as
		/// CCW or partial are parsed into the line list. The rest are recorded as unsupported.
		/// PrepareOrder sets state.Generator to this instance, so list here is the generator's own
		/// list. Without a usable state it returns null.
		/// </summary>
		public BeldeTia.ConfigItem[] GetPayLoad(IntemidiateState state) {
			BeldeTia.ConfigItem[] rets = null;
			if (state != null && state.Generator != null && state.Generator.list != null) {
				if (state.Generator.Mapper != null) {
					return list.ToArray();
				}
				foreach (CORETranslatorResponse item in state.Generator.ResposeList) {
					int iLineNo = 0;
					// Responses whose sync key is not an integer cannot be looked up in the state
					// and are left out.
					if (!int.TryParse(item.SyncKey, out iLineNo)) {
						continue;
					}
					if (state.IsSkip(iLineNo)) {
						continue;
					}
					if (state.IsCCW(iLineNo) || state.IsPartial(iLineNo)) {
						base.ParseCOREResponse(item, state?.InputParam?.ConfigSetRequestParam);
					} else {
						UnSupportedDvcIndex.Add(iLineNo);
					}
				}
				rets = list.ToArray();
			}
			return rets;
		}

		/// <summary>
		/// True only in the Mapper case, and only when the built line list reports a discount
		/// violation.
		/// </summary>
		internal static bool HasDiscountViolation(IntemidiateState state) {
			return state != null && state.Generator != null && state.Generator.list != null && state.Generator.Mapper != null && ConfigItem.HasDiscountViolation(state.Generator.list);
		}
		/// <summary>
		/// Always uses the bulk translation path and does not call Reset first.
		/// </summary>
		public BeldeTia.ConfigItem[] GeneratePayLoad(UploadServiceInputParam dxParams,
			string Token, IEnumerable<Device> dxCol) {
			CreateGenerator(dxParams, Token);
			return GeneratePayLoadLogic(dxParams);
		}

		/// <summary>
		/// A new mediator is made on each call, so its error message and unsupported-index list
		/// start empty.
		/// </summary>
		private void CreateGenerator(UploadServiceInputParam inputParams, string Token) {
			token = Token;
			this.inputParams = inputParams;
			this.cOREConfigTreeMediator = new COREConfigTreeMediator(this);
		}

		/// <summary>
		/// Returns null when the progress callback cancelled the run. Otherwise the base class
		/// builds the result from the collected responses.
		/// </summary>
		private BeldeTia.ConfigItem[] GeneratePayLoadLogic(UploadServiceInputParam dxParams) {
			bool bDummy = false;
			TranlateLogicByMany(dxParams, ref bDummy);
			if (bCanceled) {
				return null;
			}
			return FillReturnList(dxParams?.ConfigSetRequestParam);
		}

		/// <summary>
		/// Translates each device separately so that its responses can be scaled by the quantity of
		/// its physical parent.
		/// </summary>
		private void TranlateLogicByOne(UploadServiceInputParam param, ref bool bHasError) {
			int iMsgType = 0;
			cOREConfigTreeMediator.Reset();
			foreach (Device dev in param.DeviceList) {

				IEnumerable<CORETranslatorResponse> childResps = cOREConfigTreeMediator.Translate(logger, token, dev, PriceListID, spareMap, CallbackMethod, param.XAASCommunicator);
				// As in the bulk path, a mediator error message stops here and is later reported by
				// CheckGlobalErrors.
				if (!string.IsNullOrEmpty(cOREConfigTreeMediator.ErrorMessage)) {
					errorMessage = cOREConfigTreeMediator.ErrorMessage;
					return;
				}
				// When the parent's VendorID is not 88, every item's Qty is multiplied by the
				// parent's accumulated BOM quantity. For example, a parent quantity of 3 turns an
				// item with Qty 2 into 6.
				int qty = 1;
				Device bomParent = dev.PhysicalParent;
				if (bomParent != null && bomParent.VendorID != 88) {
					qty = bomParent.GetIntAccumulatedQuantityForBOM();
				}
				foreach (CORETranslatorResponse child in childResps) {
					// iMsgType alternates 0 and 1, so the progress message is posted on the first,
					// third, fifth response and so on. A cancel breaks only the loop over this
					// device's responses, and the next device is still translated.
					if (CallbackMethod != null) {
						if (iMsgType == 0) {
							CallbackMethod("Preparing design for upload...", ref bCanceled);
							if (bCanceled) {
								break;
							}
						}
						iMsgType = (iMsgType + 1) % 2;
					}
					if (child.Error != null) {
						bHasError = true;
					}

					if ((qty > 1) && (child != null) && child.Items != null) {
						foreach (ConfigCoreItem item in child.Items) {
							item.Qty *= qty;
						}
					}
					this.resposeList.AddLast(child);
				}
			}
		}
		/// <summary>
		/// One Translate call covers the whole device list. A null result adds nothing and leaves
		/// the error message unchecked.
		/// </summary>
		private void TranlateLogicByMany(UploadServiceInputParam param, ref bool bHasError) {
			IEnumerable<CORETranslatorResponse> resplist = cOREConfigTreeMediator.Translate(logger, token, param.DeviceList, PriceListID, spareMap, CallbackMethod);
			if (resplist != null) {
				if (!string.IsNullOrEmpty(cOREConfigTreeMediator.ErrorMessage)) {
					errorMessage = cOREConfigTreeMediator.ErrorMessage;
					return;
				}
				foreach (CORETranslatorResponse resp in resplist) {
					if (resp.Error != null) {
						bHasError = true;
					}
					this.resposeList.AddLast(resp);
				}
			}
		}

		/// <summary>
		/// Follows child-to-parent links until an ID has no entry or has parent 0. With the map
		/// {3→2, 2→1, 1→0}, the call for 3 goes to 2, then to 1, and returns 1.
		/// </summary>
		private static decimal GetRootID(Dictionary<decimal, decimal> map, decimal curID) {
			decimal parentID;
			parentID = default(decimal);
			if (!map.TryGetValue(curID, out parentID) || parentID == 0) {
				return curID;
			}
			return GetRootID(map, parentID);
		}

		/// <summary>
		/// Groups the items under the response that produced their root line, using respMap keyed
		/// by root ID. Items whose root has no response are dropped, and items keep their input
		/// order within each group.
		/// </summary>
		public Dictionary<CORETranslatorResponse, List<ConfigItem>> SplitItems(ConfigItem[] res) {

			Dictionary<CORETranslatorResponse, List<ConfigItem>> map = new Dictionary<CORETranslatorResponse, List<ConfigItem>>();
			Dictionary<decimal, decimal> relationmap = new Dictionary<decimal, decimal>();
			foreach (BeldeTia.ConfigItem item in res) {
				relationmap[item.curID] = item.ParentID;
			}

			foreach (BeldeTia.ConfigItem item in res) {
				CORETranslatorResponse resp = null;
				if (respMap.TryGetValue(GetRootID(relationmap, item.curID), out resp) && resp != null) {
					List<ConfigItem> items = null;
					if (!map.TryGetValue(resp, out items)) {
						items = new List<ConfigItem>();
						map[resp] = items;
					}
					items.Add(item);
				}
			}
			return map;
		}

		/// <summary>
		/// Excludes a child service line that has an error message, unless it is flagged
		/// IdentifiedButNotValidated. Root items and other product types are always kept.
		/// </summary>
		private bool AvoidToUpload(BeldeTia.ConfigItem item) {
			if (item == null) {
				return false;
			}
			if ((item.ParentID != 0) && (item.ProductType == ProductType.ServiceLine)) {
				if (item.IdentifiedButNotValidated) {
					return false;
				}
				if (item.ConfigMessages != null) {
					foreach (BeldeTia.ConfigMessage msg in item.ConfigMessages) {
						if (msg.MsgType == MessageType.Error) {
							return true;
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// A null array leaves the current list untouched. Otherwise the list is rebuilt from the
		/// array, and the sync keys of invalid root items are added to nonValid.
		/// </summary>
		public LinkedList<BeldeTia.ConfigItem> FillListWithConfigItemArray(BeldeTia.ConfigItem[] items) {
			if (items == null) {
				return list;
			}
			list.Clear();
			foreach (BeldeTia.ConfigItem item in items) {
				if (AvoidToUpload(item)) {
					continue;
				}
				list.AddLast(item);
				if (item.ParentID == 0 && !item.IsValid) {
					IEnumerable<int> ids = item.SyncKeysToIntList();
					if (ids != null) {
						nonValid.AddRange(ids);
					}
				}
			}
			return list;
		}


		/// <summary>
		/// Walks the physical tree depth-first, multiplying quantities down the tree. A device that
		/// is not a Cisco device or not physical is skipped together with all its children. A line
		/// item is made only when the device's BOM(y/n) attribute reads "YES". Such a device raises
		/// the level by one and becomes the parent of the lines below it. For any other device, its
		/// children attach to the nearest ancestor line.
		/// </summary>
		void GeneratePayLoadLogicReq(Dictionary<ComaprerKey, BeldeTia.ConfigItem> curConfigurationTreeItems, Device parent, BeldeTia.ConfigItem parentLineItem, Device dev, bool bUnderBOMNo, int inheritQty, int level) {
			if (!dev.IsCiscoDevice() || ((IDevice) dev).IsPhysical() == false) {
				return;
			}
			// The quantity builds up along the path: a device with quantity 2 under a parent with
			// quantity 3 gives 6.
			inheritQty = inheritQty*dev.Int32Quantity;
			bool bBOM = (dev.GetAttribute("BOM(y/n)").SafeValue.ToString() != "YES");
			BeldeTia.ConfigItem thisLineItem = (bBOM == false ? GenerateProductItemSingle(parent, dev, bUnderBOMNo) : null);
			Device parentDevice = null;
			if (thisLineItem != null) {
				this.lineNumCount++;
				thisLineItem.curID = this.lineNumCount;
				if (parentLineItem != null) {
					thisLineItem.ParentID = parentLineItem.curID;
				}
				level = level + 1;
                BeldeTia.ConfigItem curItem = null;
                ComaprerKey key = new ComaprerKey { ConfigItem = thisLineItem, level = level };
				// Whether a key matches depends on the comparer the dictionary was built with.
				// Comparer matches on part number, product type and level. On a match, the
				// quantity is added to the earlier item, and children attach to that item's curID,
				// so the curID just assigned is unused. For example, two matching cards with
				// quantities 2 and 3 become one line with Qty 5.
				if (curConfigurationTreeItems != null && curConfigurationTreeItems.ContainsKey(key)) {
					curItem = curConfigurationTreeItems[key];
				}
				if (curItem != null) {
					curItem.Qty += inheritQty;
					thisLineItem = curItem;
				} else {
					this.list.AddLast(thisLineItem);
					thisLineItem.Qty = inheritQty;
					if (curConfigurationTreeItems != null) {
						curConfigurationTreeItems[key] = thisLineItem;
					}
				}
				parentDevice = dev;
			}
			IEnumerable<Device> deviceSons = dev.GetPhysicalSons(true).Cast<Device>();
			foreach (Device deviceItem in deviceSons) {
				GeneratePayLoadLogicReq(curConfigurationTreeItems, parentDevice, thisLineItem ?? parentLineItem, deviceItem, bBOM, inheritQty, level);
			}
		}

		/// <summary>
		/// The checks run in a fixed order, and the first match wins. Included devices come first.
		/// Software whose name ends in '=' becomes a spare line, as in "ABC=", and other software
		/// becomes a software line. Then come the "services" category and the Spare attribute.
		/// Finally, a device becomes a normal line only when it has no parent and an unknown item
		/// type, and otherwise a child line. pType is always assigned.
		/// </summary>
		private void GetParam(Device dev, Device parent, ref ProductType? pType, bool bUnderBOMNo) {
			pType = ProductType.NormalLine;
			if (CCWHelper.IsIncluded(dev)) {
				pType = ProductType.IncludedLine;
			} else if (((IDevice) dev).GetItemType() == ElterixAPI.ItemType.Software) {
				string name = dev.Name;
				if (name.Length > 0 && name[name.Length - 1] == '=') {
					pType = ProductType.SpareLine;
				} else {
					pType = ProductType.SoftwareLine;
				}
			} else if (dev.Category.ToLower() == "services") {
				pType = ProductType.ServiceLine;
			} else if (dev.GetAttribute("Spare").SafeValue.ToString() == "YES") {
				pType = ProductType.SpareLine;
			} else {
				if (parent == null && ((IDevice) dev).GetItemType() == ElterixAPI.ItemType.ITEMTYPE_UNKNOWN) {
					pType = ProductType.NormalLine;
				} else {
					pType = ProductType.ChildLine;
				}
			}
		}
		/// <summary>
		/// Returns null for devices that are not Cisco devices or not physical. Convert.ToInt32
		/// rounds the price to a whole number. Service lines take their level code from
		/// ServiceHelper and their duration in years from the device quantity.
		/// </summary>
		private BeldeTia.ConfigItem GenerateProductItemSingle(Device parent, Device dev, bool bUnderBOMNo) {
			BeldeTia.ConfigItem item = null;
			if (!dev.IsCiscoDevice() || ((IDevice) dev).IsPhysical() == false) {
				return item;
			}
			ProductType? pType;
			pType = default(ProductType?);
			GetParam(dev, parent, ref pType, bUnderBOMNo);
			if (pType == null) {
				return item;
			}
			item = new BeldeTia.ConfigItem();
			item.PartNumber = dev.Name;
			item.ProductType = (ProductType) pType;
			item.Price = Convert.ToInt32(((IDevice) dev).Price);
			if (item.ProductType == ProductType.ServiceLine) {
				item.ServiceLevelCode = ServiceHelper.GetServiceLevelCode(dev);
				item.SericeDurationYears = dev.Int32Quantity;
			} else {
				item.ServiceLevelCode = string.Empty;
				item.SericeDurationYears = 0;
			}
			return item;
		}
		/// <summary>
		/// Clears the per-run state. inputParams, the mediator and UseTransientDiscount are left
		/// alone, because CreateGenerator or the caller sets them.
		/// </summary>
		private void Reset() {
			this.lineNumCount = 0;
			this.token = null;
			this.bCanceled = false;
			this.errorMessage = null;
			this.spareMap.Clear();
			list.Clear();
			resposeList?.Clear();
			nonValid.Clear();

		}

		/// <summary>
		/// Lookup key used to merge identical lines found at the same tree level.
		/// </summary>
		class ComaprerKey {
			public BeldeTia.ConfigItem ConfigItem { get; set; }
			public int level;
		}

		/// <summary>
		/// The hash uses only the part number, which agrees with Equals, because keys that are
		/// equal always share a part number.
		/// </summary>
		class Comparer : IEqualityComparer<ComaprerKey> {
			public bool Equals(ComaprerKey x, ComaprerKey y) {
				if (x.ConfigItem.PartNumber != y.ConfigItem.PartNumber) {
					return false;
				}
				if (x.ConfigItem.ProductType != y.ConfigItem.ProductType) {
					return false;
				}
				if (x.level != y.level) {
					return false;
				}
				return true;
			}

			public int GetHashCode(ComaprerKey obj) {
				return obj.ConfigItem.PartNumber.GetHashCode();
			}
		}

	}

	/// <summary>
	/// The .CustomServiceLevel attribute, when not empty, overrides the device's own service level
	/// code.
	/// </summary>
	public static class ServiceHelper {
		public static string GetServiceLevelCode(this Device device) {
			string result = device.GetAttribute(".CustomServiceLevel").SafeValue.ToString(); ;
			if (String.IsNullOrEmpty(result)) {
				result = device.ServiceLevelCode;
			}
			return result;
		}
		/// <summary>
		/// Creates a custom device under curparent and marks it as a custom service with the given
		/// part number and level. The description is written only when given. Returns null if the
		/// device could not be attached.
		/// </summary>
		public static Device AttachCustomService(this Device curparent,
			string PartNumber, string serviceLevel, string description) {
			Device result = CCWToNreSyncronizer.AttachCustomDevice(curparent);
			if (result != null) {
				result.GetAttribute("Device Name").Value = PartNumber;
				result.GetAttribute("Name").Value = PartNumber;
				result.GetAttribute("Catalog Num").Value = PartNumber;
				result.GetAttribute(".IsCustom").Value = "1";
				result.GetAttribute("Category").Value = NreAPIConstants.NRE_ELTERIX_CATEGORY_SERVICES;
				result.GetAttribute(".CustomServiceLevel").Value = serviceLevel;
				if (!string.IsNullOrEmpty(description)) {
					result.GetAttribute("Shrt. Prod. Descr.").Value = description;
				}
			}
			return result;
		}
		/// <summary>
		/// Clearing the flag removes the attribute, so GetIsSecondaryService then reads an empty
		/// value and returns false.
		/// </summary>
		public static void SetIsSecondaryService(this Device serviceDevice, bool bFlag) {
			if (serviceDevice == null) {
				return;
			}
			string strKey = ".IsSecondaryService";
			if (bFlag) {
				serviceDevice.GetAttribute(strKey).Value = "1";
			} else {
				serviceDevice.RemoveAttribute(strKey);
			}
		}

		public static bool GetIsSecondaryService(this Device serviceDevice) {
			if (serviceDevice == null) {
				return false;
			}
			string strKey = ".IsSecondaryService";
			return (serviceDevice.GetAttribute(strKey).SafeValue.ToString() == "1");
		}

		/// <summary>
		/// A primary service matches si by product name. A secondary service is looked up by name
		/// among si's secondary services. Null input or no match returns null.
		/// </summary>
		public static ServiceItem GetMatchedItem(this Device serviceDevice, ServiceItem si) {
			if (serviceDevice == null) {
				return null;
			}
			if (si == null) {
				return null;
			}
			bool bSecondary = GetIsSecondaryService(serviceDevice);
			string strName = serviceDevice.Name;
			if (!bSecondary) {
				if (si.ProductName == strName) {
					return si;
				}
				return null;
			}
			if (si.SecondaryServices == null) {
				return null;
			}
			return si.SecondaryServices.FirstOrDefault(cur => {
				return cur.ProductName == strName;
			});
		}

		/// <summary>
		/// Stores pricing only when there is a country code and a non-zero PLID. The price is
		/// written with en-US formatting so that GetPricingStorageInfo can parse it back the same
		/// way.
		/// </summary>
		public static void UpdateServicePriceStorage(this Device result, ServiceItem si) {
			if (si.PricingStorage != null && !string.IsNullOrEmpty(si.PricingStorage.CountryCode) && si.PricingStorage.PLID != 0) {
				string strSubService = ".CCWPricingGroup";
				string strValue = si.PricingStorage.Price.ToString(CultureInfo.GetCultureInfo("en-US"));
				result.SetAttributeValue(strSubService, ".CCWPGPrice", strValue);
				result.SetAttributeValue(strSubService, ".CCWPGPLID", si.PricingStorage.PLID.ToString());
				result.SetAttributeValue(strSubService, ".CCWPGCountryCode", si.PricingStorage.CountryCode);
			}
		}
		/// <summary>
		/// Returns null if any of the three values is empty or if the price or PLID fails to parse.
		/// </summary>
		public static PricingStorageInfo GetPricingStorageInfo(this Device result) {
			string strPrice = result.GetAttribute(".CCWPGPrice").SafeValue.ToString();
			string strPLID = result.GetAttribute(".CCWPGPLID").SafeValue.ToString();
			string strCountryCode = result.GetAttribute(".CCWPGCountryCode").SafeValue.ToString();
			if (String.IsNullOrEmpty(strPrice) || String.IsNullOrEmpty(strPLID) || String.IsNullOrEmpty(strCountryCode)) {
				return null;
			}
			PricingStorageInfo p = null;
			try {
				p = new PricingStorageInfo();
				p.Price = Convert.ToDecimal(strPrice, CultureInfo.GetCultureInfo("en-US"));
				p.PLID = Convert.ToInt32(strPLID);
				p.CountryCode = strCountryCode;
			} catch {
				p = null;
			}
			return p;
		}
	}

	public static class SubscriptionHelper {
		public static bool IsUCSS(this Device dev) {
			// Compares the service level code to "UCSS", ignoring case.
			return dev.ServiceLevelCode.Equals("UCSS", StringComparison.OrdinalIgnoreCase);
		}
		public static string GetSubscriptinLevel(this Device dev) {
			if (IsUCSS(dev)) {
				return "UCSS";
			}
			return dev.GetAttribute(".SubscribtionServiceLevel").SafeValue.ToString(); ;
		}
		/// <summary>
		/// Returns 0 when the attribute is missing or is not an integer; a parse failure is only
		/// traced.
		/// </summary>
		public static int GetDurationInMonth(this Device dev) {
			int iDuration = 0;
			string strDuration = dev.GetAttribute(".DurationMonth").SafeValue.ToString();
			if (!string.IsNullOrEmpty(strDuration)) {
				try {
					iDuration = Convert.ToInt32(strDuration);
				} catch (Exception e) {
					System.Diagnostics.Trace.WriteLine(e.ToString());
				}
			}
			return iDuration;
		}
		/// <summary>
		/// For UCSS devices the file lookup is tried first. When that gives 0 or less, the
		/// .Duration attribute is parsed, and a parse failure leaves 0.
		/// </summary>
		public static int GetDurationInYears(this Device dev) {
			int iDuration = 0;
			UcssDurationFileParser sp = UcssDurationFileParser.Instance;
			if (IsUCSS(dev) && sp != null) {
				iDuration = sp.GetDurationInYears(dev.Name);
			}

			if (iDuration <= 0) {
				string strDuration = dev.GetAttribute(".Duration").SafeValue.ToString();
				if (!string.IsNullOrEmpty(strDuration)) {
					try {
						iDuration = Convert.ToInt32(strDuration);
					} catch (Exception e) {
						System.Diagnostics.Trace.WriteLine(e.ToString());
					}
				}
			}
			return iDuration;
		}



		/// <summary>
		/// Writes the duration and level attributes unconditionally, but stored pricing only under
		/// the conditions in UpdateServicePriceStorage.
		/// </summary>
		public static void UpdateSubscriptinParams(this Device dev, ServiceItem si) {
			dev.GetAttribute(".Duration").Value = si.SericeDurationYears.ToString();
			dev.GetAttribute(".DurationMonth").Value = si.ServiceDurationMonth.ToString();
			dev.GetAttribute(".SubscribtionServiceLevel").Value = si.ServiceLevelCode.ToString();
			dev.UpdateServicePriceStorage(si);
		}
	}

	public class SyncResult {
		public bool Status {
			get;
			set;
		}
		public bool Violated {
			get;
			set;
		}
		public Dictionary<string, string> NotFoundServices {
			get;
			set;
		}
		public Dictionary<string, LinkedList<string>> BundleChildren {
			get;
			set;
		}
	}

	public class TranslateParam {
		public int? PriceListID {
			get;
			set;
		}
		public bool ForConfiguration {
			get;
			set;
		}
		public bool bBundleSplitted {
			get;
			set;
		}
		public ICommunicator Communicator {
			get;
			set;
		}
		public bool IsFinilize {
			get;
			set;
		}
		public ICommunicator ParamBasedCommunicator {
			get;
			set;
		}
		public bool DisableXAASConfig {
			get;
			set;
		}
	}

	/// <summary>
	/// A single instance, created when the class is first used, that holds month counts read from
	/// subscription.dsv under db\files\CISCO\COMMON beside the executing assembly. A missing file
	/// leaves the lookup empty.
	/// </summary>
	public sealed class UcssDurationFileParser : ReadOnlyDictionary<string, int> {
		private string filePath = string.Format(@"{0}\db\files\CISCO\COMMON\subscription.dsv",
			new FileInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).Directory.FullName);

		private static readonly UcssDurationFileParser instance = new UcssDurationFileParser();
		private UcssDurationFileParser() {
			if (Count == 0) {
				ReadFile();
			}
		}
		/// <summary>
		/// Each line is split on '|'. The third field is the key and the fifth is the month count,
		/// so "a|b|KEY|c|36" stores KEY→36. The first entry for a key wins, lines without an
		/// integer fifth field are skipped, and a read error stops loading and keeps the entries
		/// read so far.
		/// </summary>
		void ReadFile() {
			try {
				if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath)) {
					string strLine = null;
					int iMonths = 0;
					using (StreamReader sr = new StreamReader(filePath)) {
						try {
							while ((strLine = sr.ReadLine()) != null) {
								string[] words = strLine.Split('|');
								if (words.Length > 4 && int.TryParse(words[4], out iMonths)) {
									if (!ContainsKey(words[2])) {
										dictionary.Add(words[2], iMonths);
									}
								}
							}
						} catch {

						}
					}
				}
			} catch {

			}
		}

		public static UcssDurationFileParser Instance {
			get {
				return instance;
			}
		}

		/// <summary>
		/// Integer division truncates, so 36 months gives 3 years and 18 months gives 1. An unknown
		/// key gives 0.
		/// </summary>
		public int GetDurationInYears(string key) {
			int iDurationInMonths = 0;
			if (ContainsKey(key)) {
				iDurationInMonths = this[key] / 12;
			}
			return iDurationInMonths;
		}

		public int GetDurationInMonth(string key) {
			int iDurationInMonths = 0;
			if (ContainsKey(key)) {
				iDurationInMonths = this[key];
			}
			return iDurationInMonths;
		}
	}

	public class UploadResultContext {
		public VerifyUploadInfo VerifyUploadState {
			get;
			set;
		}
		public bool ContainsRF {
			get;
			set;
		}
	}
}
