/*
 * Converts an OAGI customer-party-master message into the config service's UserProfileType.
 * ParseObject checks the runtime type and hands off to Parse. Parse takes the first
 * CustomerPartyMaster and builds its price lists, access level and at most one bill-to site, then
 * sets the channel type. Most scalar values come from Description arrays, looked up by their type
 * key through GetValueFromDescription, which returns null when the array or the key is missing.
 */
using BeldeTia.OAGI1;
using CiscoIPToCPTranslatorProxy.ConfigService;
using System.Collections.Generic;
using System.Linq;
using PriceListType = CiscoIPToCPTranslatorProxy.ConfigService.PriceListType;

namespace CiscoIPToCPTranslatorProxy.Communication
{
    class OAGIParser
    {
        /// <summary>
        /// Returns null for null or for any object that is not a ShowCustomerPartyMasterType.
        /// </summary>
        public static UserProfileType ParseObject(object obj)
        {
            if(obj is ShowCustomerPartyMasterType)
            {
                return OAGIParser.Parse(obj as ShowCustomerPartyMasterType);
            }

            return null;
        }

        public static UserProfileType Parse(ShowCustomerPartyMasterType type)
        {
            if (type != null
                && type.DataArea != null
                && type.DataArea.CustomerPartyMaster != null)
            {
                // Only the first CustomerPartyMaster is read; an empty array makes FirstOrDefault
                // return null, so the whole parse returns null.
                CustomerPartyMasterType cpm = type.DataArea.CustomerPartyMaster.FirstOrDefault();

                if(cpm == null)
                {
                    return null;
                }

                // Only a location typed exactly "DefaultBillToSite" becomes a bill-to; without
                // one, billToSite stays null rather than an empty array.
                LocationType part = cpm.Location != null ? cpm.Location.FirstOrDefault(cur => cur.type == "DefaultBillToSite") : null;
                UserBillToType billTo = part != null ? GetBillToType(part) : null;

                // channelTypeSpecified is set true here, but FillChannelType sets it again and
                // clears it when the code is unknown.
                UserProfileType obj = new UserProfileType 
                { 
                    priceList = OAGIParser.ParsePriceLists(cpm), 
                    accessLevel = GetValueFromDescription(cpm.Description, "AccessLevel"), 
                    billToSite = billTo != null ? new[] { billTo } : null,
                    channelTypeSpecified = true
                };
                
                FillChannelType(cpm, obj);
                

                return obj;
            }

            return null;
        }

        /// <summary>
        /// Builds one bill-to entry. IDs and names take the first element of their arrays. The
        /// operating unit, default flag and ERP numbers come from the location's Description
        /// entries, not from the address's.
        /// </summary>
        private static UserBillToType GetBillToType(LocationType location)
        {
            UserBillToType billTo = new UserBillToType()
            {
                billToSiteId = location.ID != null ? location.ID.Select(cur => cur.Value).FirstOrDefault() : null,
            };

            AddressType loc = location.Address != null ? location.Address.FirstOrDefault() : null;

            if(loc != null)
            {
                // Street address joins every address line with ", ", so "1 Main St" and "Suite 2"
                // give "1 Main St, Suite 2"; an empty Items array gives an empty string.
                billTo.billingAddress = new AddressInfoType 
                { 
                    id = loc.ID != null ? loc.ID.Select(cur => cur.Value).FirstOrDefault() : null,
                    city = loc.CityName != null ? loc.CityName.Value : null,
                    country = loc.CountryCode != null ? loc.CountryCode.Value : null,
                    state = loc.CountrySubDivisionCode != null ? loc.CountrySubDivisionCode.Select(cur => cur.Value).FirstOrDefault() : null,
                    zipcode = loc.PostalCode != null ? loc.PostalCode.Value : null,
                    operatingUnit = OAGIParser.GetValueFromDescription(location.Description, "OperatingUnit"),
                    streetAddress = loc.Items != null ? string.Join(", ", loc.Items.Select(cur => cur.Value)) : null
                };
            }

            // Only the exact value "Y" marks the site as default; any other value leaves default
            // unspecified.
            if (OAGIParser.GetValueFromDescription(location.Description, "Default") == "Y")
            {
                billTo.@default = YNEnum.Y;
                billTo.defaultSpecified = true;
            }

            billTo.billToCustomerName = location.Name != null ? location.Name.Select(cur => cur.Value).FirstOrDefault() : null;

            string partnerERP = OAGIParser.GetValueFromDescription(location.Description, "PartnerERP");
            if (!string.IsNullOrEmpty(partnerERP))
            {
                billTo.ItemElementName = ItemChoiceType2.partnerERPNumber;
                billTo.Item = partnerERP;
            }

            // Item is a single choice slot. When both PartnerERP and DistiERP are present, the
            // disti number is written second and replaces the partner number.
            string distERP = OAGIParser.GetValueFromDescription(location.Description, "DistiERP");
            if (!string.IsNullOrEmpty(distERP))
            {
                billTo.ItemElementName = ItemChoiceType2.distiERPNumber;
                billTo.Item = distERP;
            }
            
            return billTo;
        }

