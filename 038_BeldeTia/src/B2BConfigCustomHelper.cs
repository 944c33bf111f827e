/*
 * Converts between a list of ConfigItem objects and configuration messages, in both directions.
 * CreateVCSRequest builds a ProcessConfiguration request with one ConfigurationLine per item
 * through CreateConfigLine. ParseConfigItemsFromAcknowledgeConfigurationType turns the lines of an
 * AcknowledgeConfiguration reply back into ConfigItems through ParseConfigItem. ParseConfigItem
 * fills each item in order: type, service duration and dates, flags, messages and prices
 * (FillInfo), install location, then XaaS terms. Both directions share the string constants, so an
 * item type, selection code or redundancy value written on a request is the same text recognised
 * on a reply. All members are static and no state is kept between calls.
 */
using BeldeTia;
using System;
using System.Collections.Generic;
using BeldeTia.Contract;
using System.Linq;
using BeldeTia.B2BConfigCustom;

namespace BeldeTia
{
    /// <summary>
    /// Stateless helper; every member is static and works only on its arguments.
    /// </summary>
    internal class B2BConfigCustomHelper
    {
        /// <summary>
        /// Fixed identifiers written into the Sender and Receiver blocks of every request built by
        /// CreateVCSRequest.
        /// </summary>
        static readonly string LOGIC_ID_REQUEST_VALUE = "12";
        static readonly string COMPONENT_ID_REQUEST_VALUE = "B2B-3.0";
        static readonly string REFERENCE_ID_REQUEST_VALUE = "Cisco Systems";
        static readonly string LOGIC_ID_RESPONSE_VALUE = "1111";
        static readonly string REFERENCE_ID_RESPONSE_VALUE = "B2B Partner";
        /// <summary>
        /// Redundancy and Default texts; CreateConfigLine writes them from SpecialFlags and
        /// ParseConfigItem reads them back into SpecialFlags.
        /// </summary>
        static readonly string SELECTED_VALUE = "SELECTED";
        static readonly string REDUNDANT_VALUE = "REDUNDANT";
        static readonly string TRUE_VALUE = "true";

        /// <summary>
        /// ItemType texts; only SERVICE and SUBSCRIPTION lines carry an item type, and other
        /// products send none.
        /// </summary>
        static readonly string SERVICE_ITEM_TYPE_VALUE = "SERVICE";
        static readonly string SUBSCRIPTION_ITEM_TYPE_VALUE = "SUBSCRIPTION";
        static readonly string SECONDARYSERVICE_VALUE = "SECONDARYSERVICE";
        /// <summary>
        /// SelectionCode texts; SYSTEM is sent for system-selected or Included items and is read
        /// back as Included.
        /// </summary>
        static readonly string SYSTEM_VALUE = "SYSTEM";
        static readonly string USER_VALUE = "USER";

        /// <summary>
        /// Selection codes that are only read from replies, where they set XAASInfo.IsExpanded and
        /// IsDefaulted.
        /// </summary>
        static readonly string USER_EXPAND_VALUE = "USEREXPAND";
        static readonly string USER_DEFAULT_VALUE = "USERDEFAULT";

