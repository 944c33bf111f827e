using System;
using System.Collections.Generic;
using System.Linq;
using BeldeTia.Contract;
using BeldeTia.OAGI1;

namespace BeldeTia
{
    /// <summary>
    ///     CCW 
    /// </summary>
    public class ConfigItem
    {
        #region Public Properties
        /// <summary>
        ///     the part number of this item
        /// </summary>
        public string PartNumber { get; set; }
        /// <summary>
        ///     configuration path
        /// </summary>
        /// <seealso cref="ConfigPath"/>
        public string ConfigPath { get; set; }
        /// <summary>
        ///     product type
        /// </summary>
        public ProductType ProductType { get; set; }
        ///CORE_TYPE CORE Type
        public string COREProductType { get; set; }
        /// <summary>
        ///     if it is a system selection
        /// </summary>
        public bool IsSystemSelected { get; set; }
        /// <summary>
        ///     quantity
        /// </summary>
        public decimal Qty { get; set; }
        /// <summary>
        ///     configuration ID in order, not to be confused with the LineNumber in the response, which should be the
        ///     sequenceline number, see CCW's individual documents
        /// </summary>
        public decimal curID { get; set; }
        /// <summary>
        ///     Parent id
        /// </summary>
        public decimal ParentID { get; set; }
        /// <summary>
        ///     price
        /// </summary>
        public decimal Price { get; set; }
        /// <summary>
        ///     Part Detail Reference
        /// </summary>
        public string RefCode { get; set; }
        /// <summary>
        ///     Service Level Code
        /// <seealso cref="ConfigResponse.ServiceLevelCode"/>
        /// </summary>
        public string ServiceLevelCode { get; set; }

        /// <summary>
        ///     Duration in years
        /// <seealso cref="ConfigResponse.SericeDurationYears"/>
        /// </summary>
        public int SericeDurationYears { get; set; }

        /// <summary>
        ///     service duration month
        ///     <seealso cref="ServiceLevelCode"/>
        ///     <seealso cref="SericeDurationYears"/>
        /// </summary>
        public int ServiceDurationMonth { get; set; }

        /// <summary>
        ///     Config sequence
        /// <seealso cref="ConfigResponse.SelectionSequense"/>
        /// </summary>
        public decimal SelectionSequense { get; set; }

        /// <summary>
        ///     CCW provides a special way to match line by comparing the source keys, this is a list of them.
        /// </summary>
        public LinkedList<string> SyncKeys { get; set; }

        /// <summary>
        ///     CCW provides a special way to match line by comparing the source keys, this is a list of them.
        /// </summary>
        public LinkedList<string> ExtSyncKeys { get; set; }

        public bool IsValid { get; set; }

        /// <summary>
        ///     error messages in case the item is invalid.
        /// </summary>
        public string[] ConfigErrorMessages { get; set; }

        /// <summary>
        ///     configuration message
        /// </summary>
        public ConfigMessage[] ConfigMessages { get; set; }

        public VersionInfoType OverrideSourceInfo { get; set; }

        /// <summary>
        ///     Special flags
        /// </summary>
        public SpecialFlags SpecialFlags { get; set; }

        /// <summary>
        ///     ConfigPath encoded.
        /// </summary>
        public string PathMapping { get; set; }

        /// <summary>
        ///     the duration price
        /// </summary>
        public decimal DurationPrice { get; set; }

        /// <summary>
        ///     Extended price, for service, it is the extended service price
        /// <seealso cref="Price"/>
        /// <seealso cref="DurationPrice"/>
        /// </summary>
        public decimal ExtendedPrice { get; set; }

        /// <summary>
        ///     if the item is servicable
        /// </summary>
        public bool IsServicable { get; set; }

        /// <summary>
        ///     if it is added by the vendor configuration software
        /// </summary>
        public bool IsAddedByVCS { get; set; }

        /// <summary>
        ///     if it is a secondary service
        ///     <seealso cref="SpecialFlags"/>
        /// </summary>
        public bool IsSecondaryService { get; set; }

        /// <summary>
        ///     discount percent
        /// </summary>
        public decimal DiscountPercent { get; set; }

        /// <summary>
        ///     Description
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        ///     date range information
        /// </summary>
        /// <seealso cref="DateRangeInfo"/>
        public DateRangeInfo DateRange { get; set; }

