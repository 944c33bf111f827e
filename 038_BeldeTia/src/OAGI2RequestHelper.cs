/*
 * Converts between the configurator's own objects (ConfigSetRequestParam, ConfigItem, CCWLocation)
 * and OAGI2 quote documents, in both directions. On the way out, GetProcessQuoteType builds a
 * quote header with status, price list and install site, and CreateQuoteLine builds one line per
 * item; CreateQuoteLine calls helpers for effectivity, XAAS terms, addresses and configuration
 * flags. CreateMessaging builds the envelope header, and GenerateEstimateListRequest and
 * GenerateShareRequest build the list and share requests. On the way in, FillGetEstimateResponse,
 * FillLIneList and Fill read returned documents, and Create rebuilds one ConfigItem per quote line
 * from a map of each LineNumberID to a 1-based position. Create needs that map built over the
 * whole quote first, because parent links are resolved through it; the methods are static and
 * share no state between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldeTia.Contract;
#nullable enable
namespace BeldeTia
{
    public class OAGI2RequestHelper
    {
        /// <summary>
        /// Builds a ProcessQuoteType whose application area is made only of fixed literal strings,
        /// zero amounts and a true indicator. The one input-dependent value is QuoteHeader.ID: the
        /// ConfigSetID tagged "Estimate ID", or null when that ID is null or empty. The header gets
        /// no status, party or lines.
        /// </summary>
        public static OAGI2.ProcessQuoteType GetAccqureQuoteType(ConfigSetRequestParam param)
        {
            return new OAGI2.ProcessQuoteType()
            {
                ApplicationArea = new OAGI2.ApplicationAreaType()
                {
                    Sender = new OAGI2.SenderType()
                    {
                        partyRoleCode = "token",
                        typeCode = "token",
                        LogicalID = new OAGI2.IDType() { schemeAgencyID = "token", schemeVersionID = "normalizedString", schemeID = "normalizedString", Value = "normalizedString" },
                        ComponentID = new OAGI2.IDType() { schemeAgencyID = "token", schemeVersionID = "normalizedString", schemeID = "normalizedString", Value = "B2B-3.0" },
                        ReferenceID = new OAGI2.IDType() { schemeAgencyID = "token", schemeVersionID = "normalizedString", schemeID = "normalizedString", Value = "normalizedString" }
                    },
                    Receiver = new OAGI2.ReceiverType[] { new OAGI2.ReceiverType() { partyRoleCode = "token", typeCode = "token", LogicalID = new OAGI2.IDType() { schemeAgencyID = "token", schemeVersionID = "normalizedString", schemeID = "normalizedString", Value = "normalizedString" }, ComponentID = new OAGI2.IDType() { schemeAgencyID = "token", schemeVersionID = "normalizedString", schemeID = "normalizedString", Value = "normalizedString" }, ID = new OAGI2.OpenIDType[] { new OAGI2.OpenIDType() { schemeAgencyID = "token", schemeVersionID = "normalizedString", schemeID = "normalizedString", Value = "normalizedString" } } } },
                    CreationDateTime = "token",
                    BODID = new OAGI2.IDType() { schemeAgencyID = "token", schemeVersionID = "normalizedString", schemeID = "normalizedString", Value = "normalizedString" },
                    Extension = new OAGI2.ApplicationAreaExtensionType[1]
                        {
                            new OAGI2.ApplicationAreaExtensionType()
                            {
                                // The single extension has the fixed action code "Delete" and
                                // sequence "0"; nothing in param changes them.
                                typeCode = "token",
                                sequenceNumber = "0",
                                actionCode = "Delete",
                                Amount = new OAGI2.OpenAmountType[] { new OAGI2.OpenAmountType() { typeCode = "token", currencyCode = "token", Value = 0m } },
                                Code = new OAGI2.OpenCodeType[] { new OAGI2.OpenCodeType() { typeCode = "token", listVersionID = "normalizedString", listAgencyID = "token", listID = "normalizedString", Value = "normalizedString" } },
                                ID = new OAGI2.OpenIDType[] { new OAGI2.OpenIDType() { typeCode = "token", schemeAgencyID = "token", schemeVersionID = "normalizedString", schemeID = "normalizedString", Value = "normalizedString" } },
                                Indicator = new OAGI2.OpenIndicatorType[] { new OAGI2.OpenIndicatorType() { typeCode = "token", Value = true } },
                                Name = new OAGI2.OpenNameType[] { new OAGI2.OpenNameType() { languageCode = "normalizedString", typeCode = "token", sequenceNumber = "0", Value = "String" } },
                                Quantity = new OAGI2.OpenQuantityType[] { new OAGI2.OpenQuantityType() { typeCode = "token", unitCode = "token", Value = 0m } },
                                ValueText = new OAGI2.OpenFieldValueType[] { new OAGI2.OpenFieldValueType() { typeCode = "token", formatCode = "token", Value = "String" } }
                            }
                        }
                },
                DataArea = new OAGI2.QuoteType[] { new OAGI2.QuoteType() { QuoteHeader = new OAGI2.QuoteHeaderType() { ID = string.IsNullOrEmpty(param.ConfigSetID) ? null : new OAGI2.OpenIDType() { typeCode = "Estimate ID", Value = param.ConfigSetID } } } }
            };
        }

        /// <summary>
        /// Puts root items (ParentID 0) into groups of five in payload order and leaves children
        /// unchanged. grpNumber counts only roots, so roots 0–4 get "MyGroup 1" and roots 5–9 get
        /// "MyGroup 2". GetValueTextType later writes GroupName onto each line.
        /// </summary>
        private static void UpdateGroupsForTest(ConfigItem[] payLoad)
        {
            int grpNumber = 0;
            foreach (ConfigItem cur in payLoad)
            {
                if (cur.ParentID == 0)
                {
                    // The post-increment divides the count taken before increasing it: the sixth
                    // root has count 5, and 5 / 5 + 1 = 2.
                    cur.GroupName = string.Format("MyGroup {0}", grpNumber++ / 5 + 1);
                }
            }
        }

        /// <summary>
        /// Builds the full process request around CreateApplicationArea. With payLoad null the
        /// header keeps the status ("Unverified") and the optional deal and estimate IDs, but its
        /// extension, install-site party and quote lines are all null. With a payload, each item
        /// that ShouldBeIgnoredInVCSAndUpload does not exclude becomes a QuoteLine through
        /// CreateQuoteLine, in payload order.
        /// </summary>
        public static OAGI2.ProcessQuoteType GetProcessQuoteType(ConfigSetRequestParam param, ConfigItem[] payLoad)
        {
            return new OAGI2.ProcessQuoteType()
            {
                ApplicationArea = CreateApplicationArea(),
                DataArea = new OAGI2.QuoteType[] {
                    new OAGI2.QuoteType()
                    {
                        QuoteHeader = new OAGI2.QuoteHeaderType()
                        {
                            Status = new OAGI2.StatusType[]
                            {
                                new OAGI2.StatusType()
                                {
                                    // Only root items decide the status: "Valid" needs a non-null
                                    // payload with no root whose IsValid is false, so an invalid
                                    // child does not matter. An empty array gives "Valid" because
                                    // Any finds nothing; a null payload gives "Unverified".
                                    Code = new OAGI2.OpenCodeType()
                                    {
                                        typeCode = "EstimateStatus",
                                        Value =  (payLoad != null && !payLoad.Any(cur =>  cur.ParentID == 0 && cur.IsValid == false))? "Valid":"Unverified"
                                    }
                                }

                            },
                            QualificationTerm = string.IsNullOrEmpty(param.DealID) ? null : new OAGI2.QualificationTermType[] { new OAGI2.QualificationTermType() { ID = new OAGI2.OpenIDType[] { new OAGI2.OpenIDType() { typeCode = "DealID", Value = param.DealID } } } },
                            ID = string.IsNullOrEmpty(param.ConfigSetID) ? null : new OAGI2.OpenIDType() { typeCode = "Estimate ID", Value = param.ConfigSetID },
                            Extension = payLoad == null? null : new OAGI2.QuoteHeaderExtensionType[]
                            {
                                new OAGI2.QuoteHeaderExtensionType()
                                {
                                    // This branch runs only with a payload and reads
                                    // param.PriceListInfo.ShortDescription directly, so a price
                                    // list is a precondition here. GetPLShortName and
                                    // PriceListInfo read the short name back from this first
                                    // header extension by the type code "PriceListShortName".
                                    ID = new OAGI2.OpenIDType[]{
                                                new OAGI2.OpenIDType() { typeCode = "PriceListShortName", Value = param.PriceListInfo.ShortDescription },
                                                new OAGI2.OpenIDType() { typeCode = "IntendedUseCode", Value = param.PurchaseOrderType }
                                    },
                                    ValueText = !string.IsNullOrEmpty(param.ConnfigSetName)? new OAGI2.OpenFieldValueType[]{
                                        new OAGI2.OpenFieldValueType() {typeCode ="Estimate Name", Value = param.ConnfigSetName },
                                        new OAGI2.OpenFieldValueType() {typeCode ="FederalIndicator" },
                                        new OAGI2.OpenFieldValueType() {typeCode ="TAACompliantIndicator" }
                                    }: new OAGI2.OpenFieldValueType[]{ 
                                        new OAGI2.OpenFieldValueType() {typeCode ="FederalIndicator" },
                                        new OAGI2.OpenFieldValueType() {typeCode ="TAACompliantIndicator" }
                                    }
                                }
                            },
                            Party = payLoad == null? null:new OAGI2.PartyType[]
                            {
                                new OAGI2.PartyType()
                                {
                                    // The header install site uses CreateAddress on
                                    // param.InstallLocation when one is set, else an address
                                    // holding only param.CountryCode. ParseCCWLocation reads it
                                    // back by the same "Install Site" role.
                                    role = "Install Site",
                                    Location = new OAGI2.LocationType[]
                                    {
                                        new OAGI2.LocationType()
                                        {
                                            Address = new OAGI2.AddressType[]
                                            {
                                                param.InstallLocation == null?
                                                new OAGI2.AddressType()
                                                {
                                                    CountryCode = new OAGI2.CountryCodeType(){ Value = param.CountryCode }
                                                }:CreateAddress(param.InstallLocation)
                                            }

                                        }
                                    }
                                }
                            }

                        },
                        QuoteLine = payLoad == null? null: payLoad.Where(cur =>  !cur.ShouldBeIgnoredInVCSAndUpload()).Select(cur => CreateQuoteLine(cur, param)).ToArray()
                    }
                }
            };
        }

        /// <summary>
        /// Shared application-area header for the process and share requests. It is built fresh on
        /// each call, so CreationDateTime is the UTC time of each call.
        /// </summary>
        public static OAGI2.ApplicationAreaType CreateApplicationArea()
        {
            // The sender and receiver identifiers are fixed literals. Requests from
            // GetProcessQuoteType and GenerateShareRequest therefore share the same header and
            // differ only in CreationDateTime.
            return new OAGI2.ApplicationAreaType()
            {
                Sender = new OAGI2.SenderType()
                {
                    LogicalID = new OAGI2.IDType() { schemeAgencyID = "Cisco", Value = "847291911" },
                    ComponentID = new OAGI2.IDType() { schemeAgencyID = "Cisco", Value = "B2B-3.0" },
                    ReferenceID = new OAGI2.IDType() { schemeAgencyID = "Cisco", Value = "Cisco Systems Inc." }
                },
                Receiver = new OAGI2.ReceiverType[] { new OAGI2.ReceiverType() { ID = new OAGI2.OpenIDType[] { new OAGI2.OpenIDType() { schemeAgencyID = "Cisco", Value = "12" } }, LogicalID = new OAGI2.IDType() { schemeAgencyID = "Cisco", Value = "Cisco Systems" } } },
                CreationDateTime = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ"),
                BODID = new OAGI2.IDType() { schemeAgencyID = "Cisco", Value = "RequestUtilityMethod" },
            };
        }

        /// <summary>
        /// Builds the numeric XAAS term entries of a line extension. PrePay and InitialTerm are
        /// added only when positive; AutoRenewalTerm is added whenever it is set, zero included.
        /// Example: PrePay 0, InitialTerm 36 and AutoRenewalTerm 0 give [InitialTerm 36,
        /// AutoRenewalTerm 0]. Returning null for an empty list drops the Number element
        /// altogether.
        /// </summary>
        private static OAGI2.OpenNumberType[] GetNumberType(ConfigItem configItem)
        {
            List<OAGI2.OpenNumberType> ret = new List<OAGI2.OpenNumberType>();
            // When XAASInfo or Terms is null, the lifted comparison null > 0 is false, so the
            // branch is skipped without an exception; the plain member access inside runs only
            // after that check.
            if (configItem.XAASInfo?.Terms?.PrePay > 0)
            {
                ret.Add(new OAGI2.OpenNumberType() { typeCode = "PrePay", Value = configItem.XAASInfo.Terms.PrePay });
            }
            if (configItem.XAASInfo?.Terms?.InitialTerm > 0)
            {
                ret.Add(new OAGI2.OpenNumberType() { typeCode = "InitialTerm", Value = configItem.XAASInfo.Terms.InitialTerm });
            }
            // ParseXAASInfoType reads InitialTerm and AutoRenewalTerm back by these same type
            // codes.
            if (configItem.XAASInfo?.Terms?.AutoRenewalTerm != null)
            {
                ret.Add(new OAGI2.OpenNumberType() { typeCode = "AutoRenewalTerm", Value = configItem.XAASInfo.Terms.AutoRenewalTerm });
            }
            if (!ret.Any() )
            {
                return null;
            }
            return ret.ToArray();
        }
        /// <summary>
        /// Builds the text entries of a line extension in a fixed order; each is added only when
        /// non-empty. GroupName is included even when XAASInfo is null. The "AdditionalItemInfo"
        /// entry is the one ParseXAASInfoType checks for the value "XAAS" to decide whether a
        /// returned line carries XAAS data. Returns null when nothing was added, so the element is
        /// omitted.
        /// </summary>
        private static OAGI2.OpenFieldValueType[] GetValueTextType(ConfigItem configItem)
        {
            List<OAGI2.OpenFieldValueType> ret = new List<OAGI2.OpenFieldValueType>();
            if (!string.IsNullOrEmpty(configItem.XAASInfo?.Terms?.BillingModel))
            {
                ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "BillingModel", Value = configItem.XAASInfo?.Terms?.BillingModel });
            }
            if (!string.IsNullOrEmpty(configItem.XAASInfo?.Terms?.TransactionReferenceId))
            {
                ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "TransactionReferenceId", Value = configItem.XAASInfo?.Terms?.TransactionReferenceId });
            }
            if (!string.IsNullOrEmpty(configItem.XAASInfo?.ChargeType))
            {
                ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "ChargeType", Value = configItem.XAASInfo?.ChargeType });
            }
            if (!string.IsNullOrEmpty(configItem.XAASInfo?.UnitOfMeasurement))
            {
                ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "UnitOfMeasurement", Value = configItem.XAASInfo?.UnitOfMeasurement });
            }
            if (!string.IsNullOrEmpty(configItem.XAASInfo?.AdditionalItemInfo))
            {
                ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "AdditionalItemInfo", Value = configItem.XAASInfo?.AdditionalItemInfo });
            }
            if (!string.IsNullOrEmpty(configItem.GroupName))
            {
                ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "GroupName", Value = configItem.GroupName });
            }
            if (!ret.Any())
            {
                return null;
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Turns one ConfigItem into a QuoteLine. curID and ParentID are written as decimal
        /// strings; Create later remaps them through the line-number map, so they work only as keys
        /// inside one quote. The line also carries the discount, part number, description,
        /// specification flags, quantity, unit price, and an optional extension and party.
        /// </summary>
        private static OAGI2.QuoteLineType CreateQuoteLine(ConfigItem configItem, ConfigSetRequestParam? param)
        {
            // A currency code is sent only when param, its price list and the currency are all
            // present; otherwise the unit amount has no currency code.
            string? reqCurrency = param != null && param.PriceListInfo != null && param.PriceListInfo.Currency != null ? param.PriceListInfo.Currency : null;
            // param is dereferenced here, so callers pass a non-null value; GetProcessQuoteType
            // passes its own param. The discount percent is sent only with a price list and
            // TakeDiscount set, else 0.
            bool takeDiscount = param.PriceListInfo != null ? param.TakeDiscount : false;
            // The document reference carries only the first ExtSyncKeys entry, and only when that
            // entry is non-empty; the note is left out when the item's note is empty.
            return new OAGI2.QuoteLineType()
            {
                AmountDiscount = new OAGI2.AmountDiscountType() { Percentage = new OAGI2.OpenPercentType() { Value = takeDiscount? configItem.DiscountPercent:0m } },
                LineNumberID = new OAGI2.OpenIDType() { Value = configItem.curID.ToString() },
                DocumentReference = configItem.ExtSyncKeys != null && ! string.IsNullOrEmpty(configItem.ExtSyncKeys.FirstOrDefault() )? new OAGI2.DocumentReferenceType[] { new OAGI2.DocumentReferenceType() { LineNumberID = new OAGI2.OpenIDType() { Value = configItem.ExtSyncKeys.FirstOrDefault()  } } }: null,
                Note = !string.IsNullOrEmpty(configItem.Note)?
                            new OAGI2.NoteType[] {
                                new OAGI2.NoteType() {
                                    // The author is the fixed literal "DX"; Create reads back only
                                    // the note's value.
                                    Value = configItem.Note,
                                    author = "DX"
                                }
                            } : null,
                Item = new OAGI2.ItemType()
                {
                    ID = new OAGI2.OpenIDType() { Value = configItem.PartNumber, schemeAgencyID = "Cisco", typeCode = "PartNumber" },
                    Description = !string.IsNullOrEmpty(configItem.Description)? 
                        new OAGI2.DescriptionType[]
                        {
                            new OAGI2.DescriptionType()
                            {
                                Value = configItem.Description
                            }
                        }:null,
                    Specification = new OAGI2.SpecificationType[]
                        {
                           new OAGI2.SpecificationType()
                           {
                                Property = new OAGI2.PropertyType[]
                                {
                                    new OAGI2.PropertyType()
                                    {
                                        // ParentID "0" marks a root. Create resolves this string
                                        // through the map, and a value missing from the map also
                                        // becomes 0.
                                        ParentID = new OAGI2.IDType() { Value = configItem.ParentID.ToString() },
                                        Effectivity = CreateEfectivity(configItem),
                                        Extension = new OAGI2.PropertyExtensionType[]
                                        {
                                            new OAGI2.PropertyExtensionType()
                                            {
                                                // The configuration flags come from
                                                // GetOpenFieldValueTypeArr; Create reads them back
                                                // from the first property extension.
                                                ValueText = GetOpenFieldValueTypeArr(configItem)
                                            }
                                        }
                                    }
                                }
                           }
                        },
                    Extension = new OAGI2.ItemExtensionType[]
                    {
                        new OAGI2.ItemExtensionType()
                        {
                            // The unit code is always "each". Create reads the first quantity of
                            // the first item extension back into Qty.
                            Quantity = new OAGI2.OpenQuantityType[]
                            {
                                    new OAGI2.OpenQuantityType(){ unitCode = "each", Value = configItem.Qty}
                            }
                        }
                    }
                },
                UnitPrice = new OAGI2.PriceType() { UnitAmount = new OAGI2.AmountType() { currencyCode = reqCurrency, Value = configItem.Price } },
                Extension = !string.IsNullOrEmpty(configItem.GroupName) || configItem.XAASInfo != null ? new OAGI2.QuoteLineExtensionType[]
                {
                    new OAGI2.QuoteLineExtensionType() { 
                         // The extension exists when GroupName is set or XAASInfo is present, and
                         // each helper may still return null. A usage quantity is sent when
                         // ChargeType is "Usage" or UsageQuantity is positive.
                         DateTime = CreateXAASDateTime(configItem),
                         Number = GetNumberType(configItem),
                         ValueText = GetValueTextType(configItem),
                         Quantity = configItem.XAASInfo?.ChargeType == "Usage" || configItem.XAASInfo?.UsageQuantity > 0? new OAGI2.OpenQuantityType[] { new OAGI2.OpenQuantityType() { typeCode = "UsageQuantity", Value = Convert.ToDecimal( configItem.XAASInfo?.UsageQuantity), } } : null
                    }
                } : null,
                Party = !string.IsNullOrEmpty(configItem.XAASInfo?.ServiceToCountry) ? new OAGI2.PartyType[]
                {
                    new OAGI2.PartyType()
                    {
                        // A "Service To" party wins whenever XAASInfo.ServiceToCountry is
                        // non-empty, on child lines too. The install site below is then not sent,
                        // even for a root.
                        role = "Service To",
                        Location = new OAGI2.LocationType[]
                        {
                            new OAGI2.LocationType()
                            {
                                Address = new OAGI2.AddressType[]
                                {
                                    new OAGI2.AddressType()
                                    {
                                        // ParseXAASInfoType reads this country back by the
                                        // "Service To" role. For a root line with no install site,
                                        // Create also uses it as the install country.
                                        CountryCode = new OAGI2.CountryCodeType(){ Value = configItem.XAASInfo?.ServiceToCountry }
                                    }
                                }

                            }
                        }
                    }
                } : param != null && configItem.ParentID == 0 && ( !string.IsNullOrEmpty(param.CountryCode) || configItem.InstallLocation != null  || param.InstallLocation != null )? new OAGI2.PartyType[]
                {
                    new OAGI2.PartyType()
                    {
                        // An install site is sent only for root lines with a non-null param and at
                        // least one of: a param country code, an item location or a param
                        // location.
                        role = "Install Site",
                        Location = new OAGI2.LocationType[]
                        {
                            new OAGI2.LocationType()
                            {
                                // Precedence is the item's own location, then
                                // param.InstallLocation, then an address holding only
                                // param.CountryCode. Example: a root with no location of its own,
                                // and a param with no location but a country code, gets a
                                // country-only address.
                                Address = new OAGI2.AddressType[]
                                {
                                    configItem.InstallLocation == null? (param.InstallLocation == null?
                                    new OAGI2.AddressType()
                                    {
                                        CountryCode = new OAGI2.CountryCodeType(){ Value = param.CountryCode }
                                    }: CreateAddress(param.InstallLocation)):CreateAddress(configItem.InstallLocation)
                                }

                            }
                        }
                    }
                }: null
            };
        }
        /// <summary>
        /// Returns null when Terms or RequestedStartDate is missing, so an end date is never sent
        /// without a start date. The start goes under "RequestedStartDate" and the end under
        /// "XaasEndDate"; ParseXAASInfoType reads these same codes and drops the time part.
        /// </summary>
        private static OAGI2.OpenDateTimeType[] CreateXAASDateTime(ConfigItem configItem)
        {
            if (configItem.XAASInfo?.Terms == null || configItem.XAASInfo.Terms.RequestedStartDate == null  )
            {
                return null;
            }
            List<OAGI2.OpenDateTimeType> ret = new List<OAGI2.OpenDateTimeType>();
            ret.Add(new OAGI2.OpenDateTimeType() { typeCode = "RequestedStartDate", Value = configItem.XAASInfo.Terms.RequestedStartDate.Value.ToString("yyyy-MM-ddTHH:mm:ssZ") });
            if (configItem.XAASInfo.Terms != null && configItem.XAASInfo.Terms.RequestedEndDate != null)
            {
                ret.Add(new OAGI2.OpenDateTimeType() { typeCode = "XaasEndDate", Value = configItem.XAASInfo.Terms.RequestedEndDate.Value.ToString("yyyy-MM-ddTHH:mm:ssZ") });
            }
            return ret.ToArray();
        }
        /// <summary>
        /// Maps a CCWLocation onto an AddressType. CountryCode is always created, even when its
        /// value is null; state, city, postal code and the first street line are left out when
        /// empty. Only Street1 is sent, with sequence "1". ParseCCWLocation reads these five fields
        /// back.
        /// </summary>
        private static OAGI2.AddressType CreateAddress(CCWLocation location)
        {
            return new OAGI2.AddressType()
            {
                CountryCode = new OAGI2.CountryCodeType() { Value = location.CountryCode },
                CountrySubDivisionCode = string.IsNullOrEmpty(location.StateOrProvince) ? null : new OAGI2.CountrySubDivisionCodeType[] { new OAGI2.CountrySubDivisionCodeType() { Value = location.StateOrProvince } },
                CityName = string.IsNullOrEmpty(location.City) ? null : new OAGI2.NameType() { Value = location.City },
                PostalCode = string.IsNullOrEmpty(location.ZipCode) ? null : new OAGI2.CodeType() { Value = location.ZipCode },
                AddressLine = string.IsNullOrEmpty(location.Street1) ? null : new OAGI2.SequencedTextType[]
                {
                    new OAGI2.SequencedTextType()
                    {
                        sequenceNumber = "1",
                        Value = location.Street1
                    }
                }
            };
        }
        /// <summary>
        /// Builds the property-extension flags for one line in a fixed order.
        /// ProductConfigurationReference, TAASKUIndicator and TEPSKUIndicator are always added with
        /// no value. Redundancy and Default are always added, with a null value when unset, and the
        /// validation pair is always present.
        /// </summary>
        private static OAGI2.OpenFieldValueType[] GetOpenFieldValueTypeArr(ConfigItem configItem)
        {
            List<OAGI2.OpenFieldValueType> ret = new List<OAGI2.OpenFieldValueType>();
            ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "ProductConfigurationReference" });
            ret.Add(new OAGI2.OpenFieldValueType() { Value = configItem.ConfigPath, typeCode = "ConfigurationPath" });
            // An Included item is "SYSTEM" whatever its XAAS flags. Otherwise IsExpanded is
            // checked before IsDefaulted, so an item with both set becomes "USEREXPAND". Create
            // maps "SYSTEM" back to Included, and ParseXAASInfoType maps the two USER codes back
            // to its flags.
            ret.Add(new OAGI2.OpenFieldValueType() { Value = configItem.ProductType == ProductType.Included ? "SYSTEM" : (configItem.XAASInfo != null && configItem.XAASInfo.IsExpanded ? "USEREXPAND" : (configItem.XAASInfo != null && configItem.XAASInfo.IsDefaulted ? "USERDEFAULT" : "USER")), typeCode = "ConfigurationSelectCode" });
            // Create turns BundleIndicator "Y" back into ProductType.BUNDLE.
            if (configItem.ProductType == ProductType.BUNDLE)
            {
                ret.Add(new OAGI2.OpenFieldValueType() { Value = "Y", typeCode = "BundleIndicator" });
            }
            string? redundancy = null;
            string? isDefault = null;

            if (configItem.SpecialFlags != null)
            {
                if (configItem.SpecialFlags.HasRedundancy)
                {
                    redundancy = "SELECTED";
                }
                if (configItem.SpecialFlags.Redundant)
                {
                    // Redundant is checked after HasRedundancy, so an item with both flags set
                    // sends "REDUNDANT". On the way back, Create sets only the Redundant flag for
                    // that value.
                    redundancy = "REDUNDANT";
                }
                if (configItem.SpecialFlags.Defaulted)
                {
                    isDefault = "true";
                }
            }
            ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "Redundancy", Value = redundancy });
            ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "Default", Value = isDefault });

            // The service description is sent only together with a service level code. Create
            // reads both entries back, and its item Description takes precedence over this one.
            if (!string.IsNullOrEmpty(configItem.ServiceLevelCode))
            {
                ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "ServiceLevelName", Value = configItem.ServiceLevelCode });
                if (!string.IsNullOrEmpty(configItem.Description))
                {
                    ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "ServiceLevelDescription", Value = configItem.Description });
                }
            }

            ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "TAASKUIndicator" });
            ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "TEPSKUIndicator" });

            // For a valid item, ValidationDateTime is the UTC time at which this array is built.
            // An invalid item sends both entries with no value.
            if (configItem.IsValid)
            {
                ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "VerifiedConfigurationIndicator", Value = "VALID"});
                ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "ValidationDateTime", Value = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ") });
            } else {
                ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "VerifiedConfigurationIndicator" });
                ret.Add(new OAGI2.OpenFieldValueType() { typeCode = "ValidationDateTime"});
            }
            return ret.ToArray();
        }

        /// <summary>
        /// Chooses between two effectivity forms. If the XAAS ServDuration or ServStartDate is set,
        /// the period holds only the XAAS duration string, which is null when just the start date
        /// triggered it. Otherwise effectivity is produced only for SERVICE or SUBSCRIPTION items
        /// with a non-zero duration. Returns null in every other case.
        /// </summary>
        private static OAGI2.EffectivityType[] CreateEfectivity(ConfigItem item)
        {
            if (!string.IsNullOrEmpty(item?.XAASInfo?.ServDuration) || !string.IsNullOrEmpty(item?.XAASInfo?.ServStartDate))
            {
                return new OAGI2.EffectivityType[]
                {
                    new OAGI2.EffectivityType()
                    {
                        typeCode = "ServiceEffectivity",
                        EffectiveTimePeriod = new OAGI2.TimePeriodType[] {
                            new OAGI2.TimePeriodType(){
                                Duration = string.IsNullOrEmpty(item?.XAASInfo?.ServDuration)? null: item?.XAASInfo?.ServDuration
                            }
                        }
                    }
                };
            }
            if (item.ProductType != ProductType.SERVICE && item.ProductType != ProductType.SUBSCRIPTION)
            {
                return null;
            }
            // Both parts zero means no effectivity, so a zero-length service period is never sent.
            if (item.SericeDurationYears == 0 && item.ServiceDurationMonth == 0)
            {
                return null;
            }
            return new OAGI2.EffectivityType[]
            {
                new OAGI2.EffectivityType()
                {
                    typeCode = "ServiceEffectivity",
                    EffectiveTimePeriod = new OAGI2.TimePeriodType[] {
                        new OAGI2.TimePeriodType(){
                            // The duration is built from years and months, for example 2 years 3
                            // months gives "P2Y3M0DT0H0M". The end date is sent only when
                            // DateRange marks it as supported.
                            StartDateTime = item.DateRange != null?item.DateRange.StartDate.ToString("yyyy-MM-ddTHH:mm:ssZ"): null,
                            Duration = $"P{item.SericeDurationYears}Y{item.ServiceDurationMonth}M0DT0H0M",
                            EndDateTime = item.DateRange != null && item.DateRange.EndDateSupported? item.DateRange.EndDate.ToString("yyyy-MM-ddTHH:mm:ssZ"): null
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Builds the envelope header for a request. partyUri is the endpoint PartyID when present,
        /// else a fixed fallback host name. It becomes both the sender party and the domain of the
        /// message ID, and the method argument becomes the receiving party. The payload part points
        /// to the attachment "Create_Attach.xml", with a fixed schema location, version "2.0" and
        /// two fixed properties.
        /// </summary>
        public static OAGI2.Messaging CreateMessaging(string method, ConfigSetRequestParam configSetRequestParam)
        {
            string partyUri = configSetRequestParam != null && configSetRequestParam.ccw_ws_endpointAddress != null && configSetRequestParam.ccw_ws_endpointAddress.PartyID != null ? configSetRequestParam.ccw_ws_endpointAddress.PartyID : "configurator-host.example";

            return new OAGI2.Messaging()
            {
                UserMessage = new OAGI2.UserMessage[]
                {
                    new OAGI2.UserMessage()
                    {
                        // Each call makes a new GUID, so message IDs look like
                        // "urn:uuid:<guid>@<partyUri>", with a UTC timestamp.
                        MessageInfo = new OAGI2.MessageInfo()
                        {
                            MessageId = string.Format("urn:uuid:{0}@{1}", Guid.NewGuid().ToString(), partyUri),
                            Timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ")
                        },
                        PartyInfo = new OAGI2.PartyInfo()
                        {
                           From = new OAGI2.From()
                           {
                               PartyId = new OAGI2.PartyId[] { new OAGI2.PartyId() { Value = partyUri } },
                               Role = "http://example.org/roles/Buyer"
                           },
                           To = new OAGI2.To() {
                               PartyId = new OAGI2.PartyId[] { new OAGI2.PartyId() { Value = method } },
                               Role = "http://example.org/roles/Seller",
                           }
                        },
                        CollaborationInfo = new OAGI2.CollaborationInfo(),
                        MessageProperties = new OAGI2.Property[0],
                        PayloadInfo = new OAGI2.PartInfo[]{
                            new OAGI2.PartInfo(){
                                href = "Create_Attach.xml",
                                Schema = new OAGI2.Schema() {
                                    location = "http://www.cisco.com/assets/wsx_xsd/B2BEST/B2BQuoteBod.xsd",
                                    version = "2.0"
                                },
                                PartProperties = new OAGI2.Property[]{new OAGI2.Property()
                                {
                                    name = "Description",
                                    Value = "Quote service test message"
                                },new OAGI2.Property()
                                {
                                    name = "MimeType",
                                    Value = "application/xml"
                                } }
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Reads the first "Install Site" party, its first location and that location's first
        /// address. Returns null when parties is null, when any step is missing, or when the
        /// address has no non-empty country code. Empty city, street and zip become null, but the
        /// state is copied as is. LocationType is always InstallType. Both the quote header and
        /// each line use this.
        /// </summary>
        public static CCWLocation? ParseCCWLocation(IEnumerable<OAGI2.PartyType> parties)
        {
            OAGI2.AddressType? address = null;
            var filteredParties = parties?.FirstOrDefault(cur => cur.role == "Install Site");
            if (filteredParties != null && filteredParties.Location != null)
            {
                var curLocation = filteredParties.Location.FirstOrDefault();
                if (curLocation != null && curLocation.Address != null)
                {
                    address = curLocation.Address.FirstOrDefault();
                }
            }

            if (address == null || address.CountryCode == null || string.IsNullOrEmpty(address.CountryCode.Value))
            {
                return null;
            }

            return new CCWLocation()
            {
                LocationType = CCWLocationType.InstallType,
                CountryCode = address.CountryCode.Value,
                StateOrProvince = address.CountrySubDivisionCode != null && address.CountrySubDivisionCode.FirstOrDefault() != null ? address.CountrySubDivisionCode.FirstOrDefault()!.Value : null,
                City = address.CityName != null && !string.IsNullOrEmpty(address.CityName.Value) ? address.CityName.Value : null,
                Street1 = address.AddressLine != null && address.AddressLine.FirstOrDefault() != null && address.AddressLine.FirstOrDefault()!.Value != null ? address.AddressLine.FirstOrDefault()!.Value : null,
                ZipCode = address.PostalCode != null && address.PostalCode.Value != null ? address.PostalCode.Value : null,
            };
        }

        /// <summary>
        /// Makes two passes over the lines. The first pass gives each line that has a LineNumberID
        /// a 1-based position; the second calls Create with that map, and lines Create rejects are
        /// dropped. Returns null when there are no lines or none has an ID.
        /// </summary>
        public static List<ConfigItem>? FillLIneList(OAGI2.QuoteType quote)
        {
            Dictionary<string, decimal> map = new Dictionary<string, decimal>();
            if (quote.QuoteLine == null)
            {
                return null;
            }
            decimal counter = 1;
            foreach (var line in quote.QuoteLine)
            {
                if (line != null && line.LineNumberID != null)
                {
                    // A repeated ID overwrites its earlier position, and the counter still
                    // advances. Example: IDs "10", "20", "10" give "10" → 3 and "20" → 2, so both
                    // "10" lines come back with curID 3.
                    map[line.LineNumberID.Value] = counter;
                    ++counter;
                }
            }
            if (map.Count == 0)
            {
                return null;
            }
            List<ConfigItem> retList = new List<ConfigItem>();
            foreach (var line in quote.QuoteLine)
            {
                var configItem = Create(line, map);
                if (configItem != null)
                {
                    retList.Add(configItem);
                }
            }
            return retList;
        }

        /// <summary>
        /// Copies an acknowledgement into the response. The whole body is in a try whose catch
        /// ignores exceptions, so an error part way through leaves the fields already set and skips
        /// the rest; a null DataArea or Quote list also ends up there. Each header date has its own
        /// try, so a bad date does not stop the other fields. Lines are mapped and created as in
        /// FillLIneList.
        /// </summary>
        public static void FillGetEstimateResponse(OAGI2.AcknowledgeQuoteType aq, Services.GetConfigSetServiceResponse ret)
        {
            try
            {
                OAGI2.QuoteType quote = aq.DataArea.Quote[0];
                if (quote == null)
                {
                    return;
                }
                if (quote.QuoteHeader != null)
                {
                    ret.Name = GetConfigSetName(quote);
                    ret.InstallLocation = ParseCCWLocation(quote.QuoteHeader.Party);
                    try
                    {
                        if (!string.IsNullOrEmpty(quote.QuoteHeader.LastModificationDateTime))
                        {
                            ret.LastModificationDateTime = OAGIRequestHelper.ParseDateTime(quote.QuoteHeader.LastModificationDateTime);
                        }
                    }
                    catch
                    {
                    }

                    try
                    {
                        if (!string.IsNullOrEmpty(quote.QuoteHeader.DocumentDateTime))
                        {
                            ret.DocumentDateTime = OAGIRequestHelper.ParseDateTime(quote.QuoteHeader.DocumentDateTime);
                        }
                    }
                    catch
                    {
                    }
                }
                ret.CreatedBy = GetEstimateOwner(quote);
                ret.LastModifiedBy = GetLastModifyBy(quote);
                ret.ConfigurationSetStatus = ParseStatus(quote);
                // PriceListInfo is set only when a short name is found; its description may still
                // be null.
                var plShort = GetPLShortName(quote);
                if (plShort != null)
                {
                    ret.PriceListInfo = new PriceListInfo()
                    {
                        ShortDescription = plShort,
                        Description = GetPLDescription(quote)
                    };
                }
                // The end customer name is the first preferred name of the first person of the
                // first contact of the first "End Customer" party, trimmed; any missing link gives
                // null.
                ret.EndCustomerName = quote.QuoteHeader?.Party?.FirstOrDefault(cur => cur.role == "End Customer")?.Contact?.FirstOrDefault()?.PersonName?.FirstOrDefault()?.PreferredName?.FirstOrDefault()?.Value?.Trim();
                Dictionary<string, decimal> map = new Dictionary<string, decimal>();
                // With no lines at all, an error can come only from the header's first message.
                if (quote.QuoteLine == null)
                {
                    ParseMessage(ret, quote.QuoteHeader?.Message?.FirstOrDefault());
                    return;
                }
                decimal counter = 1;
                foreach (var line in quote.QuoteLine)
                {
                    if (line != null && line.LineNumberID != null)
                    {
                        map[line.LineNumberID.Value] = counter;
                        ++counter;
                    }
                }
                // Lines exist but none has an ID: no items are added, and the first line's first
                // message is checked for an error instead.
                if (map.Count == 0)
                {
                    var firstLine = quote.QuoteLine.FirstOrDefault();
                    if (firstLine == null)
                    {
                        return;
                    }
                    if (firstLine.Message == null)
                    {
                        return;
                    }
                    var info = firstLine.Message.FirstOrDefault();
                    ParseMessage(ret, info);
                    return;
                }
                foreach (var line in quote.QuoteLine)
                {
                    var configItem = Create(line, map);
                    if (configItem != null)
                    {
                        // Items are appended in quote order; lines that Create rejects are
                        // skipped.
                        ret.AddLast(configItem);
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Acts only on error messages: the first ValueText of the first extension must be
        /// "MessageSeverity" with the value "ERROR". Then ErrorMessage is the first description.
        /// The failure status comes from the first ID: "ES012" and "ES021" map to the two named
        /// statuses, and any other value, null included, maps to Unknown. With no ID array the
        /// status is left unchanged.
        /// </summary>
        private static void ParseMessage(Services.GetConfigSetServiceResponse ret, OAGI2.MessageType? msg)
        {
            if (msg == null)
            {
                return;
            }
            if (msg.Extension != null &&
                msg.Extension.Count() > 0 &&
                msg.Extension[0] != null &&
                msg.Extension[0].ValueText != null &&
                msg.Extension[0].ValueText.Count() > 0 &&
                msg.Extension[0].ValueText[0] != null &&
                msg.Extension[0].ValueText[0].typeCode == "MessageSeverity" &&
                msg.Extension[0].ValueText[0].Value == "ERROR" &&
                msg.Description[0] != null)
            {
                ret.ErrorMessage = msg.Description[0].Value;
                string? status = msg.ID?.FirstOrDefault()?.Value;

                if (msg.ID != null)
                {
                    if (status != null && status == "ES012")
                    {
                        ret.EnityFailureStatus = Services.EnityFailureStatusType.EntityNonAccessibleError;
                    }
                    else if (status != null && status == "ES021")
                    {
                        ret.EnityFailureStatus = Services.EnityFailureStatusType.EntityMissingError;
                    }
                    else
                    {
                        ret.EnityFailureStatus = Services.EnityFailureStatusType.Unknown;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first "PriceListShortName" ID in the first header extension. A missing
        /// header, extension or ID array throws inside the try and gives null.
        /// </summary>
        public static string? GetPLShortName(OAGI2.QuoteType quote)
        {
            try {
                return quote.QuoteHeader.Extension[0].ID.Where(cur => cur.typeCode == "PriceListShortName").Select(cur => cur.Value).FirstOrDefault();
            }
            catch
            {
                return null;
            }
        }
        public static string? GetPLDescription(OAGI2.QuoteType quote)
        {
            try
            {
                return quote.QuoteHeader.Extension[0].ID.Where(cur => cur.typeCode == "PriceListDescription").Select(cur => cur.Value).FirstOrDefault();
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Rebuilds one ConfigItem from a quote line. Returns null when the line, its LineNumberID,
        /// its map entry, Item, the first Specification, the first Property or Item.ID is missing.
        /// curID is the mapped position, while ServerID and ServerParentID keep the raw strings
        /// from the document.
        /// </summary>
        public static ConfigItem? Create(OAGI2.QuoteLineType line, Dictionary<string, decimal> map)
        {
            if (line == null)
            {
                return null;
            }
            if (line.LineNumberID == null)
            {
                return null;
            }
            decimal thisId;
            decimal parentId = 0;
            if (!map.TryGetValue(line.LineNumberID.Value, out thisId))
            {
                return null;
            }
            var item = line.Item;
            if (item == null)
            {
                return null;
            }
            var spec = item.Specification?.FirstOrDefault();
            if (spec == null)
            {
                return null;
            }
            var prop = spec.Property?.FirstOrDefault();
            if (prop == null)
            {
                return null;
            }
            var parentNode = prop.ParentID;
            if (parentNode != null)
            {
                // A parent ID absent from the map leaves parentId at 0, so that line is treated as
                // a root.
                if (!map.TryGetValue(parentNode.Value, out parentId))
                {
                    parentId = 0;
                }
            }
            var result = new ConfigItem { curID = thisId, ParentID = parentId };
            if (line != null && line.AmountDiscount != null && line.AmountDiscount.Percentage != null)
            {
                result.DiscountPercent = line.AmountDiscount.Percentage.Value;
            }
            // CCWLineNumber is set only when the property's NameValue is named "CCWLineNumber".
            if (prop.NameValue != null && prop.NameValue.name == "CCWLineNumber")
            {
                result.CCWLineNumber = new CCWLineNumberType() { Source = CCWLineNumberType.SourceType.ESTIMATE_TYPE, Value = prop.NameValue.Value };
            }
            result.ServerID = new CCWLineNumberType() { Source = CCWLineNumberType.SourceType.ESTIMATE_TYPE, Value = line.LineNumberID.Value };
            result.ServerParentID = new CCWLineNumberType() { Source = CCWLineNumberType.SourceType.ESTIMATE_TYPE, Value = parentNode?.Value};
            var id = item.ID;
            if (id == null)
            {
                return null;
            }
            result.PartNumber = id.Value;
            if (line.Note != null)
            {
                var opt = line.Note.FirstOrDefault();
                if (opt != null)
                {
                    result.Note = opt.Value;


                }
            }

            // The product type is decided in stages, and later stages override earlier ones. ATO
            // is the default, then the classification ItemType, then property entries (SYSTEM,
            // bundle), then the NONCONFIGURABLE rule, and finally XAAS data, which replaces
            // everything.
            result.ProductType = ProductType.ATO;

            string? unkownType = null;

            if (item.Classification != null)
            {
                var classification = item.Classification.FirstOrDefault();
                if (classification != null && classification.Extension != null)
                {
                    var extension = classification.Extension.FirstOrDefault();
                    if (extension != null && extension.ValueText != null)
                    {
                        var extensionField = extension.ValueText.Where(cur => cur.typeCode == "ItemType").FirstOrDefault();
                        if (extensionField != null)
                        {
                            if (extensionField.Value == "SERVICE")
                            {
                                result.ProductType = ProductType.SERVICE;
                            }
                            else if (extensionField.Value == "SUBSCRIPTION")
                            {
                                result.ProductType = ProductType.SUBSCRIPTION;
                            }
                            else
                            {
                                // Any other ItemType value is kept only for the NONCONFIGURABLE
                                // check further down.
                                unkownType = extensionField.Value;
                            }
                        }
                    }
                }
            }

            // Qty is the first quantity of the first item extension, the place CreateQuoteLine
            // writes it.
            var quantities = item.Extension != null && item.Extension.Count() > 0 && item.Extension[0] != null ? item.Extension[0].Quantity : null;
            if (quantities != null)
            {
                var quantity = quantities.FirstOrDefault();
                if (quantity != null)
                {
                    result.Qty = quantity.Value;

                }
            }
            // A ServiceLevelDescription found here sets Description, but a non-empty item
            // Description replaces it just below.
            if (item.Extension != null)
            {
                var firstExt = item.Extension.FirstOrDefault();
                if (firstExt != null && firstExt.ValueText != null)
                {
                    foreach (var cur in firstExt.ValueText)
                    {
                        if (cur.typeCode == "ServiceType" && cur.Value == "SECONDARYSERVICE")
                        {
                            result.IsSecondaryService = true;
                        }
                        if (cur.typeCode == "ServiceLevelName")
                        {
                            result.ServiceLevelCode = cur.Value;
                        }
                        if (cur.typeCode == "ServiceLevelDescription")
                        {
                            result.Description = cur.Value;
                        }
                    }
                }
            }

            var description = item?.Description?.FirstOrDefault()?.Value;
            if (! string.IsNullOrEmpty(description))
            {
                result.Description = description;
            }

            if (prop.Extension != null)
            {
                var propExt = prop.Extension.FirstOrDefault();
                if (propExt != null && propExt.ValueText != null)
                {
                    // Entries are applied in order, so a later one can change the product type.
                    // For example "SYSTEM" followed by BundleIndicator "Y" gives BUNDLE, while
                    // IsSystemSelected stays true.
                    foreach (var cur in propExt.ValueText)
                    {
                        if (cur.typeCode == "ConfigurationPath")
                        {
                            result.ConfigPath = cur.Value;
                        }
                        if (cur.typeCode == "ConfigurationSelectCode" && cur.Value == "SYSTEM")
                        {
                            result.ProductType = ProductType.Included;
                            result.IsSystemSelected = true;
                        }
                        if (cur.typeCode == "bundleflag" && cur.Value == "true")
                        {
                            result.ProductType = ProductType.BUNDLE;
                        }

                        if (cur.typeCode == "BundleIndicator" && cur.Value == "Y")
                        {
                            result.ProductType = ProductType.BUNDLE;
                        }

                        // SpecialFlags is created for any Redundancy entry, even one with no
                        // value. Since GetOpenFieldValueTypeArr always writes that entry, lines
                        // carrying it come back with non-null SpecialFlags.
                        if (cur.typeCode == "Redundancy")
                        {
                            if (result.SpecialFlags == null)
                            {
                                result.SpecialFlags = new SpecialFlags();
                            }
                            if (cur.Value == "REDUNDANT")
                            {
                                result.SpecialFlags.Redundant = true;
                            }
                            if (cur.Value == "SELECTED")
                            {
                                result.SpecialFlags.HasRedundancy = true;
                            }
                        }

                        if (cur.typeCode == "Default" && cur.Value == "true")
                        {
                            if (result.SpecialFlags == null)
                            {
                                result.SpecialFlags = new SpecialFlags();
                            }
                            result.SpecialFlags.Defaulted = true;
                        }

                        if (cur.typeCode == "ServiceType" && cur.Value == "SECONDARYSERVICE")
                        {
                            result.IsSecondaryService = true;
                        }
                        if (cur.typeCode == "ServiceLevelName")
                        {
                            result.ServiceLevelCode = cur.Value;
                        }
                    }
                }

            }

            // An item with a service level, no SERVICE or SUBSCRIPTION type yet, and ItemType
            // "NONCONFIGURABLE" is treated as SERVICE.
            if (!string.IsNullOrEmpty(result.ServiceLevelCode) && result.ProductType != ProductType.SERVICE && result.ProductType != ProductType.SUBSCRIPTION && unkownType == "NONCONFIGURABLE")
            {
                result.ProductType = ProductType.SERVICE;
            }

            // Effectivity is read only on a best-effort basis: an exception anywhere here leaves
            // the duration and date range as they were at that point.
            try
            {
                var effectivity = prop.Effectivity != null ?prop.Effectivity.FirstOrDefault():null;
                if (effectivity != null) {
                    var duration = effectivity.EffectiveTimePeriod != null ? effectivity.EffectiveTimePeriod.FirstOrDefault():null;
                    if (duration != null)
                    {
                        string? durationString = duration.Duration;
                        // The duration is read only when a service level code is present. Years
                        // defaults to 1, and the digits between the first 'Y' and the first 'M'
                        // are taken as a total month count. "P0Y18M0DT0H0M" gives 18, so 1 year 6
                        // months; "P2Y3M0DT0H0M" gives 0 years 3 months, because digits before 'Y'
                        // are ignored. With no 'M', Substring throws, so the outer catch skips the
                        // dates too.
                        if (!string.IsNullOrEmpty(result.ServiceLevelCode))
                        {
                            result.SericeDurationYears = 1;
                            int fMonths = 0;
                            if (int.TryParse(durationString.Substring(durationString.IndexOf('Y') + 1, durationString.IndexOf('M') - durationString.IndexOf('Y') - 1), out fMonths))
                            {
                                result.SericeDurationYears = fMonths / 12;
                                result.ServiceDurationMonth = fMonths % 12;
                            }
                            else
                            {
                                double fMonDouble;
                                // Tries decimal text as a fallback: "18.0" gives 18, and
                                // Convert.ToInt32 rounds ties to even, so "1.5" gives 2. If that
                                // conversion overflows, fMonths keeps the 0 left by the failed
                                // int.TryParse, giving 0 years 0 months.
                                if (double.TryParse(durationString.Substring(durationString.IndexOf('Y') + 1, durationString.IndexOf('M') - durationString.IndexOf('Y') - 1), out fMonDouble))
                                {
                                    try
                                    {
                                        fMonths = Convert.ToInt32(fMonDouble);
                                    }
                                    catch
                                    {

                                    }
                                    result.SericeDurationYears = fMonths / 12;
                                    result.ServiceDurationMonth = fMonths % 12;
                                }
                            }
                        }
                        // A DateRange is assigned only when a start date parses. The end date is
                        // attached, and marked supported, only when it parses as well.
                        try {
                            if (!string.IsNullOrEmpty(duration.StartDateTime))
                            {
                                var range = new DateRangeInfo() { StartDate = OAGIRequestHelper.ParseDateTime(duration.StartDateTime) };
                                if (!string.IsNullOrEmpty(duration.EndDateTime))
                                {
                                    try
                                    {
                                        range.EndDate = OAGIRequestHelper.ParseDateTime(duration.EndDateTime);
                                        range.EndDateSupported = true;
                                    }
                                    catch
                                    {

                                    }
                                }
                                result.DateRange = range;
                                if (result.SericeDurationYears == 0 && result.ServiceDurationMonth == 0 && range.EndDateSupported && range.EndDate > range.StartDate)
                                {
                                    result.ServiceDurationMonth = 1;//to make validation happy, quickly. real value should be parsed from the end date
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
            if (result != null)
            {
                // XAAS data overrides any earlier product type. A root with no install site but a
                // Service To country gets a location holding only that country code.
                result.InstallLocation = ParseCCWLocation(line.Party);
                result.XAASInfo = ParseXAASInfoType(line, prop);
                if (result.XAASInfo != null)
                {
                    result.ProductType = result.ParentID == 0 ? ProductType.UsageServiceRootItem : ProductType.UsageServiceChild;
                }
                if (result.InstallLocation == null && result.ParentID == 0)
                {
                    if (!string.IsNullOrEmpty(result.XAASInfo?.ServiceToCountry))
                    {
                        result.InstallLocation = new CCWLocation() { CountryCode = result.XAASInfo?.ServiceToCountry };
                    }
                }
                // GroupName comes from the first line extension, the place GetValueTextType writes
                // it.
                result.GroupName = line?.Extension?.FirstOrDefault()?.ValueText?.FirstOrDefault(cur => cur.typeCode == "GroupName")?.Value;
            }

            // DurationPrice is ExtendedPrice divided by Qty, for example 1200 / 12 = 100. It
            // applies only to SERVICE or SUBSCRIPTION items, or to XAAS items with a ChargeType,
            // and only when Qty is positive. XAAS items already carry a usage type here, so they
            // qualify only through ChargeType.
            if (line.ExtendedAmount != null )
            {
                result.ExtendedPrice = line.ExtendedAmount.Value;
                if (result.ProductType == ProductType.SERVICE || result.ProductType == ProductType.SUBSCRIPTION || (result.XAASInfo != null && !string.IsNullOrEmpty(result.XAASInfo.ChargeType)))
                {
                    if (result.Qty > 0)
                    {
                        result.DurationPrice = result.ExtendedPrice / result.Qty;
                    }
                }
            }

            // Only the amount is read back; the currency code on the unit amount is ignored.
            if (line.UnitPrice?.UnitAmount != null )
            {
                result.Price = line.UnitPrice.UnitAmount.Value;
            }
            return result;
        }

        /// <summary>
        /// Returns the first Number entry with the given type code, or null when the array is
        /// missing or nothing matches.
        /// </summary>
        static decimal? GetNamedValue(OAGI2.OpenUserAreaType ext, string key)
        {
            var opt = ext.Number?.FirstOrDefault(cur => cur.typeCode == key);
            return opt == null ? null : (decimal?)opt.Value;
        }

        /// <summary>
        /// Returns the first ValueText entry's value for the type code, or null when the array is
        /// missing or nothing matches.
        /// </summary>
        static string? GetTextValue(OAGI2.OpenUserAreaType ext, string key)
        {
            var opt = ext.ValueText?.FirstOrDefault(cur => cur.typeCode == key);
            return opt == null ? null : opt.Value;
        }

        /// <summary>
        /// Returns the first DateTime entry's text for the type code, or null when the array is
        /// missing or nothing matches.
        /// </summary>
        static string? GetDateTimeValue(OAGI2.OpenUserAreaType ext, string key)
        {
            var opt = ext.DateTime?.FirstOrDefault(cur => cur.typeCode == key);
            return opt == null ? null : opt.Value;
        }

        /// <summary>
        /// Returns XAAS data only when the first line extension has an "AdditionalItemInfo" entry
        /// with the value "XAAS"; otherwise null, and Create keeps the non-XAAS product type. Terms
        /// is created only when some term is present.
        /// </summary>
        private static XAASInfoType? ParseXAASInfoType(OAGI2.QuoteLineType line, OAGI2.PropertyType? propType)
        {
            var qt = line.Extension?.FirstOrDefault();
            if(qt == null)
            {
                return null;
            }
            var fl = qt.ValueText?.FirstOrDefault(cur => cur.typeCode == "AdditionalItemInfo" && cur.Value == "XAAS");
            if(fl == null)
            {
                return null;
            }

            var ret = new XAASInfoType();
            var startDate = GetDateTimeValue(qt, "RequestedStartDate");
            if(!string.IsNullOrEmpty(startDate))
            {
                var parsedStartDate = OAGIRequestHelper.ParseDateTime(startDate);
                if (ret.Terms == null)
                {
                    ret.Terms = new XAASTerms();
                }
                ret.Terms.RequestedStartDate = new DateTime(parsedStartDate.Year, parsedStartDate.Month,parsedStartDate.Day); //removes time part
            }
            var endDate = GetDateTimeValue(qt, "XaasEndDate");
            if (!string.IsNullOrEmpty(endDate))
            {
                var parsedEndDate = OAGIRequestHelper.ParseDateTime(endDate);
                if (ret.Terms == null)
                {
                    ret.Terms = new XAASTerms();
                }
                ret.Terms.RequestedEndDate = new DateTime(parsedEndDate.Year, parsedEndDate.Month, parsedEndDate.Day);
            }

            var initTerm = GetNamedValue(qt, "InitialTerm");
            if (initTerm != null)
            {
                if (ret.Terms == null)
                {
                    ret.Terms = new XAASTerms();
                }
                ret.Terms.InitialTerm = initTerm.Value;
            }
            var useTerm = GetNamedValue(qt, "AutoRenewalTerm");
            if (useTerm != null)
            {
                if (ret.Terms == null)
                {
                    ret.Terms = new XAASTerms();
                }
                // Convert.ToInt32 rounds the decimal to the nearest integer, ties to even, so 12.5
                // becomes 12.
                ret.Terms.AutoRenewalTerm =Convert.ToInt32(useTerm);
            }
            var model = GetTextValue(qt, "BillingModel");
            if (!string.IsNullOrEmpty(model))
            {
                if(ret.Terms == null)
                {
                    ret.Terms = new XAASTerms();
                }
                ret.Terms.BillingModel = model;
            }

            // The country is taken from the first address of the first location of the first
            // "Service To" party, matching CreateQuoteLine.
            ret.ServiceToCountry = line?.Party?.FirstOrDefault(cur => cur.role == "Service To")?.Location?.FirstOrDefault()?.Address?.FirstOrDefault()?.CountryCode?.Value;

            ret.ChargeType =  GetTextValue(qt, "ChargeType");
            ret.UnitOfMeasurement = GetTextValue(qt, "UnitOfMeasurement");
            // The transaction reference is kept only when an earlier step created Terms; a line
            // whose only term is that reference comes back with Terms null.
            if (ret.Terms != null)
            {
                ret.Terms.TransactionReferenceId = GetTextValue(qt, "TransactionReferenceId");
            }
            // Only "USERDEFAULT" and "USEREXPAND" set a flag; "SYSTEM", "USER" or a missing code
            // leave both false.
            var cfgType = propType?.Extension?.FirstOrDefault()?.ValueText?.FirstOrDefault(cur => cur.typeCode == "ConfigurationSelectCode")?.Value;
            ret.IsDefaulted = cfgType == "USERDEFAULT";
            ret.IsExpanded = cfgType == "USEREXPAND";

            return ret;
        }



        #region GetConfigSetList
        /// <summary>
        /// Builds the list request. The application area is fixed literals plus an "Estimate" code
        /// extension, and maxItems defaults to "999" when no maximum is given.
        /// </summary>
        public static OAGI2.GetQuoteType GenerateEstimateListRequest(Services.GetConfigsetListRequest configSetRequestParam)
        {
            return new OAGI2.GetQuoteType()
            {
                ApplicationArea = new OAGI2.ApplicationAreaType()
                {
                    Sender = new OAGI2.SenderType()
                    {
                        LogicalID = new OAGI2.IDType() { schemeAgencyID = "Cisco", Value = "string" },
                        ComponentID = new OAGI2.IDType() { schemeAgencyID = "Cisco", Value = "B2B-3.0" },
                        ReferenceID = new OAGI2.IDType() { schemeAgencyID = "Cisco", Value = "string" },
                    },
                    Receiver = new OAGI2.ReceiverType[] { new OAGI2.ReceiverType() { LogicalID = new OAGI2.IDType() { schemeAgencyID = "Cisco", Value = "string" }, ComponentID = new OAGI2.IDType() { schemeAgencyID = "Cisco", Value = "string" } } },
                    CreationDateTime = "token",
                    BODID = new OAGI2.IDType() { schemeAgencyID = "Cisco", Value = "string" },
                    Extension = new OAGI2.ApplicationAreaExtensionType[]
                    {
                        new OAGI2.ApplicationAreaExtensionType(){  Code =  new OAGI2.OpenCodeType[] {new OAGI2.OpenCodeType() { Value = "Estimate", typeCode = "Estimate" } } }
                    }
                },
                DataArea = new OAGI2.GetQuoteDataAreaType()
                {
                    Get = new OAGI2.GetType()
                    {
                        maxItems = configSetRequestParam.MaxNumberOfItems == null ? "999" : configSetRequestParam.MaxNumberOfItems.Value.ToString(),
                        Expression = GenerateExpressionType(configSetRequestParam)
                    }
                }
            };
        }

        /// <summary>
        /// FromDate, ToDate and SortBy are always sent, the dates possibly with null values, and
        /// SortBy is always LAST_MODIFIED. StartIndex is sent only when greater than 0, so both
        /// null and 0 leave it out.
        /// </summary>
        private static OAGI2.ExpressionType[] GenerateExpressionType(Services.GetConfigsetListRequest configSetRequestParam)
        {
            List<OAGI2.ExpressionType> retList = new List<OAGI2.ExpressionType>();


            retList.Add(new OAGI2.ExpressionType() { expressionLanguage = "FromDate", Value = configSetRequestParam.FromToString });
            retList.Add(new OAGI2.ExpressionType() { expressionLanguage = "ToDate", Value = configSetRequestParam.ToToString });
            retList.Add(new OAGI2.ExpressionType() { expressionLanguage = "SortBy", Value = "LAST_MODIFIED" });
            if (configSetRequestParam.StartIndex != null && configSetRequestParam.StartIndex.Value > 0)
            {
                retList.Add(new OAGI2.ExpressionType() { expressionLanguage = "StartIndex", Value = configSetRequestParam.StartIndex.Value.ToString() });
            }
            return retList.ToArray();
        }
        #endregion
        #region Fill and query for GetConfigSetListRequest
        /// <summary>
        /// Returns the first ID of the first contact of the first "EstimateOwner" party. A missing
        /// link throws inside the try and ends as null.
        /// </summary>
        private static string? GetEstimateOwner(OAGI2.QuoteType qoute)
        {
            try
            {
                var owner = qoute.QuoteHeader.Party.Where(cur => cur.role == "EstimateOwner").FirstOrDefault();
                if (owner == null)
                {
                    return null;
                }
                return owner.Contact[0].ID[0].Value;
            }
            catch
            {

            }
            return null;
        }
        /// <summary>
        /// Same lookup for the "LastModifiedBy" party, done with null-conditional access instead of
        /// relying on the catch.
        /// </summary>
        private static string? GetLastModifyBy(OAGI2.QuoteType qoute)
        {
            try
            {
                var owner = qoute?.QuoteHeader?.Party?.Where(cur => cur.role == "LastModifiedBy")?.FirstOrDefault();
                if (owner == null)
                {
                    return null;
                }
                return owner?.Contact?.FirstOrDefault()?.ID?.FirstOrDefault()?.Value;
            }
            catch
            {

            }
            return null;
        }


        /// <summary>
        /// Parses the first status's Code value as a ConfigSetStatus name, using its first Reason
        /// when Code is null. Enum.Parse is case-sensitive here and also accepts numeric text. A
        /// missing part or unmatched text gives UNKNOWN.
        /// </summary>
        private static Services.ConfigSetStatus ParseStatus(OAGI2.QuoteType qoute)
        {
            try
            {
                if (qoute.QuoteHeader.Status[0].Code == null)
                {
                    return (Services.ConfigSetStatus)Enum.Parse(typeof(Services.ConfigSetStatus), qoute.QuoteHeader.Status[0].Reason[0].Value);
                }
                return (Services.ConfigSetStatus)Enum.Parse(typeof(Services.ConfigSetStatus), qoute.QuoteHeader.Status[0].Code.Value);
            }
            catch
            {
                return Services.ConfigSetStatus.UNKNOWN;
            }
        }

        /// <summary>
        /// Returns the first "Estimate Name" value from the first header extension, or null when
        /// any link is missing.
        /// </summary>
        public static string? GetConfigSetName(OAGI2.QuoteType quote)
        {
            try
            {
                return quote.QuoteHeader.Extension[0].ValueText.Where(cur => cur.typeCode == "Estimate Name").Select(cur => cur.Value).FirstOrDefault();
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Same lookup for the "AccessKey" value.
        /// </summary>
        public static string? GetAccessKey(OAGI2.QuoteType quote)
        {
            try
            {
                return quote.QuoteHeader.Extension[0].ValueText.Where(cur => cur.typeCode == "AccessKey").Select(cur => cur.Value).FirstOrDefault();
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Uses DateTime.Parse with the current culture, unlike FillGetEstimateResponse, which uses
        /// OAGIRequestHelper.ParseDateTime. A missing or unparsable value gives DateTime.MinValue.
        /// </summary>
        private static DateTime GetLastModify(OAGI2.QuoteType quote)
        {
            try
            {
                return DateTime.Parse(quote.QuoteHeader.LastModificationDateTime);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }
        /// <summary>
        /// Same as GetLastModify, for DocumentDateTime.
        /// </summary>
        private static DateTime GetCreateTime(OAGI2.QuoteType quote)
        {
            try
            {
                return DateTime.Parse(quote.QuoteHeader.DocumentDateTime);
            }
            catch
            {
                return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Same lookup as GetPLShortName, used when filling the list.
        /// </summary>
        private static string? PriceListInfo(OAGI2.QuoteType quote)
        {
            try
            {
                return quote.QuoteHeader.Extension[0].ID.Where(cur => cur.typeCode == "PriceListShortName").Select(cur => cur.Value).FirstOrDefault();
            }
            catch
            {
                return null;
            }
        }
        
        /// <summary>
        /// Same lookup as GetPLDescription, used when filling the list.
        /// </summary>
        private static string? PriceListDescr(OAGI2.QuoteType quote)
        {
            try
            {
                return quote.QuoteHeader.Extension[0].ID.Where(cur => cur.typeCode == "PriceListDescription").Select(cur => cur.Value).FirstOrDefault();
            }
            catch
            {
                return null;
            }
        }



        /// <summary>
        /// Adds one list item per quote that has a header ID and skips quotes without one.
        /// types.DataArea.Quote is read with no guard, but each field helper returns null, MinValue
        /// or UNKNOWN instead of throwing.
        /// </summary>
        public static void Fill(Services.GetConfigsetListResponse resp, OAGI2.ShowQuoteType types)
        {
            foreach (var type in types.DataArea.Quote.Where(cur => cur?.QuoteHeader?.ID != null))
            {
                resp.Add(new Services.ConfigsetListResponseItem()
                {
                    ConfigurationSetID = type.QuoteHeader.ID.Value,
                    ConfigurationSetName = GetConfigSetName(type),
                    LastModificationDateTime = GetLastModify(type),
                    CreateDateTime = GetCreateTime(type),
                    ConfigurationSetStatus = ParseStatus(type),
                    CreatedBy = GetEstimateOwner(type),
                    PriceList = PriceListInfo(type),
                    PriceListDescription = PriceListDescr(type)
                });
            }
        }
        #endregion

        #region Share / Generate Share Request
        /// <summary>
        /// Builds one header extension per share item; null Items gives an empty extension array.
        /// The ID is typed "ccoid" or "emailid" by ShareType, and any other share type leaves it
        /// null. Name is an empty element, and the untyped ValueText holds "RW" or "RO" from
        /// IsWritable.
        /// </summary>
        public static OAGI2.ProcessQuoteType GenerateShareRequest(Services.ShareEstimateRequest request)
        {
            List<OAGI2.QuoteHeaderExtensionType> extensionTypes = new List<OAGI2.QuoteHeaderExtensionType>();
            if (request.Items != null)
            {
                foreach (var cur in request.Items)
                {
                    var e = new OAGI2.QuoteHeaderExtensionType();
                    if (cur.ShareType == Services.ShareEstimateRequestItem.ShareTypeEnum.CCOID)
                    {
                        e.ID = new OAGI2.OpenIDType[] { new OAGI2.OpenIDType() { typeCode = "ccoid", Value = cur.Value } };
                    }
                    if (cur.ShareType == Services.ShareEstimateRequestItem.ShareTypeEnum.EMAIL)
                    {
                        e.ID = new OAGI2.OpenIDType[] { new OAGI2.OpenIDType() { typeCode = "emailid", Value = cur.Value } };
                    }
                    e.Name = new OAGI2.OpenNameType[] { new OAGI2.OpenNameType() };
                    e.ValueText = new OAGI2.OpenFieldValueType[] { new OAGI2.OpenFieldValueType() { Value = cur.IsWritable ? "RW" : "RO" } };
                    extensionTypes.Add(e);
                }
            }

            return new OAGI2.ProcessQuoteType()
            {
                ApplicationArea = CreateApplicationArea(),
                DataArea = new OAGI2.QuoteType[] {
                    new OAGI2.QuoteType()
                    {
                        QuoteHeader = new OAGI2.QuoteHeaderType() {
                            ID = new OAGI2.OpenIDType() { typeCode = "Estimate ID", Value = request.EstimateID },
                            Extension =  extensionTypes.ToArray()
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Leaves ErrorMsg unchanged on success. Success means the first Reason of the first
        /// ResponseCriteria's ChangeStatus equals "Success", compared after ToUpper, so case is
        /// ignored.
        /// </summary>
        static public void ParseShareStatus(ShareConfigSetObjectResponse resp, OAGI2.AcknowledgeQuoteType ret)
        {
            if (
                ret.DataArea != null &&
                ret.DataArea.Acknowledge != null &&
                ret.DataArea.Acknowledge.ResponseCriteria != null &&
                ret.DataArea.Acknowledge.ResponseCriteria.Count() > 0 &&
                ret.DataArea.Acknowledge.ResponseCriteria[0] != null &&
                ret.DataArea.Acknowledge.ResponseCriteria[0].ChangeStatus != null &&
                ret.DataArea.Acknowledge.ResponseCriteria[0].ChangeStatus.Reason != null &&
                ret.DataArea.Acknowledge.ResponseCriteria[0].ChangeStatus.Reason.Count() > 0 &&
                ret.DataArea.Acknowledge.ResponseCriteria[0].ChangeStatus.Reason[0] != null &&
                ret.DataArea.Acknowledge.ResponseCriteria[0].ChangeStatus.Reason[0].Value != null &&
                ret.DataArea.Acknowledge.ResponseCriteria[0].ChangeStatus.Reason[0].Value.ToUpper() == "Success".ToUpper())
            {
                return;
            }

            // On failure the error text is taken from the first header message: first its
            // extension's "Value" entry, then its first description.
            if (ret.DataArea != null &&
                ret.DataArea.Quote != null &&
                ret.DataArea.Quote.Count() > 0 &&
                ret.DataArea.Quote[0] != null &&
                ret.DataArea.Quote[0].QuoteHeader != null &&
                ret.DataArea.Quote[0].QuoteHeader.Message != null &&
                ret.DataArea.Quote[0].QuoteHeader.Message.Count() > 0 &&
                ret.DataArea.Quote[0].QuoteHeader.Message[0] != null
                )
            {
                if (ret.DataArea.Quote[0].QuoteHeader.Message[0].Extension != null &&
                    ret.DataArea.Quote[0].QuoteHeader.Message[0].Extension.Count() > 0 &&
                    ret.DataArea.Quote[0].QuoteHeader.Message[0].Extension[0] != null &&
                    ret.DataArea.Quote[0].QuoteHeader.Message[0].Extension[0].ValueText != null)
                {
                    var retMsg = ret.DataArea.Quote[0].QuoteHeader.Message[0].Extension[0].ValueText.Where(cur => cur.typeCode == "Value").FirstOrDefault();
                    if(retMsg != null)
                    {
                        resp.ErrorMsg = retMsg.Value;
                        return;
                    }
                }
                if (ret.DataArea.Quote[0].QuoteHeader.Message[0].Description != null &&
                    ret.DataArea.Quote[0].QuoteHeader.Message[0].Description.Count() > 0 &&
                    ret.DataArea.Quote[0].QuoteHeader.Message[0].Description[0] != null &&
                    ret.DataArea.Quote[0].QuoteHeader.Message[0].Description[0].Value != null)
                {
                    resp.ErrorMsg = ret.DataArea.Quote[0].QuoteHeader.Message[0].Description[0].Value;
                    return;
                }
            }
            // Used when the acknowledgement has no readable message text.
            resp.ErrorMsg = "Share estimate failed.";
        }
        #endregion
    }
}