        /// <summary>
        /// itemList must not be null and every curID must be unique, because ToDictionary throws on
        /// a null source or a duplicate key. Lines keep the order of itemList, and items that
        /// ShouldBeIgnoredInVCSAndUpload or that give a null line are left out.
        /// </summary>
        public static ProcessConfiguration CreateVCSRequest(ConfigSetRequestParam param, ConfigItem[] itemList, bool bSetServiceIndicator)
        {

            var itemIDMap = itemList.ToDictionary(cur => cur.curID, cur => cur);
            // Major lines are the top-level items plus the direct children of any bundle. Example:
            // item 1 is a top-level bundle, item 2 has parent 1, and item 3 has parent 2, so
            // majorLines holds 1 and 2.
            var bundles = itemList?.Where(cur => cur.ProductType == ProductType.BUNDLE).ToDictionary(cur => cur.curID, cur => cur);
            var majorLines = itemList?.Where(cur => cur.ParentID == 0 || (bundles != null && bundles.Keys.Contains(cur.ParentID))).ToDictionary(cur => cur.curID, cur => cur);
            // Collects the IDs of major lines that have at least one SUBSCRIPTION child. Distinct
            // comes before ToDictionary, so a parent with several subscription children does not
            // raise a duplicate key. CreateConfigLine marks these parents for ELECTRONIC delivery.
            var mapSubscriptionParents = itemList?.Where(cur => cur.ProductType == ProductType.SUBSCRIPTION && majorLines != null && majorLines.Keys.Contains(cur.ParentID)).Select(cur => cur.ParentID).Distinct().ToDictionary(cur1 => cur1, cur1 => cur1);
            var subscriptionParents = mapSubscriptionParents?.Keys;

            List<ConfigurationLine> lines = new List<ConfigurationLine>();

            foreach (var cur in itemList)
            {
                if (cur.ShouldBeIgnoredInVCSAndUpload())
                    continue;

                // Always passes false, so the bSetServiceIndicator argument of this method only
                // reaches the header's ValidateOption.
                ConfigurationLine line = CreateConfigLine(param, cur, itemIDMap, subscriptionParents, false);
                if (line != null)
                    lines.Add(line);
            }
            // The header gets a price list only when PriceListInfo is set. Its install site is
            // param.InstallLocation, or an address holding only the country code when no location
            // is given. ValidateOption is "SERVICE" only when the service indicator was requested.
            ProcessConfiguration r = new ProcessConfiguration
            {
                Sender = new Sender
                {
                    LogicalID = LOGIC_ID_REQUEST_VALUE,
                    ComponentID = COMPONENT_ID_REQUEST_VALUE,
                    ReferenceID = REFERENCE_ID_REQUEST_VALUE,
                },
                Receiver = new Receiver
                {
                    LogicalID = LOGIC_ID_RESPONSE_VALUE,
                    ReferenceID = REFERENCE_ID_RESPONSE_VALUE,
                },

                CreationDateTime = DateTime.Now,

                ConfigurationHeader = new ConfigurationHeader
                {
                    PriceList = param.PriceListInfo == null ? null : new PriceList
                    {
                        PriceListId = param.PriceListInfo.PLID.ToString()
                    },
                    InstallSiteLocation = new InstallSiteLocation
                    {
                        Address = param.InstallLocation == null ? new Address { CountryCode = param.CountryCode } : CreateAddress(param.InstallLocation),
                    },
                    ValidateOption = bSetServiceIndicator ? "SERVICE" : null,
                },
                ConfigurationLine = lines.ToArray()
            };
            return r;
        }

        /// <summary>
        /// Only Street1 is carried over, as a one-element AddressLine, and a null Street1 gives a
        /// null AddressLine. ParseCCWLocation performs the reverse mapping.
        /// </summary>
        private static Address CreateAddress(CCWLocation location)
        {
            return new Address
            {
                CountryCode = location.CountryCode,
                State = location.StateOrProvince,
                CityName = location.City,
                PostalCode = location.ZipCode,
                AddressLine = location.Street1 != null ? new string[] { location.Street1 } : null,
                BuildingName = null,
            };
        }