        /// <summary>
        /// The install/bill-to location for the item.
        /// </summary>
        public CCWLocation InstallLocation { get; set; }

        /// <summary>
        /// The calculator line id in BOM request.
        /// </summary>
        public decimal SourceID { get; set; }

        /// <summary>
        /// If this item needs to forces a different location than the top
        /// assembly. CCW requires this for add-on SOLUTION-SUPPORT line.
        /// </summary>
        public bool ForceLocation { get; set; }

        /// <summary>
        /// This will allow us to push notes into CCW for whatever our needs
        /// might be.  Legacy pushes serial numbers using the notes field which has
        /// a 20 character limitation.
        /// </summary>
        public string Note { get; set; }

        /// <summary>
        /// QuotingInfo
        /// </summary>
        public QuotingInfoType QuotingInfo { get; set; }

        /// <summary>
        ///     CCW line number
        /// </summary>
        public CCWLineNumberType CCWLineNumber { get; set; }

        /// <summary>
        ///     part is valid but not validatiated
        /// </summary>
        public bool IdentifiedButNotValidated { get; set; }

        public string AdditionalItemInfo { get; set; }

        public CCWLineNumberType ServerID { set; get; }

        /// <summary>
        ///     ccwid of the parent
        /// </summary>
        public CCWLineNumberType ServerParentID { set; get; }

        public XAASInfoType XAASInfo { get; set; }
        #endregion Public Properties

        /// <summary>
        /// This creates an empty item for callers that set fields themselves.
        /// </summary>
        public ConfigItem()
        {
            // A new item counts as matched to a source until marked otherwise.
            NonMatchedSource = false;
        }

        /// <summary>
        ///     copy constructor
        /// </summary>
        /// <param name="src">the reference item</param>
        public ConfigItem(ConfigItem src)
        {
            PartNumber = src.PartNumber;
            ConfigPath = src.ConfigPath;
            ProductType = src.ProductType;
            COREProductType = src.COREProductType;
            IsSystemSelected = src.IsSystemSelected;
            Qty = src.Qty;
            curID = src.curID;
            ParentID = src.ParentID;
            Price = src.Price;
            RefCode = src.RefCode;
            ServiceLevelCode = src.ServiceLevelCode;
            SericeDurationYears = src.SericeDurationYears;
            ServiceDurationMonth = src.ServiceDurationMonth;
            SelectionSequense = src.SelectionSequense;
            // The copy gets its own list, so changing keys on the copy does not change the source.
            if (src.SyncKeys != null)
                SyncKeys = new LinkedList<string>(src.SyncKeys);
            else
                SyncKeys = null;
            IsValid = src.IsValid;
            if (src.ConfigErrorMessages != null)
            {
                // A fresh array is made so the copy and the source never share message storage.
                ConfigErrorMessages = new string[src.ConfigErrorMessages.Count()];
                Array.Copy(src.ConfigErrorMessages, ConfigErrorMessages, src.ConfigErrorMessages.Count());
            }
            else
                ConfigErrorMessages = null;
            if (src.ConfigMessages != null)
            {
                ConfigMessages = new ConfigMessage[src.ConfigMessages.Count()];
                // Each message is rebuilt, so later edits to a copied message do not reach the
                // source.
                for (var i = 0; i < src.ConfigMessages.Count(); i++)
                    ConfigMessages[i] = new ConfigMessage
                    {
                        Cause = src.ConfigMessages[i].Cause,
                        Message = src.ConfigMessages[i].Message,
                        MsgType = src.ConfigMessages[i].MsgType
                    };
            }
            else
                ConfigMessages = null;
            if (src.OverrideSourceInfo != null)
                OverrideSourceInfo = new VersionInfoType
                {
                    InfoSource = src.OverrideSourceInfo.InfoSource,
                    Version = src.OverrideSourceInfo.Version
                };
            else
                OverrideSourceInfo = null;
            if (src.SpecialFlags != null)
                SpecialFlags = new SpecialFlags
                {
                    Defaulted = src.SpecialFlags.Defaulted,
                    HasRedundancy = src.SpecialFlags.HasRedundancy,
                    Redundant = src.SpecialFlags.Redundant
                };
            else
                SpecialFlags = null;
            PathMapping = src.PathMapping;
            DurationPrice = src.DurationPrice;
            ExtendedPrice = src.ExtendedPrice;
            IsServicable = src.IsServicable;
            IsAddedByVCS = src.IsAddedByVCS;
            IsSecondaryService = src.IsSecondaryService;
            DiscountPercent = src.DiscountPercent;
            Description = src.Description;
            if (src.DateRange != null)
                DateRange = new DateRangeInfo
                {
                    StartDate = src.DateRange.StartDate,
                    EndDate = src.DateRange.EndDate,
                    EndDateSupported = src.DateRange.EndDateSupported
                };
            else
                DateRange = null;
            // The location is copied through its own copy constructor instead of sharing the
            // reference.
            if (src.InstallLocation != null)
                InstallLocation = new CCWLocation(src.InstallLocation);
            else
                InstallLocation = null;
            SourceID = src.SourceID;
            ForceLocation = src.ForceLocation;
            Note = src.Note;
        }

