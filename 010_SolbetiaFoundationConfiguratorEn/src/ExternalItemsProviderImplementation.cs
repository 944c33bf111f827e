using Solbetia.Foundation.CCWConfigurator;
using Solbetia.Foundation.CCWConfigurator.CCWXML;
using CCWXML = Solbetia.Foundation.CCWConfigurator.CCWXML;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;

namespace Solbetia.Foundation.Configurator.EnvelopProviders
{
    /// <summary>
    /// The constructor fixes the duration flexibility flag and decides whether a service provider
    /// exists; SetServiceProvider is the only later way to change that provider, and
    /// DurationInMonth stays a public field callers may change between calls.
    /// </summary>
    public class ExternalItemsProviderImplementation : IExternalItemsProvider
    {
        /// <summary>
        /// Passed to ConnectionProvider.GetConnection on every query; no connection is held between
        /// calls.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Rows whose vendor column renders as the same text as this id are dropped when option
        /// groups are built, both in GetOptionalGroups and in GenerateTreeItemsFromDT.
        /// </summary>
        private int excludeVendorId;
        /// <summary>
        /// When set, it prices options and services by product name and the database price queries
        /// are skipped entirely.
        /// </summary>
        private IPriceProvider priceProvider;
        
        /// <summary>
        /// Chooses months (true) or years (false) as the unit of a service quantity; it drives
        /// duration range checks, the 1/12 price factor in UpdateServiceParams and which stored
        /// duration key UpdateServiceData reads.
        /// </summary>
        public bool DurationInMonth = true;

        /// <summary>
        /// Per service level minimum and maximum months; lookups that miss fall back to 12 for the
        /// minimum and 60 for the maximum.
        /// </summary>
        private Dictionary<string, BeldeTia.DurationRange> durationRangeMap;
        /// <summary>
        /// {0} receives a comma-separated list of quoted, escaped product names built in
        /// GetOptionGroupsDataTable.
        /// </summary>
        private readonly string getProductIDsbyNameFormat = "SELECT DISTINCT PRODUCT_ID  FROM TBL_PRODUCTS WHERE PRODUCT_NAME IN ({0})";
        /// <summary>
        /// Result columns, read by index elsewhere: 0 group product id, 1 group name, 2
        /// description, 3 group vendor id, 4 vendor id of a product attached below the group. {0}
        /// is an escaped parent product name.
        /// </summary>
        private readonly string optionGroupsSQLFormat = "SELECT DISTINCT P2.PRODUCT_ID, P2.PRODUCT_NAME, P2."+
                                                        "DESCRIPTION, P2.VENDOR_ID, P3.VENDOR_ID AS VENDOR_ID1 FROM TBL_PRODUCTS P1, TBL_PRODUCTS P2," +
                                                        " TBL_PRODUCTS P3, TBL_ATTACH_RULES TAR1, TBL_ATTACH_RULES TAR2 WHERE TAR2.PARENT_ID = " +
                                                        "P1.PRODUCT_ID AND TAR1.CHILD_ID = P2.PRODUCT_ID AND TAR2.LOGIC_PARENT_ID =  TAR1.CHILD_ID AND P3.PRODUCT_ID = " +
                                                        "TAR2.CHILD_ID  AND P1.PRODUCT_NAME = '{0}' AND P2.PLATFORM_ID = 7 AND  (P2.IS_SPARE = 1 OR " +
                                                        "P2.VENDOR_ID <> 88 OR P2.CATALOG_NUM IS NULL) AND P3.PLATFORM_ID < 7";
        /// <summary>
        /// Same columns as optionGroupsSQLFormat plus column 5, the parent product name, which lets
        /// one query serve many parents; {0} is a comma-separated list of numeric product ids.
        /// </summary>
        private readonly string optionGroupsSQLMultyFormat1 = "SELECT DISTINCT P2.PRODUCT_ID, P2.PRODUCT_NAME, P2.DESCRIPTION, P2.VENDOR_ID, P3.VENDOR_ID AS VENDOR_ID1, P1.PRODUCT_NAME AS PRODUCT_NAME1 FROM TBL_PRODUCTS P1, TBL_PRODUCTS P2," +
                                                        " TBL_PRODUCTS P3, TBL_ATTACH_RULES TAR1, TBL_ATTACH_RULES TAR2 WHERE TAR2.PARENT_ID = " +
                                                        "P1.PRODUCT_ID AND TAR1.CHILD_ID = P2.PRODUCT_ID AND TAR2.LOGIC_PARENT_ID =  TAR1.CHILD_ID AND P3.PRODUCT_ID = " +
                                                        "TAR2.CHILD_ID  AND P1.PRODUCT_ID IN ({0}) AND P2.PLATFORM_ID = 7 AND  (P2.IS_SPARE = 1 OR " +
                                                        "P2.VENDOR_ID <> 88 OR (NOT P2.CATALOG_NUM IS NOT NULL)) AND P3.PLATFORM_ID < 7";
        /// <summary>
        /// Lists the options attached under a product with the group id as logic parent; columns
        /// are id, name, description and vendor. AddExternalItem appends an extra name condition to
        /// this text, so it has to end with a WHERE condition.
        /// </summary>
        private readonly string optionSQLFormat = "SELECT P2.PRODUCT_ID, P2.PRODUCT_NAME, " +
                                                  "P2.DESCRIPTION, P2.VENDOR_ID FROM TBL_PRODUCTS P1," +
                                                  " TBL_PRODUCTS P2, TBL_ATTACH_RULES WHERE PARENT_ID = " +
                                                  "P1.PRODUCT_ID AND CHILD_ID = P2.PRODUCT_ID AND " +
                                                  "P1.PRODUCT_NAME = '{0}' AND LOGIC_PARENT_ID = {1}";
        /// <summary>
        /// Same as optionSQLFormat but keeps only products with status 1; GetOptions picks it when
        /// AvoidEOL returns true.
        /// </summary>
        private readonly string optionSQLFormatNoEOL = "SELECT P2.PRODUCT_ID, P2.PRODUCT_NAME, " +
                                          "P2.DESCRIPTION, P2.VENDOR_ID FROM TBL_PRODUCTS P1," +
                                          " TBL_PRODUCTS P2, TBL_ATTACH_RULES WHERE PARENT_ID = " +
                                          "P1.PRODUCT_ID AND CHILD_ID = P2.PRODUCT_ID AND " +
                                          "P1.PRODUCT_NAME = '{0}' AND LOGIC_PARENT_ID = {1} AND P2.STATUS_ID = 1";
        /// <summary>
        /// Service variant of the option query: column 3 holds the service level property value
        /// instead of a vendor id, which GetOptions then treats as the service level code.
        /// </summary>
        private readonly string optionServiceSQLFormat = "SELECT P2.PRODUCT_ID, P2.PRODUCT_NAME, P2.DESCRIPTION, PROPERTY_VALUE FROM TBL_PRODUCTS P1, TBL_PRODUCTS " +
                                                         "P2, TBL_ATTACH_RULES, TBL_NRE_PROPERTIES, TBL_NRE_ITEM_PROPERTY, TBL_LO_CATEGORIES WHERE " +
                                                         "P1.PRODUCT_NAME = '{0}' AND LOGIC_PARENT_ID = {1} AND TBL_NRE_PROPERTIES.PROPERTY_NAME = 'CiscoServiceLevelID' " +
                                                         "AND TBL_LO_CATEGORIES.CATEGORY_VALUE = 'Services' AND TBL_NRE_PROPERTIES.PROPERTY_ID = TBL_NRE_ITEM_PROPERTY.PROPERTY_ID AND" +
                                                         " P2.PRODUCT_ID = TBL_NRE_ITEM_PROPERTY.PRODUCT_ID AND TBL_LO_CATEGORIES.CATEGORY_ID = " +
                                                         "P2.CATEGORY_ID AND PARENT_ID = P1.PRODUCT_ID AND CHILD_ID = P2.PRODUCT_ID";
        /// <summary>
        /// Rows of product name and level code, ordered by the code; GetCodeToServiceLevelMap turns
        /// them into a lookup table.
        /// </summary>
        private readonly string serviceLevelMapSQL = "SELECT PRODUCT_NAME,  PROPERTY_VALUE FROM TBL_PRODUCTS, TBL_NRE_PROPERTIES, TBL_NRE_ITEM_PROPERTY WHERE TBL_NRE_PROPERTIES.PROPERTY_NAME" +
                                        " = 'CiscoServiceLevelCode' AND TBL_NRE_PROPERTIES.PROPERTY_ID = TBL_NRE_ITEM_PROPERTY.PROPERTY_ID AND " +
                                        "TBL_PRODUCTS.PRODUCT_ID = TBL_NRE_ITEM_PROPERTY.PRODUCT_ID ORDER BY PROPERTY_VALUE";
        /// <summary>
        /// {0} is a comma-separated product id list and {1} a price list id from
        /// GetPLIDFromVendorID.
        /// </summary>
        private readonly string pricesSQL = "SELECT PRODUCT_ID, PRICE FROM TBL_PRICES WHERE PRODUCT_ID IN ({0}) AND PL_ID = {1}";
        /// <summary>
        /// Returns the same four columns as the option queries so GetPriceMap can read the id from
        /// column 0 and the vendor from column 3.
        /// </summary>
        private readonly string productsSQL = "SELECT P2.PRODUCT_ID, P2.PRODUCT_NAME, P2.DESCRIPTION, P2.VENDOR_ID FROM TBL_PRODUCTS P2 WHERE PRODUCT_NAME = '{0}'";
        private IApplicationProvider appProvider;
        /// <summary>
        /// When true, minimum and maximum service months come from the service details item, or 1
        /// and 60 without one, instead of durationRangeMap.
        /// </summary>
        private bool isServiceDurationFlexable;
        private IConfigSetParamProvider paramProvider;
        /// <summary>
        /// Non-null only when the application provider supports service files, or after
        /// SetServiceProvider; a non-null value moves service groups, options and descriptions onto
        /// the provider instead of SQL.
        /// </summary>
        private ExternalServiceProvider serviceProvider;
        private IUserBasedExternalServiceProvider userBasedServiceProvider;
        private IExternalItemFilter externalItemFilter;
        /// <summary>
        /// Checked before externalItemFilter in AreProductIdsSupported, so when both are given only
        /// this one is consulted.
        /// </summary>
        private IExtendedItemFilterEx externalItemFilterEx;

