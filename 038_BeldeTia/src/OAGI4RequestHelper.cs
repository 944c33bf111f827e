/*
 * Builds OAGI-style configuration request messages from ConfigItem lists and reads acknowledge
 * messages back into ConfigItem data. On the request side, CreateVCSRequest classifies the items,
 * then CreateDataAreaType produces one configuration line per item through CreateConfigLine, which
 * calls GenerateDescriptionType, CreateEfectivity and GenerateAttachServicesType. On the response
 * side, ParseConfigItemsFromAcknowledgeConfigurationType turns each returned line into a new
 * ConfigItem through ParseConfigItem. MergeVCSResponse instead copies prices, messages and
 * validity onto existing items by matching each line's SourceLineID to an item's curID. Both
 * response paths share FillInfo, and request and response use the same field names, so the two
 * sides must change together.
 */
using BeldeTia.Contract;
using BeldeTia.OAGI4;
using System;
using System.Collections.Generic;
using System.Linq;
using CCW = BeldeTia.OAGI4;

namespace BeldeTia
{
    internal class OAGI4RequestHelper
    {
        /// <summary>
        /// Returns null when the parameter has no price list, because CreateDataAreaType reads
        /// PriceListInfo.PLID unconditionally. Otherwise the items are grouped by id, bundle and
        /// major line before the message is built.
        /// </summary>
        public static ProcessConfigurationType CreateVCSRequest(ConfigSetRequestParam param, ConfigItem[] itemList, bool bSetServiceIndicator)
        {
            if (param.PriceListInfo == null)
            {
                return null;
            }
           // Lookup from curID to item, used to find a line's parent. Two items with the same
           // curID make ToDictionary throw.
           var curDics = itemList.ToDictionary(cur => cur.curID, cur => cur);
           var bundles = itemList?.Where(cur => cur.ProductType == ProductType.BUNDLE).ToDictionary(cur => cur.curID, cur => cur);
           // A major line is either a top-level item (ParentID 0) or a direct child of any bundle.
           // For example, an item whose ParentID is 5 is a major line when item 5 is a BUNDLE.
           var majorLines = itemList?.Where(cur => cur.ParentID == 0 || (bundles != null && bundles.Keys.Contains(cur.ParentID))).ToDictionary(cur => cur.curID, cur => cur);
            // Collects, once each, the ParentIDs of subscription items whose parent is a major
            // line. The ToDictionary call maps each id to itself, so only its key set is used.
            Dictionary<decimal, decimal> subscriptionParents = itemList?.Where(cur => cur.ProductType == ProductType.SUBSCRIPTION 
                                                                                    && majorLines != null && majorLines.Keys.Contains(cur.ParentID)).Select(cur => cur.ParentID).Distinct().ToDictionary(cur1 => cur1, cur1 => cur1);
            // The key set works as a membership test in GenerateAttachServicesType, which attaches
            // a delivery option to each parent listed here.
            var subscriptions = subscriptionParents?.Keys;
            var retVal = new CCW.ProcessConfigurationType();

            retVal.ApplicationArea = CreateApplicationAreaType();
            retVal.DataArea = CreateDataAreaType(param, itemList, curDics, subscriptions, bSetServiceIndicator);

            return retVal;
        }

        /// <summary>
        /// Fills the message header's sender, receiver and BOD identifiers with fixed literal
        /// values. Only CreationDateTime changes from call to call.
        /// </summary>
        private static ApplicationAreaType CreateApplicationAreaType()
        {
            var retVal = new ApplicationAreaType();
            retVal.Sender = new SenderType() { LogicalID = new CCW.IDType() { Value = "12" }, ComponentID = new IDType() { Value = "B2B-3.0" }, ReferenceID = new IDType() { Value = "Cisco Systems" } };
            retVal.Receiver = new ReceiverType[] { new CCW.ReceiverType() { LogicalID = new CCW.IDType() { Value = "1111" }, ID = new OpenIDType[] { new OpenIDType() { Value = "B2B Partner" } } } };
            // UtcNow is used, so the literal Z at the end of the format correctly marks the
            // timestamp as UTC.
            retVal.CreationDateTime = System.DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            retVal.BODID = new CCW.IDType() { schemeAgencyID = "Cisco", schemeVersionID = "1.0", schemeID = "normalizedString", Value = "normalizedString" };
            return retVal;
        }

        /// <summary>
        /// Converts an install location into an address typed "InstallSiteLocation". Empty optional
        /// fields become null rather than empty elements. ParseCCWLocation reads these same fields
        /// back.
        /// </summary>
        private static AddressType CreateAddress(CCWLocation location)
        {
            AddressType retVal = new AddressType();
            retVal.typeCode = "InstallSiteLocation";
            // The country code is always written, even when it is empty. ParseCCWLocation rejects
            // addresses without a country code, so this is the one field the round trip needs.
            retVal.CountryCode = new BeldeTia.OAGI4.CountryCodeType() { Value = location.CountryCode };
            retVal.CountrySubDivisionCode = !string.IsNullOrEmpty(location.StateOrProvince) ? new BeldeTia.OAGI4.CountrySubDivisionCodeType[]
            {  new CCW.CountrySubDivisionCodeType() { Value=location.StateOrProvince}
            } : null;
            retVal.CityName = string.IsNullOrEmpty(location.City) ? null : new NameType() { Value = location.City };
            retVal.PostalCode = string.IsNullOrEmpty(location.ZipCode) ? null : new CodeType() { Value = location.ZipCode };
            // Only Street1 is sent, as sequence number 1. ParseCCWLocation reads back only the
            // first address line.
            retVal.AddressLine = !string.IsNullOrEmpty(location.Street1) ? new SequencedTextType[]
            {
                new SequencedTextType() { sequenceNumber = "1", Value = location.Street1},
            } : null;
            return retVal;
        }