        /// <summary>
        /// Returns null for a null item. First it works out whether the item sits under a bundle,
        /// which install location applies and which flags to send. Then it builds the line with one
        /// nested conditional per attribute.
        /// </summary>
        private static ConfigurationLine CreateConfigLine(ConfigSetRequestParam param, ConfigItem ci, Dictionary<decimal, ConfigItem> dic, IEnumerable<decimal> subscriptionParents, bool bSetServiceIndicator)
        {
            if (ci == null)
            {
                return null;
            }

            // True when the item is top-level or its parent is a top-level BUNDLE. Example: the
            // parent has ParentID 0 and type BUNDLE, so the result is true; if that parent had any
            // other type, it would be false.
            var isParentBundle = (ci.ParentID == 0);
            if (!isParentBundle)
            {
                ConfigItem parent = null;
                dic.TryGetValue(ci.ParentID, out parent);
                if (parent != null && parent.ParentID == 0)
                {
                    isParentBundle = (parent.ProductType == ProductType.BUNDLE);
                }
            }

            CCWLocation installLocation = ci.InstallLocation;
            bool bInhParent = false;
            // A child without its own location inherits one only from a top-level parent whose
            // ProductType is the enum default. bInhParent then lets this non-top-level line
            // receive an InstallSiteLocation, which is otherwise only given to top-level lines.
            if (installLocation == null && ci.ParentID != 0)
            {
                ConfigItem parent = null;
                dic.TryGetValue(ci.ParentID, out parent);
                if (parent != null && parent.ParentID == 0)
                {
                    if (parent.ProductType == default(ProductType))
                    {
                        bInhParent = true;
                        installLocation = parent.InstallLocation;
                    }
                }
            }

            // More flags.
            string bRedundancy = null;
            string bDefault = null;
            // HasRedundancy is checked before Redundant, so when both are set the line is sent as
            // REDUNDANT.
            if (ci.SpecialFlags != null)
            {
                if (ci.SpecialFlags.HasRedundancy) // auto insert 
                    bRedundancy = SELECTED_VALUE;
                if (ci.SpecialFlags.Redundant) // original.. just add facility.. not orderable 
                    bRedundancy = REDUNDANT_VALUE;
                if (ci.SpecialFlags.Defaulted)
                    bDefault = TRUE_VALUE;
            }

            // Service and subscription items get dates and a duration such as "P3Y0M0DT0H0M" for 3
            // years 0 months. Each date is marked specified only when DateRange exists, and the
            // end date also needs EndDateSupported. Other items with XAASInfo send only their raw
            // ServDuration, and only if it is non-empty. Other items without XAASInfo get flex
            // attributes when under a bundle and param is present, or else only ELECTRONIC
            // delivery when they are a subscription parent. In every other case the line has no
            // ServiceAttributes.
            ConfigurationLine newLine = new ConfigurationLine
            {
                LineNumber = Convert.ToInt32(ci.curID),
                LineNumberSpecified = true,

                ParentID = Convert.ToInt32(ci.ParentID),
                ParentIDSpecified = ci.ParentID != 0,

                ConfigPath = ci.ConfigPath,
                Description = ci.Description,
                Quantity = Convert.ToInt32(ci.Qty),
                ItemName = ci.PartNumber,
                SelectionCode = ci.IsSystemSelected || ci.ProductType == ProductType.Included ? SYSTEM_VALUE : USER_VALUE,
                ServiceToCountry = ci.XAASInfo?.ServiceToCountry,
                ServiceAttributes = ci.ProductType != ProductType.SERVICE && ci.ProductType != ProductType.SUBSCRIPTION ?
                                        (ci.XAASInfo == null ?
                                            ((param != null && isParentBundle) ?
                                            new ServiceAttributes
                                            {
                                                FlexServiceDuration = param == null ? "Y" : (param.IsServiceDurationFlexable ? "Y" : "N"),
                                                FlexSubscriptionDuration = "Y",
                                                UserDeliveryOption = (subscriptionParents == null) ? null : (subscriptionParents.Contains(ci.curID) ? "ELECTRONIC" : null),
                                            }
                                            : (subscriptionParents == null ? null : (!subscriptionParents.Contains(ci.curID) ? null : new ServiceAttributes
                                            {
                                                UserDeliveryOption = "ELECTRONIC",
                                            })))
                                        : (string.IsNullOrEmpty(ci.XAASInfo.ServDuration) ? null : new ServiceAttributes
                                        {
                                            Duration = ci.XAASInfo.ServDuration//ServDuration Strign has already formatted as "P{0}Y{1}M0DT0H0M"
                                        }))
                                    : new ServiceAttributes
                                    {
                                        StartDateTime = ci.DateRange == null ? default(DateTime) : ci.DateRange.StartDate,
                                        StartDateTimeSpecified = ci.DateRange != null,
                                        Duration = string.Format("P{0}Y{1}M0DT0H0M", ci.SericeDurationYears, ci.ServiceDurationMonth),
                                        EndDateTime = ci.DateRange == null || !ci.DateRange.EndDateSupported ? default(DateTime) : ci.DateRange.EndDate,
                                        EndDateTimeSpecified = ci.DateRange != null && ci.DateRange.EndDateSupported,
                                        ServiceLevelName = ci.ServiceLevelCode,
                                        ServiceType = ci.IsSecondaryService ? SECONDARYSERVICE_VALUE : null,
                                    },
                InstallSiteLocation = param == null || !(ci.ParentID == 0 || bInhParent) || (string.IsNullOrEmpty(param.CountryCode) && installLocation == null && param.InstallLocation == null) ? null : new InstallSiteLocation
                {
                    Address = installLocation == null ? (param.InstallLocation == null ? new Address { CountryCode = param.CountryCode } : CreateAddress(param.InstallLocation)) : CreateAddress(installLocation)
                },
                Redundancy = bRedundancy,
                Default = bDefault,
                ItemType = ci.ProductType == ProductType.SERVICE ? SERVICE_ITEM_TYPE_VALUE : (ci.ProductType == ProductType.SUBSCRIPTION ? SUBSCRIPTION_ITEM_TYPE_VALUE : null),

                XaasAttributes = ci.XAASInfo == null ? null : new XaasAttributes
                {
                    BillingModel = ci.XAASInfo?.Terms?.BillingModel,
                    AutoRenewalTerm = (ci.XAASInfo?.Terms == null ? 0 : ci.XAASInfo.Terms.AutoRenewalTerm),
                    AutoRenewalTermSpecified = (ci.XAASInfo?.Terms != null),
                    InitialTerm = (ci.XAASInfo?.Terms == null ? 0 : ci.XAASInfo.Terms.InitialTerm),
                    InitialTermSpecified = (ci.XAASInfo?.Terms != null && ci.XAASInfo.Terms.InitialTerm != 0),
                    PrepayTerm = (ci.XAASInfo?.Terms == null ? 0 : ci.XAASInfo.Terms.PrePay),
                    PrepayTermSpecified = (ci.XAASInfo?.Terms != null && ci.XAASInfo.Terms.PrePay != 0),
                    ChargeType = ci.XAASInfo.ChargeType,
                    RequestedStartDate = (ci.XAASInfo?.Terms == null || !ci.XAASInfo.Terms.RequestedStartDate.HasValue) ? DateTime.MinValue : ci.XAASInfo.Terms.RequestedStartDate.Value,
                    RequestedStartDateSpecified = (ci.XAASInfo?.Terms != null && ci.XAASInfo.Terms.RequestedStartDate.HasValue),
                    RequestedEndDate = (ci.XAASInfo?.Terms == null || !ci.XAASInfo.Terms.RequestedEndDate.HasValue) ? DateTime.MinValue : ci.XAASInfo.Terms.RequestedEndDate.Value,
                    RequestedEndDateSpecified = (ci.XAASInfo?.Terms != null && ci.XAASInfo.Terms.RequestedEndDate.HasValue),
                    UnitOfMeasure = ci.XAASInfo.UnitOfMeasurement,
                    UsageQuantity = ci.XAASInfo.UsageQuantity,
                    UsageQuantitySpecified = ci.XAASInfo.UsageQuantity > 0,
                    TransactionID = ci.XAASInfo?.Terms?.TransactionReferenceId,
                    ActionCode = ci.XAASInfo.ActionTag
                },
            };
            // The line's install site is null when param is null, when the line is neither
            // top-level nor inheriting, or when no country code or location exists. Otherwise the
            // item's own or inherited location wins, then param.InstallLocation, then the country
            // code alone. XaaS terms that are missing are sent as 0 or MinValue with Specified
            // false, and InitialTerm and PrepayTerm count as specified only when they are
            // non-zero.
            return newLine;
        }