        /// <summary>
        /// Only paramProvider and userBasedServiceProvider affect the duration flexibility flag,
        /// and only appProvider decides whether a service provider is created.
        /// </summary>
        public ExternalItemsProviderImplementation(string connectionString, int excludeVendorId, IPriceProvider priceProvider, 
            IApplicationProvider appProvider, IConfigSetParamProvider paramProvider, IExternalItemFilter externalFilter, IUserBasedExternalServiceProvider userBasedServiceProvider, IExtendedItemFilterEx externalItemFilterEx = null)
        {
            this.connectionString = connectionString;
            this.excludeVendorId = excludeVendorId;
            this.priceProvider = priceProvider;
            this.externalItemFilter = externalFilter;
            this.externalItemFilterEx = externalItemFilterEx;

            DurationInMonth = true;

            // Loaded once here with a null argument; later changes in the source are not seen by
            // this instance.
            durationRangeMap = BeldeTia.DurationRangeHelper.GetDurationRange(null);
            this.appProvider = appProvider;
            this.paramProvider = paramProvider;

            this.userBasedServiceProvider = userBasedServiceProvider;
            // Flexibility turns on when the request parameters ask for it; the block below turns
            // it on as well whenever a user-based service provider is given, whatever the
            // parameters say.
            if (this.paramProvider != null)
            {
                BeldeTia.ConfigSetRequestParam parameters = this.paramProvider.GetParams();
                if (parameters != null && parameters.IsServiceDurationFlexable)
                {
                    isServiceDurationFlexable = true;
                }
            }

            if(userBasedServiceProvider != null)
            {
                isServiceDurationFlexable = true;
            }

            serviceProvider = null;
            // Without an application provider, or when it does not support service files, services
            // fall back to the SQL-based code paths.
            if (this.appProvider != null && appProvider.ServiceFilesSupported)
            {
                serviceProvider = new ExternalServiceProvider(appProvider);
            }
        }