        /// <summary>
        /// This builds an item straight from a reply line. A null line or a line without a number
        /// gives an item with default values.
        /// </summary>
        public ConfigItem(ConfigurationLineType configurationLineType)
        {
            NonMatchedSource = false;
            Parse(configurationLineType);
        }

        /// <summary>
        ///     convert the sync keys to int
        /// </summary>
        /// <returns></returns>
        public IEnumerable<int> SyncKeysToIntList()
        {
            var result = new List<int>();
            // A null key list gives an empty result, never null.
            if (SyncKeys == null)
                return result;
            // Keys that cannot be converted are skipped without notice, so the result can be
            // shorter than SyncKeys. A null key converts to 0.
            foreach (var k in SyncKeys)
                try
                {
                    result.Add(Convert.ToInt32(k));
                }
                catch
                {
                }
            return result;
        }

        /// <summary>
        ///     parse configuration line
        /// </summary>
        /// <param name="configurationLineType">configuration line</param>
        public void Parse(ConfigurationLineType configurationLineType)
        {
            if (configurationLineType == null)
                return;
            if (configurationLineType.LineNumber == null)
                return;
            decimal v;
            if (decimal.TryParse(configurationLineType.LineNumber.Value, out v))
                curID = v;

            // Each early return leaves the remaining fields at their defaults. curID is set before
            // this check, so a line without a configured item still keeps its number.
            if (configurationLineType.ConfiguredItem == null || configurationLineType.ConfiguredItem.Length < 1)
                return;
            var conf = configurationLineType.ConfiguredItem[0];
            if (conf == null)
                return;
            var item = conf.Item;
            if (item == null)
                return;
            // Only the first specification and its first property are read.
            if (item.Specification == null || item.Specification.Length < 1)
                return;
            var specification = item.Specification[0];
            if (specification == null)
                return;
            if (specification.Property == null || specification.Property.Length < 1)
                return;
            var p0 = specification.Property[0];
            if (p0 == null)
                return;
            // A line without a parent id stops here, before SourceID, RefCode, part number and
            // type are read.
            var pid = p0.ParentID;
            if (pid == null)
                return;
            if (decimal.TryParse(pid.Value, out v))
                ParentID = v;
            // SourceID is reset so that parsing again does not keep an earlier value. It is set
            // only when the first property's name is exactly "SourceLineID" and its value parses
            // as a decimal.
            SourceID = 0;
            if (p0.NameValue != null && p0.NameValue.name != null && p0.NameValue.name.Equals("SourceLineID") &&
                p0.NameValue.Value != null && decimal.TryParse(p0.NameValue.Value, out v))
                SourceID = v;
            string refCode = null;
            OAGIRequestHelper.GetRefCodeFromConfiguredItemType(conf, out refCode);
            RefCode = refCode;
            if (item.ItemID == null || item.ItemID.Length < 1)
                return;
            var id0 = item.ItemID[0];
            if (id0 == null)
                return;
            var identifier = id0.ID;
            if (identifier == null)
                return;
            PartNumber = identifier.Value;
            // A part with no classification keeps its part number but gets no type, quantity, path
            // or flags.
            if (item.Classification == null || !item.Classification.Any())
                return;
            var classification = item.Classification[0];
            if (classification == null)
                return;
            var ctype = classification.CiscoType4OAGI;
            if (ctype == null)
                return;
            try
            {
                // The parse ignores case. Unknown or empty text falls back to UserPicked instead
                // of failing the whole parse.
                ProductType = (ProductType) Enum.Parse(typeof(ProductType), ctype.Value, true);
            }
            catch (Exception)
            {
                ProductType = ProductType.UserPicked;
            }
            // Without a configured quantity, Qty stays at its earlier value and parsing ends here.
            var quantity = conf.ConfiguredQuantity;
            if (quantity == null)
                return;
            Qty = quantity.Value;
            try
            {
                // Any missing link in this chain throws, and the exception is swallowed. Values
                // assigned before the failure stay, and later ones keep their defaults.
                ConfigPath = conf.UserArea.CiscoExtensions.CiscoLine.ConfiguratorInformation.ConfigurationPath.Value;
                SelectionSequense = conf.UserArea.CiscoExtensions.CiscoLine.ConfiguratorInformation.ConfigurationSequence;
                IsSystemSelected = conf.UserArea.CiscoExtensions.CiscoLine.ConfiguratorInformation.ConfigurationSelectCode
                                       .Value == "SYSTEM";
                // A system selection overrides the type parsed from the classification. The
                // description loop below runs afterwards, so a bundle flag can still turn it into
                // BUNDLE.
                if (IsSystemSelected) ProductType = ProductType.Included;
            }
            catch
            {
            }
            try
            {
                // SpecialFlags is created only when a Redundancy or Default description appears,
                // so it stays null otherwise.
                if (conf.Item != null && conf.Item.Description != null)
                    foreach (var des in conf.Item.Description)
                    {
                        // This runs after the system-selection check, so BUNDLE wins over Included
                        // when both apply.
                        if (des.type == "bundleflag" && des.Value == "true") ProductType = ProductType.BUNDLE;
                        if (des.type == "Redundancy")
                        {
                            if (SpecialFlags == null) SpecialFlags = new SpecialFlags();
                            // Redundant and HasRedundancy are set separately, and either can be
                            // set without the other.
                            if (des.Value == "REDUNDANT") SpecialFlags.Redundant = true;
                            if (des.Value == "SELECTED") SpecialFlags.HasRedundancy = true;
                        }
                        // Default is compared without regard to case, while the other description
                        // values must match exactly.
                        if (des.type == "Default" && des.Value != null && des.Value.ToLower() == "true")
                        {
                            if (SpecialFlags == null) SpecialFlags = new SpecialFlags();
                            SpecialFlags.Defaulted = true;
                        }
                        if (des.type == "ServiceType" && des.Value == "SECONDARYSERVICE") IsSecondaryService = true;
                    }
            }
            catch
            {
            }
            try
            {
                if (conf.Item != null && conf.Item.Description != null)
                    foreach (var des in conf.Item.Description)
                        if (des.type.Equals("ServiceLevelName", StringComparison.OrdinalIgnoreCase))
                        {
                            ServiceLevelCode = des.Value;
                            break;
                        }
                if (conf.Item != null && conf.Item.Description != null)
                    foreach (var des in conf.Item.Description)
                        if (des.type.Equals("ServiceLevelDescription", StringComparison.OrdinalIgnoreCase))
                        {
                            Description = des.Value;
                            break;
                        }
                // A return inside this try leaves Parse completely. A line without effectivity or
                // a first period item therefore also skips messages, validity and install
                // location, and IsValid stays at its default.
                var effectivity = p0.Effectivity[0];
                if (effectivity == null)
                    return;
                // The date range is taken from the first property as a whole, not from this single
                // effectivity item.
                DateRange = OAGIRequestHelper.ParseDateRangeInfo(p0);
                var item0 = effectivity.Items[0];
                if (item0 == null)
                    return;
                var value = ((TimePeriodType) item0).Item;
                // Durations are filled only for lines that carry a ServiceLevelName, so hardware
                // lines keep zero.
                if (!string.IsNullOrEmpty(ServiceLevelCode))
                {
                    // This default of one year applies to a service line whose period cannot be
                    // read.
                    SericeDurationYears = 1;
                    var y = 0;
                    if (int.TryParse(value.Substring(value.IndexOf('Y') + 1, value.IndexOf('M') - value.IndexOf('Y') - 1),
                                     out y))
                    {
                        // The text between the first 'Y' and the first 'M' of the period is read
                        // as a month count and split into years and months. For example, "36"
                        // gives 3 years and 0 months, and "18" gives 1 year and 6 months. If that
                        // text does not parse as an integer, years stays at 1 and months keeps its
                        // earlier value.
                        SericeDurationYears = y / 12;
                        ServiceDurationMonth = y % 12;
                    }
                }
            }
            catch
            {
            }
            // These are reached only when no earlier check returned. An item cut short above keeps
            // IsValid false, null messages and no install location.
            ConfigMessages = OAGIRequestHelper.ParseMessages(conf);
            var x0 = ParseIsValid(configurationLineType);
            IsValid = x0;
            InstallLocation = ParseInstallLocation(conf);
        }