        /// <summary>
        /// Returns null when there are no items. Otherwise it wraps every non-null configuration
        /// line in a single Configuration whose header carries the end-user address, the price list
        /// id and the optional service-validation marker.
        /// </summary>
        private static ProcessConfigurationDataAreaType CreateDataAreaType(ConfigSetRequestParam param, ConfigItem[] itemList, Dictionary<decimal, ConfigItem> dic, System.Collections.Generic.IEnumerable<decimal> subscriptionParents, bool bSetServiceIndicator)
        {
            if (itemList == null)
            {
                return null;
            }
            List<CCW.ConfigurationLineType> lineList = new List<CCW.ConfigurationLineType>();
            // Item order is kept. CreateConfigLine returns null only for a null item, so null
            // entries in the array are skipped.
            foreach (var item in itemList)
            {
                var line = CreateConfigLine(param, item, dic, subscriptionParents, false);
                if (line != null)
                {
                    lineList.Add(line);
                }
            }
            var retVal = new CCW.ProcessConfigurationDataAreaType();
            // The single action expression marks the message as a "Request".
            retVal.Process = new ProcessType()
            {
                ActionCriteria = new CCW.ActionCriteriaType[] {  new ActionCriteriaType()
                                    {
                                        ActionExpression = new ActionExpressionType[]
                                        {
                                            new ActionExpressionType()
                                            {
                                               Value= "Request"
                                            }
                                        }
                                    } }
            };
            retVal.Configuration = new ConfigurationType[]
            {
                new ConfigurationType()
                {
                    ConfigurationHeader = new ConfigurationHeaderType()
                    {
                        EndUserParty = new PartyType()
                        {
                            Location = new LocationType[]
                            {
                                new LocationType()
                                {
                                    // The end-user address comes from the request's
                                    // InstallLocation when one is set. Otherwise it falls back to
                                    // an address holding only the request's country code, still
                                    // typed InstallSiteLocation.
                                    Address = new AddressType[]
                                    {
                                        param.InstallLocation==null? new AddressType() {CountryCode=new CountryCodeType() { Value=param.CountryCode }, typeCode="InstallSiteLocation" }
                                                                   : CreateAddress(param.InstallLocation)
                                    }
                                }
                               }
                        },
                        Extension= new CCW.ConfigurationHeaderExtensionType[]
                        {
                            new CCW.ConfigurationHeaderExtensionType()
                            {
                                // PriceListInfo is non-null here because CreateVCSRequest returns
                                // before building when it is null.
                                ID= new OpenIDType[]
                                {
                              new OpenIDType() { typeCode = "PriceListId", Value = param.PriceListInfo.PLID.ToString() }

                                }
                            }
                        },
                       Description= bSetServiceIndicator? new DescriptionType[]
                                        {
                                            new DescriptionType()
                                            {
                                                // This marker is present only when
                                                // bSetServiceIndicator is true. Otherwise
                                                // Description is null and the element is left out.
                                                typeCode="validateOption", Value="SERVICE"
                                            }
                                        }: null
                        
                    },
                    ConfigurationLine = lineList.ToArray()
                }
            };
            return retVal;
        }