        /// <summary>
        /// The trailing Z is written as literal text; the value is not converted to UTC first.
        /// </summary>
        private static string DateTimeToString(DateTime dt)
        {
            return dt.ToString("yyyy-MM-ddTHH:mm:ssZ");
        }

        /// <summary>
        /// Returns an empty list when the reply has no lines. Lines that ParseConfigItem turns into
        /// null are dropped, and the rest keep the reply's order.
        /// </summary>
        public static List<ConfigItem> ParseConfigItemsFromAcknowledgeConfigurationType(AcknowledgeConfiguration obj)
        {
            List<ConfigItem> list = new List<ConfigItem>();
            if (obj.ConfigurationLine != null)
            {
                foreach (var line in obj.ConfigurationLine)
                {
                    var ci = ParseConfigItem(line);
                    if (ci != null)
                        list.Add(ci);
                }
            }
            return list;
        }

        private static ConfigItem ParseConfigItem(ConfigurationLine line)
        {
            if (line == null)
                return null;

            // A line number of 0 is the only case besides a null line that yields no item.
            if (line.LineNumber == 0) // Must be the total info. don't need to parse further. just abandon it.
                return null;


            // build a ConfigItem by response
            decimal curID = (decimal)line.LineNumber;
            decimal ParentID = (decimal)line.ParentID;
            decimal sourceID = (decimal)line.SourceLineID;
            // ProductType starts as UserPicked and later steps can overwrite it, with the last
            // match winning. ItemType sets SERVICE or SUBSCRIPTION, a SYSTEM selection code sets
            // Included, and the bundle flag sets BUNDLE. Example: a SERVICE line with selection
            // code SYSTEM ends up as Included.
            ConfigItem ci = new ConfigItem
            {
                curID = curID,
                ParentID = ParentID,
                SourceID = sourceID,
                ProductType = ProductType.UserPicked,
            };
            ci.PartNumber = line.ItemName;
            if (line.ItemType == SERVICE_ITEM_TYPE_VALUE)
                ci.ProductType = ProductType.SERVICE;
            if (line.ItemType == SUBSCRIPTION_ITEM_TYPE_VALUE)
                ci.ProductType = ProductType.SUBSCRIPTION;

            ci.Qty = (Decimal)line.Quantity;

            // Service attributes are read only when the line has no XaaS attributes; XaaS lines
            // keep their duration only as raw text in XAASInfo.ServDuration.
            if (line.ServiceAttributes != null && line.XaasAttributes == null)
            {
                ci.ServiceLevelCode = line.ServiceAttributes.ServiceLevelName;
                ci.IsSecondaryService = line.ServiceAttributes.ServiceType == SECONDARYSERVICE_VALUE;
                string duration = line.ServiceAttributes.Duration;
                if (!string.IsNullOrEmpty(duration))
                {
                    // Stays at 1 year when the text between 'Y' and 'M' parses as neither an
                    // integer nor a double.
                    ci.SericeDurationYears = 1; // default
                    int nMonth = 0;
                    // Reads a total month count from the text after the first 'Y' and before the
                    // first 'M', then splits it into years and months. Example: "P0Y36M0DT0H0M"
                    // gives "36", so the item gets 3 years and 0 months.
                    if (int.TryParse(duration.Substring(duration.IndexOf('Y') + 1, duration.IndexOf('M') - duration.IndexOf('Y') - 1), out nMonth))
                    {
                        ci.SericeDurationYears = nMonth / 12;
                        ci.ServiceDurationMonth = nMonth % 12;
                    }
                    else
                    {
                        double nDouble = 0;
                        // Falls back to a decimal value, for example "12.0" gives 1 year 0 months.
                        // If the conversion overflows, the catch leaves nMonth at the 0 set by the
                        // failed int.TryParse, so both parts become 0.
                        if (double.TryParse(duration.Substring(duration.IndexOf('Y') + 1, duration.IndexOf('M') - duration.IndexOf('Y') - 1), out nDouble))
                        {
                            try
                            {
                                nMonth = Convert.ToInt32(nDouble);
                            }
                            catch { }

                            ci.SericeDurationYears = nMonth / 12;
                            ci.ServiceDurationMonth = nMonth % 12;
                        }
                    }
                }
                try
                {
                    if (line.ServiceAttributes.StartDateTimeSpecified)
                    {
                        DateRangeInfo dr = new DateRangeInfo { StartDate = line.ServiceAttributes.StartDateTime };

                        if (line.ServiceAttributes.EndDateTimeSpecified)
                        {
                            try
                            {
                                dr.EndDate = line.ServiceAttributes.EndDateTime;
                                dr.EndDateSupported = true;
                            }
                            catch { }
                        }

                        ci.DateRange = dr;
                        // When the duration text gave zero months but the end date falls after the
                        // start date, one month is recorded so the item does not carry a zero
                        // duration.
                        if (ci.SericeDurationYears == 0 && ci.ServiceDurationMonth == 0)
                        {
                            // due to rounding of months: e.g. 2018-03-01 -> 2019-02-28
                            if (dr.EndDateSupported && dr.EndDate > dr.StartDate)
                            {
                                ci.ServiceDurationMonth = 1;
                            }
                        }
                    }
                }
                catch { }
            }

            ci.Description = line.Description;
            ci.ConfigPath = line.ConfigPath;
            ci.RefCode = line.ConfigReference;
            // CreateConfigLine writes SYSTEM back for any item that is system-selected or
            // Included, so this mapping round-trips.
            if (line.SelectionCode == SYSTEM_VALUE)
            {
                ci.ProductType = ProductType.Included;
                ci.IsSystemSelected = true;
            }

            if (line.ProductAttributes != null && line.ProductAttributes.BundleFlag == TRUE_VALUE)
            {
                ci.ProductType = ProductType.BUNDLE;
            }

            // SpecialFlags is created only when Redundancy or Default is non-empty. Unrecognised
            // texts still produce a SpecialFlags object with every flag false.
            if (!string.IsNullOrEmpty(line.Redundancy) || !string.IsNullOrEmpty(line.Default))
            {
                ci.SpecialFlags = new SpecialFlags();
                if (line.Redundancy == REDUNDANT_VALUE)
                    ci.SpecialFlags.Redundant = true;
                if (line.Redundancy == SELECTED_VALUE) // auto selected.. also deleteable
                    ci.SpecialFlags.HasRedundancy = true;
                if (line.Default == TRUE_VALUE)
                    ci.SpecialFlags.Defaulted = true;
            }

            // ParseMessages keeps the severity and cause of each message, while FillInfo
            // separately stores the plain descriptions. FillInfo also sets prices, IsValid and
            // Description; its bool result is not used here.
            ci.ConfigMessages = ParseMessages(line);

            bool bRetVal = false;
            FillInfo(ref bRetVal, ci, line);

            // Stays null unless the line has an address with a non-empty country code.
            ci.InstallLocation = ParseCCWLocation(line.InstallSiteLocation);

            // XAASInfo is created when the line has ServiceToCountry or XaaS attributes.
            // ServDuration keeps the raw duration text, which CreateConfigLine sends back
            // unchanged for non-service lines.
            if (!string.IsNullOrEmpty(line.ServiceToCountry) || line.XaasAttributes != null)
            {
                ci.XAASInfo = new XAASInfoType
                {
                    ServiceToCountry = line.ServiceToCountry,
                    Terms = ParseXAASTerms(line.XaasAttributes),
                    ChargeType = line.XaasAttributes?.ChargeType,
                    UsageQuantity = (line.XaasAttributes != null && line.XaasAttributes.UsageQuantitySpecified ? line.XaasAttributes.UsageQuantity : 0),
                    ActionTag = line.XaasAttributes?.ActionCode,
                    ServDuration = line.ServiceAttributes?.Duration,
                    IsExpanded = line.SelectionCode == USER_EXPAND_VALUE,
                    IsDefaulted = line.SelectionCode == USER_DEFAULT_VALUE,
                    UnitOfMeasurement = line.XaasAttributes?.UnitOfMeasure,
                };
            }

            return ci;
        }

