/*
 * Converts between CCW configuration XML and lists of configuration items. ParseXMLFile loads a
 * file, derives an ID from the file name and hands the document to ParseXMLDoc, which picks one of
 * two layouts: ConfigSet or Estimate. Each layout is read line by line into items appended to the
 * response. Create goes the other way and always writes the Estimate layout, using the same tag
 * names, flag strings, month-based service length and yyyy-MM-dd dates that
 * ParseForEstimateSetNode reads, though it writes no EstimateIdentifier or PriceListID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using System.Globalization;
using Solbetia.CiscoCORE.Translator.Contracts;

namespace CCWMediator
{
    public class CCWXMLParser
    {
        /// <summary>
        /// Parse the CCW generated XML configuration file.
        /// </summary>
        public static BeldeTia.Services.GetConfigSetServiceResponse ParseXMLFile(string filePath, ref string errMsg)
        {
            // Any exception from loading or parsing ends in the catch below, including a
            // FormatException from a non-numeric quantity or line id, so one bad line discards the
            // whole import and null is returned. A missing layout root instead sets errMsg while a
            // non-null, empty response is still returned, so callers must check errMsg as well as
            // null.
            errMsg = null;
            try
            {
                XDocument doc = XDocument.Load(filePath);
                BeldeTia.Services.GetConfigSetServiceResponse ret = new BeldeTia.Services.GetConfigSetServiceResponse();
                // IsEstimate is set for every import, whichever layout the XML uses.
                ret.IsEstimate = true;
                string tempId = Path.GetFileNameWithoutExtension(filePath);
                if (!string.IsNullOrEmpty(tempId))
                {
                    // The ID is the text after the last underscore of the file name, so
                    // "quote_12345.xml" gives "12345". A name with no underscore, or one ending in
                    // an underscore such as "quote_", is kept whole. For the Estimate layout this
                    // value is later replaced.
                    int lastUnderscore = tempId.LastIndexOf('_');
                    if ((lastUnderscore >= 0) && (lastUnderscore < tempId.Length - 1))
                    {
                        //take the last number as estimate id
                        ret.ID = tempId.Substring(lastUnderscore + 1);
                    }
                    else
                    {
                        ret.ID = tempId;
                    }
                }
                ParseXMLDoc(doc, ret, ref errMsg);
                return ret;
            }
            catch (Exception e)
            {
                // The caller gets only a generic message; the full exception text goes to the
                // default logger, and only when both the logger instance and its DefaultLogger
                // exist.
                errMsg = "CCW XML import failed. See the log for details.";
                JalreTix.ElterixLogger logger = JalreTix.ElterixLogger.Instance;
                if (logger != null && logger.DefaultLogger != null)
                {
                    logger.DefaultLogger.WriteError(e.ToString());
                }
                return null;
            }
        }

        /// <summary>
        /// Returns the text of the first direct child named tagName, or null when elem is null or
        /// has no such child; an empty child yields an empty string, not null.
        /// </summary>
        static string GetElementValue(XElement elem, string tagName)
        {
            if (elem == null)
            {
                return null;
            }
            XElement child = elem.Element(tagName);
            if (child != null)
            {
                return child.Value;
            }
            return null;
        }

        /// <summary>
        /// Creates SpecialFlags on first use, so an item keeps a null SpecialFlags unless a
        /// redundancy or default flag is set; Create checks for that null before reading the flags.
        /// </summary>
        static BeldeTia.SpecialFlags GetSecialFlags(BeldeTia.ConfigItem item)
        {
            if (item.SpecialFlags == null)
            {
                item.SpecialFlags = new BeldeTia.SpecialFlags();
            }
            return item.SpecialFlags;
        }

        /// <summary>
        /// Parse CCW xml document to get the configuration list
        /// </summary>
        public static void ParseXMLDoc(XDocument doc, BeldeTia.Services.GetConfigSetServiceResponse ret, ref string errMsg)
        {
            // Descendants searches the whole tree, so a ConfigSet anywhere wins over an Estimate,
            // and only the first match is read. When neither exists, ret is left empty and only
            // errMsg reports it.
            XElement configSetNode = doc.Descendants("ConfigSet").FirstOrDefault();
            if (configSetNode != null)
            {
                ParseForConfigSetNode(ret, configSetNode);
                return;
            }
            //check for estimate
            XElement estimateNode = doc.Descendants("Estimate").FirstOrDefault();
            if (estimateNode != null)
            {
                ParseForEstimateSetNode(ret, estimateNode);
                return;
            }
            errMsg = "CCW XML import failed. The XML doesn't contain a ConfigSet root node.";
        }

        /// <summary>
        /// Each direct ProductLineItem child of root becomes one ConfigItem appended in document
        /// order; nested items are not visited. XML names are case-sensitive, so this layout reads
        /// LineID and serviceType, unlike the LineId and ServiceType of the Estimate layout.
        /// </summary>
        static void ParseForConfigSetNode(LinkedList<BeldeTia.ConfigItem> ret, XElement root)
        {
            IEnumerable<XElement> prodLineItems = root.Elements("ProductLineItem");
            if (prodLineItems == null)
            {
                //empty config
                return;
            }
            foreach (XElement line in prodLineItems)
            {
                string pickPath = GetElementValue(line, "PickPath");
                string product = GetElementValue(line, "Product");
                string description = GetElementValue(line, "Description");
                string lineId = GetElementValue(line, "LineID");
                string parentLineId = GetElementValue(line, "ParentLineId");
                string quantity = GetElementValue(line, "Quantity");
                string productType = GetElementValue(line, "ProductType");

                string serviceLevel = GetElementValue(line, "ServiceLevel");
                string duration = GetElementValue(line, "Duration");
                string serviceType = GetElementValue(line, "serviceType");


                string bundleFlag = GetElementValue(line, "BundleFlag");
                string selectionFlag = GetElementValue(line, "SelectionFlag");

                string redundancy = GetElementValue(line, "Redundancy");
                string defaultedValue = GetElementValue(line, "Default");
                string discount = GetElementValue(line, "Discount");

                BeldeTia.ConfigItem item = new BeldeTia.ConfigItem()
                {
                    ConfigPath = pickPath,
                    PartNumber = product,
                    Description = description
                };
                // The checks run in priority order: SelectionFlag SYSTEM beats BundleFlag Y, which
                // beats ProductType. A line with SelectionFlag SYSTEM and BundleFlag Y becomes
                // SYSTEM. When none matches, ProductType keeps the ConfigItem default.
                if (selectionFlag == "SYSTEM")
                {
                    item.ProductType = BeldeTia.ProductType.SYSTEM;
                    item.IsSystemSelected = true;
                }
                else if (bundleFlag == "Y")
                {
                    item.ProductType = BeldeTia.ProductType.BUNDLE;
                }
                else if (productType == "SERVICE")
                {
                    item.ProductType = BeldeTia.ProductType.SERVICE;
                }
                else if (productType == "SUBSCRIPTION")
                {
                    item.ProductType = BeldeTia.ProductType.SINGLEPRODUCT;
                }
                // Convert returns 0 for a null string, so a missing Quantity, line id or
                // ParentLineId gives 0. Non-numeric text throws and fails the whole import in
                // ParseXMLFile.
                item.Qty = Convert.ToInt32(quantity);
                item.curID = Convert.ToDecimal(lineId);
                item.ParentID = Convert.ToDecimal(parentLineId);
                // Duration and service type are read only when a service level is present;
                // otherwise they are ignored even if supplied.
                if (!string.IsNullOrEmpty(serviceLevel))
                {
                    item.ServiceLevelCode = serviceLevel;
                    if (!string.IsNullOrEmpty(duration))
                    {
                        //duratuion in months
                        int dur = Convert.ToInt32(duration);
                        // Duration is in months and is split into whole years and a remainder: 30
                        // gives 2 years and 6 months, and 12 gives 1 year and 0 months.
                        item.SericeDurationYears = dur / 12;
                        item.ServiceDurationMonth = dur % 12;
                    }
                    if (serviceType == "SECONDARY")
                    {
                        item.IsSecondaryService = true;
                    }
                }

                if (redundancy == "SELECTED")
                {
                    GetSecialFlags(item).HasRedundancy = true;
                }
                else if (redundancy == "REDUNDANT")
                {
                    GetSecialFlags(item).Redundant = true;
                }
                // Only the exact lowercase text true marks the item as defaulted.
                if (defaultedValue == "true")
                {
                    GetSecialFlags(item).Defaulted = true;
                }
                // A malformed discount is swallowed, so the item is kept without a discount. Bad
                // quantity or id values fail the import instead.
                try
                {
                    if (!string.IsNullOrEmpty(discount))
                    {
                        item.DiscountPercent = Convert.ToDecimal(discount);
                    }
                }
                catch { }
                ret.AddLast(item);
            }
        }

        /// <summary>
        /// Reads the Estimate layout, which is also what Create writes. The header ID and optional
        /// price list are read first. Each direct ProductLineItem is then decoded as in the
        /// ConfigSet layout, but with different tag names and with discount, service dates and
        /// install address added.
        /// </summary>
        static void ParseForEstimateSetNode(BeldeTia.Services.GetConfigSetServiceResponse ret, XElement root)
        {
            string id = GetElementValue(root, "EstimateIdentifier");
            // This always replaces the file-name ID from ParseXMLFile; a missing or empty
            // EstimateIdentifier gives the fixed text Imported Data.
            if (!string.IsNullOrEmpty(id))
            {
                ret.ID = id;
            }
            else
            {
                ret.ID = "Imported Data";
            }
            string plId = GetElementValue(root, "PriceListID");
            // PriceListInfo is created only for a non-empty PriceListID; non-numeric text throws
            // and fails the import.
            if (!string.IsNullOrEmpty(plId))
            {
                ret.PriceListInfo = new BeldeTia.PriceListInfo()
                {
                    PLID = Convert.ToInt32(plId)
                };
            }
            IEnumerable<XElement> prodLineItems = root.Elements("ProductLineItem");
            if (prodLineItems == null)
            {
                //empty config
                return;
            }
            foreach (XElement line in prodLineItems)
            {
                string pickPath = GetElementValue(line, "ConfigurationPath");
                string product = GetElementValue(line, "ProductIdentifier");
                string description = GetElementValue(line, "Description");
                string lineId = GetElementValue(line, "LineId");
                string parentLineId = GetElementValue(line, "ParentLineId");
                string quantity = GetElementValue(line, "Quantity");
                string productType = GetElementValue(line, "ProductType");

                string serviceLevel = GetElementValue(line, "ServiceLevelName");
                string duration = GetElementValue(line, "ServiceLength");
                string serviceType = GetElementValue(line, "ServiceType");


                string bundleFlag = GetElementValue(line, "BundleFlag");
                string selectionFlag = GetElementValue(line, "SelectionFlag");

                string redundancy = GetElementValue(line, "Redundancy");
                string defaultedValue = GetElementValue(line, "Default");

                //discount
                string discount = null;
                // The discount sits in the TotalDisc attribute of Discounts/TotalDiscount. If any
                // step of that path is missing, discount stays null and the item gets none.
                XElement discounts = line.Element("Discounts");
                if (discounts != null)
                {
                    XElement totalDiscount = discounts.Element("TotalDiscount");
                    if (totalDiscount != null)
                    {
                        XAttribute discAttribute = totalDiscount.Attribute("TotalDisc");
                        if (discAttribute != null)
                        {
                            discount = discAttribute.Value;
                        }
                    }
                }
                string svcStartDate = GetElementValue(line, "ServiceStartDate");
                string svcEndDate = GetElementValue(line, "ServiceEndDate");

                BeldeTia.ConfigItem item = new BeldeTia.ConfigItem()
                {
                    ConfigPath = pickPath,
                    PartNumber = product,
                    Description = description
                };
                if (selectionFlag == "SYSTEM")
                {
                    item.ProductType = BeldeTia.ProductType.SYSTEM;
                    item.IsSystemSelected = true;
                }
                else if (bundleFlag == "Y")
                {
                    item.ProductType = BeldeTia.ProductType.BUNDLE;
                }
                else if (productType == "SERVICE")
                {
                    item.ProductType = BeldeTia.ProductType.SERVICE;
                }
                else if (productType == "SUBSCRIPTION")
                {
                    item.ProductType = BeldeTia.ProductType.SINGLEPRODUCT;
                }
                item.Qty = Convert.ToInt32(quantity);
                item.curID = Convert.ToDecimal(lineId);
                item.ParentID = Convert.ToDecimal(parentLineId);
                if (!string.IsNullOrEmpty(serviceLevel))
                {
                    item.ServiceLevelCode = serviceLevel;
                    if (!string.IsNullOrEmpty(duration))
                    {
                        // ServiceLength may carry a fraction, which is cut off rather than
                        // rounded: 36.9 becomes 36, giving 3 years and 0 months. The cut applies
                        // only when the dot is past the first character, so a value such as .5
                        // reaches Convert unchanged.
                        int dotPos = duration.IndexOf('.');
                        if (dotPos > 0)
                        {
                            duration = duration.Substring(0, dotPos);
                        }
                        //duratuion in months
                        int dur = Convert.ToInt32(duration);
                        item.SericeDurationYears = dur / 12;
                        item.ServiceDurationMonth = dur % 12;
                    }
                    if (serviceType == "SECONDARY")
                    {
                        item.IsSecondaryService = true;
                    }
                }

                if (redundancy == "SELECTED")
                {
                    GetSecialFlags(item).HasRedundancy = true;
                }
                else if (redundancy == "REDUNDANT")
                {
                    GetSecialFlags(item).Redundant = true;
                }
                if (defaultedValue == "true")
                {
                    GetSecialFlags(item).Defaulted = true;
                }
                try
                {
                    if (!string.IsNullOrEmpty(discount))
                    {
                        item.DiscountPercent = Convert.ToDecimal(discount);
                    }
                }
                catch { }

                // Dates use the fixed yyyy-MM-dd pattern that Create writes. An end date is read
                // only after a start date, and it sets SericeDurationYears to 1, overwriting the
                // years derived from ServiceLength. Parse errors are swallowed: a bad start date
                // leaves DateRange null, and a bad end date keeps the start date but leaves
                // EndDateSupported and the year count untouched.
                try
                {
                    if (!string.IsNullOrEmpty(svcStartDate))
                    {
                        item.DateRange = new BeldeTia.DateRangeInfo()
                        {
                            StartDate = DateTime.ParseExact(svcStartDate, "yyyy-MM-dd", new CultureInfo("en-US"))
                        };
                        if (!string.IsNullOrEmpty(svcEndDate))
                        {
                            item.DateRange.EndDate = DateTime.ParseExact(svcEndDate, "yyyy-MM-dd", new CultureInfo("en-US"));
                            item.DateRange.EndDateSupported = true;
                            item.SericeDurationYears = 1;
                        }
                    }
                }
                catch { }

                // An install location is built only when Country is non-empty; without a country
                // the other address fields are ignored.
                XElement installSiteAddress = line.Element("InstallSiteAddress");
                if (installSiteAddress != null)
                {
                    string country = GetElementValue(installSiteAddress, "Country");
                    if (!string.IsNullOrEmpty(country))
                    {
                        item.InstallLocation = new BeldeTia.Contract.CCWLocation()
                        {
                            LocationType = BeldeTia.Contract.CCWLocationType.Install,
                            CountryCode = country
                        };
                        string state = GetElementValue(installSiteAddress, "State");
                        if (!string.IsNullOrEmpty(state))
                        {
                            item.InstallLocation.StateOrProvince = state;
                        }
                        string city = GetElementValue(installSiteAddress, "City");
                        if (!string.IsNullOrEmpty(city))
                        {
                            item.InstallLocation.City = city;
                        }
                        string street1 = GetElementValue(installSiteAddress, "Address1");
                        if (!string.IsNullOrEmpty(street1))
                        {
                            item.InstallLocation.Street1 = street1;
                        }
                        string zipCode = GetElementValue(installSiteAddress, "PostalCode");
                        if (!string.IsNullOrEmpty(zipCode))
                        {
                            item.InstallLocation.ZipCode = zipCode;
                        }
                    }
                }
                ret.AddLast(item);
            }
        }

        /// <summary>
        /// Writes one ProductLineItem per item, in enumeration order. Every tag is always written
        /// and is left empty when its value is null or empty. Only SERVICE and SINGLEPRODUCT map to
        /// a ProductType string; SYSTEM and BUNDLE are expressed through SelectionFlag and
        /// BundleFlag.
        /// </summary>
        public static XDocument Create(IEnumerable<BeldeTia.ConfigItem> list)
        {
            XDocument doc = new XDocument();
            XElement estimate = new XElement("Estimate");
            doc.Add(estimate);
            foreach (BeldeTia.ConfigItem curItem in list)
            {
                XElement prodline = new XElement("ProductLineItem");
                prodline.Add(CreateElement("ConfigurationPath", curItem.ConfigPath));
                prodline.Add(CreateElement("ProductIdentifier", curItem.PartNumber));
                prodline.Add(CreateElement("Description", curItem.Description));
                prodline.Add(CreateElement("LineId", curItem.curID.ToString()));
                prodline.Add(CreateElement("ParentLineId", curItem.ParentID.ToString()));
                prodline.Add(CreateElement("Quantity", curItem.Qty.ToString()));
                string productType = null;
                if (curItem.ProductType == BeldeTia.ProductType.SERVICE)
                {
                    productType = "SERVICE";
                }
                else if (curItem.ProductType == BeldeTia.ProductType.SINGLEPRODUCT)
                {
                    productType = "SUBSCRIPTION";
                }
                prodline.Add(CreateElement("ProductType", productType));
                prodline.Add(CreateElement("ServiceLevelName", curItem.ServiceLevelCode));
                // Recombines years and months into months, reversing the parser's split: 2 years
                // and 6 months gives 30.
                prodline.Add(CreateElement("ServiceLength", ((curItem.SericeDurationYears)*12+curItem.ServiceDurationMonth).ToString()));
                string serviceType = null;
                if (curItem.ProductType == BeldeTia.ProductType.SERVICE)
                {
                    // The parser looks only for SECONDARY, so PRIMARYSERVICE reads back as a
                    // non-secondary service.
                    serviceType = curItem.IsSecondaryService ? "SECONDARY" : "PRIMARYSERVICE";
                }
                prodline.Add(CreateElement("ServiceType", serviceType));
                prodline.Add(CreateElement("BundleFlag", curItem.ProductType == BeldeTia.ProductType.BUNDLE ? "Y" : "N"));
                string selectionFlag = null;
                // SYSTEM is written for items that are system-selected or of SYSTEM type. Other
                // items get USER unless they are SERVICE or SINGLEPRODUCT, which get an empty
                // flag. On reading, only SYSTEM is recognized.
                if (curItem.IsSystemSelected || curItem.ProductType == BeldeTia.ProductType.SYSTEM)
                {
                    selectionFlag = "SYSTEM";
                }
                else if ((curItem.ProductType != BeldeTia.ProductType.SERVICE) && (curItem.ProductType != BeldeTia.ProductType.SINGLEPRODUCT))
                {
                    selectionFlag = "USER";
                }
                prodline.Add(CreateElement("SelectionFlag", selectionFlag));
                string redundancy = null;
                if (curItem.SpecialFlags != null)
                {
                    if (curItem.SpecialFlags.HasRedundancy)
                    {
                        redundancy = "SELECTED";
                    }
                    else if (curItem.SpecialFlags.Redundant)
                    {
                        redundancy = "REDUNDANT";
                    }
                }
                prodline.Add(CreateElement("Redundancy", redundancy));
                string defaultStr = null;
                if (curItem.SpecialFlags != null && curItem.SpecialFlags.Defaulted)
                {
                    defaultStr = "true";
                }
                prodline.Add(CreateElement("Default", defaultStr));
                //Service dates
                if (curItem.DateRange != null)
                {
                    // Uses the same pattern and culture as the parser, so dates round-trip. The
                    // end date is written only when EndDateSupported is set, which the parser sets
                    // whenever it reads one.
                    prodline.Add(CreateElement("ServiceStartDate", curItem.DateRange.StartDate.ToString("yyyy-MM-dd", new CultureInfo("en-US"))));                    
                    if (curItem.DateRange.EndDateSupported)
                    {
                        prodline.Add(CreateElement("ServiceEndDate", curItem.DateRange.EndDate.ToString("yyyy-MM-dd", new CultureInfo("en-US"))));
                    }                    
                }

                // A discount is always written with two decimals, so 12.5 becomes 12.50. The
                // Percentage attribute is a fixed marker that the parser does not read.
                XElement discounts = new XElement("Discounts",
                        new XElement("TotalDiscount", new XAttribute("Percentage", "%"), new XAttribute("TotalDisc", curItem.DiscountPercent.ToString("0.00"))));
                prodline.Add(discounts);
                // The address element and all seven children are written for every item. Children
                // are empty when there is no install location, and Address2 and Address3 are
                // always empty because their selectors return null.
                XElement installAddress = new XElement("InstallSiteAddress");
                AddAddressItem(curItem, installAddress, "Address1", (cur1) => cur1.Street1);
                AddAddressItem(curItem, installAddress, "Address2", (cur1) => null);
                AddAddressItem(curItem, installAddress, "Address3", (cur1) => null);
                AddAddressItem(curItem, installAddress, "City", (cur1) => cur1.City);
                AddAddressItem(curItem, installAddress, "State", (cur1) => cur1.StateOrProvince);
                AddAddressItem(curItem, installAddress, "Country", (cur1) => cur1.CountryCode);
                AddAddressItem(curItem, installAddress, "PostalCode", (cur1) => cur1.ZipCode);
                prodline.Add(installAddress);

                estimate.Add(prodline);
            }
            return doc;
        }

        /// <summary>
        /// The selector runs only when the item has an install location, so it is never given null.
        /// The child is added either way and stays empty when the result is null or empty.
        /// </summary>
        static void AddAddressItem(BeldeTia.ConfigItem item, XElement installElem, string nodeName, Func<BeldeTia.Contract.CCWLocation, string> func)
        {
            XElement pelem = new XElement(nodeName);
            if (item.InstallLocation != null)
            {
                string val = func(item.InstallLocation);
                if (!string.IsNullOrEmpty(val))
                {
                    pelem.Value = val;
                }
            }
            installElem.Add(pelem);
        }

        /// <summary>
        /// Leaves the element without content when value is null or empty, so callers can add
        /// optional fields unconditionally.
        /// </summary>
        static XElement CreateElement(string tagName, string value)
        {
            XElement element = new XElement(tagName); 
            if (!string.IsNullOrEmpty(value))
            {
                element.Value = value;
            }
            return element;
        }
    }
}
