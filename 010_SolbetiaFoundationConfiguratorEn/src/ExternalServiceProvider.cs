using System;
using System.Collections.Generic;
using System.Linq;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using Solbetia.Foundation.CCWConfigurator.CCWXML;
using BeldeTia.Contract;
using System.Data.Common;
using System.Data.Odbc;
using System.Data;

namespace Solbetia.Foundation.Configurator.EnvelopProviders
{
    /// <summary>
    /// Provides Optional Groups constructed based on Services options obtained from CCW's DB
    /// Only when one or more records are detected that belong to product specified in TreeItem this provider will construct dynamic Optional Gtroups otherwise it returns null.
    /// </summary>
    public class ExternalServiceProvider
    {
        private IApplicationProvider appProvider;
        private IExternalServiceDataProvider servicedDataProvider;
        public static readonly string DefaultServiceGroupName = "Cisco Services";
        public ExternalServiceProvider(IApplicationProvider appProvider)
        {
            this.appProvider = appProvider;
            if (this.appProvider != null)
            {
                servicedDataProvider = appProvider.ExternalServiceDataProvider;
            }
        }

        /// <summary>
        /// Returns collection of pseudo OptionalGroups that represent available service level options for specified TreeItem.
        /// Returns null when TreeItem has no product name.
        /// This method should only be called for Parent nodes
        /// </summary>
        /// <param name="treeItem">Should be a "parent node".</param>
        /// <returns>Returns collection of pseudo OptionalGroups based on available service levels</returns>
        public List<OptionalGroup> GetOptionalGroups(ConsolidatedTreeItem treeItem, Dictionary<string, GetServiceDetailsItem> map)
        {
            // Without a source product name no service lookup is possible, so the method returns
            // null instead of an empty list.
            var fcProd = treeItem.OriginalItem.GetValue(CCWConfiguratorConstants.sourceProductName);
            if (!string.IsNullOrEmpty(fcProd))
            {
                List<OptionalGroup> groups = new List<OptionalGroup>();
                var table = GetServiceLevels(fcProd);
                // SortedSet removes duplicate program names and yields groups in ordinal-sorted
                // order, e.g. three rows in two programs give two groups.
                var sGroup = new SortedSet<string>();

                if (table != null && map != null)
                {
                    foreach (var row in table.Rows)
                    {
                        // Only the first column is read; it must hold the service type that keys
                        // the map.
                        string serviceDescription = ((DataRow)row)[0].ToString();
                        GetServiceDetailsItem item = null;
                        if (map.TryGetValue(serviceDescription, out item))
                        {
                            if (item != null)
                            {
                                // A known service with no program description falls under the
                                // default group rather than being dropped.
                                if (item.BaseParams != null && item.BaseParams.ServiceProgramDescription != null)
                                {
                                    if (!sGroup.Contains(item.BaseParams.ServiceProgramDescription))
                                    {
                                        sGroup.Add(item.BaseParams.ServiceProgramDescription);
                                    }
                                }
                                else
                                {
                                    if (!sGroup.Contains(DefaultServiceGroupName))
                                        sGroup.Add(DefaultServiceGroupName);
                                }
                            }
                        }
                    }
                }

                // At least one group is always returned, so a product with no matching services
                // still gets the default group.
                if (sGroup.Count == 0)
                {
                    sGroup.Add(DefaultServiceGroupName);
                }

                foreach (var gName in sGroup)
                {
                    ItemIdentifier item = new ItemIdentifier();
                    // Each group copies the parent item, then the service tokens below override
                    // the copied values.
                    item.CopyContentFrom(treeItem.OriginalItem);
                    item.SetValue("externalOptionalGroupID", gName, true);//Convention - only containing optional group will define this token with predicted value					
                    item.SetValue(CCWConfiguratorConstants.sourceProductName, fcProd, true);
                    item.SetValue(CCWConfiguratorConstants.isServiceOptionGroup, "1", true);//we are using value 1 for boolean true
                    groups.Add(new OptionalGroup() { Description = gName, OriginalItem = item, IsSingleSelection = true });
                }

                return groups;
            }
            return null;
        }