        /// <summary>
        /// Returns terms only when the auto-renewal, initial, prepay, requested-start or
        /// subscription-end flag is set, and returns null otherwise. Each value is copied only when
        /// its own Specified flag is set, with 0 or null used in its place.
        /// </summary>
        private static XAASTerms ParseXAASTerms(XaasAttributes xaasAttributes)
        {
            if (xaasAttributes == null)
                return null;

            if (xaasAttributes.AutoRenewalTermSpecified || xaasAttributes.InitialTermSpecified ||
                xaasAttributes.PrepayTermSpecified ||
                xaasAttributes.RequestedStartDateSpecified || xaasAttributes.SubscriptionEndDateSpecified)
            {
                return new XAASTerms
                {
                    AutoRenewalTerm = (xaasAttributes.AutoRenewalTermSpecified ? xaasAttributes.AutoRenewalTerm : 0),
                    InitialTerm = (xaasAttributes.InitialTermSpecified ? xaasAttributes.InitialTerm : 0),
                    PrePay = (xaasAttributes != null && xaasAttributes.PrepayTermSpecified ? xaasAttributes.PrepayTerm : 0),
                    RequestedStartDate = (xaasAttributes == null || !xaasAttributes.RequestedStartDateSpecified ? null : xaasAttributes?.RequestedStartDate),
                    RequestedEndDate = (xaasAttributes == null || !xaasAttributes.RequestedEndDateSpecified ? null : xaasAttributes?.RequestedEndDate),
                    BillingModel = xaasAttributes.BillingModel,
                    TransactionReferenceId = xaasAttributes.TransactionID
                };
            }

            return null;
        }