        /// <summary>
        /// Joins the items' text with the delimiter, for example ids 3, 5, 9 with "," give "3,5,9";
        /// an empty collection gives an empty string, which would leave an empty IN list in the
        /// caller's SQL.
        /// </summary>
        private string ToStringSQL<T>(IEnumerable<T> collection, string delimeter)
        {
            string ret = string.Empty;
            foreach (T item in collection)
            {
                if (string.IsNullOrEmpty(ret))
                {
                    ret = item.ToString();
                }
                else
                {
                    ret = ret + delimeter + item.ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, for example
        /// AB'C becomes AB''C; null stays null.
        /// </summary>
        private static string EscapeSQL(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Returns the subset of ids the tenant may use. An extended filter, given the envelope's
        /// configuration filter, and then an external filter take precedence over the envelope. No
        /// envelope filter means every id passes. An empty tenant list means none passes.
        /// </summary>
        private IEnumerable<int> AreProductIdsSupported(ConfigurationEnvelop envelop, IEnumerable<int> list)
        {
            if (list == null)
            {
                return null;
            }
            if (externalItemFilterEx != null)
            {
                return externalItemFilterEx.AreProductIdsSupported(envelop == null ? null : envelop.ConfigurationFilter, list);
            }
            if(externalItemFilter != null)
            {
                return externalItemFilter.AreProductIdsSupported(list);
            }
            // The tenant query below only runs when no injected filter exists and the envelope
            // carries a tenant id list.
            if (envelop == null || envelop.ConfigurationFilter == null || envelop.ConfigurationFilter.SupportedTenantIds == null)
            {
                return list;
            }
            // An empty input list is returned as it is, without touching the database.
            if (list.Count() == 0)
            {
                return list;
            }

            List<int> ret = new List<int>();
            if (envelop.ConfigurationFilter.SupportedTenantIds.Count == 0)
            {
                return ret;
            } 

            // For tenants 2 and 4 and ids 10 and 11 the query ends "TenantID in (2,4) AND
            // ProductID in (10,11)"; ids with no matching row drop out, and a failed query gives
            // an empty set, so nothing passes.
            string sql = string.Format("SELECT ProductID FROM elterix.OptionClasses WHERE TenantID in ({0}) AND ProductID in ({1})", ToStringSQL(envelop.ConfigurationFilter.SupportedTenantIds, ","),  ToStringSQL(list, ","));
            DataTable dt = InvokeSelectSQL(sql);

            // The set removes ids repeated across tenants and is returned as the supported subset.
            HashSet<int> dic = new HashSet<int>();

            if (dt != null)
            {
                foreach (object o in dt.Rows)
                {
                    int id = Convert.ToInt32(((DataRow)o)[0]);
                    if(!dic.Contains(id))
                    {
                        dic.Add(id);
                    }
                }
            }

            return dic;
        }

        /// <summary>
        /// True when the extended filter, the external filter or the envelope's configuration filter
        /// can restrict products.
        /// </summary>
        private bool SupportedExternalFilter(ConfigurationEnvelop envelop)
        {
            return externalItemFilterEx != null || externalItemFilter != null || ((envelop != null) && (envelop.ConfigurationFilter != null));
        }

        /// <summary>
        /// False when there is no application provider; InvokeSelectSQL skips its retry when this
        /// mode is on.
        /// </summary>
        public bool IsMTMode
        {
            get
            {
                return appProvider != null && appProvider.IsMTMode;
            }
        }

        /// <summary>
        /// Each step of the chain is null-checked, so a missing provider, parameter set or endpoint
        /// gives null instead of an exception.
        /// </summary>
        public string XAASConfigDisclaimer
        {
            get
            {
                return paramProvider?.GetParams()?.ccw_ws_endpointAddress?.XAASConfigDisclaimer;
            }
        }

        /// <summary>
        /// Returns one of three shapes: a one-element list when the item is already an external
        /// group, the groups found under its source product, or null when the item has no original
        /// identifier, no group type, no source product name or a failed query.
        /// </summary>
        public List<OptionalGroup> GetOptionalGroups(ConfigurationEnvelop envelope, ConsolidatedTreeItem treeItem)
        {
            if (treeItem.OriginalItem == null)
            {
                return null;
            }

            List<OptionalGroup> ret = new List<OptionalGroup>();

            // An item that already carries a group id is itself an external group, so it is
            // returned as its own single group without any query.
            if(!string.IsNullOrEmpty(treeItem.OriginalItem.GetValue("externalOptionalGroupID")))
            {
                ret.Add(new OptionalGroup() { Description = treeItem.Description, OriginalItem = treeItem.OriginalItem });
                return ret;
            }

            string externalType = treeItem.OriginalItem.GetValue(CCWConfiguratorConstants.externalOptionalGroupType);
            
            if(!string.IsNullOrEmpty(externalType))
            {
                // The services group type is answered only by the service provider, using the
                // service details map; without a provider no services groups exist and null is
                // returned.
                if (externalType == CCWConfiguratorConstants.ciscoServices)
                {
                    if(serviceProvider != null)
                    {
                        Dictionary<string, BeldeTia.Contract.GetServiceDetailsItem> dict = GetServiceDetailsMapping();

                        return serviceProvider.GetOptionalGroups(treeItem, dict);
                    }
                    return null;
                }

                // Private-content and spare groups are told apart by vendor column 3: the first
                // skips vendor 88 rows, the second keeps only them, and both skip rows whose
                // description names the services group.
                bool supportContent = externalType == CCWConfiguratorConstants.privateContent;
                bool supportSpares = externalType == CCWConfiguratorConstants.spares;
                string sourceProdName = treeItem.OriginalItem.GetValue(CCWConfiguratorConstants.sourceProductName);

                if (!string.IsNullOrEmpty(sourceProdName))
                {
                   DataTable dt = InvokeSelectSQL(string.Format(optionGroupsSQLFormat, EscapeSQL(sourceProdName)));
                    if(dt == null)
                    {
                        return null;
                    }
                    foreach(DataRow row in dt.Rows)
                    {
                        // Vendor ids are compared as text, so a DBNull vendor (empty text) never
                        // equals excludeVendorId.
                        if(excludeVendorId.ToString()== row[3].ToString())
                        {
                            continue;
                        }
                        if(supportContent
                           && ((row[3] != null && row[3].ToString() == "88")
                           || (row[2] != null && row[2].ToString() == "Cisco Services")))
                        {
                                continue;
                        }

                        if (supportSpares
                           &&  ((row[3] != null && row[3].ToString() != "88")
                           || (row[2] != null && row[2].ToString() == "Cisco Services")))
                        {
                            continue;
                        }
                    
                        // Each row's id is checked against the product filter one at a time; if
                        // the id cannot be converted the empty catch lets the row through.
                        if(SupportedExternalFilter(envelope))
                        {
                            try
                            {
                                int id = Convert.ToInt32(row[0]);
                                IEnumerable<int> lst = AreProductIdsSupported(envelope, new int[] { id });
                                if(lst == null || !lst.Contains(id))
                                {
                                    continue;
                                }
                            }
                            catch
                            {
                            }
                        }

                        ItemIdentifier id0 = new ItemIdentifier();
                        // The new group identifier copies the tree item's keys and adds the group
                        // id and source product name, which GetOptions later reads back to rebuild
                        // the option query.
                        id0.CopyContentFrom(treeItem.OriginalItem);
                        id0.SetValue("externalOptionalGroupID", row[0].ToString(), true);
                        id0.SetValue(CCWXML.CCWConfiguratorConstants.sourceProductName, sourceProdName, true);
                        if(externalType == CCWConfiguratorConstants.ciscoServices)
                        {
                            id0.SetValue(CCWXML.CCWConfiguratorConstants.isServiceOptionGroup, "1", true);
                        }
                            
                        ret.Add(new OptionalGroup()
                        {
                            Description = row[2].ToString(),
                            OriginalItem = id0,
                            IsSingleSelection = externalType == CCWConfiguratorConstants.ciscoServices
                        });    
                    }

                    return ret;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns 0 instead of throwing, for example for "abc" or an overflowing number; a null
        /// string also gives 0.
        /// </summary>
        private static int ConvertToInt32(string str)
        {
            try
            {
                return Convert.ToInt32(str);
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Keeps only product names that start with the fixed level prefix and are longer than it;
        /// the key is the text after the prefix and the value is the code. Because rows come
        /// ordered by code, a key seen twice ends up with the code that sorts last.
        /// </summary>
        private Dictionary<string, string> GetCodeToServiceLevelMap()
        {
            DataTable dt = InvokeSelectSQL(serviceLevelMapSQL);
            if (dt == null)
            {
                return null;
            }

            Dictionary<string, string> ret = new Dictionary<string, string>();
            foreach (DataRow row in dt.Rows)
            {
                string name = row[0].ToString();
                if (name.IndexOf("CISCO_SERVICE_LEVEL_") == 0 &&
                    name.Length > "CISCO_SERVICE_LEVEL_".Length)
                {
                    name = name.Substring("CISCO_SERVICE_LEVEL_".Length);
                    ret[name] = row[1].ToString();
                }
            }
            return ret;
        }

        /// <summary>
        /// The application provider's setting, when present, takes precedence over the envelope's.
        /// </summary>
        private bool AvoidEOL(ConfigurationEnvelop envelop)
        {
            if (appProvider != null)
            {
                return appProvider.AvoidEOL();
            }
            return envelop.AvoidEOL();
        }

        /// <summary>
        /// Builds the option list for the envelope's active external group, or returns null when
        /// there is no such group, the query fails, the node the group hangs on is missing or its
        /// quantity is zero or less.
        /// </summary>
        public List<Option> GetOptions(ConfigurationEnvelop envelop)
        {
            var activeOptionalGroup = envelop.ActiveOptionalGroup;

            if (activeOptionalGroup == null || !IsExternalOptionGroup(activeOptionalGroup))
            {
                return null;
            }

            bool bIsServiceOption = activeOptionalGroup.GetValue(CCWXML.CCWConfiguratorConstants.isServiceOptionGroup) == "1";
            DataTable optionsDataTable = null;
            // Service groups use the service provider's own table when one exists; otherwise a SQL
            // query is built, choosing the service query, the status-filtered query when AvoidEOL
            // is set, or the plain option query.
            if (bIsServiceOption && serviceProvider != null)
            {
                optionsDataTable = serviceProvider.GetOptions(activeOptionalGroup);
            }
            else
            {
                // The group id is the LOGIC_PARENT_ID value; a non-numeric id turns into 0 through
                // ConvertToInt32 rather than failing.
                var sql = string.Format(bIsServiceOption ? optionServiceSQLFormat : (AvoidEOL(envelop) ? optionSQLFormatNoEOL : optionSQLFormat),
               EscapeSQL(activeOptionalGroup.GetValue("sourceProductName")),
               ConvertToInt32(activeOptionalGroup.GetValue("externalOptionalGroupID")));

                optionsDataTable = InvokeSelectSQL(sql);
            }
            
            if (optionsDataTable == null)
            {
                return null;
            }
           
            // The code map is only needed for SQL-based service options; provider rows already
            // carry the level code in column 3.
            Dictionary<string, string> codeToServiceLevelNameMap = bIsServiceOption && serviceProvider == null ? GetCodeToServiceLevelMap() : null;
            List<Option> activeGroupOptions = new List<Option>();

            var onTreeNode = GetOnTreeNode(envelop, activeOptionalGroup);
            if (onTreeNode == null)
            {
                return null;
            }
            List<ConsolidatedTreeItem> physChildren = new List<ConsolidatedTreeItem>();
            onTreeNode.CollectPhysicalChildren(physChildren);
            // The parent's total quantity is the divisor that turns a child's total quantity into
            // a per-unit quantity for the option, so zero or less ends the method.
            int parentQty = onTreeNode.UserQty + onTreeNode.SystemQty;
            if (parentQty <= 0)
            {
                return null;
            }

            ConsolidatedTreeItem ServiceItem = bIsServiceOption ? onTreeNode.GetService() : null;
            Dictionary<string, BeldeTia.Contract.GetServiceDetailsItem> dictSvcDetails = bIsServiceOption ? GetServiceDetailsMapping() : null;
            string serviceGroupName = activeOptionalGroup.GetValue("externalOptionalGroupID");

            // Database pricing is only fetched when no price provider exists; with a provider
            // every price comes from GetPrice by name.
            Dictionary<int, decimal> pricingMap = priceProvider != null ? null : GetPriceMap(envelop, optionsDataTable);

            int description = 2;
            foreach (DataRow item in optionsDataTable.Rows)
            {
                // This placeholder row is never offered as an option.
                if (item[1].ToString() == "No Cisco Service Required")
                {
                    continue;
                }
                
                int vendorId = 0;
                string sVendorId = item[3] == null ? null : item[3].ToString();
                // A missing or non-numeric vendor, such as DBNull which renders as empty text,
                // falls back to the default vendor id from CCWConfigurationService.
                if (sVendorId == null || !int.TryParse(sVendorId, out vendorId))
                {
                    vendorId = CCWConfigurationService.CiscoVendorID;
                    sVendorId = vendorId.ToString();
                }

                var id = new ItemIdentifier();
                id.CopyContentFrom(activeOptionalGroup);
                id.SetValue("externalProductName", item[1].ToString(), true);
                id.SetValue("vendorID", sVendorId, true);
                
                string errorMsg = null;
                int defaultQty = 0;
                bool dateRangeSupported = false;
                int dateRangeOffset = 0;

                if (bIsServiceOption)
                {
                    string serviceLevelCode = string.Empty;
                    // In the SQL path a service row is dropped when its column 3 value has no
                    // entry in the code map; in the provider path column 3 is used directly as the
                    // level.
                    if (codeToServiceLevelNameMap != null)
                    {
                        if (!codeToServiceLevelNameMap.TryGetValue(item[3].ToString(), out serviceLevelCode))
                        {
                            continue;
                        }
                    }
                    else if (serviceProvider != null)
                    {
                        serviceLevelCode = item[3].ToString();
                    }

                    // An empty level and the level UCSS, compared in upper case, are never
                    // offered.
                    if (string.IsNullOrEmpty(serviceLevelCode) || serviceLevelCode.ToUpper() == "UCSS")
                    {
                        continue;
                    }
                    BeldeTia.Contract.GetServiceDetailsItem sdi = null;
                    // When service details are loaded the level has to appear in them, otherwise
                    // the row is skipped; without details no such check is made and sdi stays
                    // null.
                    if(dictSvcDetails != null && !dictSvcDetails.TryGetValue(serviceLevelCode, out sdi))
                    {
                        continue;
                    }

                    // A service belongs to the group whose id equals its program description; a
                    // service without a description only appears in the default service group.
                    if(sdi != null && sdi.BaseParams != null)
                    {
                        if(sdi.BaseParams.ServiceProgramDescription == null)
                        {
                            if(serviceGroupName != ExternalServiceProvider.DefaultServiceGroupName)
                            {
                                continue;
                            }
                        }
                        else if(sdi.BaseParams.ServiceProgramDescription != serviceGroupName)
                        {
                            continue;
                        }
                        
                        dateRangeSupported = sdi.IsDateAligment;
                        dateRangeOffset = sdi.DateRangeOffset;
                    }

                    id.SetValue("serviceLevel", serviceLevelCode, true);
                    // A real range becomes a tooltip and an editable quantity, for example 12 and
                    // 60 give "Please enter number between 12 and 60"; when the maximum is not
                    // above the minimum, for example both 36, the maximum becomes the fixed
                    // read-only quantity.
                    int minCoverage = GetMinimumMonthServiceDuration(serviceLevelCode, sdi);
                    int maxCoverage = GetMaximumMonthServiceDuration(serviceLevelCode, sdi);
                    if (maxCoverage > minCoverage)
                    {
                        errorMsg = string.Format("Please enter number between {0} and {1}", minCoverage, maxCoverage);
                    }
                    else
                    {
                        defaultQty = maxCoverage;
                    }
                }

                decimal price = 0;
                price = ParsePriceFromRecord(pricingMap, item, price);

                // Service options cannot be added like parts and get their current duration later
                // from UpdateServiceData; description comes from column 2 in every query variant.
                var currOption = new Option()
                {
                    AddSupported = !bIsServiceOption,
                    ProductName = item[1].ToString(),
                    Price = priceProvider != null ? priceProvider.GetPrice(item[1].ToString()) : price,
                    Description = item[description].ToString(),
                    OriginalItem = id,
                    QuantityTooltip = errorMsg,
                    ReadOnlyQuantity = defaultQty,
                    DateRangeSupported = dateRangeSupported,
                    DateRangeOffset = dateRangeOffset,
                    SourceType = bIsServiceOption ? OptionSourceType.Service : OptionSourceType.Physical,
                    VendorID = vendorId,
                };
                
                activeGroupOptions.Add(currOption);
                
                if (!bIsServiceOption)
                {
                    // Each non-regular physical child of the node with this option's name becomes
                    // a child option holding its per-unit quantity, and the sum is added to the
                    // option's Qty. For example a child UserQty of 6 under a parent quantity of 3
                    // gives 2; integer division turns 7 into 2.
                    foreach (ConsolidatedTreeItem physChild in physChildren)
                    {
                        if (physChild.TreeItemType != ConsolidatedTreeItemType.RegularItem && physChild.Name == item[1].ToString())
                        {
                            ItemIdentifier childId = new ItemIdentifier();
                            childId.CopyContentFrom(physChild.OriginalItem);
                            childId.SetValue("externalProductNameChild", item[1].ToString(), true);

                            int qty = physChild.UserQty/parentQty;
                            Option opt = new Option()
                            {
                                Qty = qty,
                                ProductName = item[1].ToString(),
                                Price = priceProvider != null ? priceProvider.GetPrice(item[1].ToString()) : 0M,
                                Description = item[description].ToString(),
                                OriginalItem = childId,
                                DateRangeOffset = dateRangeOffset,
                                VendorID = vendorId
                            };

                            if (currOption.Children == null)
                            {
                                currOption.Children = new List<Option>();
                            }

                            currOption.Children.Add(opt);
                            currOption.Qty += opt.Qty;
                        }
                    }
                }
                else
                {
                    // Copies the current service's duration, and its date range when months are
                    // used, onto the option that matches it.
                    UpdateServiceData(DurationInMonth, ServiceItem, currOption);
                }
               
            }
            return activeGroupOptions;
        }

        /// <summary>
        /// Returns the incoming price when there is no map, 0 when the product id has no price, and
        /// the incoming price again when column 0 cannot be converted.
        /// </summary>
        private static decimal ParsePriceFromRecord(Dictionary<int, decimal> pricingMap, DataRow item, decimal price)
        {
            if (pricingMap != null)
            {
                try
                {
                    int productId = Convert.ToInt32(item[0]);
                    if (!pricingMap.TryGetValue(productId, out price))
                    {
                        price = 0;
                    }
                }
                catch
                {
                }
            }

            return price;
        }

        /// <summary>
        /// Vendor 51 maps to price list 46 and vendor 245 to 74; any other vendor gives 0, which
        /// makes GetPriceMap skip the price query for it.
        /// </summary>
        private int GetPLIDFromVendorID(ConfigurationEnvelop envelop, int vendorID)
        {
            if (vendorID == 51)
            {
                return 46;
            }
            else if (vendorID == 245)
            {
                return 74;
            }
            return 0;
        }
        
        /// <summary>
        /// Prefers the price provider; otherwise looks the product up by name, prices it through
        /// GetPriceMap and takes the first price found, returning 0 when nothing is found or any
        /// step throws.
        /// </summary>
        private decimal GetPriceForProductName(ConfigurationEnvelop envelop, string productName)
        {
            if (priceProvider != null)
            {
                return priceProvider.GetPrice(productName);
            }

            try
            {
                string sql = string.Format(productsSQL, EscapeSQL(productName));
                DataTable dt = InvokeSelectSQL(sql);
                if (dt == null)
                {
                    return 0;
                }
                Dictionary<int, decimal> pricingMap = GetPriceMap(envelop, dt);
                if (pricingMap == null)
                {
                    return 0;
                }
                decimal result = (pricingMap.Count > 0) ? (decimal)pricingMap.FirstOrDefault().Value : 0;
                return result;
            }
            catch
            {
                return 0;
            }
        }
        
        /// <summary>
        /// Groups product ids from column 0 by vendor in column 3, then runs one price query per
        /// vendor with a price list. For rows (10,51), (11,51) and (12,245) it runs "IN (10,11) AND
        /// PL_ID = 46" and "IN (12) AND PL_ID = 74"; rows that fail conversion are skipped.
        /// </summary>
        private Dictionary<int, decimal> GetPriceMap(ConfigurationEnvelop envelop, DataTable dt)
        {
            Dictionary<int, List<int>> vendorMap = new Dictionary<int, List<int>>();
            foreach (DataRow row in dt.Rows)
            {
                try
                {
                    int prodID = Convert.ToInt32(row[0]);
                    int vendorID = Convert.ToInt32(row[3]);
                    List<int> prodList = null;
                    if (!vendorMap.TryGetValue(vendorID, out prodList))
                    {
                        prodList = new List<int>();
                        vendorMap[vendorID] = prodList;
                    }
                    prodList.Add(prodID);
                }
                catch
                {
                }
            }

            Dictionary<int, decimal> ret = new Dictionary<int, decimal>();
            foreach (KeyValuePair<int, List<int>> item in vendorMap)
            {
                int PLID = GetPLIDFromVendorID(envelop, item.Key);
                if (item.Value != null && PLID != 0)
                {
                    string tmp = string.Join(",", item.Value.Select(cur => cur.ToString()).ToArray());
                    string sql = string.Format(pricesSQL, tmp, PLID);
                    DataTable dtTmp = InvokeSelectSQL(sql);
                    if (dtTmp != null && dtTmp.Rows != null)
                    {
                        foreach (DataRow row in dtTmp.Rows)
                        {
                            int id = Convert.ToInt32(row[0]);
                            decimal price = Convert.ToDecimal(row[1]);
                            // A product priced twice keeps the last price read.
                            ret[id] = price;
                        }
                    }
                }
            }
            return ret;
        }
        
        /// <summary>
        /// Always marks the option as a service option, then, only when the node's current service
        /// has the same product name, copies its stored duration into Qty: durationMonth in month
        /// mode, durationYears otherwise.
        /// </summary>
        public static void UpdateServiceData(bool durationInMonth, ConsolidatedTreeItem serviceItem, Option opt)
        {
            opt.OriginalItem.SetValue(CCWXML.CCWConfiguratorConstants.isServiceOptionGroup, "1", true);
            
            
            if (serviceItem != null && serviceItem.OriginalItem != null)
            {
                var serviceName = serviceItem.OriginalItem.GetValue("ExtraService");
                

                if (opt.ProductName == serviceName)
                {
                    if (durationInMonth)
                    {
                        int foundDuration = ConvertToInt32(serviceItem.OriginalItem.GetValue("durationMonth"));
                        opt.Qty = foundDuration;

                        if (serviceItem.DateRange != null)
                        {
                            opt.DateRange = new DateRangeInfo
                            {
                                StartDate = serviceItem.DateRange.StartDate,
                                EndDate = serviceItem.DateRange.EndDate,
                                EndDateSupported = serviceItem.DateRange.EndDateSupported,
                            };
                            // With an end date the duration follows from the dates, so Qty becomes
                            // the read-only quantity unless GetOptions already fixed one.
                            if (serviceItem.DateRange.EndDateSupported && opt.ReadOnlyQuantity == 0)
                            {
                                opt.ReadOnlyQuantity = opt.Qty;
                                return;
                            }
                        }
                    }
                    else
                    {
                        int foundDurationYears = ConvertToInt32(serviceItem.OriginalItem.GetValue("durationYears"));
                        opt.Qty = foundDurationYears;
                    }
                }
            }
        }

        /// <summary>
        /// Returns a map keyed by service level only when both the service provider and application
        /// provider exist and the loaded details have no error and an item list; null otherwise,
        /// which callers treat as no details.
        /// </summary>
        private Dictionary<string, BeldeTia.Contract.GetServiceDetailsItem> GetServiceDetailsMapping()
        {
            Dictionary<string, BeldeTia.Contract.GetServiceDetailsItem> dictServiceDetails = null;
            if (serviceProvider != null && appProvider != null)
            {
                BeldeTia.Contract.GetServiceDetailsResult serviceDetails = appProvider.ServiceDetailsIfLoaded;
                if (serviceDetails != null && serviceDetails.Error == null && serviceDetails.ItemList != null)
                {
                    dictServiceDetails = serviceDetails.ItemList.ToDictionary(cur => cur.ServiceLevel, cur => cur);
                }
            }
            return dictServiceDetails;
        }

        /// <summary>
        /// The lookup identifier carries only configPath and compoundPath, so it finds the tree
        /// node a group or option hangs on rather than the option itself.
        /// </summary>
        private static ConsolidatedTreeItem GetOnTreeNode(ConfigurationEnvelop envelop, ItemIdentifier optionGroup)
        {
            ItemIdentifier onItemId = new ItemIdentifier();
            onItemId.SetValue("configPath", optionGroup.GetValue("configPath"), true);
            onItemId.SetValue("compoundPath", optionGroup.GetValue("compoundPath"), true);

            return envelop.GetConsolidatedTreeItem(onItemId);
        }

        /// <summary>
        /// Equal limits give a single value, for example min and max 12 give "should be 12";
        /// otherwise both limits are shown.
        /// </summary>
        private void AddDurationViolationMsg(ConfigurationEnvelop envelop, ItemIdentifier onItem, string serviceName, int min, int max)
        {
            if (min == max)
            {
                AddValidationMessage(envelop, onItem, string.Format("Duration of service {0} should be {1}", serviceName, min));
            }
            else
            {
                AddValidationMessage(envelop, onItem, string.Format("Duration of service {0} should be between {1} and {2}", serviceName, min, max));
            }
        }

        /// <summary>
        /// The message goes into the token's extraMessagesXML key as a new errors element holding
        /// only this message with id 1, replacing whatever the key held.
        /// </summary>
        private void AddValidationMessage(ConfigurationEnvelop envelop, ItemIdentifier onItem, string msg)
        {
            string extraMsgsXML = envelop.Token.GetValue("extraMessagesXML");

            XElement el = new XElement("errors");
            el.AddExtraMsg(1, msg);
            envelop.Token.SetValue("extraMessagesXML", el.ToString(), true);
        }

        /// <summary>
        /// Convenience overload for callers that do not need to know whether the change was applied
        /// or which duration was used.
        /// </summary>
        public ConfigurationEnvelop SetDurationForService(ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity)
        {
            bool handled = false;
            int updatedQty = 0;
            return SetDurationForService(envelop, optionId, quantity, ref handled, ref updatedQty);
        }

        /// <summary>
        /// Creates, updates or removes the service item under the option's node. handled reports
        /// whether the tree changed and updatedQty the duration actually applied; range violations
        /// add a message and leave the tree unchanged.
        /// </summary>
        public ConfigurationEnvelop SetDurationForService(ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity, ref bool handled, ref int updatedQty)
        {
            handled = false;
            updatedQty = 0;
            ConsolidatedTreeItem onTreeNode = GetOnTreeNode(envelop, optionId);

            if (onTreeNode == null || onTreeNode.OriginalItem == null)
            {
                return envelop;
            }

            string serviceName = optionId.GetValue("externalProductName");
            string serviceLevel = optionId.GetValue("serviceLevel");
            BeldeTia.Contract.GetServiceDetailsItem sdi = null;
            // The details item for the level supplies the flexible limits; it stays null when no
            // details are loaded or no level is given.
            Dictionary<string, BeldeTia.Contract.GetServiceDetailsItem> dictServiceDetails = GetServiceDetailsMapping();
            if(dictServiceDetails != null && !string.IsNullOrEmpty(serviceLevel)) 
            {
                dictServiceDetails.TryGetValue(serviceLevel, out sdi);
            }

            ConsolidatedTreeItem ServiceItem = onTreeNode.GetService();
            
            // No service yet: zero or less does nothing, and in month mode a low duration is
            // raised to the larger of the level's default minimum and the current minimum, for
            // example 6 becomes 12, while one above the maximum, for example 70 against 60, only
            // records a message.
            if (ServiceItem == null)
            {
                if (quantity <= 0)
                {
                    return envelop;
                }

                if (DurationInMonth)
                {
                    int minDuration = GetMinimumMonthServiceDuration(serviceLevel, sdi);
                    int minDefaultDuration = GetMinimumMonthDefaultDuration(serviceLevel);

                    int maxDuration = GetMaximumMonthServiceDuration(serviceLevel, sdi);
                    if (quantity < minDefaultDuration)
                    {
                        quantity = minDefaultDuration;
                    }
                    if (quantity < minDuration)
                    {
                        quantity = minDuration;
                    }
                    if (quantity > maxDuration)
                    {
                        AddDurationViolationMsg(envelop, onTreeNode.OriginalItem, serviceName, minDuration, maxDuration);
                        return envelop;
                    }
                }

                var newId = new ItemIdentifier();
                newId.CopyContentFrom(onTreeNode.OriginalItem);

                // The new service item starts from a copy of the node's identifier;
                // UpdateServiceParams fills in its name, level and duration afterwards.
                ServiceItem = new ConsolidatedTreeItem()
                {
                    OriginalItem = newId,
                    TreeItemType = ConsolidatedTreeItemType.ServiceItem,
                    IsPhysical = true,
                    IsRemoveEnabled = true,
                    VendorID = CCWConfigurationService.CiscoVendorID,
                };
              
                AddExternalItem(onTreeNode, ServiceItem);
            }
            else
            {
                // Zero or less removes the existing service when the tree allows it; handled is
                // only set when a removal actually happened.
                if (quantity <= 0)
                {
                    ConsolidatedTreeItem nodeParent = null;
                    ConsolidatedTreeItem nodeToRemove = envelop.ConsolidatedTree.GetConsolidatedTreeItem(ServiceItem.OriginalItem, ref nodeParent);
                    if (nodeParent != null && nodeToRemove != null && nodeToRemove.IsRemoveEnabled)
                    {
                        nodeParent.Children.Remove(nodeToRemove);
                        handled = true;
                    }
                    return envelop;
                }
               
                if (DurationInMonth)
                {
                    int minDuration = GetMinimumMonthServiceDuration(serviceLevel, sdi);
                    int minDefaultDuration = GetMinimumMonthDefaultDuration(serviceLevel);
                    int maxDuration = GetMaximumMonthServiceDuration(serviceLevel, sdi);
                    // The duration is only raised to the minimums when the level changes; for the
                    // same level a too low value is reported instead. With current level A and
                    // minimum 12, asking A for 6 gives a message, while asking B for 6 gives 12.
                    if (quantity < minDefaultDuration && ServiceItem.OriginalItem.GetValue("serviceLevel") != serviceLevel)
                    {
                        quantity = minDefaultDuration;
                    }
                    if (quantity < minDuration && ServiceItem.OriginalItem.GetValue("serviceLevel") != serviceLevel)
                    {
                        quantity = minDuration;
                    }
                    if(quantity < minDuration)
                    {
                        AddDurationViolationMsg(envelop, onTreeNode.OriginalItem, serviceName, minDuration, maxDuration);
                        return envelop;
                    }
                    if (quantity > maxDuration)
                    {
                        AddDurationViolationMsg(envelop, onTreeNode.OriginalItem, serviceName, minDuration, maxDuration);
                        return envelop;
                    }
                }
            }

            // Switching to a different service drops the old service's children.
            if (ServiceItem != null && ServiceItem.OriginalItem != null && ServiceItem.OriginalItem.GetValue("ExtraService") != serviceName)
            {
                ServiceItem.Children = null;
            }
            handled = true;
            updatedQty = quantity;
            UpdateServiceParams(quantity, onTreeNode, serviceName, serviceLevel, ServiceItem);
            return envelop;
        }

        /// <summary>
        /// The shared extension writes name, level and duration into the service item; the price is
        /// factor × parent quantity × duration × unit price, with factor 1/12 in month mode. Parent
        /// quantity 2, 36 months and unit price 120 give 720; without a price provider the price is
        /// 0.
        /// </summary>
        public void UpdateServiceParams(int quantity, ConsolidatedTreeItem onTreeNode, string serviceName, string serviceLevel, ConsolidatedTreeItem ServiceItem)
        {
            bool isMonth = DurationInMonth;
            Extensions.UpdateServiceParamsInternal(quantity, onTreeNode, serviceName, serviceLevel, ServiceItem, isMonth);
            decimal qty = Convert.ToDecimal(isMonth ? 0.08333333333333333333333333333333 : 1);
            if (serviceProvider != null)
            {
                string desc = serviceProvider.GetDescription(serviceName);
                ServiceItem.Description = desc;
            }
            ServiceItem.ExtendedPrice = priceProvider != null ? qty * Convert.ToDecimal((((decimal)((onTreeNode.SystemQty + onTreeNode.UserQty) * quantity)) * priceProvider.GetPrice(serviceName))) : 0M;
        }

        /// <summary>
        /// Service option identifiers go to the duration logic; all other options change physical
        /// child items, either a child being edited directly or a new or removed item for the
        /// option.
        /// </summary>
        public ConfigurationEnvelop SetQuantityForOption(CCWXMLActionParser parser, ConfigurationEnvelop envelop, 
            ItemIdentifier optionId,
            int quantity)
        {
            if (!string.IsNullOrEmpty(optionId.GetValue(CCWXML.CCWConfiguratorConstants.isServiceOptionGroup)))
            {
                // A user-based service provider takes over the service change completely, and none
                // of the propagation below runs.
                if(userBasedServiceProvider != null)
                {
                    return userBasedServiceProvider.SetDurationForService(parser, envelop, optionId, quantity, null, false);
                }

                bool handled = false;
                int updatedQty = 0;
                ConfigurationEnvelop res = this.SetDurationForService(envelop, optionId, quantity, ref handled, ref updatedQty);
                
                string serviceLevel = optionId != null ? optionId.GetValue("serviceLevel") : null;
                // After a change is applied, the same duration is spread to other service items on
                // the same compoundPath but a different configPath, and to services containers on
                // that compoundPath whose service uses another level.
                if(handled && envelop != null && envelop.ConsolidatedTree != null)
                {
                    HashSet<ConsolidatedTreeItem> visited = new HashSet<ConsolidatedTreeItem>();
                    List<ItemIdentifier> lstIden = new List<ItemIdentifier>();
                    foreach(ConsolidatedTreeItem item in envelop.ConsolidatedTree.DescendantsNoSecondaryService())
                    {
                        if (item.TreeItemType == ConsolidatedTreeItemType.ServiceItem 
                            && item.OriginalItem != null
                            && item.OriginalItem.GetValue("compoundPath") == optionId.GetValue("compoundPath")
                            && item.OriginalItem.GetValue("configPath") != optionId.GetValue("configPath"))
                        {
                            // visited keeps a service item from being collected twice when several
                            // walks reach it.
                            if (!visited.Contains(item))
                            {
                                ItemIdentifier iden = new ItemIdentifier();
                                iden.CopyContentFrom(item.OriginalItem);
                                iden.SetValue("externalProductName", item.OriginalItem.GetValue("ExtraService"), true);
                                lstIden.Add(iden);
                                visited.Add(item);
                            }
                        }
                        else if(item.TreeItemType == ConsolidatedTreeItemType.ContainerItem 
                                && item.OriginalItem != null
                                && item.OriginalItem.GetValue(CCWXML.CCWConfiguratorConstants.externalOptionalGroupType) == CCWXML.CCWConfiguratorConstants.ciscoServices 
                                && item.OriginalItem.GetValue("compoundPath") == optionId.GetValue("compoundPath"))
                        {
                            ConsolidatedTreeItem customNode = item.GetService();
                            // A container whose current service already has the requested level
                            // needs no change.
                            if(customNode != null && customNode.OriginalItem != null && customNode.OriginalItem.GetValue("serviceLevel") == serviceLevel)
                            {
                                continue;
                            }
                            
                            if(customNode == null || !visited.Contains(customNode))
                            {
                                if(serviceProvider != null)
                                {
                                    string cn = item.OriginalItem.GetValue(CCWConfiguratorConstants.sourceProductName);
                                    DataTable dt = serviceProvider.GetOptions(item.OriginalItem);
                                    if(dt != null)
                                    {
                                        foreach(DataRow row in dt.Rows)
                                        {
                                            // The provider row whose column 3 equals the level
                                            // supplies the product name; a non-string value there
                                            // reads as null and never matches a non-null level.
                                            string code = row[3] as string;
                                            if(code == serviceLevel)
                                            {
                                                ItemIdentifier iden = new ItemIdentifier();
                                                iden.CopyContentFrom(item.OriginalItem);
                                                iden.SetValue("externalProductName", row[1] as string, true);
                                                iden.SetValue("serviceLevel", serviceLevel, true);
                                                lstIden.Add(iden);
                                                if(customNode != null)
                                                {
                                                    visited.Add(customNode);
                                                }
                                                break;
                                            }
                                        }
                                    }

                                }
                                
                            }
                        }
                    }

                    foreach(ItemIdentifier iden in lstIden)
                    {
                        int updatedQty1 = 0;
                        // Each collected identifier gets the duration applied to the first option;
                        // the envelope is changed in place, and the last call's result is
                        // returned.
                        res = this.SetDurationForService(envelop, iden, updatedQty, ref handled, ref updatedQty1);
                    }
                }
                return res;
            }
            
            int qty = quantity;
            // An identifier with the child marker points at an existing child item, so its
            // quantity is set directly.
            if (!string.IsNullOrEmpty(optionId.GetValue("externalProductNameChild")))
            {
                SetQtyForExistingItem(parser, envelop, optionId, qty);
                return envelop;
            }

            // Quantities only grow by adding items: when the option shows 3, asking for 5 adds 2,
            // asking for 2 or 3 changes nothing, and asking for 0 removes every matching item.
            Option addedItem = envelop.GetOption(optionId);
            if (addedItem != null)
            {
                if (qty < addedItem.Qty)
                {
                    if (qty != 0)
                    {
                        return envelop;
                    }
                }
                else if (qty == addedItem.Qty && qty != 0)
                {
                    return envelop;
                }
                else
                {
                    qty -= addedItem.Qty;
                }
            }

            ConsolidatedTreeItem onTreeNode = GetOnTreeNode(envelop, optionId);
            if (onTreeNode == null)
            {
                return envelop;
            }
            
            int parentQty = onTreeNode.UserQty + onTreeNode.SystemQty;
            if (parentQty <= 0)
            {
                return envelop;
            }
            
            List<ConsolidatedTreeItem> physChildren = new List<ConsolidatedTreeItem>();
            onTreeNode.CollectPhysicalChildren(physChildren);
            
            string productName = optionId.GetValue("externalProductName");
            if(!string.IsNullOrEmpty(productName))
            {
                // Zero removes each non-regular physical child with the product name through
                // HandleRemove, which reports items that cannot be removed.
                if(qty == 0)
                {
                    foreach (ConsolidatedTreeItem item in physChildren)
                    {
                        if (item.TreeItemType != ConsolidatedTreeItemType.RegularItem && item.Name == productName)
                        {
                            ConsolidatedTreeItem nodeParent = null;
                            ConsolidatedTreeItem nodeToRemove = envelop.ConsolidatedTree.GetConsolidatedTreeItem(item.OriginalItem, ref nodeParent);
                            HandleRemove(parser, nodeParent, nodeToRemove);
                        }
                    }
                }
                else
                {
                    SetQuantityForNew(envelop, optionId, qty, onTreeNode, parentQty, physChildren, productName);
                }
            }
            return envelop;
        }

        /// <summary>
        /// Durations outside 1 to 60 leave the envelope as it is apart from a single warning and
        /// restoring the shown option quantity from the tree's stored durationMonth; valid ones
        /// rebuild the whole envelope.
        /// </summary>
        public ConfigurationEnvelop UpdateStandAloneService(ConfigurationEnvelop envelop, int quantity)
        {
            if (quantity < 1 || quantity > 60)
            {
                var tmp = new ItemIdentifier();
                tmp.SetValue("msgID", "1", true);
                ConfigurationMessage msg = new ConfigurationMessage()
                {
                    Message = string.Format("Duration of service {0} should be between {1} and {2}",
                        envelop.ConsolidatedTree.OriginalItem.GetValue("ExtraService"), 1, 60),
                    OriginalItem = tmp,
                    MessageType = MessageType.Warning,
                };

                Option item = envelop.Options.FirstOrDefault();
                if (item != null)
                {
                    if(envelop.ConsolidatedTree != null && envelop.ConsolidatedTree.OriginalItem != null)
                    {
                        item.Qty = Convert.ToInt32(envelop.ConsolidatedTree.OriginalItem.GetValue("durationMonth"));
                    }
                }
                envelop.ValidationMessages = new ConfigurationMessage[] { msg }.ToList();
                return envelop;
            }
            // The old token is kept so its entries can be copied into the rebuilt envelope; every
            // key except IsValid is copied, including a null key.
            ConfigurationToken newToken = envelop.Token;
            envelop = GenerateServiceBasedEnvelop(envelop.ConsolidatedTree.UserQty, quantity, 
                envelop.ConsolidatedTree.OriginalItem.GetValue("ExtraService"),
                envelop.ConsolidatedTree.Description,
                envelop.ConsolidatedTree.OriginalItem.GetValue("serviceLevel"));

            if (envelop.Token == null && newToken != null)
            {
                envelop.Token = new ConfigurationToken();
            }
            if (newToken != null && newToken.KeyValueList != null)
            {

                foreach (StringKeyValuePair entry in newToken.KeyValueList)
                {
                    if (entry.Key == null || entry.Key != "IsValid")
                    {
                        envelop.Token.SetValue(entry.Key, entry.Value, true);
                    }
                }
            }
            return envelop;
        }

        /// <summary>
        /// Removing the child marker lets the identifier match the tree node it was copied from.
        /// </summary>
        private void SetQtyForExistingItem(CCWXMLActionParser parser, ConfigurationEnvelop envelop, ItemIdentifier optionId, int quantity)
        {
            var newId = new ItemIdentifier();
            newId.CopyContentFrom(optionId);
            newId.RemoveKey("externalProductNameChild");
            UpdateQtyForExistingItem(parser, envelop, quantity, newId);
        }

        /// <summary>
        /// The quantity is per unit of the physical parent, so parent quantity 4 and quantity 3
        /// give UserQty 12, a non-consolidated value of 3 and, with a price provider, a price of 12
        /// × unit price. Zero or less removes the node instead, found again with its direct parent.
        /// </summary>
        public void UpdateQtyForExistingItem(CCWXMLActionParser parser, ConfigurationEnvelop envelop, int quantity, ItemIdentifier newId)
        {
            ConsolidatedTreeItem parentToRemove = null;
            ConsolidatedTreeItem nodeToRemove = envelop.ConsolidatedTree.GetConsolidatedTreeItemWithPhysicalParent(newId, ref parentToRemove);

            if (parentToRemove == null)
            {
                return;
            }

            int parentQty = parentToRemove.UserQty + parentToRemove.SystemQty;
            if (parentQty <= 0)
            {
                return;
            }

            if (nodeToRemove != null)
            {
                if (quantity > 0)
                {
                    nodeToRemove.UserQty = quantity * parentQty;
                    nodeToRemove.NonConsolidatedQty = new QuantityInfo() { Value = quantity };
                    if (priceProvider != null)
                    {
                        nodeToRemove.ExtendedPrice = (decimal)nodeToRemove.UserQty * priceProvider.GetPrice(nodeToRemove.Name);
                    }
                }
                else
                {
                    nodeToRemove = envelop.ConsolidatedTree.GetConsolidatedTreeItem(newId, ref parentToRemove);
                    HandleRemove(parser, parentToRemove, nodeToRemove);
                }
            }
        }

        /// <summary>
        /// Nodes that allow removal are removed from the parent; others add a fixed-item error to
        /// the parser, or nothing when there is no parser or either node is missing.
        /// </summary>
        private static void HandleRemove(CCWXMLActionParser parser, ConsolidatedTreeItem parent, ConsolidatedTreeItem treeItem)
        {
            if (treeItem != null && parent != null)
            {
                if (treeItem.IsRemoveEnabled)
                {
                    parent.Children.Remove(treeItem);
                }
                else if (parser != null)
                {
                    string msgFixed = CCWXMLParser.GenetateFixedMsg(treeItem.Name, parser.GetBundleName());
                    parser.AddError(msgFixed);
                }
            }
        }

        /// <summary>
        /// Each new item gets an externalNewKey one higher than the largest key among existing
        /// children with the same name, so existing keys 1 and 3 give 4, and each addition stays a
        /// separate node.
        /// </summary>
        private void SetQuantityForNew(ConfigurationEnvelop envelop, ItemIdentifier optionId, 
            int quantity, ConsolidatedTreeItem onTreeNode,
            int parentQty, List<ConsolidatedTreeItem> physChildren, string productName)
        {
            int index = 0;
            foreach (ConsolidatedTreeItem physChild in physChildren)
            {
                if (physChild.OriginalItem != null && physChild.Name == productName)
                {
                    string ns = physChild.OriginalItem.GetValue("externalNewKey");
                    if(!string.IsNullOrEmpty(ns))
                    {
                        int id = Convert.ToInt32(ns);
                        if(id > index)
                        {
                            index = id;
                        }
                    }
                }
            }

            ItemIdentifier childId = new ItemIdentifier();
            
            index ++;
            childId.CopyContentFrom(optionId);
            childId.SetValue("externalNewKey", index.ToString(), true);

            string sVendorId = optionId.GetValue("vendorID");
            int vendorId = 0; 
            if (sVendorId == null || !int.TryParse(sVendorId, out vendorId))
            {
                vendorId = CCWConfigurationService.CiscoVendorID;
            }

            // The new node holds the total quantity (parent quantity × quantity) and the per-unit
            // quantity separately, and is priced by name for the total.
            ConsolidatedTreeItem newConsTree = new ConsolidatedTreeItem()
               {
                   OriginalItem = childId,
                   IsPhysical = true,
                   TreeItemType = ConsolidatedTreeItemType.PrivateContentItem,
                   UserQty = parentQty * quantity,
                   Name = productName,
                   IsRemoveEnabled = true,
                   ExtendedPrice = (decimal)parentQty *
                                    (decimal)quantity *  GetPriceForProductName(envelop, productName),
                   IsUserQuantityEditable = true,
                   VendorID = vendorId,
                   NonConsolidatedQty = new QuantityInfo() { Value = quantity }
               };
            AddExternalItem(onTreeNode, newConsTree);
        }

        /// <summary>
        /// Places a new item under the right container of the node. A service under a service
        /// becomes a secondary service; otherwise the first matching typed container wins, then a
        /// plain external group listing the product, then a services group created for a service,
        /// and finally the node itself.
        /// </summary>
        public void AddExternalItem(ConsolidatedTreeItem onTreeNode, ConsolidatedTreeItem toAdd)
        {
            bool bIsServiceType = toAdd.TreeItemType == ConsolidatedTreeItemType.ServiceItem;
            bool bIsCiscoOption = false;
            if (bIsServiceType && onTreeNode != null && onTreeNode.TreeItemType == ConsolidatedTreeItemType.ServiceItem)
            {
                onTreeNode.AddSecondaryService(toAdd);
                return;
            }
            else if(!bIsServiceType)
            {
                // A vendor other than 88 sets bIsCiscoOption and routes the item to the
                // private-content container; vendor 88 marks the metadata with isCisco set to 1
                // and routes it to spares, as does a product not found.
                DataTable dt = InvokeSelectSQL(string.Format("SELECT VENDOR_ID FROM TBL_PRODUCTS WHERE PRODUCT_NAME = '{0}'", EscapeSQL(toAdd.Name)));
                if (dt != null && dt.Rows != null && dt.Rows.Count > 0)
                {
                    bIsCiscoOption = dt.Rows[0][0].ToString() != "88";
                    if (!bIsCiscoOption)
                    {
                        if (toAdd.Metadata == null)
                        {
                            toAdd.Metadata = new MetaInfo();
                        }
                        toAdd.Metadata.SetValue("isCisco", "1", true);
                    }
                }
            }
            
            if (onTreeNode.Children != null)
            {
                foreach (ConsolidatedTreeItem obj in onTreeNode.Children)
                {
                    if (obj.OriginalItem != null && !obj.IsPhysical)
                    {
                        var externalOptionalGroupType = obj.OriginalItem.GetValue(CCWXML.CCWConfiguratorConstants.externalOptionalGroupType);
                        if (!string.IsNullOrEmpty(externalOptionalGroupType))
                        {
                            bool cond = false;
                            if(bIsServiceType)
                            {
                                cond = externalOptionalGroupType == CCWXML.CCWConfiguratorConstants.ciscoServices;
                            }
                            else if(bIsCiscoOption)
                            {
                                cond = externalOptionalGroupType == CCWXML.CCWConfiguratorConstants.privateContent;
                            }
                            else
                            {
                                cond = externalOptionalGroupType == CCWXML.CCWConfiguratorConstants.spares;
                            }
                            
                            if(!cond)
                            {
                                continue;
                            }
                            
                            if (obj.Children == null)
                            {
                                obj.Children = new ConsolidatedTreeItemList();
                            }

                            obj.Children.Add(toAdd);
                            return;
                        }
                        // A plain external group accepts the item only if its option query,
                        // narrowed to the item's name, returns at least one row.
                        if (IsExternalOptionGroup(obj.OriginalItem))
                        {
                            DataTable dt = InvokeSelectSQL(string.Format("{0} AND P2.PRODUCT_NAME = '{1}'", string.Format(optionSQLFormat,
                            EscapeSQL(obj.OriginalItem.GetValue("sourceProductName")),
                            ConvertToInt32(obj.OriginalItem.GetValue("externalOptionalGroupID"))), EscapeSQL(toAdd.Name)));

                            if (dt != null && dt.Rows != null && dt.Rows.Count != 0)
                            {
                                if (obj.Children == null)
                                {
                                    obj.Children = new ConsolidatedTreeItemList();
                                }

                                obj.Children.Add(toAdd);
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without children there is no container to search, so an empty list is created
                // and placement goes on with the fallback steps.
                onTreeNode.Children = new ConsolidatedTreeItemList();
            }
            
            if (bIsServiceType)
            {
                // The services container is named after the node with a "_Services" suffix; if
                // none can be generated, the service is added directly under the node.
                var services = onTreeNode.GenerateServicesOptionGroupTreeNode(onTreeNode.Name + "_Services", DurationInMonth);
                if (services != null)
                {
                    onTreeNode.Children.Add(services);
                    if (services.Children == null)
                    {
                        services.Children = new ConsolidatedTreeItemList();
                    }
                    services.Children.Add(toAdd);
                    return;
                }
            }
            
            onTreeNode.Children.Add(toAdd);
        }

        public bool IsExternalOptionGroup(ItemIdentifier optionalGroupItem)
        {
            if (optionalGroupItem == null)
            {
                return false;
            }
            return !string.IsNullOrEmpty(optionalGroupItem.GetValue("externalOptionalGroupID"));
        }

        /// <summary>
        /// With flexible durations the details item's minimum applies, or 1 without details;
        /// otherwise the level's default minimum.
        /// </summary>
        private int GetMinimumMonthServiceDuration(string serviceLevel, BeldeTia.Contract.GetServiceDetailsItem sdi)
        {
            if (isServiceDurationFlexable)
            {
                return sdi != null ? sdi.FlexMinDuration : 1;
            }
            return GetMinimumMonthDefaultDuration(serviceLevel);
        }
        /// <summary>
        /// Range map minimum for the level, or 12 when there is no map or no entry.
        /// </summary>
        private int GetMinimumMonthDefaultDuration(string serviceLevel)
        {
            if (durationRangeMap != null)
            {
                BeldeTia.DurationRange range = null;
                if(durationRangeMap.TryGetValue(serviceLevel, out range))
                {
                    return range.Min;
                }
            }
            return 12;
        }

        /// <summary>
        /// With flexible durations the details item's maximum applies, or 60 without details;
        /// otherwise the range map maximum, or 60 when missing.
        /// </summary>
        private int GetMaximumMonthServiceDuration(string serviceLevel, BeldeTia.Contract.GetServiceDetailsItem sdi)
        {
            if (isServiceDurationFlexable)
            {
                return sdi != null ? sdi.FlexMaxDuration : 60;
            }

            if (durationRangeMap != null)
            {
                BeldeTia.DurationRange range = null;
                if (durationRangeMap.TryGetValue(serviceLevel, out range))
                {
                    return range.Max;
                }
            }
            return 60;
        }

        /// <summary>
        /// An option identifier counts as external when it names either a product or an existing
        /// child product.
        /// </summary>
        public bool IsExternalOption(ItemIdentifier option)
        {
            if (option == null)
            {
                return false;
            }

            return !string.IsNullOrEmpty(option.GetValue("externalProductName")) ||
                   !string.IsNullOrEmpty(option.GetValue("externalProductNameChild"));
        }

        /// <summary>
        /// Fills a table from the query, tracing and swallowing any exception. Only the two
        /// connection messages, compared case-insensitively, turn the result into null, which is
        /// the caller's signal to retry; other errors return the table filled up to the failure.
        /// </summary>
        internal static DataTable InvokeSelectSQL(OdbcConnection connection, string sql, IApplicationProvider appProvider)
        {
            DateTime t1 = DateTime.Now;

            DataTable dt = null;
            using (OdbcDataAdapter aDAdapter = new OdbcDataAdapter(sql, connection))
            {
                try
                {
                    dt = new DataTable();
                    aDAdapter.Fill(dt);
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                    if (e.Message != null)
                    {
                        if(e.Message.ToLower() == "Communication link failure".ToLower()
                            || e.Message.ToLower() == "The connection has been disabled.".ToLower())
                        {
                            dt = null;
                        }
                    }
                }
            }
            // The elapsed time is traced and, when an application provider exists, passed to its
            // SQL log with the statement.
            DateTime t2 = DateTime.Now;
            Trace.WriteLine(string.Format("InvokeSelectSQL Total Time {0}", t2 - t1));
            if (appProvider != null)
            {
                appProvider.LogSQLs("ExternalItemsProviderImplementation", sql, (int)(t2 - t1).Milliseconds);
            }
            return dt;
        }


        /// <summary>
        /// Returns null when no connection can be had; a null table leads to one more attempt on a
        /// connection requested with true, unless there is no application provider or multi-tenant
        /// mode is on.
        /// </summary>
        private DataTable InvokeSelectSQL(string sql)
        {
            OdbcConnection cn = ConnectionProvider.GetConnection(connectionString, false);
            if(cn == null)
            {
                return null;
            }
            DataTable dt = InvokeSelectSQL(cn, sql, appProvider);
            if (dt == null)
            {
                if(appProvider == null)
                {
                    return null;
                }
                if (appProvider.IsMTMode)
                {
                    return null;
                }
                cn = ConnectionProvider.GetConnection(connectionString, true);
                if (cn == null)
                {
                    return null;
                }
                dt = InvokeSelectSQL(cn, sql, appProvider);
            }
            return dt;
        }

        /// <summary>
        /// Depth-first collection of the names of regular items that carry an identifier; repeated
        /// names stay in the list and are made distinct later.
        /// </summary>
        void CollectProductNames(ConsolidatedTreeItem treeItem, List<string> prodNames)
        {
            if (treeItem.TreeItemType == ConsolidatedTreeItemType.RegularItem
                && treeItem.OriginalItem != null
                && !string.IsNullOrEmpty(treeItem.Name))
            {
                prodNames.Add(treeItem.Name);
            }

            if (treeItem.Children == null)
            {
                return;
            }

            foreach (ConsolidatedTreeItem item in treeItem.Children)
            {
                CollectProductNames(item, prodNames);
            }
        }

        /// <summary>
        /// Returns the ids to drop: ids of rows whose column 4 vendor is not 88 that the product
        /// filter rejects. Null means drop nothing; a null filter answer drops all such ids. Ids
        /// 10, 11 and 12 with only 11 supported give 10 and 12.
        /// </summary>
        private HashSet<int> GetIgnoreList(ConfigurationEnvelop envelop, DataTable dt)
        {
            if (dt == null || dt.Rows == null || !SupportedExternalFilter(envelop))
            {
                return null;
            }

            HashSet<int> records = new HashSet<int>();
            
            foreach (DataRow row in dt.Rows)
            {
                if (row[4].ToString() != "88")
                {
                    try
                    {
                        int id = Convert.ToInt32(row[0]);
                        if (!records.Contains(id))
                        {
                            records.Add(id);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            if(records.Count == 0)
            {
                return null;
            }

            IEnumerable<int> lst = AreProductIdsSupported(envelop, records);
            if (lst == null)
            {
                return records;
            }

           Dictionary<int, int> supportedRecords = lst.ToDictionary(cur => cur, cur => cur);
            if (supportedRecords == null)
            {
                return records;
            }

            HashSet<int> ret = new HashSet<int>();
            foreach (int id in records)
            {
                if (!supportedRecords.ContainsKey(id))
                {
                    ret.Add(id);
                }
            }
            
            return ret;
        }

        /// <summary>
        /// Distinct names are sent in chunks of 100 to the id query, and the ids found go to the
        /// option group query in runs of 10, so 23 ids give three queries of 10, 10 and 3 ids. The
        /// result maps each parent name to its rows.
        /// </summary>
        private Dictionary<string, DataTable> GetOptionGroupsDataTable(ConfigurationEnvelop envelop, IEnumerable<string> productNames)
        {
            Dictionary<string, DataTable> ret = new Dictionary<string, DataTable>();
            if (productNames != null && productNames.Count() > 0)
            {    
           
                var dist = productNames.Distinct();
               int count = dist.Count();
           
                foreach (IEnumerable<string> pn1 in dist.Split(100))
                {
                    string productIdList = null;
                    foreach (string prod in pn1)
                    {
                        string val = string.Format("'{0}'", EscapeSQL(prod));
                        if (productIdList == null)
                        {
                            productIdList = val;
                        }
                        else
                        {
                            productIdList = productIdList + "," + val;
                        }
                    }
                    if(string.IsNullOrEmpty(productIdList))
                    {
                        continue;
                    }
                    DataTable dt0 = InvokeSelectSQL(string.Format(getProductIDsbyNameFormat, productIdList));
                    if (dt0 != null && dt0.Rows != null)
                    {
                        List<string> pn2 = new List<string>();
                        int index = 0;
                        string tmpStr = null;
                        foreach (DataRow row in dt0.Rows)
                        {
                            // At every tenth id the run built so far is stored and a new run
                            // starts; the last partial run is stored after the loop.
                            if (index % 10 == 0)
                            {
                                if (tmpStr != null)
                                {
                                    pn2.Add(tmpStr);
                                }
                                tmpStr = null;
                            }
                            index++;
                            string prodVal = row[0].ToString();
                            if(tmpStr == null)
                            {
                                tmpStr = prodVal;
                            }
                            else
                            {
                                tmpStr = tmpStr + "," + prodVal;
                            }
                        }
                        if(tmpStr != null)
                        {
                            pn2.Add(tmpStr);
                        }
                        foreach(string prod in pn2)
                        {
                            string sql = string.Format(optionGroupsSQLMultyFormat1, prod);
                            ProceedOptionGrupMultyFormatSection(envelop, ret, sql);
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Splits the rows by parent name in column 5 into tables with the same columns, creating a
        /// table for a name even when all its rows are then dropped by the ignore list; rows
        /// without a name are skipped.
        /// </summary>
        private void ProceedOptionGrupMultyFormatSection(ConfigurationEnvelop envelop, Dictionary<string, DataTable> ret, string sql)
        {
            DataTable dt = InvokeSelectSQL(sql);

            if (dt != null && dt.Rows != null)
            {
                HashSet<int> ignoreRecords = GetIgnoreList(envelop, dt);

                foreach (DataRow row in dt.Rows)
                {
                    string prodName = row[5] as string;
                    if (string.IsNullOrEmpty(prodName))
                    {
                        continue;
                    }
                    DataTable foundtbl = null;
                    if (!ret.TryGetValue(prodName, out foundtbl))
                    {
                        foundtbl = dt.Clone();
                        ret[prodName] = foundtbl;
                    }

                    if(ignoreRecords != null)
                    {
                        try
                        {
                            int id = Convert.ToInt32(row[0]);
                            if(ignoreRecords.Contains(id))
                            {
                                continue;
                            }
                        }
                        catch
                        {
                        }
                    }

                    foundtbl.ImportRow(row);

                }
            }
        }

        /// <summary>
        /// Children are handled before the node itself, and only the top-level call can pass true
        /// for the bundle root flag. Names without an option group table only get a services node
        /// when one applies.
        /// </summary>
        private void AddExternalFolders(ConfigurationEnvelop envelop, ConsolidatedTreeItem cur, bool isBundleRoot, Dictionary<string, DataTable> map)
        {
            if (cur.Children != null)
            {
                foreach (ConsolidatedTreeItem child in cur.Children)
                {
                    AddExternalFolders(envelop, child, false, map);
                }
            }

            if (cur.TreeItemType != ConsolidatedTreeItemType.RegularItem)
            {
                return;
            }
            if(string.IsNullOrEmpty(cur.Name))
            {
                return;
            }
            
            DataTable optionGroupsDataTable = null;
            if(!map.TryGetValue(cur.Name, out optionGroupsDataTable) || optionGroupsDataTable == null)
            {
                AddServiceNodeIfRequred(cur);
                return;
            }
            
            List<ConsolidatedTreeItem> lst = GenerateTreeItemsFromDT(cur, isBundleRoot, optionGroupsDataTable);
            if(lst != null && lst.Count > 0)
            {
                if (cur.Children == null)
                {
                    cur.Children = new ConsolidatedTreeItemList();
                }
                cur.Children.AddRange(lst);
            }
        }

        /// <summary>
        /// Collects every product name of the tree, fetches all their option groups in batched
        /// queries, and then adds the containers in one walk.
        /// </summary>
        public void AddExternalFolders(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem, bool bIsBundleRoot)
        {
            List<string> prodNames = new List<string>();
            CollectProductNames(treeItem, prodNames);

            Dictionary<string, DataTable> lst = GetOptionGroupsDataTable(envelop, prodNames);
            if (lst != null)
            {
                AddExternalFolders(envelop, treeItem, bIsBundleRoot, lst);
            }
        }
        
        /// <summary>
        /// Single-item version of the walk: one query for the item's own name and the same
        /// container building.
        /// </summary>
        public List<ConsolidatedTreeItem> GetOptinalGroupsTreeItems(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem, bool bIsBundleRoot)
        {
            if (treeItem.TreeItemType != ConsolidatedTreeItemType.RegularItem)
            {
                return null;
            }
            if (treeItem.OriginalItem == null)
            {
                return null;
            }

            DataTable optionGroupsDataTable = InvokeSelectSQL(string.Format(optionGroupsSQLFormat,
                                                        EscapeSQL(treeItem.Name)));
            return GenerateTreeItemsFromDT(treeItem, bIsBundleRoot, optionGroupsDataTable);
        }

        /// <summary>
        /// A null table still gives the item a services node, added directly to it, and returns
        /// null. Each container kind is built at most once per call, a later row replacing an
        /// earlier one.
        /// </summary>
        private List<ConsolidatedTreeItem> GenerateTreeItemsFromDT(ConsolidatedTreeItem treeItem, bool bIsBundleRoot, DataTable dt)
        {
            if(dt == null)
            {
                AddServiceNodeIfRequred(treeItem);
                return null;
            }
            if (treeItem.TreeItemType != ConsolidatedTreeItemType.RegularItem)
            {
                return null;
            }

            if (treeItem.OriginalItem == null)
            {
                return null;
            }

            ConsolidatedTreeItem services = null;
            ConsolidatedTreeItem spareParts = null;
            ConsolidatedTreeItem internalContent = null;
            foreach (DataRow row in dt.Rows)
            {
                if(excludeVendorId.ToString() == row[3].ToString())
                {
                    continue;
                }

                // Rows described as the services group only produce a services node when no
                // service provider exists; with a provider the node is built from the item's name
                // below.
                if (row[2].ToString() == "Cisco Services")
                {
                    if (serviceProvider == null)
                    {
                        string serviceName = row[1].ToString();
                        services = treeItem.GenerateServicesOptionGroupTreeNode(serviceName, DurationInMonth);
                    }
                    continue;
                }

                // Column 4 decides the kind: a vendor other than 88 gives private content, vendor
                // 88 gives spares unless the application disables spares.
                if (row[4].ToString() != "88")
                {
                    var id = new ItemIdentifier();
                    id.CopyContentFrom(treeItem.OriginalItem);
                    id.SetValue(CCWXML.CCWConfiguratorConstants.sourceProductName, treeItem.Name, true);
                    id.SetValue(CCWXML.CCWConfiguratorConstants.externalOptionalGroupType, CCWXML.CCWConfiguratorConstants.privateContent, true);
                    internalContent = new ConsolidatedTreeItem() { Description = "Private Content",
                        OriginalItem = id, Name = "Private Content",
                        IsPhysical = false, TreeItemType = ConsolidatedTreeItemType.ContainerItem };
                }
                else
                {
                    if (appProvider == null || !appProvider.DisableSpares)
                    {
                        var id = new ItemIdentifier();
                        id.CopyContentFrom(treeItem.OriginalItem);
                        id.SetValue(CCWXML.CCWConfiguratorConstants.sourceProductName, treeItem.Name, true);
                        id.SetValue(CCWXML.CCWConfiguratorConstants.externalOptionalGroupType, CCWXML.CCWConfiguratorConstants.spares, true);
                        spareParts = new ConsolidatedTreeItem()
                        {
                            Description = "Spare Options",
                            OriginalItem = id,
                            Name = "Spare Options",
                            IsPhysical = false,
                            TreeItemType = ConsolidatedTreeItemType.ContainerItem
                        };
                    }
                }
            }

            if (services == null)
            {
                if (serviceProvider != null || userBasedServiceProvider != null)
                {
                    if (treeItem.IsServiceable)
                    {
                        string serviceName = treeItem.Name;
                        services = treeItem.GenerateServicesOptionGroupTreeNode(serviceName, DurationInMonth);
                    }
                }
            }

            List<ConsolidatedTreeItem> lst = new List<ConsolidatedTreeItem>();

            // The list is ordered services, private content, spares; a bundle root gets only
            // private content, and services need a serviceable item.
            if (services != null && !bIsBundleRoot && treeItem.IsServiceable)
            {
                lst.Add(services);
            }
            if (internalContent != null)
            {
                lst.Add(internalContent);
            }
            if (spareParts != null && !bIsBundleRoot)
            {
                lst.Add(spareParts);
            }

            if (lst.Count <= 0)
            {
                return null;
            }
            return lst;
        }

        /// <summary>
        /// Adds a services node named after the item when some service provider exists and the item
        /// is serviceable.
        /// </summary>
        private void AddServiceNodeIfRequred(ConsolidatedTreeItem treeItem)
        {
            if (serviceProvider != null || userBasedServiceProvider != null)
            {
                if (treeItem.IsServiceable)
                {
                    string serviceName = treeItem.Name;
                    ConsolidatedTreeItem services = treeItem.GenerateServicesOptionGroupTreeNode(serviceName, DurationInMonth);

                    if (services != null)
                    {
                        if (treeItem.Children == null)
                        {
                            treeItem.Children = new ConsolidatedTreeItemList();
                        }
                        treeItem.Children.Add(services);
                    }
                }
            }
        }

        /// <summary>
        /// Later calls use the new provider; null moves service work back to the SQL paths.
        /// </summary>
        public void SetServiceProvider(ExternalServiceProvider serviceProvider)
        {
            this.serviceProvider = serviceProvider;
        }

        /// <summary>
        /// Only services containers are answered, and only by the user-based provider; everything
        /// else gives null.
        /// </summary>
        public List<ExtendedOptionalGroup> GetExtendedOptionalGroups(ConfigurationEnvelop envelop, ConsolidatedTreeItem treeItem)
        {
            if (treeItem.OriginalItem.GetValue(CCWXML.CCWConfiguratorConstants.externalOptionalGroupType) == CCWXML.CCWConfiguratorConstants.ciscoServices
                && userBasedServiceProvider != null)
            {
                return userBasedServiceProvider.GetOptionalGroups(envelop, treeItem);
            }
            return null;
        }

        public ConfigurationEnvelop SetDateRange(CCWXMLActionParser parser, ConfigurationEnvelop envelop, ItemIdentifier optionId, DateRangeInfo rangeInfo)
        {
            if (optionId == null)
            {
                return envelop;
            }
            // A service level is required, because matching service items are found by
            // compoundPath and level.
            string serviceLevel = optionId.GetValue("serviceLevel");
            if (string.IsNullOrEmpty(serviceLevel))
            {
                return envelop;
            }

            List<ItemIdentifier> lstIden = new List<ItemIdentifier>();
            int freq = 0;
            // With an end date the duration comes from the range, raised to 1 when it rounds to 0
            // but the end is after the start; otherwise each matching item's stored durationMonth
            // is used, and with several items the last one read applies to all.
            int dur = rangeInfo != null && rangeInfo.EndDateSupported ? rangeInfo.CalculateDuration(ref freq) : 12;
            if(dur == 0 && rangeInfo.EndDateSupported && rangeInfo.EndDate > rangeInfo.StartDate)
            {
                dur = 1;
            }
            foreach (ConsolidatedTreeItem item in envelop.ConsolidatedTree.DescendantsNoSecondaryService())
            {
                if (item.TreeItemType == ConsolidatedTreeItemType.ServiceItem
                    && item.OriginalItem != null
                    && item.OriginalItem.GetValue("compoundPath") == optionId.GetValue("compoundPath")
                    && item.OriginalItem.GetValue("serviceLevel") == serviceLevel)
                {
                    ItemIdentifier iden = new ItemIdentifier();
                    iden.CopyContentFrom(item.OriginalItem);
                    iden.SetValue("externalProductName", item.OriginalItem.GetValue("ExtraService"), true);
                    lstIden.Add(iden);
                    // Each matching item gets its own copy of the range, or null when no range is
                    // given.
                    item.DateRange = rangeInfo != null ? new DateRangeInfo() { StartDate = rangeInfo.StartDate, EndDate = rangeInfo.EndDate, EndDateSupported = rangeInfo.EndDateSupported} : null;
                    if (rangeInfo == null || !rangeInfo.EndDateSupported)
                    {
                        dur = ConvertToInt32(item.OriginalItem.GetValue("durationMonth"));
                    }
                }
            }

            ConfigurationEnvelop res = envelop;
            foreach (ItemIdentifier iden in lstIden)
            {
                int updatedQty1 = 0;
                bool handled = false;
                res = this.SetDurationForService(envelop, iden, dur, ref handled, ref updatedQty1);
            }
            return res;
        }

        /// <summary>
        /// Builds a stand-alone service envelope whose tree root is the service itself, with empty
        /// paths and the isStandAloneService flag, and names the node for its duration before
        /// wrapping it.
        /// </summary>
        public ConfigurationEnvelop GenerateServiceBasedEnvelop(int qty, int duration, string serviceName, string description, string serviceLevel)
        {
            ItemIdentifier serviceId = new ItemIdentifier();
            serviceId.SetValue("configPath", string.Empty, true);
            serviceId.SetValue("compoundPath", string.Empty, true);
            serviceId.SetValue("ExtraService", serviceName, true);
            serviceId.SetValue("durationMonth", duration.ToString(), true);
            serviceId.SetValue("serviceLevel", serviceLevel, true);
            serviceId.SetValue("isStandAloneService", "1", true);
            
            ConsolidatedTreeItem serviceNode = new ConsolidatedTreeItem()
            {
                OriginalItem = serviceId,
                TreeItemType = ConsolidatedTreeItemType.ServiceItem,
                IsPhysical = true,
                Name = serviceName,
                Description = description,
                UserQty = qty,
                IsUserQuantityEditable = true,
                VendorID = CCWConfigurationService.CiscoVendorID,
            };

            serviceNode.UpdateTreeNameForService(serviceName, duration, true);

            return CreateServiceBasedEnvelop(qty, duration, serviceName, description, serviceId, serviceNode);
        }
        /// <summary>
        /// Rebuilds a stand-alone envelope from an existing service tree, reading the duration from
        /// its durationMonth key and reusing its identifier.
        /// </summary>
        public ConfigurationEnvelop CreateServiceBasedEnvelopFromTree(ConsolidatedTreeItem tree)
        {
            ItemIdentifier iden = tree.OriginalItem;

            int duration = Convert.ToInt32(iden.GetValue("durationMonth"));
            return CreateServiceBasedEnvelop(tree.UserQty, duration, iden.GetValue("ExtraService"), tree.Description, iden, tree);
        }

        /// <summary>
        /// The envelope holds one services group and one option, both sharing the tree's
        /// identifier, with the option quantity set to the duration in months.
        /// </summary>
        public ConfigurationEnvelop CreateServiceBasedEnvelop(int qty, int duration, string serviceName, string description, ItemIdentifier id, ConsolidatedTreeItem tree)
        {
            OptionalGroup servicesGroup = new OptionalGroup()
            {
                OriginalItem = id,
                Description = "Cisco Services",
                IsSingleSelection = true,
            };
            Option sampleOption = new Option()
            {
                OriginalItem = id,
                Description = description,
                ProductName = serviceName,
                Qty = duration,
                VendorID = CCWConfigurationService.CiscoVendorID
            };
            ConfigurationEnvelop envelop = new ConfigurationEnvelop()
            {
                ConsolidatedTree = tree,
                ActiveConsolidatedTreeItem = id,
                ActiveOptionalGroup = id,
                OptionalGroups = new OptionalGroup[] { servicesGroup }.ToList(),
                Options = new[] { sampleOption }.ToList(),
                RootModifyQuantityEnabled = true,
                IsServiceStandAlone = true,
            };

            if (priceProvider != null)
            {
                decimal serviceDuration = priceProvider.GetPrice(serviceName);
                sampleOption.Price = serviceDuration;
                // The price from GetPrice, held in serviceDuration, is treated as a yearly unit
                // price: 240 for 24 months and quantity 3 gives 240 × 24 × 3 / 12 = 1440, which
                // also becomes the total price.
                tree.ExtendedPrice = (decimal)serviceDuration * (decimal)duration * (decimal)qty / new decimal(12);
                envelop.TotalPrice = tree.ExtendedPrice;
            }

            return envelop;
        }


    }
}