        /// <summary>
        /// Returns DataTable with options for given contining option group item.
        /// Consider this method as final request for external options. After this method is returned no more envelop will be evaluated.
        /// No external provider will get request for external options.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataTable GetOptions(ItemIdentifier id )//pass service name - obtain specific external options
        {
            if (id == null)
            {
                return null;
            }

            var fcProd = id.GetValue(CCWConfiguratorConstants.sourceProductName);
            if (string.IsNullOrEmpty(fcProd))
            {
                return null;
            }

            // A supplied data provider takes precedence, and the database is never queried while
            // it is set.
            if (servicedDataProvider != null)
            {
                return servicedDataProvider.GetOptions(fcProd);
            }

            // Single quotes are doubled so a product name containing an apostrophe still forms a
            // valid SQL literal, e.g. O'Brien becomes O''Brien.
            string sql = String.Format("SELECT PRODUCTS.PRODUCT_NAME, SERVICES.SERVICE_SKU, SERVICES.DESCRIPTION, SERVICES.SERVICE_TYPE FROM SERVICES, PRODUCTS, RELATIONS WHERE PRODUCT_NAME = '{0}' AND SERVICES.SERVICE_SKU = RELATIONS.SERVICE_SKU AND RELATIONS.PRODUCT_ID = PRODUCTS.PRODUCT_ID", fcProd.Replace("'", "''"));
            return InvokeSQL(sql);
        }

        /// <summary>
        /// Returns DataTable with service names for given prodName.
        /// Should only be called by this class.
        /// </summary>
        /// <param name="prodName"></param>
        /// <returns></returns>
        internal DataTable GetServiceLevels(string prodName)
        {
            if (string.IsNullOrEmpty(prodName))
            {
                return null;
            }

            if (servicedDataProvider != null)
            {
                return servicedDataProvider.GetServiceLevels(prodName);
            }

            // Returns one SERVICE_TYPE row per related service, and GetOptionalGroups matches
            // those values against its map.
            string sql = string.Format("SELECT SERVICES.SERVICE_TYPE FROM SERVICES, PRODUCTS, RELATIONS WHERE PRODUCT_NAME = '{0}' AND SERVICES.SERVICE_SKU = RELATIONS.SERVICE_SKU AND RELATIONS.PRODUCT_ID = PRODUCTS.PRODUCT_ID", prodName.Replace("'", "''"));
            return InvokeSQL(sql);
        }


        internal string GetDescription(string serviceName)
        {
            if( string.IsNullOrEmpty(serviceName) )
                return null;

            if (servicedDataProvider != null)
            {
                return servicedDataProvider.GetDescription(serviceName);
            }

            string sql = string.Format("SELECT SERVICES.DESCRIPTION FROM SERVICES WHERE SERVICES.SERVICE_SKU = '{0}'", serviceName.Replace("'", "''"));

            var data = InvokeSQL(sql);
            if( data == null)
                return null;

                // Only the first non-null value is returned; a database null comes back as DBNull,
                // whose ToString gives an empty string.
                foreach ( DataRow row in data.Rows)
                {
                    var data2 = row[0];
                    if (data2 != null)
                        return data2.ToString();
                }

            return null;
        }

        private DataTable InvokeSQL(String sql)
        {
            if (appProvider == null)
                return null;

            string provider = null;
            string connectionString = null;

            // The out values are only used when this returns true; a false result or an empty
            // connection string yields null.
            if (!appProvider.GetServicesDBParams(ref provider, ref connectionString))
            {
                return null;
            }

            if (string.IsNullOrEmpty(connectionString))
                return null;

            // A named provider goes through DbProviderFactories, and with no name ODBC is used.
            if (!String.IsNullOrEmpty(provider))
            {
                return InvokeSQL(provider, connectionString, sql);
            }
            else
            {
                return InvokeODBCSQL(connectionString, sql);
            }
        }

        private DataTable InvokeODBCSQL(string connectionString, string sql)
        {
            DataTable dt = null;
            try
            {
                if (String.IsNullOrEmpty(connectionString))
                {
                    return dt;
                }

                // This opens its own connection per query and disposes it, independent of the
                // shared ConnectionProvider connection.
                using (OdbcConnection connection = new System.Data.Odbc.OdbcConnection(connectionString))
                {
                    if (connection.State != ConnectionState.Open)
                    {
                        connection.Open();
                    }

                    dt = ExternalItemsProviderImplementation.InvokeSelectSQL(connection, sql, null);
                }
            }
            catch
            {
            }

            return dt;
        }

      
        private DataTable InvokeSQL(string provider, string connectionString, string sql)
        {
            DataTable dt = null;
            try
            {
                var factory = DbProviderFactories.GetFactory(provider);
                using (DbConnection con = factory.CreateConnection())
                {
                    con.ConnectionString = connectionString;
                    con.Open();
                    using (DbCommand cmd = factory.CreateCommand())
                    {
                        cmd.CommandText = sql;
                        cmd.Connection = con;
                        using (DbDataAdapter adr = factory.CreateDataAdapter())
                        {
                            adr.SelectCommand = cmd;
                            // If Fill throws, dt is left as an empty or partial table rather than
                            // null, because it was assigned before Fill ran.
                            dt = new DataTable();
                            adr.Fill(dt);
                        }
                    }
                }
            }
            catch
            {
            }

            return dt;
        }
    }
}
