/*
 * Fills a list view with the alternatives for a catalog number and vendor, and reports which one
 * the user picks. Refresh calls CreateRelativeDevices, which gets alternate SKUs with Rebate and
 * Dap from PromotionXpert and joins them with product rows to get product IDs. It then loads icon
 * files found under the startup folder's Db\Icons directory. Each device becomes a tile whose Tag
 * holds its RelativeDevice, and the selection handler passes that object to ListItemSelectedEvent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Solbetia.DX.DAL.Utils;
using DxAPI;

namespace ReplaceMatrixAlternativesCtrl
{
    public partial class ReplaceMatrixAlternativesCtrl : UserControl
    {
        private PromotionXpert _promotionXpert;

        public ReplaceMatrixAlternativesCtrl()
        {
            InitializeComponent();

            // At design time the constructor stops here, so _promotionXpert and connectionString
            // stay unset and Refresh needs a runtime instance.
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime)
                return;

            Initalize();
        }

        private void Initalize()
        {
            string connectionString = DxAPI.Application.GetConnectionString();
            this.connectionString = connectionString;
            JalreTix.interfaces.ILogger logger = JalreTix.ElterixLogger.Instance.DefaultLogger;
            _promotionXpert = new PromotionXpert(connectionString, logger);
        }

        public void Refresh(string catalogNum, string vendor, long shapeGraphicsID)
        {
            // ListView.Clear removes the columns as well as the items.
            RelativeItemsList.Clear();

            Dictionary<string, RelativeDevice> catalogToIconMap = CreateRelativeDevices(catalogNum, vendor);
            // On no alternatives the list stays empty, and OriginalDeviceGraphicsID keeps its
            // earlier value because the assignment below is skipped.
            if (catalogToIconMap == null || catalogToIconMap.Count == 0)
                return;

            int index = 0;

            ImageList imageList = new ImageList();
            var catalogItemList = catalogToIconMap.Values.AsEnumerable().ToList();
            catalogItemList.ForEach(item =>
            {
                if (item.Icon != null)
                    imageList.Images.Add(item.Icon);

                ListViewItem listviewitem = new ListViewItem();
                // index only advances for devices with an icon, so ImageIndex matches the image's
                // position in imageList; icons on the first and third devices only give 0, -1, 1.
                listviewitem.ImageIndex = item.Icon != null ? index++ : -1;
                listviewitem.Text = item.CatalogNum;
                listviewitem.Tag = item;
                RelativeItemsList.Items.Add(listviewitem);
            });

            RelativeItemsList.LargeImageList = imageList;
            // Tile view draws from LargeImageList, which replaces the Details view set in the
            // designer.
            RelativeItemsList.View = View.Tile;
            this.OriginalDeviceGraphicsID = shapeGraphicsID;
        }

        public void Clear()
        {
            RelativeItemsList.Clear();
        }

        private Dictionary<string, RelativeDevice> CreateRelativeDevices(string pCatalogNum, string vendor)
        {
            Dictionary<string, RelativeDevice> catalogToIconMap = null;

            // skusMap is keyed by catalog number, and its values supply Rebate and Dap below.
            var skusMap = _promotionXpert.GetAlternateSku(pCatalogNum, vendor);
            if (skusMap != null)
            {
                var catalogNumCollection = skusMap.Keys;
                var productsTable = _promotionXpert.GetProductsDetailsByProductName(catalogNumCollection);
                if (productsTable != null)
                {
                    catalogToIconMap = new Dictionary<string, RelativeDevice>();

                    var list = productsTable.AsEnumerable().ToList();
                    list.ForEach(row =>
                    {
                        string productCatalogNum = row.Field<string>("CATALOG_NUM");
                        // ProductID is read as int and widened to long.
                        int productId = row.Field<int>("PRODUCT_ID");

                        // When catalog numbers repeat, the first row wins and later rows are
                        // ignored.
                        if (!catalogToIconMap.ContainsKey(productCatalogNum))
                        {
                            RelativeDevice rd = new RelativeDevice();
                            rd.CatalogNum = productCatalogNum;
                            rd.ProductID = productId;
                            // Every CATALOG_NUM returned must be a key of skusMap, or the indexer
                            // throws.
                            rd.Rebate = skusMap[productCatalogNum].Rebate;
                            rd.Dap = skusMap[productCatalogNum].Dap;
                            catalogToIconMap.Add(productCatalogNum, rd);
                        }
                    });

                    // Icons are requested only for catalog numbers that got a product row.
                    var library = LibraryDbAccess.GetLibrary(connectionString);
                    var iconsTable = library.GetProductsIcons(catalogToIconMap.Keys);
                    if (iconsTable != null)
                    {
                        string startApplicationPath = AppStartPath;
                        iconsTable.AsEnumerable().ToList().ForEach(row =>
                        {
                            string productCatalogNum = row.Field<string>("CATALOG_NUM");
                            string path = row.Field<string>("ICON_FILE");
                            if (catalogToIconMap.ContainsKey(productCatalogNum))
                            {
                                catalogToIconMap[productCatalogNum].IconPath = path;
                                // ICON_FILE is appended straight to AppStartPath, so it is
                                // relative to the Db\Icons folder. IconPath is set even when the
                                // file is missing, and in that case Icon stays null.
                                if (System.IO.File.Exists(startApplicationPath + path))
                                    catalogToIconMap[productCatalogNum].Icon = System.Drawing.Image.FromFile(startApplicationPath + path);
                            }
                        });
                    }
                }
            }

            // An empty map is turned into null, so callers only have to check for null.
            if (catalogToIconMap != null && catalogToIconMap.Count > 0)
                return catalogToIconMap;
            else
                return null;
        }

        private string connectionString { get; set; }

        private static string _appStartPath = "";
        private string AppStartPath
        {
            get
            {
                // The cache is static and shared by every instance. An empty string means the path
                // has not been built yet.
                if (_appStartPath != string.Empty)
                    return _appStartPath;

                _appStartPath = System.Windows.Forms.Application.StartupPath + "\\Db\\Icons\\";
                return _appStartPath;
            }
        }

        private long OriginalDeviceGraphicsID { get; set; }

        /// <summary>
        /// Receives the selected RelativeDevice, or null when the selection is cleared.
        /// </summary>
        public EventListItemSelected ListItemSelectedEvent { get; set; }

        private void RelativeItemsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            RelativeDevice key = null;
            // MultiSelect is off, so at most one item is selected. The event fires for it and the
            // method returns.
            foreach (ListViewItem item in RelativeItemsList.SelectedItems)
            {
                key = (RelativeDevice)item.Tag;
                this.ListItemSelectedEvent?.Invoke(sender, key);
                return;
            }

            // Reached when nothing is selected, for example as the old item is deselected, so
            // subscribers get null.
            this.ListItemSelectedEvent?.Invoke(sender, key);
        }
    }

    /// <summary>
    /// Despite its parameter name, the second argument is the whole RelativeDevice and may be null.
    /// </summary>
    public delegate void EventListItemSelected(object sender, RelativeDevice selectedItemProductID);
}
