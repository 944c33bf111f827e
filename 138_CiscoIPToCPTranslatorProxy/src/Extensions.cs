/*
 * Helpers for the line tree of a product configuration, in which major lines hold child major and
 * minor lines and both major and minor lines can carry service lines. The line-type checkers
 * classify lines, read fields that exist only on the major or minor subtype, and walk the tree
 * depth-first to find lines whose messages mark them as non-orderable or to prune lines by id. The
 * user-profile helpers pick values out of a profile response and fall back to defaults when
 * nothing matches. The mapping helpers copy a ConfigItem into a new major, minor or service line,
 * filling the shared fields through ConfigItemToLineType.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using BeldeTia;
using CiscoIPToCPTranslatorProxy.Communication;
using CiscoIPToCPTranslatorProxy.ConfigService;
using ProductType = Solbetia.CiscoCORE.Translator.Contracts.ProductType;
using CCWProductType = BeldeTia.ProductType;

namespace CiscoIPToCPTranslatorProxy
{
    internal static class Extensions
    {
        #region LineType Checkers
        /// <summary>
        /// Checks run in priority order: a bundle major line wins over SYSTEM selection, which wins
        /// over minor or service kind; anything else stays ATO.
        /// </summary>
        internal static ProductType GetProductType(this LineType pLine)
        {
            ProductType retType = ProductType.ATO;   // 1
            if (pLine is MajorLineType && ((MajorLineType)pLine).bundleFlag)
            {
                retType = ProductType.BUNDLE;     // 0
            }
            else if (pLine.GetSelectionType() == SelectionType.SYSTEM)
            {
                retType = ProductType.Included;   // 6
            }
            else if (pLine is MinorLineType)
            {
                retType = ProductType.UserPicked;   // 5
            }
            else if (pLine is ServiceLineType)
            {
                if (pLine.itemType == ItemType.SUBSCRIPTION)
                {
                    retType = ProductType.SUBSCRIPTION; // 4
                }
                else
                {
                    retType = ProductType.SERVICE;  // 3
                }
            }
            // This test runs after the whole if/else chain, so a major line with this item name
            // becomes SPARE even when it was already classed as BUNDLE or Included.
            if (pLine is MajorLineType && pLine.itemName == "TRN-CLC-004")
            {
                retType = ProductType.SPARE;    //2
            }
            return retType;
        }

        internal static string GetConfigPath(this ProductInfoOutType pLine)
        {
            if (pLine is MinorLineType)
            {
                return ((MinorLineType)pLine).configPath;
            }
            else if (pLine is MajorLineType)
            {
                return ((MajorLineType)pLine).configPath;
            }
            return null;
        }

        /// <summary>
        /// Only minor and major lines carry service lines; any other line type, or a line without
        /// services, gives null.
        /// </summary>
        internal static ServiceLineType[] GetServiceLines(this ProductInfoOutType pLine)
        {
            ServiceLineType[] retServiceLines = null;
            if (pLine is MinorLineType)
            {
                retServiceLines = ((MinorLineType)pLine).serviceLine;
            }
            if (pLine is MajorLineType)
            {
                retServiceLines = ((MajorLineType)pLine).serviceLine;
            }
            return retServiceLines;
        }

        /// <summary>
        /// Returns true on the first message whose code is in the fixed list or starts with "D";
        /// the loop condition stops scanning at the first match. For example, message codes ["X1",
        /// "D5", "CS031"] give true at "D5". A line with a null message array gives false.
        /// </summary>
        internal static bool AmINonOderable(this ProductInfoOutType line)
        {
            bool rval = false;
            if (line.message != null)
            {
                for (int i = 0; i < line.message.Length && !rval; i++)
                {
                    switch (line.message[i].code)
                    {
                        case "CS261":
                        case "CS269":
                        case "CS134":
                        case "CS031":
                        case "CS204":
                        case "CS033":
                        case "CS034":
                            rval = true;
                            break;
                        default:
                            if (line.message[i].code.Length > 0 && line.message[i].code.StartsWith("D"))
                            {
                                rval = true;
                            }
                            break;
                    }
                }
            }
            return rval;
        }

        /// <summary>
        /// Prunes the tree in place: both child arrays are detached first and then rebuilt from the
        /// entries whose lineId is not in avoidList. A skipped major line takes its whole subtree
        /// with it. The method recurses only into major lines that are kept, since minor lines have
        /// no children here. When nothing survives, the field stays null rather than becoming an
        /// empty array.
        /// </summary>
        internal static void DropAvoidList(this MajorLineType line, HashSet<long> avoidList)
        {
            MajorLineType[] major_Lines = line.majorLine;
            line.majorLine = null;
            MinorLineType[] minor_Lines = line.minorLine;
            line.minorLine = null;
            if (major_Lines != null)
            {
                LinkedList<MajorLineType> list = new LinkedList<MajorLineType>();
                foreach (MajorLineType ml in major_Lines)
                {
                    if (!avoidList.Contains(ml.lineId))
                    {
                        ml.DropAvoidList(avoidList);
                        list.AddLast(ml);
                    }
                }
                if (list.Count > 0)
                {
                    line.majorLine = list.ToArray<MajorLineType>();
                }
            }
            if (minor_Lines != null)
            {
                LinkedList<MinorLineType> list = new LinkedList<MinorLineType>();
                foreach (MinorLineType ml in minor_Lines)
                {
                    if (!avoidList.Contains(ml.lineId))
                    {
                        list.AddLast(ml);
                    }
                }
                if (list.Count > 0)
                {
                    line.minorLine = list.ToArray<MinorLineType>();
                }
            }
        }

        /// <summary>
        /// Walks the tree depth-first and adds the lineId of every non-orderable line to items. It
        /// still descends below a line that matched, and the HashSet drops duplicate ids. The
        /// filled set has the form DropAvoidList takes.
        /// </summary>
        internal static void CollectNonOderableItems(this ProductInfoOutType line, HashSet<long> items)
        {
            if (line.AmINonOderable())
            {
                items.Add(line.lineId);
            }
            MajorLineType[] major_Lines = line.GetMajorLines();
            if (major_Lines != null)
            {
                foreach (MajorLineType ml in major_Lines)
                {
                    ml.CollectNonOderableItems(items);
                }
            }
            MinorLineType[] minor_Lines = line.GetMinorLines();
            if (minor_Lines != null)
            {
                foreach (MinorLineType ml in minor_Lines)
                {
                    ml.CollectNonOderableItems(items);
                }
            }
        }

        /// <summary>
        /// True only for a NONCONFIGURABLE major line with no child minor or major lines; a null
        /// child array and an empty one both count as having no children.
        /// </summary>
        internal static bool CanBeUploadSingle(this MajorLineType ml)
        {
            if (ml.itemType != ItemType.NONCONFIGURABLE)
            {
                return false;
            }
            if (ml.minorLine != null && ml.minorLine.Count() != 0)
            {
                return false;
            }
            if (ml.majorLine != null && ml.majorLine.Count() != 0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Only major lines have child majors; minor lines and any other line type give null, which
        /// callers treat as having no children.
        /// </summary>
        private static MajorLineType[] GetMajorLines(this LineType pLine)
        {
            if (pLine is MinorLineType)
            {
                return null;
            }
            else if (pLine is MajorLineType)
            {
                return ((MajorLineType)pLine).majorLine;
            }
            return null;
        }

        private static MinorLineType[] GetMinorLines(this LineType pLine)
        {
            if (pLine is MinorLineType)
            {
                return null;
            }
            else if (pLine is MajorLineType)
            {
                return ((MajorLineType)pLine).minorLine;
            }
            return null;
        }

        /// <summary>
        /// Service lines and any other type that is neither minor nor major fall back to USER, so
        /// in GetProductType they never match the SYSTEM branch.
        /// </summary>
        internal static SelectionType GetSelectionType(this LineType pLine)
        {
            if (pLine is MinorLineType)
            {
                return ((MinorLineType)pLine).selectionFlag;
            }
            else if (pLine is MajorLineType)
            {
                return ((MajorLineType)pLine).selectionFlag;
            }
            return SelectionType.USER; //Default
        }

        /// <summary>
        /// Returns -1 for every line, whatever its content.
        /// </summary>
        internal static Int32 GetSelectionSequence(this ProductInfoOutType pLine)
        {
            return -1;
        }

        /// <summary>
        /// True only when the profile response exists and accessLevel is exactly the string "1"; a
        /// null response or a missing level gives false.
        /// </summary>
        internal static bool IsChannelType2T(this UserProfileHandlerResponse userProfileHandlerResponse)
        {
            bool retVal = false;
            if (userProfileHandlerResponse != null && userProfileHandlerResponse.UserProfileResponse != null)
                retVal = ((!String.IsNullOrEmpty(userProfileHandlerResponse.UserProfileResponse.accessLevel)) && (userProfileHandlerResponse.UserProfileResponse.accessLevel == "1"));

            return retVal;
        }

        /// <summary>
        /// Any value other than the two named cases maps to partnerERPNumber.
        /// </summary>
        internal static ItemChoiceType Convert(this ItemChoiceType2 type)
        {
            switch (type)
            {
                case ItemChoiceType2.distiERPNumber:
                    return ItemChoiceType.distiERPNumber;
                case ItemChoiceType2.partnerERPNumber:
                    return ItemChoiceType.partnerERPNumber;
                default:
                    return ItemChoiceType.partnerERPNumber;
            }
        }

        /// <summary>
        /// Prefers the bill-to site flagged as default. First throws when no entry matches, which
        /// the catch turns into null; the code then falls back to the first site. An empty site
        /// array or a missing profile gives null.
        /// </summary>
        internal static UserBillToType GetBillToType(this UserProfileHandlerResponse userProfileHandlerResponse)
        {
            UserBillToType retVal = null;
            if (userProfileHandlerResponse != null
                && userProfileHandlerResponse.UserProfileResponse != null
                && userProfileHandlerResponse.UserProfileResponse.billToSite != null)
            {
                try
                {
                    retVal = userProfileHandlerResponse.UserProfileResponse.billToSite.First(t => t.@default == YNEnum.Y);
                }
                catch { retVal = null; }
                if (retVal == null && userProfileHandlerResponse.UserProfileResponse.billToSite.Length > 0)
                    retVal = userProfileHandlerResponse.UserProfileResponse.billToSite[0];
            }
            return retVal;
        }

        /// <summary>
        /// Finds the price list whose string id equals PLID as text, e.g. PLID 42 matches id "42".
        /// If none matches, or priceListInfo is null, the exception from First is caught and a
        /// fixed fallback list is returned. A missing profile or price-list array still gives null.
        /// </summary>
        internal static PriceListType GetPriceListInfo(this UserProfileHandlerResponse userProfileHandlerResponse, PriceListInfo priceListInfo)
        {
            PriceListType retVal = null;
            if (userProfileHandlerResponse != null && userProfileHandlerResponse.UserProfileResponse != null
                && userProfileHandlerResponse.UserProfileResponse.priceList != null)
            {
                try
                {
                    retVal = userProfileHandlerResponse.UserProfileResponse.priceList.First(t => t.id == priceListInfo.PLID.ToString());
                }
                catch 
                { 
                    retVal = new PriceListType() { id = "1109", priceListDesc = "Global Price List - US" }; 
                }
            }
            return retVal;
        }

        #endregion LineType Checkers

        #region ToConfigitem Mapping

        /// <summary>
        /// Both lineId and serviceMapId are taken from curID, so a line and its service mapping
        /// share one id. The Specified flags tell XmlSerializer to emit these optional values.
        /// Convert.ToInt64 throws on text that is not numeric.
        /// </summary>
        internal static void ConfigItemToLineType(this LineType line, ConfigItem configItem)
        {
            line.itemName = configItem.PartNumber;
            line.lineId = System.Convert.ToInt64(configItem.curID);            
            line.lineIdSpecified = true;
            line.serviceMapId = System.Convert.ToInt64(configItem.curID);
            line.serviceMapIdSpecified = true;
            line.quantity = System.Convert.ToInt64(configItem.Qty);
        }

        /// <summary>
        /// bundleFlag is set from the item's product type, and GetProductType reads it later to
        /// classify the line as BUNDLE.
        /// </summary>
        internal static MajorLineType ToMajorLine(this ConfigItem configItem, bool useSelectionSequense)
        {
            MajorLineType retItem = new MajorLineType()
            {
                selectionFlag = configItem.IsSystemSelected ? SelectionType.SYSTEM : SelectionType.USER,
                selectionFlagSpecified = true,
                configPath = configItem.ConfigPath,
                bundleFlag = configItem.ProductType == CCWProductType.BUNDLE,
            };
            retItem.ConfigItemToLineType(configItem);
            return (retItem);
        }

        internal static MinorLineType ToMinorLine(this ConfigItem configItem, bool useSelectionSequense)
        {
            MinorLineType retItem = new MinorLineType();
            retItem.selectionFlag = configItem.IsSystemSelected ? SelectionType.SYSTEM : SelectionType.USER;
            retItem.selectionFlagSpecified = true;
            retItem.configPath = configItem.ConfigPath;
            retItem.ConfigItemToLineType(configItem);
            // Redundant is checked after HasRedundancy, so an item with both flags ends up with
            // REDUNDANT.
            if (configItem.SpecialFlags != null)
            {
                if (configItem.SpecialFlags.HasRedundancy)
                {
                    retItem.redundancySpecified = true;
                    retItem.redundancy = RedundancyType.SELECTED;
                }
                if (configItem.SpecialFlags.Redundant)
                {
                    retItem.redundancySpecified = true;
                    retItem.redundancy = RedundancyType.REDUNDANT;
                }
                if (configItem.SpecialFlags.Defaulted)
                {
                    retItem.@default = true;
                }
            }
            return (retItem);
        }

        /// <summary>
        /// The duration is sent as a total count of months: 3 years and 6 months gives (3 * 12) + 6
        /// = "42".
        /// </summary>
        internal static ServiceLineType ToServiceLine(this ConfigItem configItem)
        {
            ServiceLineType retItem = new ServiceLineType()
            {
                
                serviceLevelName = configItem.ServiceLevelCode,
                servicePeriod = new ServicePeriodType()
                {
                    duration = ((configItem.SericeDurationYears * 12) + configItem.ServiceDurationMonth).ToString(),
                }
            };
            // Without a DateRange the period carries only its duration. The end date is sent only
            // when the range says it supports one.
            if (configItem.DateRange != null)
            {
                retItem.servicePeriod.startDate = configItem.DateRange.StartDate;
                retItem.servicePeriod.startDateSpecified = true;
                if (configItem.DateRange.EndDateSupported)
                {
                    retItem.servicePeriod.endDate = configItem.DateRange.EndDate;
                    retItem.servicePeriod.endDateSpecified = true;
                }
            }
            retItem.ConfigItemToLineType(configItem);
            return (retItem);
        }


        /// <summary>
        /// Only Street1 is copied into streetAddress; any other street fields of the location are
        /// not mapped.
        /// </summary>
        public static AddressInfoType CreateAdressInfo(this BeldeTia.Contract.CCWLocation location)
        {
            AddressInfoType addressInfoType = new AddressInfoType()
            {
                country = location.CountryCode,
                state = location.StateOrProvince,
                city = location.City,
                streetAddress = location.Street1,
                zipcode = location.ZipCode                
            };
            return addressInfoType;
        }

        #endregion ToConfigitem Mapping

        #region Helpers
        /// <summary>
        /// Returns a new array and leaves the original untouched: a null array with item x gives
        /// [x], and [a, b] gives [a, b, x].
        /// </summary>
        internal static T[] AddArrayNewElem<T>(this T[] originalArray, T item)
            where T : class
        {
            if (originalArray == null)
            {
                return new T[] { item };
            }
            return (originalArray.Concat(new T[] { item })).ToArray<T>();
        }

        #endregion Helpers
    }
}