        /// <summary>
        /// A trailing 'Z' selects the "yyyy-MM-ddTHH:mm:ss:fffZ" layout; any other text must match
        /// "yyyy-MM-dd-HH:mm:ss:fff". Both layouts separate milliseconds with a colon. ParseExact
        /// throws when the text does not match, and a null or empty string falls to the second call
        /// and throws there.
        /// </summary>
        public static DateTime ParseDateTime(string startDate)
        {
            if (!String.IsNullOrEmpty(startDate) && startDate[startDate.Length - 1] == 'Z')
                return DateTime.ParseExact(startDate, "yyyy-MM-ddTHH:mm:ss:fffZ", new System.Globalization.CultureInfo("en-US"));
            return DateTime.ParseExact(startDate, "yyyy-MM-dd-HH:mm:ss:fff", new System.Globalization.CultureInfo("en-US"));
        }

        /// <summary>
        /// Sets bRetVal and returns true when it copies a unit price, a message list or an extended
        /// price. bRetVal is never set back to false, so a true passed in stays true. Description
        /// and IsValid are always overwritten, and IsValid is true only for the exact status
        /// "VALID".
        /// </summary>
        public static bool FillInfo(ref bool bRetVal, ConfigItem item, ConfigurationLine cItem)
        {
            if (cItem.PricingInformation != null && cItem.PricingInformation.UnitListPriceSpecified)
            {
                item.Price = cItem.PricingInformation.UnitListPrice;
                bRetVal = true;
            }

            string[] strConfigurationMessages = null;
            // Messages count as found whenever the line has a Message array, even if every
            // description is empty and the stored array ends up empty.
            if (GetMessagesFromConfiguredItemType(cItem, out strConfigurationMessages))
            {
                item.ConfigErrorMessages = strConfigurationMessages;
                bRetVal = true;
            }



            if (cItem.PricingInformation != null && cItem.PricingInformation.ExtendedListPriceSpecified)
            {
                item.ExtendedPrice = cItem.PricingInformation.ExtendedListPrice;

                bRetVal = true;

                // The per-unit price applies to service, subscription or charged XaaS lines and is
                // skipped when Qty is 0 or below. Example: an extended price of 1200 with Qty 12
                // gives a DurationPrice of 100.
                if (item.ProductType == ProductType.SERVICE || item.ProductType == ProductType.SUBSCRIPTION ||
                    (cItem.XaasAttributes != null && !String.IsNullOrEmpty(cItem.XaasAttributes.ChargeType)))
                {
                    if (item.Qty > 0)
                    {
                        item.DurationPrice = item.ExtendedPrice / item.Qty;
                    }
                }
            }

            item.Description = cItem.Description;
            item.IsValid = cItem.Status == "VALID";

            return bRetVal;
        }