        private CCWLocation ParseInstallLocation(ConfiguredItemType cit)
        {
            if (cit.InstallUseLocation == null || cit.InstallUseLocation.Address == null)
                return null;
            // Only the first address is used. No location is returned when the country code is
            // missing or empty.
            var address = cit.InstallUseLocation.Address.FirstOrDefault();
            if (address == null || address.CountryCode == null || string.IsNullOrEmpty(address.CountryCode.Value))
                return null;

            return new CCWLocation
            {
                LocationType = CCWLocationType.InstallType,
                CountryCode = address.CountryCode.Value,
                StateOrProvince = address.CountrySubDivisionCode != null &&
                                  !string.IsNullOrEmpty(address.CountryCode.Value)
                                      ? address.CountryCode.Value
                                      : null, // CCW dose not accept state.
                City = address.CityName != null && !string.IsNullOrEmpty(address.CityName.Value)
                           ? address.CityName.Value
                           : null,
                Street1 = address.Items != null && address.Items.FirstOrDefault() != null &&
                                  address.Items.FirstOrDefault().Value != null
                              ? address.Items.FirstOrDefault().Value
                              : null,
                ZipCode = address.PostalCode != null && address.PostalCode.Value != null
                              ? address.PostalCode.Value
                              : null
            };
        }