        /// <summary>
        /// Maps one ConfigItem to a configuration line. The line number is curID and the ParentID
        /// goes into the first specification property, which ParseConfigItem reads back in the same
        /// places.
        /// </summary>
        private static CCW.ConfigurationLineType CreateConfigLine(ConfigSetRequestParam param, ConfigItem ci, Dictionary<decimal, ConfigItem> dic, System.Collections.Generic.IEnumerable<decimal> subscriptionParents, bool bSetServiceIndicator)
        {
            if (ci == null)
            {
                return null;
            }
            CCWLocation location = ci.InstallLocation;
            bool bBundleDerived = false;
            // A child with no location of its own inherits one only when its parent is a top-level
            // BUNDLE. For example, with item 5 a bundle at ParentID 0 carrying location L, item 9
            // with ParentID 5 uses L and is marked bundle-derived.
            if (location == null && ci.ParentID != 0)
            {
                ConfigItem parentItem = null;
                if (dic.TryGetValue(ci.ParentID, out parentItem) && parentItem != null && 
                    parentItem.ParentID == 0 && parentItem.ProductType == ProductType.BUNDLE)
                {
                    // Bundle-derived children are treated like top-level lines when
                    // InstallUseLocation is decided further down.
                    bBundleDerived = true;
                    location = parentItem.InstallLocation;
                }
            }
            var retVal = new CCW.ConfigurationLineType()
            {
                LineNumberID = new OpenIDType
                {
                    Value = ci.curID.ToString(),
                },
                ConfiguredItem = new ConfiguredItemType[]
                {   new ConfiguredItemType()
                    {
                        // The ItemType element carries the part number, descriptions, effectivity
                        // and, only for SERVICE or SUBSCRIPTION items, a matching ItemType
                        // classification code.
                        Item = new ItemType()
                        {
                            serviceIndicator = bSetServiceIndicator,
                          ID = new OpenIDType()
                          {
                             schemeID = "PartNumber",
                             schemeAgencyID = "Cisco",
                             Value = ci.PartNumber
                          },
                          Description = GenerateDescriptionType(param,ci,dic),
                          Specification = new SpecificationType[]
                          {
                              new SpecificationType()
                              {
                                Property = new PropertyType[]
                                {
                                    new PropertyType()
                                    {
                                      // ParentID is written even when it is 0, and ParseConfigItem
                                      // parses it back into ConfigItem.ParentID.
                                      ParentID = new IDType() { Value = ci.ParentID.ToString() },
                                      Effectivity= CreateEfectivity(ci)
                                    }

                                }
                              }
                          },
                          Classification = ci.ProductType == ProductType.SERVICE || ci.ProductType == ProductType.SUBSCRIPTION ?
                                                new ClassificationType[]
                                                {
                                                    new ClassificationType()
                                                    {
                                                        // Classification exists only for SERVICE or
                                                        // SUBSCRIPTION, so the null branch of this nested
                                                        // conditional is never used.
                                                        Codes= new OpenCodeType[] { new OpenCodeType() {Value=ci.ProductType== ProductType.SERVICE?"SERVICE": ci.ProductType== ProductType.SUBSCRIPTION? "SUBSCRIPTION" : null, listID="ItemType", listAgencyID="Cisco" } }
                                                    }
                                                } : null
                        },
                        ConfiguredQuantity = new QuantityType() { Value = ci.Qty, unitCode = "ForEach" },
                        ConfiguratorPath = ci.ProductType == ProductType.SERVICE && ci.ParentID==0 ? null : new ConfiguratorPathType() { PathExpression = new ExpressionType() { Value = ci.ConfigPath }, SelectCode = new CodeType() { Value = ci.IsSystemSelected || ci.ProductType == ProductType.Included ? "SYSTEM" : "USER" } },
                        InstallUseLocation = param==null || !(ci.ParentID == 0 || bBundleDerived) || (string.IsNullOrEmpty(param.CountryCode) && location == null && param.InstallLocation == null ) ? null : new LocationType()
                        {
                           Address= new AddressType[]
                           {
                              location==null? (param.InstallLocation==null? new AddressType() { CountryCode = new CountryCodeType() { Value = param.CountryCode } }: CreateAddress(param.InstallLocation)):CreateAddress(location)
                                                                
                           }
                        },
                        AttachedServices = GenerateAttachServicesType(param, ci, subscriptionParents),
                    }
                }
            };
            return retVal;
        }

        /// <summary>
        /// Returns one attached service with an ELECTRONIC delivery option for items listed as
        /// subscription parents. All other items get null, so the element is left out.
        /// </summary>
        private static AttachedServicesType[] GenerateAttachServicesType(ConfigSetRequestParam param, ConfigItem item, IEnumerable<decimal> subscriptionParents)
        {
            if (subscriptionParents != null && subscriptionParents.Contains(item.curID))
            {
                List<AttachedServicesType> retVal = new List<AttachedServicesType>();
                retVal.Add(new AttachedServicesType()
                {
                    AttachedServiceItem = new ItemType()
                    {
                         Description = new DescriptionType[]
                         {
                             new DescriptionType()
                             {
                                  typeCode="USER_DELIVERY_OPTION",
                                  Value="ELECTRONIC"
                             }
                         }
                    }
                });
                if (retVal.Count > 0)
                {
                    return retVal.ToArray();
                }
            }
            return null;
        }

        /// <summary>
        /// Builds service effectivity only for SERVICE or SUBSCRIPTION items that have a non-zero
        /// duration. All other items return null.
        /// </summary>
        private static EffectivityType[] CreateEfectivity(ConfigItem item)
        {
            if (item.ProductType != ProductType.SERVICE && item.ProductType != ProductType.SUBSCRIPTION)
            {
                return null;
            }
            // When both years and months are 0 there is no duration to send, so no effectivity
            // element is produced.
            if (item.SericeDurationYears == 0 && item.ServiceDurationMonth == 0)
            {
                return null;
            }

            EffectivityType[] retVal = new EffectivityType[]
            {
                new EffectivityType()
                {
                    typeCode = "ServiceEffectivity",
                    EffectiveTimePeriod = new TimePeriodType[]
                    {
                        new TimePeriodType() { StartDateTime =item.DateRange!=null? (item.DateRange.StartDate).ToString("yyyy-MM-ddTHH:mm:ssZ"):null,
                        Duration = string.Format("P{0}Y{1}M0DT0H0M", item.SericeDurationYears,item.ServiceDurationMonth),
                        EndDateTime= item.DateRange!=null && item.DateRange.EndDateSupported?item.DateRange.EndDate.ToString("yyyy-MM-ddTHH:mm:ssZ"): null
                        }
                    }
                }
            };
            return retVal;
        }