        /// <summary>
        /// Returns null unless the install site has an address with a non-empty country code. Only
        /// the first AddressLine entry becomes Street1, and the location type is always
        /// InstallType.
        /// </summary>
        public static CCWLocation ParseCCWLocation(InstallSiteLocation loc)
        {
            if (loc == null)
                return null;

            Address ca = null;
            if (loc != null && loc.Address != null)
            {
                ca = loc.Address;
            }

            if (ca == null || string.IsNullOrEmpty(ca.CountryCode))
                return null;

            return new CCWLocation
            {
                LocationType = CCWLocationType.InstallType,
                CountryCode = ca.CountryCode,
                StateOrProvince = ca.State,
                City = ca.CityName,
                Street1 = ca.AddressLine != null && ca.AddressLine.FirstOrDefault() != null ? ca.AddressLine.FirstOrDefault() : null,
                ZipCode = ca.PostalCode,
            };
        }

        /// <summary>
        /// Returns false with a null array only when the line has no Message array. Otherwise it
        /// returns true with every non-empty description, in order.
        /// </summary>
        private static bool GetMessagesFromConfiguredItemType(ConfigurationLine cItem, out string[] ConfigurationMessages)
        {
            ConfigurationMessages = null;
            if (cItem.Message == null)
                return false;

            List<string> ss = new List<string>();
            foreach (var msg in cItem.Message)
            {
                if (!string.IsNullOrEmpty(msg.Description))
                {
                    ss.Add(msg.Description);
                }
            }

            ConfigurationMessages = ss.ToArray();
            return true;
        }

