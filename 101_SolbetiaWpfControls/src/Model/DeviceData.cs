/*
 * Device row that loads its own alternatives: from its catalog number and vendor it fetches
 * alternate SKUs through PromotionXpert, reads matching product details, and builds
 * AlternativeDevice items carrying each SKU's rebate, dap, reason, vendor and source. Prices are
 * then looked up in a price list only for Cisco alternatives, and any alternative not priced keeps
 * Price -1. The same library connection string feeds both PromotionXpert and the LibraryDbAccess
 * helper.
 */
using DevExpress.XtraPrinting.Native;
using Solbetia.DX.DAL.Utils;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows;
using Solbetia.WpfControls.Base.Grids;
using Solbetia.WpfControls.Utils;

namespace Solbetia.WpfControls.Model
{
    public class DeviceData : BaseDevice, IBaseDevice
    {
        /// <summary>
        /// Static, so one sequence is shared by every DeviceData rather than held per instance.
        /// </summary>
        public static IEnumerable<DeviceData> Devices { get; set; }

        /// <summary>
        /// Price starts at -1 instead of the default 0, the same value unpriced alternatives keep,
        /// and Enabled starts true although its dependency property default would be false.
        /// </summary>
        public DeviceData(string libConnectionString)
        {
            var localLibConnectionString = libConnectionString;
            _promotionXpert = new PromotionXpert(localLibConnectionString, null);
            DalLibHelper = LibraryDbAccess.GetLibrary(localLibConnectionString);
            Price = -1;
            Enabled = true;
        }

        private readonly PromotionXpert _promotionXpert;

        public static readonly DependencyProperty ForeGroundColorProperty = DependencyProperty.Register("ForeGroundColor", typeof(Color), typeof(DeviceData));
        public static readonly DependencyProperty EnabledProperty = DependencyProperty.Register("Enabled", typeof(bool), typeof(DeviceData));
        public static readonly DependencyProperty IsReplacedProperty = DependencyProperty.Register("IsReplaced", typeof(bool), typeof(DeviceData));
                
        /// <summary>
        /// Neither collection is created by the constructor, so both stay null until a caller
        /// assigns them.
        /// </summary>
        public ObservableCollection<AlternativeDevice> AlternativesDevices { get; set; }
        public ObservableCollection<DeviceData> Components { get; set; } 

        public Color ForeGroundColor
        {
            get { return (Color)GetValue(ForeGroundColorProperty); }
            set { SetValue(ForeGroundColorProperty, value); }
        }

        public bool Enabled
        {
            get { return (bool)GetValue(EnabledProperty); }
            set { SetValue(EnabledProperty, value); }
        }

        public bool IsReplaced
        {
            get { return (bool)GetValue(IsReplacedProperty); }
            set { SetValue(IsReplacedProperty, value); }
        }

        /// <summary>
        /// Results come back null, not empty, when either the SKU lookup or the product details
        /// query yields null; otherwise the collection holds one AlternativeDevice per product row
        /// whose catalog number is a key of the SKU map.
        /// </summary>
        public ObservableCollection<AlternativeDevice> GetAlternativesDevices(int priceListId, long plId, string pricelistDbFilePath)
        {
            var skusMap = _promotionXpert.GetAlternateSku(CatalogNum, Vendor);

            if (skusMap == null)
                return null;

            DataTable productsDatatable = _promotionXpert.GetProductsDetailsByProductName(skusMap.Keys);

            if (productsDatatable == null)
                return null;

            List<AlternativeDevice> altDevices = new List<AlternativeDevice>();

            // Rows whose CATALOG_NUM is not a SKU map key are skipped; null NAME, DESCRIPTION or
            // CATALOG_NUM values become empty strings on the new device.
            productsDatatable.AsEnumerable().ForEach(row =>
            {
                string catalogNum = row.Field<string>("CATALOG_NUM");
                if (!skusMap.ContainsKey(catalogNum))
                    return;

                var sku = skusMap[catalogNum];
                altDevices.Add(new AlternativeDevice()
                {
                    ProductID = row.Field<Int32>("PRODUCT_ID"),                    
                    PartNumber = row.Field<string>("NAME") ?? string.Empty,
                    Description = row.Field<string>("DESCRIPTION") ?? string.Empty,
                    CatalogNum = row.Field<string>("CATALOG_NUM") ?? string.Empty,
                    Rebate = sku.Rebate,
                    Dap = sku.Dap,
                    Reason = sku.Reason,
                    Vendor = sku.Vendor,
                    Source = sku.Source,
                    Price = -1
                });                
            });

            // The dictionary serves as a set of distinct product IDs, each mapped to itself;
            // vendor matching ignores case, so "CISCO" and "Cisco" both qualify.
            var productIDMap = new Dictionary<int, int>();
            altDevices.ForEach(dev =>
            {   
                //Price query can only support Cisco SKUs
                if (!productIDMap.ContainsKey(dev.ProductID) && dev.Vendor.Equals("cisco", StringComparison.InvariantCultureIgnoreCase))
                    productIDMap.Add(dev.ProductID, dev.ProductID);
            });

            var productIDToPrice = VxPUtils.CreateMapProductIDToPrice(plId, pricelistDbFilePath, productIDMap);
            // When the price map is null every alternative keeps Price -1; otherwise only Cisco
            // devices whose product ID appears in the map get a price.
            if ( productIDToPrice != null)
            {
                altDevices.ForEach(dev =>
                {
                    if (productIDToPrice.ContainsKey(dev.ProductID) && dev.Vendor.Equals("cisco", StringComparison.InvariantCultureIgnoreCase))
                        dev.Price = productIDToPrice[dev.ProductID];
                });
            }

            return new ObservableCollection<AlternativeDevice>(altDevices);
        }

        public LibraryDbAccess DalLibHelper { get; }

        /// <summary>
        /// Joins name, part number, location and the three numbers with spaces in the invariant
        /// culture, e.g. an unpriced device shows -1 as its price.
        /// </summary>
        public override string ToString()
        {
            var props = new List<string>
            {
                this.Name,
                this.PartNumber,
                this.Location,
                this.Price.ToString(CultureInfo.InvariantCulture),
                this.Rebate.ToString(CultureInfo.InvariantCulture),
                this.Dap.ToString(CultureInfo.InvariantCulture)
            };

            return string.Join(" ", props);
        }
               
    }
}