        /// <summary>
        /// read the OAGI acknowledge message to get new VCS ConfigItems with pricing data
        /// </summary>
        /// <param name="obj">OAGI acknowledge type</param>
        /// <returns>ConfigItems with pricing data</returns>
        public static List<ConfigItem> ParseConfigItemsFromAcknowledgeConfigurationType(AcknowledgeConfigurationType obj)
        {
            // Returns an empty list, never null, when the message has no data area, configuration
            // or lines.
            List<ConfigItem> retVal = new List<ConfigItem>();
            if (obj.DataArea != null && obj.DataArea.Configuration != null)
            {
                // Only the first Configuration is read. Any later configurations in the
                // acknowledge are ignored.
                var config = obj.DataArea.Configuration?.FirstOrDefault();
                if (config != null && config.ConfigurationLine != null)
                {
                    foreach (var line in config.ConfigurationLine)
                    {
                        // Lines that ParseConfigItem cannot map return null and are dropped, so
                        // the result may be shorter than the line list.
                        var newItem = ParseConfigItem(line);
                        if (newItem != null)
                        {
                            retVal.Add(newItem);
                        }
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// From OAGI Response to VCSConfigItem
        /// </summary>
        private static ConfigItem ParseConfigItem(ConfigurationLineType line)
        {
            // The line is rejected (null is returned) when it lacks a numeric line number, a first
            // configured item with an Item, a first specification, a first property, an item ID or
            // a configured quantity.
            if (line == null)
            {
                return null;
            }
            if (line.LineNumberID == null)
            {
                return null;
            }
            decimal curID = 0;
            decimal ParentID = 0;
            decimal sourceID = 0;
            if (!decimal.TryParse(line.LineNumberID.Value, out curID))
            {
                return null;
            }
            var configuredItem = line.ConfiguredItem?.FirstOrDefault();
            var item = configuredItem?.Item;
            if (item == null)
            {
                return null;
            }
            var specification = item.Specification?.FirstOrDefault();
            if (specification == null)
            {
                return null;
            }
            var property = specification.Property?.FirstOrDefault();
            if (property == null)
            {
                return null;
            }
            var ap =property.ParentID;
            // A missing ParentID leaves the value at 0, and an unparsable one is also forced to 0.
            // Either way the item is treated as top-level.
            if (ap!=null && !decimal.TryParse(ap.Value, out ParentID))
            {
                ParentID = 0;
            }
            // SourceLineID names the request line this response line came from. If the value does
            // not parse, sourceID stays 0.
            if (property.NameValue != null && property.NameValue.name == "SourceLineID")
            {
                decimal.TryParse(property.NameValue.Value, out sourceID);
            }


                // ProductType starts as UserPicked and may be overwritten by the classification,
                // the SYSTEM select code and the bundle flag, in that order, so the last match
                // wins.
                ConfigItem retVal = new ConfigItem()
            {
                curID = curID,
                ParentID = ParentID,
                 SourceID= sourceID,
                ProductType = ProductType.UserPicked
            };

            var ID = item.ID;
            if (ID == null)
            {
                return null;
            }
            retVal.PartNumber = ID.Value;

            if (line.Note != null)
            {
                var note = line.Note?.FirstOrDefault();
                if (note != null)
                {
                    retVal.Note = note.Value;
                }
            }

            if (item.Classification != null)
            {
                var classification = item.Classification?.FirstOrDefault();
                if (classification != null && classification.Codes != null)
                {
                    var code = classification.Codes.FirstOrDefault(cur => cur.listAgencyID == "Cisco" && cur.listID == "ItemType");
                    if (code != null)
                    {
                        // Only the classification code matching listID ItemType is used. Values
                        // other than SERVICE or SUBSCRIPTION leave ProductType unchanged.
                        if (code.Value == "SERVICE")
                        {
                            retVal.ProductType = ProductType.SERVICE;
                        }
                        if (code.Value == "SUBSCRIPTION")
                        {
                            retVal.ProductType = ProductType.SUBSCRIPTION;
                        }
                    }
                }
            }

            if (configuredItem.ConfiguredQuantity == null)
            {
                return null;
            }
            retVal.Qty = configuredItem.ConfiguredQuantity.Value;

            if (item.Extension != null)
            {
                var firstExtension = item.Extension?.FirstOrDefault();
                if (firstExtension != null && firstExtension.ValueText!=null)
                {
                    // Extension value texts set the secondary-service flag, the service level and
                    // a description. FillInfo later assigns Description unconditionally, which
                    // replaces the value set here.
                    foreach (var valtext in firstExtension.ValueText)
                    {
                        if (valtext.typeCode == "ServiceType" && valtext.Value == "SECONDARYSERVICE")
                        {
                            retVal.IsSecondaryService = true;
                        }
                        if (valtext.typeCode == "ServiceLevelName")
                        {
                            retVal.ServiceLevelCode = valtext.Value;
                        }
                        if (valtext.typeCode == "ServiceLevelDescription")
                        {
                            retVal.Description = valtext.Value;
                        }
                    }
                }
            }

            if (configuredItem.ConfiguratorPath != null)
            {
                if (configuredItem.ConfiguratorPath.PathExpression != null)
                {
                    retVal.ConfigPath = configuredItem.ConfiguratorPath.PathExpression.Value;
                }
                // A SYSTEM select code overrides an earlier SERVICE or SUBSCRIPTION type. For
                // example, a line classified SERVICE but selected by the system ends up Included.
                if (configuredItem.ConfiguratorPath.SelectCode != null && configuredItem.ConfiguratorPath.SelectCode.Value == "SYSTEM")
                {
                    retVal.ProductType = ProductType.Included;
                    retVal.IsSystemSelected = true;
                }
                if (configuredItem.ConfiguratorPath.PathReferenceExpression != null)
                {
                    retVal.RefCode= configuredItem.ConfiguratorPath.PathReferenceExpression.Value;
                }
            }

            if (configuredItem.Item != null && configuredItem.Item.Description != null)
            {
                foreach (var dec in configuredItem.Item.Description)
                {
                    if (dec.typeCode == "ServiceLevelName")
                    {
                        retVal.ServiceLevelCode = dec.Value;
                    }
                    // The bundleflag type code is compared ignoring case, but the value must be
                    // exactly "true". Because this check runs after the select code, BUNDLE wins
                    // over Included.
                    if (dec.typeCode != null && dec.typeCode.ToLower() == "bundleflag" && dec.Value == "true")
                    {
                        retVal.ProductType = ProductType.BUNDLE;
                    }
                    // SpecialFlags is created only when a Redundancy or Default entry appears, so
                    // items without such entries keep a null SpecialFlags. GenerateDescriptionType
                    // sends flags back only when SpecialFlags is non-null.
                    if (dec.typeCode == "Redundancy")
                    {
                        if (retVal.SpecialFlags == null)
                        {
                            retVal.SpecialFlags = new SpecialFlags();
                        }
                        if (dec.Value == "REDUNDANT")
                        {
                            retVal.SpecialFlags.Redundant = true;
                        }
                        if (dec.Value == "SELECTED")
                        {
                            retVal.SpecialFlags.HasRedundancy = true;
                        }
                    }
                    if (dec.typeCode == "Default" && dec.Value != null && dec.Value.ToLower() == "true")
                    {
                        if (retVal.SpecialFlags == null)
                        {
                            retVal.SpecialFlags = new SpecialFlags();
                        }
                        retVal.SpecialFlags.Defaulted = true;
                    }

                    if (dec.typeCode == "ServiceType" && dec.Value == "SECONDARYSERVICE")
                    {
                        retVal.IsSecondaryService = true;
                    }
                }
            }
            // Any exception in effectivity parsing, such as a null duration or a string without
            // 'Y' or 'M', is swallowed. The fields already set on retVal are kept.
            try
            {
                var effictivity = property.Effectivity != null ? property.Effectivity?.FirstOrDefault() : null;
                if (effictivity != null)
                {
                    var timePeriod = effictivity.EffectiveTimePeriod != null ? effictivity.EffectiveTimePeriod?.FirstOrDefault() : null;
                    if (timePeriod != null)
                    {
                        var durationStr = timePeriod.Duration;
                        // Duration is decoded only for items with a service level. The years
                        // default to 1 in case the month count cannot be parsed.
                        if (!string.IsNullOrEmpty(retVal.ServiceLevelCode))
                        {
                            retVal.SericeDurationYears = 1;
                            int duration = 0;
                            // The text between 'Y' and the first 'M' is read as a total month
                            // count and split into years and months. For example, "P0Y36M0DT0H0M"
                            // gives 36, which becomes 3 years and 0 months.
                            if (int.TryParse(durationStr.Substring(durationStr.IndexOf('Y') + 1, durationStr.IndexOf('M') - durationStr.IndexOf('Y') - 1), out duration))
                            {
                                retVal.SericeDurationYears = duration / 12;
                                retVal.ServiceDurationMonth = duration % 12;
                            }
                            else
                            {
                                double durationD = 0;
                                // Fractional month counts are rounded by Convert.ToInt32, which
                                // rounds to even. For example, "12.5" becomes 12, giving 1 year
                                // and 0 months. If the conversion fails, duration stays 0.
                                if (double.TryParse(durationStr.Substring(durationStr.IndexOf('Y') + 1, durationStr.IndexOf('M') - durationStr.IndexOf('Y') - 1), out durationD))
                                {
                                    try
                                    {
                                        duration = System.Convert.ToInt32(durationD);
                                    }
                                    catch 
                                    {
                                    }

                                    retVal.SericeDurationYears = duration / 12;
                                    retVal.ServiceDurationMonth = duration % 12;
                                }
                            }
                        }
                        // A start date that fails to parse leaves DateRange unset. An end date
                        // that fails keeps the range but leaves EndDateSupported false.
                        try
                        {
                            if (!string.IsNullOrEmpty(timePeriod.StartDateTime))
                            {
                                var DateRange = new DateRangeInfo();
                                DateRange.StartDate = OAGIRequestHelper.ParseDateTime(timePeriod.StartDateTime);
                                if (!string.IsNullOrEmpty(timePeriod.EndDateTime))
                                {
                                    try
                                    {
                                        DateRange.EndDate = OAGIRequestHelper.ParseDateTime(timePeriod.EndDateTime);
                                        DateRange.EndDateSupported = true;
                                    }
                                    catch
                                    {
                                    }
                                }
                                retVal.DateRange = DateRange;
                                // When no duration was decoded but the range has a later end date,
                                // one month is assumed. This keeps CreateEfectivity from dropping
                                // the effectivity on the next request.
                                if (retVal.SericeDurationYears == 0 && retVal.ServiceDurationMonth == 0)
                                {
                                    if (DateRange.EndDateSupported && DateRange.EndDate > DateRange.StartDate)
                                    {
                                        retVal.ServiceDurationMonth = 1;
                                    }
                                }

                            }
                        }
                        catch
                        {

                        }
                    }
                }
            }
            catch
            {
            }

            if (retVal != null)
            {
                // Messages, prices, validity and install location are read from the same first
                // configured item. FillInfo's return value and flag are not used here.
                retVal.ConfigMessages = ParseMessages(configuredItem);
                bool bRetVal = false;
                FillInfo(ref bRetVal, retVal, configuredItem);
                retVal.InstallLocation = ParseCCWLocation(configuredItem.InstallUseLocation);
            }
            
            return retVal;
        }

        /// <summary>
        /// Returns null unless the first address has a non-empty country code. Missing sub-fields
        /// become null, so this mirrors CreateAddress.
        /// </summary>
        public static CCWLocation ParseCCWLocation(LocationType loc)
        {
            if (loc == null)
            {
                return null;
            }
            AddressType address = null;
            if (loc != null && loc.Address != null)
            {
                address= loc.Address.FirstOrDefault();
            }
            if (address == null)
            {
                return null;
            }
            if (address.CountryCode == null)
            {
                return null;
            }
            if (string.IsNullOrEmpty(address.CountryCode.Value))
            {
                return null;
            }

            // Only the first subdivision code and the first address line are read. An empty city
            // becomes null, but an empty postal code is kept as an empty string.
            return new CCWLocation()
            {
                LocationType = CCWLocationType.InstallType,
                CountryCode = address.CountryCode.Value,
                StateOrProvince = address.CountrySubDivisionCode != null && address.CountrySubDivisionCode.FirstOrDefault() != null ?
                address.CountrySubDivisionCode.FirstOrDefault().Value : null,
                City = address.CityName != null && !string.IsNullOrEmpty(address.CityName.Value) ? address.CityName.Value : null,
                Street1 = address.AddressLine != null && address.AddressLine.FirstOrDefault() != null && address.AddressLine.FirstOrDefault().Value != null ?
                address.AddressLine.FirstOrDefault().Value : null,
                ZipCode = address.PostalCode != null && address.PostalCode.Value != null ? address.PostalCode.Value : null
            };
        }

        /// <summary>
        /// Copies pricing, messages, description and validity from a response item onto a
        /// ConfigItem. bRetVal is only ever set to true, never reset, so a caller that reuses one
        /// flag across lines learns whether any line supplied data.
        /// </summary>
        public static bool FillInfo(ref bool bRetVal, ConfigItem item, ConfiguredItemType cItem)
        {
            decimal price = 0;
            if (GetPriceFromConfiguredItemType(cItem, "Amount", out price))
            {
                item.Price = price;
                bRetVal = true;
            }
            // Messages are also kept as a flat string array in ConfigErrorMessages, in addition to
            // the structured ConfigMessages that ParseMessages builds.
            string[] msgs = null;
            if (GetMessagesFromConfiguredItemType(cItem, out msgs))
            {
                item.ConfigErrorMessages = msgs;
                bRetVal = true;
            }
            price = 0;
            if (GetPriceFromConfiguredItemType(cItem, "ExtendedAmount", out price))
            {
                item.ExtendedPrice = price;
                bRetVal = true;
                // For services and subscriptions, DurationPrice is the extended amount per unit.
                // For example, an extended amount of 1200 with quantity 4 gives 300. A quantity of
                // 0 or less leaves DurationPrice unchanged.
                if (item.ProductType == ProductType.SERVICE || item.ProductType == ProductType.SUBSCRIPTION)
                {
                    if (item.Qty > 0)
                    {
                        item.DurationPrice = price / item.Qty;
                    }
                }
            }

            // Passing a null key picks the first description whose typeCode is null. The
            // assignment is unconditional, so Description becomes null when no such entry exists.
            item.Description = GetDescriptionValueByKeyFromConfigItem(cItem, null);

            if (cItem.Status != null)
            {
                var status = cItem.Status?.FirstOrDefault();
                if (status != null && status.Code != null)
                {
                    // IsValid is set only when a status code exists, and it is true only for the
                    // exact upper-case "VALID". Otherwise it keeps its earlier value.
                    item.IsValid = status.Code.Value == "VALID";
                }
            }

            return bRetVal;
        }

        /// <summary>
        /// Returns true whenever a Message array exists, even an empty one, which yields an empty
        /// array. Every description value of every message is flattened into the array in order.
        /// </summary>
        private static bool GetMessagesFromConfiguredItemType(ConfiguredItemType cItem, out string[] ConfigurationMessages)
        {
            ConfigurationMessages = null;
            if (cItem.Message == null)
            {
                return false;
            }
            List<string> msgs = new List<string>();
            foreach (var m in cItem.Message)
            {
                if (m.Description != null)
                {
                    foreach (var d in m.Description)
                    {
                        msgs.Add(d.Value);
                    }
                }
            }
            ConfigurationMessages = msgs.ToArray();
            return true;
        }

        /// <summary>
        /// Returns the value of the first description whose typeCode equals keyName, or null if
        /// there is none. A null keyName matches entries whose typeCode is null.
        /// </summary>
        private static string GetDescriptionValueByKeyFromConfigItem(ConfiguredItemType ci, string keyName)
        {
            if (ci == null)
            {
                return null;
            }
            string retVal = null;
            try
            {
                if (ci.Item != null && ci.Item.Description != null)
                {
                    var firstMatched = ci.Item.Description.Where(cur => cur.typeCode == keyName).FirstOrDefault();
                    if (firstMatched != null)
                    {
                        retVal = firstMatched.Value;
                    }
                }
            }
            catch
            {
            }
            return retVal;
        }

        /// <summary>
        /// The price comes from the extension typed "PricingInformation", taking the amount whose
        /// typeCode equals key, such as "Amount" or "ExtendedAmount". Returns false with a price of
        /// 0 when either is missing.
        /// </summary>
        private static bool GetPriceFromConfiguredItemType(ConfiguredItemType cItem, string key, out decimal price)
        {
            price = 0;
            var priceInfo = cItem.Extension != null ? cItem.Extension.FirstOrDefault(cur => cur.typeCode == "PricingInformation") : null;
            if (priceInfo == null)
            {
                return false;
            }
            var amountInfo = priceInfo.Amount != null ? priceInfo.Amount.FirstOrDefault(cur => cur.typeCode == key) : null;
            if (amountInfo == null)
            {
                return false;
            }
            price = amountInfo.Value;
            return true;
        }

        /// <summary>
        /// Writes response data back onto the request items by matching each response line's
        /// SourceLineID to an item's curID text. Returns true if any matched line supplied a price
        /// or messages.
        /// </summary>
        public static bool MergeVCSResponse(AcknowledgeConfigurationType response, ConfigItem[] payLoad)
        {
            if (response == null)
            {
                return false;
            }

            var retVLCSConfigItemList = response;
            System.Collections.Generic.Dictionary<string, ConfigItem> lineItemDictionary = new System.Collections.Generic.Dictionary<string, ConfigItem>();

            // Items are keyed by curID.ToString(), and a later duplicate curID is ignored.
            // Matching is exact text, so a curID of 10 matches the SourceLineID "10" but not
            // "10.0".
            foreach (var item in payLoad)
            {
                if (!lineItemDictionary.ContainsKey(item.curID.ToString()))
                {
                    lineItemDictionary.Add(item.curID.ToString(), item);
                }
            }

            var dataArea = retVLCSConfigItemList.DataArea;
            if (dataArea == null)
            {
                return false;
            }
            // Only the first configuration is merged, the same one
            // ParseConfigItemsFromAcknowledgeConfigurationType reads.
            var config = dataArea.Configuration[0];
            if (config == null)
            {
                return false;
            }
            if (config.ConfigurationLine == null)
            {
                return false;
            }
            bool bRetVal = false;
            foreach (var line in config.ConfigurationLine)
            {
                if (line != null)
                {
                    ConfigItem item = null;
                    string lineNumber = GetSourceID(line);
                    // Lines without a SourceLineID, or whose id matches no payload item, are
                    // skipped, and their items keep their earlier values.
                    if (!string.IsNullOrEmpty(lineNumber))
                    {
                        if (lineItemDictionary.ContainsKey(lineNumber))
                        {
                            item = lineItemDictionary[lineNumber];
                            var cItem = line.ConfiguredItem[0];
                            if (cItem != null)
                            {
                                // The shared bRetVal flag collects results across all lines, so a
                                // single priced line makes the method return true.
                                FillInfo(ref bRetVal, item, cItem);
                            }
                        }
                    }
                }
            }
            if (payLoad.Length>0)
            {
                // The header status applies to the whole configuration and is stored on the first
                // payload item. It overwrites any line-level IsValid that FillInfo set there.
                payLoad[0].IsValid = GetValidStatus(config);
            }
            return bRetVal;
        }

        /// <summary>
        /// Returns true only when the first header status code equals "VALID", ignoring case.
        /// Missing parts, and any exception such as a null Code, give false.
        /// </summary>
        public static bool GetValidStatus(CCW.ConfigurationType configuration)
        {
            try
            {
                if (configuration == null)
                {
                    return false;
                }

                if (configuration.ConfigurationHeader == null)
                {
                    return false;
                }

                if (configuration.ConfigurationHeader.Status == null || !configuration.ConfigurationHeader.Status.Any())
                {
                    return false;
                }

                return configuration.ConfigurationHeader.Status[0].Code.Value.ToUpper() == "Valid".ToUpper();
            }
            catch
            {
                return false;
            }
        }

        private static DescriptionType[] GenerateDescriptionType(ConfigSetRequestParam param, ConfigItem item, Dictionary<decimal,ConfigItem> dict)
        {
            // A line counts as major when it is top-level or a direct child of a top-level BUNDLE,
            // the same rule CreateConfigLine uses to decide install locations.
            bool bMajorline = item.ParentID == decimal.Zero;
            if (!bMajorline)
            {
                ConfigItem parentItem = null;
                if (dict.TryGetValue(item.ParentID, out parentItem) && parentItem != null && parentItem.ParentID == decimal.Zero)
                {
                    bMajorline = parentItem.ProductType == ProductType.BUNDLE;
                }
            }

            // A service level takes priority over everything else. When it is set, the special
            // flags and flex-duration flags are not sent.
            if (!string.IsNullOrEmpty(item.ServiceLevelCode))
            {
                // Services are labeled SECONDARYSERVICE or PRIMARYSERVICE, which ParseConfigItem
                // reads back as IsSecondaryService. Other products send only the service level
                // name.
                if (item.ProductType == ProductType.SERVICE && item.IsSecondaryService)
                {
                    return new DescriptionType[]
                    {
                        new DescriptionType() { typeCode="ServiceLevelName", Value=item.ServiceLevelCode },
                        new DescriptionType() { typeCode="ServiceType", Value="SECONDARYSERVICE" }
                    };
                }
                else
                {
                    if (item.ProductType == ProductType.SERVICE)
                    {
                        return new DescriptionType[]
                        {
                            new DescriptionType() { typeCode="ServiceLevelName", Value=item.ServiceLevelCode },
                            new DescriptionType() { typeCode="ServiceType", Value="PRIMARYSERVICE" }
                        };
                    }
                    return new DescriptionType[]
                    {
                        new DescriptionType() { typeCode="ServiceLevelName", Value=item.ServiceLevelCode },
                    };
                }
            }
            // Without a service level or special flags, the method returns null and the line has
            // no descriptions.
            if (item.SpecialFlags != null)
            {
                System.Collections.Generic.List<DescriptionType> descList = new List<DescriptionType>();
                if (item.SpecialFlags.Defaulted)
                {
                    descList.Add(new DescriptionType() { typeCode = "Default", Value = "true" });
                }
                string redundancyStr = string.Empty;
                if (item.SpecialFlags.HasRedundancy)
                {
                    redundancyStr = "SELECTED";
                }
                // Redundant is checked last, so it wins when both flags are set.
                if (item.SpecialFlags.Redundant)
                {
                    redundancyStr = "REDUNDANT";
                }
                if (!string.IsNullOrEmpty(redundancyStr))
                {
                    // A Redundancy entry is always preceded by a Default entry. For example,
                    // Redundant without Defaulted gives Default=false, then Redundancy=REDUNDANT.
                    if (descList.Count == 0)
                    {
                        descList.Add(new DescriptionType() { typeCode = "Default", Value = "false" });
                    }
                    descList.Add(new DescriptionType() { typeCode = "Redundancy", Value = redundancyStr });
                }

                // The flex-duration flags are sent only for major lines. The service flag follows
                // the request, and the subscription flag is always "Y".
                if (param != null & bMajorline)
                {
                    descList.Add(new DescriptionType() { typeCode = "FlexServiceDurationFlag", Value = param.IsServiceDurationFlexable ? "Y" : "N"  });
                    descList.Add(new DescriptionType() { typeCode = "FlexSubscriptionDurationFlag", Value = "Y"});
                }

                return descList.ToArray();
            }
           
            return null;
        }

        /// <summary>
        /// extract the SourceLineID from OAGI Response
        /// </summary>
        public static string GetSourceID(ConfigurationLineType configurationLineType)
        {
            // Reads the SourceLineID only from the first configured item, first specification and
            // first property. Returns null when any of these is missing or the value is empty.
            if (configurationLineType == null||configurationLineType.ConfiguredItem==null
                || !configurationLineType.ConfiguredItem.Any())
            {
                return null;
            }
            var cItem = configurationLineType.ConfiguredItem[0];
            if (cItem == null)
            {
                return null;
            }
            var item = cItem.Item;
            if (item == null || item.Specification == null || !item.Specification.Any())
            {
                return null;
            }
            var spec = item.Specification[0];
            if (spec == null || spec.Property == null || !spec.Property.Any())
            {
                return null;
            }
            var prop = spec.Property[0];
            if (prop == null)
            {
                return null;
            }
            if (prop.NameValue != null && prop.NameValue.name == "SourceLineID" && !string.IsNullOrEmpty(prop.NameValue.Value))
            {
                return prop.NameValue.Value;
            }
            return null;
        }

        public static ConfigMessage[] ParseMessages(ConfiguredItemType type)
        {
            // Returns null, not an empty array, when there are no messages or no message has a
            // description.
            if (type.Message == null)
            {
                return null;
            }
            List<ConfigMessage> retVal = new List<ConfigMessage>();
            CCW.MessageType[] msgs = type.Message;
            foreach (var msg in msgs)
            {
                // Severity comes from the note typed "Severity". INFO and ERROR map directly, and
                // any other value, or no note at all, becomes WARNING.
                var severityMsg = msg.Note != null? msg.Note.FirstOrDefault(cur=>cur.typeCode=="Severity"):null;
                string severityStr = severityMsg != null ? severityMsg.Value : null;
                string message = (msg.Description != null && msg.Description.FirstOrDefault() != null) ? msg.Description.FirstOrDefault().Value : null;
                // Messages without a first description are skipped. Only the first description
                // becomes the text.
                if (message != null)
                {
                    var causeMsg = msg.ReasonCode != null ? msg.ReasonCode.Value : null;
                    ConfigMessage item = new ConfigMessage()
                    {
                        MsgType = severityStr == "INFO" ? MessageType.INFO : severityStr == "ERROR" ? MessageType.ERROR : MessageType.WARNING,
                        Message = message,
                        Cause = causeMsg == "SERVICECONFIGERROR" ? MessageCause.SERVICECONFIGERROR : MessageCause.DEFAULT
                    };
                    retVal.Add(item);
                }
            }
            if (retVal.Count > 0)
            {
                return retVal.ToArray();
            }
            return null;
        }
    }
}