        /// <summary>
        /// Messages with a null description are skipped. Severity INFO maps to Informational, ERROR
        /// to Critical, and any other value, null included, to Warning. Reason codes are uppercased
        /// first, so "nonOrderable" still maps to NonOrderable.
        /// </summary>
        public static ConfigMessage[] ParseMessages(ConfigurationLine type)
        {
            if (type.Message == null)
                return null;

            List<ConfigMessage> v = new List<ConfigMessage>();
            foreach (var message in type.Message)
            {
                var severity = message.Severity;
                var desc = message.Description;
                if (desc == null) continue;
                var reasonCode = message.ReasonCode;
                reasonCode = reasonCode == null ? null : reasonCode.ToUpper();

                ConfigMessage vMsg = new ConfigMessage
                {
                    MsgType = severity == "INFO" ? MessageType.Informational : (severity == "ERROR" ? MessageType.Critical : MessageType.Warning),
                    Message = desc,
                    Cause = reasonCode == "SERVICECONFIGERROR" ? MessageCause.ServiceConfigError : (reasonCode == "NONORDERABLE" ? MessageCause.NonOrderable : MessageCause.None)
                };
                v.Add(vMsg);
            }
            // An empty result becomes null, so callers see null both for a missing Message array
            // and for one with no usable entries.
            return v.Count <= 0 ? null : v.ToArray();
        }

    

    }
}