        private bool ParseIsValid(ConfigurationLineType configurationLineType)
        {
            try
            {
                if (configurationLineType == null)
                    return false;
                if (configurationLineType.UserArea != null)
                {
                    var ce = configurationLineType.UserArea.CiscoExtensions;
                    if (ce != null)
                    {
                        var cl = ce.CiscoLine;
                        if (cl != null && cl.ConfigurationReference != null && cl.ConfigurationReference.Any())
                        {
                            // Only the first reference that has a status is used, and only its
                            // first code counts. The match with "VALID" is exact and
                            // case-sensitive.
                            var cr = cl.ConfigurationReference.FirstOrDefault(c => c.Status != null);
                            if (cr != null && cr.Status != null)
                            {
                                var cc = cr.Status.FirstOrDefault();
                                if (cc != null && cc.Code != null)
                                    return cc.Code.Value == "VALID";
                            }
                        }
                    }
                }
            }
            catch
            {
            }
            // Any missing element or exception in the chain means the line counts as not valid.
            return false;
        }

        /// <summary>
        ///     see if there are discount percentage violations
        /// </summary>
        /// <param name="items">configuration items</param>
        /// <returns>true for has discount violation otherwise, false</returns>
        public static bool HasDiscountViolation(IEnumerable<ConfigItem> items)
        {
            // A null sequence counts as having no violation.
            if (items == null)
                return false;
            // In the first pass, ids of discounted lines are collected. Service and subscription
            // lines are left out both here and as children below. Because the passes are separate,
            // a child may come before its parent in the list.
            var vips = new HashSet<decimal>();
            foreach (var item in items)
                if (item.ProductType != ProductType.SERVICE && item.ProductType != ProductType.SUBSCRIPTION &&
                    item.DiscountPercent > 0 && !vips.Contains(item.curID))
                    vips.Add(item.curID);
            // In the second pass, a violation is an undiscounted non-service line whose parent got
            // a discount. For example, parent 1 at 10% with child ParentID 1 at 0% returns true.
            // The sequence is enumerated twice.
            foreach (var item in items)
                if (item.ProductType != ProductType.SERVICE && item.ProductType != ProductType.SUBSCRIPTION &&
                    item.DiscountPercent == 0 && vips.Contains(item.ParentID))
                    return true;
            return false;
        }

        /// <summary>
        /// Used if a configuration item not matched to an item in the BOM and OAGI interface is not happy with parent. 
        /// </summary>
        public bool NonMatchedSource { get; set; }
        public string GroupName { get; set; }
        public string BuyMethod { get; set; }
    }
}
