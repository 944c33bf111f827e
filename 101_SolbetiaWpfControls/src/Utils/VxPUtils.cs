/*
 * Static helpers that filter device lists against the promotion database's original SKU list and
 * against product statuses read through the library database, report on database readiness and
 * demo users with dialogs, and build price maps from a price-list database file. The two price-map
 * builders share the lazily created _dbSyncObject monitor, taken by EnterReadLock and released by
 * ExitReadLock around each query. The product-id map they produce is the kind of lookup that
 * CreateComponents reads to price each child device it builds from a components table.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using Solbetia.WpfControls.Model;
using Solbetia.DX.DAL.Utils;
using System.Data;
using Solbetia.WpfControls.Views;
using JalreTix;


namespace Solbetia.WpfControls.Utils
{
    public static class VxPUtils
    {
        #region Private Attributes

        /// <summary>
        /// IsVIPUpToDate passes only when the Days of the returned value is below this, so 13 days
        /// passes and 14 fails.
        /// </summary>
        private static readonly int DAYS_GAP = 14;
        // Lock object used by EnterReadLock and ExitReadLock
        private static object _dbSyncObject = null;

        #endregion

        #region Public Methods
        
        /// <summary>
        /// Null or empty input, or a null SKU list, comes back unfiltered. Otherwise the devices
        /// are walked twice: the first pass assigns Dap and Rebate from the matching SKU, and the
        /// second returns, in input order, only the devices that have a match.
        /// </summary>
        public static IEnumerable<DeviceData> FilterDevicesNotExistInVxpDatabase(IEnumerable<DeviceData> deviceList)
        {
            if (deviceList == null || !deviceList.Any()) return deviceList;

            IEnumerable<OriginalSku> originalSkus = PromotionXpert.GetAllOriginalSku();

            if (originalSkus == null) return deviceList;

            // update Dap and Rebate of devices found in vxp database
            deviceList.ToList().ForEach(dev =>
            {
                // A device matches the first SKU whose Name equals its CatalogNum and whose Vendor
                // equals its Vendor, both ignoring case, so "ab-12" matches "AB-12".
                OriginalSku sku = originalSkus.FirstOrDefault(orig => 
                                                                orig.Name.Equals(dev.CatalogNum, StringComparison.InvariantCultureIgnoreCase) && 
                                                                orig.Vendor.Equals(dev.Vendor, StringComparison.InvariantCultureIgnoreCase));
                if (sku != null)
                {
                    dev.Dap = sku.Dap;
                    dev.Rebate = sku.Rebate;
                }
            });

            List<DeviceData> res = new List<DeviceData>();
            // The same lookup is repeated here; unmatched devices are dropped, and duplicate input
            // devices stay duplicated in the result.
            deviceList.ToList().ForEach(dev =>
            {
                OriginalSku sku = originalSkus.FirstOrDefault(orig =>
                                                                orig.Name.Equals(dev.CatalogNum, StringComparison.InvariantCultureIgnoreCase) &&
                                                                orig.Vendor.Equals(dev.Vendor, StringComparison.InvariantCultureIgnoreCase));
                if (sku != null) // dev is in vxp database
                    res.Add(dev);
            });

            return res;
        }

        /// <summary>
        /// Devices whose GetAlternativesDevices call returns non-null become candidates keyed by
        /// ProductID, with the first device per id kept. Their ids go to GetProductsStatus, and the
        /// result keeps every input device whose CatalogNum appears in a returned row.
        /// </summary>
        public static IEnumerable<DeviceData> FilterEOLDevices(LibraryDbAccess dalLib, IEnumerable<DeviceData> deviceList, int priceListID, long plID, string pricelistDbFilePath)
        {
            if (dalLib == null || deviceList == null || !deviceList.Any()) return deviceList;

            Dictionary<int, DeviceData> productIDToDevMap = new Dictionary<int, DeviceData>();
            deviceList.ToList().ForEach(dev =>
            {
                var alternativesDevices = dev.GetAlternativesDevices(priceListID, plID, pricelistDbFilePath);

                if (alternativesDevices != null && !productIDToDevMap.ContainsKey(dev.ProductID))
                    productIDToDevMap.Add(dev.ProductID, dev);
            });

            List<DeviceData> result = new List<DeviceData>();
            // With no candidate ids the result is an empty list, not the input list.
            if (productIDToDevMap == null || productIDToDevMap.Count == 0)
                return result;

            List<string> filteredDevices = new List<string>();

            DataTable statusTable = dalLib.GetProductsStatus(productIDToDevMap.Keys);
            if (statusTable != null && statusTable.Rows.Count > 0)
            {
                statusTable.AsEnumerable().ToList().ForEach(row =>
                {
                    string catalogNum = row.Field<string>("CATALOG_NUM");
                    filteredDevices.Add(catalogNum);
                    
                });

                // This filters the whole input list, not just the candidates, using case-sensitive
                // string equality against the collected catalog numbers.
                result = deviceList.Where(dev => filteredDevices.Contains(dev.CatalogNum)).ToList();
            }

            return result;
        }

        public static bool IsDemoUser()
        {
            return PromotionXpert.IsDemoUser();
        }
        /// <summary>
        /// Return if Vxp database is ok to use
        /// </summary>
        /// <returns></returns>
        public static bool IsVxpDBOpen()
        {
            // The SKU count is checked only when the database reports open, and either failure
            // shows the warning box before returning false.
            bool result = true;

            // 1. VxP Database is not opened successful.
            if (!PromotionXpert.IsDBOpen())
                result = false;

            // 2. VxP Database is opened, but no completed Alternative Device Replacement Information
            if (result == true && PromotionXpert.GetAllOriginalSku().Count() == 0)
                result = false;

            if (!result)
                System.Windows.Forms.MessageBox.Show("You do not have updated ChannelXpert Information for Alternative Device Replacement.\nPlease connect your computer to an Internet connection and click refresh (ChannelXpert Ribbon -> Refresh Portal Data)", "PromotionXpert", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            
            return result;
        }

        public static void showDemoUserDialog()
        {
            DemoUserWindow wnd = new DemoUserWindow();
            wnd.ShowDialog();
        }
        /// <summary>
        ///  Checks if VIP Information is up to date
        /// </summary>
        /// <returns></returns>
        public static bool IsVIPUpToDate()
        {
            // For example, a value whose Days is 20 makes this return false.
            return PromotionXpert.IsVipInfoUpToDate().Days < DAYS_GAP;
        }

        /// <summary>
        /// Returns the user's Yes or No so the caller can decide whether to go on with out-of-date
        /// information.
        /// </summary>
        public static System.Windows.Forms.DialogResult ShowUpToDateDialog()
        {
            string caption = "PromotionXpert";
            string message = "You do not have updated ChannelXpert Information for Alternative Device Replacement\nPlease connect your computer to an Internet connection and click refresh (ChannelXpert Ribbon -> Refresh Portal Data)\nWould like to continue?";
            return System.Windows.Forms.MessageBox.Show(message, caption, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// To speed up the calc prc of whole tree, map product_id to price
        /// </summary>
        /// <param name="plID"></param>
        /// <param name="pricelistDbFilePath"></param>
        /// <param name="productIDMap">product ids to look up, taken from its keys</param>
        /// <returns></returns>
        public static Dictionary<int, double> CreateMapProductIDToPrice(long plID, string pricelistDbFilePath, Dictionary<int, int> productIDMap)
        {
            // Created on first use so EnterReadLock has an object to lock on.
            if (_dbSyncObject == null)
                _dbSyncObject = new object();

            DataTable productTable;
            Dictionary <int, double> productIDToPrice = null;

            // The lock is taken before the plID check, so the early return must release it itself.
            // A plID of -1 yields an empty map, while a null table yields null.
            EnterReadLock();
            if (plID == -1)
            {
                ExitReadLock();
                return new Dictionary<int, double>();
            }
            try
            {
                // Only the keys of productIDMap are sent; its values are not read.
                productTable = SqlLiteDbServices.GetProductsCurrrentPriceByProductIds(pricelistDbFilePath, productIDMap.Keys, (int)plID);
            }
            finally
            {
                ExitReadLock();
            }

            
            if (productTable != null)
            {
                productIDToPrice = new Dictionary<int, double>();
                productTable.AsEnumerable().ToList().ForEach(row =>
                {
                    // PRODUCT_ID and PRICE are read as decimal. A row with 1001 and 4.50 maps 1001
                    // to 4.5, and later rows with the same id are ignored.
                    int productId = (int)row.Field<decimal>("PRODUCT_ID");
                    if (!productIDToPrice.ContainsKey(productId))
                        productIDToPrice.Add(productId, (double)row.Field<decimal>("PRICE"));
                });
            }

            return productIDToPrice;
        }


        /// <summary>
        /// Same flow as CreateMapProductIDToPrice, but keyed by catalog number. The keys of
        /// catalogNumap are sent, and the first row per CATALOG_NUM wins, compared with
        /// case-sensitive equality.
        /// </summary>
        public static Dictionary<string, double> CreateMapPCatalogNumToPrice(long plID, string pricelistDbFilePath, Dictionary<string, string> catalogNumap)
        {
            if (_dbSyncObject == null)
                _dbSyncObject = new object();

            DataTable productTable;
            Dictionary<string, double> productIDToPrice = null;

            EnterReadLock();
            if (plID == -1)
            {
                ExitReadLock();
                return new Dictionary<string, double>();
            }
            try
            {
                productTable = SqlLiteDbServices.GetPriceForList(pricelistDbFilePath, catalogNumap.Keys.ToList(), (int)plID);
            }
            finally
            {
                ExitReadLock();
            }


            if (productTable != null)
            {
                productIDToPrice = new Dictionary<string, double>();
                productTable.AsEnumerable().ToList().ForEach(row =>
                {
                    string catalog_num = row.Field<string>("CATALOG_NUM");
                    if (!productIDToPrice.ContainsKey(catalog_num))
                        productIDToPrice.Add(catalog_num, (double)row.Field<decimal>("PRICE"));
                });
            }

            return productIDToPrice;
        }

        /// <summary>
        /// Polls every 250 ms until the monitor is acquired. A Monitor is exclusive, so callers on
        /// different threads run these queries one at a time, and the same thread can re-enter.
        /// </summary>
        private static void EnterReadLock()
        {
            while (!System.Threading.Monitor.TryEnter(_dbSyncObject))
                System.Threading.Thread.Sleep(250);
        }

        /// <summary>
        /// Monitor.Exit throws when the calling thread does not own the lock; that exception is
        /// swallowed here.
        /// </summary>
        private static void ExitReadLock()
        {
            try
            {
                System.Threading.Monitor.Exit(_dbSyncObject);
            }
            catch { }
        }

        /// <summary>
        /// Extension that builds the child devices of data from the rows whose PARENT_ID equals its
        /// ProductInstanceID and replaces its Components with them. When there are no such rows, or
        /// the table is null, Components is left unchanged.
        /// </summary>
        public static void CreateComponents(this DeviceData data, DataTable dtComponents, Dictionary<int, double> productIdToPrice, string libConnectionString)
        {
            if (dtComponents == null)
                return;

            EnumerableRowCollection<DataRow> row = dtComponents.AsEnumerable().Where(myRow => myRow.Field<int>("PARENT_ID") == data.ProductInstanceID);
            // The query is evaluated here and again by the foreach below.
            if (!row.Any()) return;

            List<DeviceData> components = new List<DeviceData>();
            foreach (DataRow r in row.AsEnumerable())
            { 
                DeviceData dev = new DeviceData(libConnectionString)
                {
                    ProductID = r.Field<int>("PRODUCT_ID"),
                    ProductInstanceID = r.Field<int>("inst_id"),
                    PartNumber = r.Field<string>("CATALOG_NUM"),
                    CatalogNum = r.Field<string>("CATALOG_NUM"),
                    Description = r.Field<string>("DESCRIPTION")
                };
                // Products missing from the price map are priced at 0.0.
                dev.Price = productIdToPrice.ContainsKey(dev.ProductID) ? productIdToPrice[dev.ProductID] : 0.0;

                string name = r.Field<string>("NAME");
                int Qty = r.Field<int>("QTY");
                // A quantity above one is appended, so NAME "Fan" with QTY 3 becomes "Fan[3]",
                // while QTY 1 or 0 leaves "Fan".
                dev.Name = (Qty <= 1) ? name : name + "[" + Qty + "]";

                components.Add(dev);
            }

            data.Components = new System.Collections.ObjectModel.ObservableCollection<DeviceData>(components);
        }
        #endregion
    }
}