        /// <summary>
        /// Maps the ChannelType description code to the enum. A missing code (null) or an unlisted
        /// one falls to default and clears channelTypeSpecified, so the field is not serialized.
        /// </summary>
        private static void FillChannelType(CustomerPartyMasterType cpm, UserProfileType obj)
        {
            string channelType = GetValueFromDescription(cpm.Description, "ChannelType");
            obj.channelTypeSpecified = true;

            switch (channelType)
            {
                case "1T":
                    obj.channelType = ChannelType.Item1T;
                    break;
                case "2T":
                    obj.channelType = ChannelType.Item2T;
                    break;
                case "DIRECT":
                    obj.channelType = ChannelType.DIRECT;
                    break;
                case "INTERNAL":
                    obj.channelType = ChannelType.INTERNAL;
                    break;
                case "GUEST":
                    obj.channelType = ChannelType.GUEST;
                    break;
                case "SMB":
                    obj.channelType = ChannelType.SMB;
                    break;
                default:
                    obj.channelTypeSpecified = false;
                    break;
            }
        }

        private static string GetValueFromDescription(DescriptionType[] darr, string key)
        {
            if (darr == null)
            {
                return null;
            }

            try
            {
                // FirstOrDefault gives null when no entry has this type, and reading Value on it
                // then throws; the catch turns that case into null.
                return darr.Where(cur => cur.type == key).FirstOrDefault().Value;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Collects every pricing entry except one typed "DefaultPriceList". Returns null only when
        /// cpm or its PricingInformation is null; otherwise it returns an array, which may be
        /// empty.
        /// </summary>
        private static PriceListType[] ParsePriceLists(CustomerPartyMasterType cpm)
        {
            if (cpm == null)
            {
                return null;
            }

            if (cpm.PricingInformation == null)
            {
                return null;
            }

            List<PriceListType> priceLists = new List<PriceListType>();

            foreach (PricingInformation pInfo in cpm.PricingInformation)
            {
                if (pInfo.PriceList != null && pInfo.PriceList.type != "DefaultPriceList")
                {
                    try
                    {
                        // A price list with a null or empty ID array throws at First() and the
                        // catch skips it, so it is dropped without failing the parse. The null key
                        // for priceListDesc matches a description entry whose type is null.
                        PriceListType plt = new PriceListType
                        {
                            id = pInfo.PriceList.ID.First().Value,
                            priceListCode = pInfo.PriceList.ShortName != null ? pInfo.PriceList.ShortName.Value : null,
                            currencyCode = GetValueFromDescription(pInfo.PriceList.Description, "CurrencyCode"),
                            priceListName = GetValueFromDescription(pInfo.PriceList.Description, "Name"),
                            priceListDesc = GetValueFromDescription(pInfo.PriceList.Description, null),
                        };

                        priceLists.Add(plt);
                    }
                    catch
                    {
                        continue;
                    }
                }
            }
            
            return priceLists.ToArray();
        }
    }
}
