// DxAPI members the query manager and the validation model of NNetDX (152) call: find in the open
// project, the price lists chosen for the vendors searched, a found device, and the devices marked
// valid together with one of their group.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MitaVel;
using NreAPI;

namespace DxAPI
{
    public partial class QueryResultsHelper
    {
        /// <summary>
        /// The devices placed on the open project's drawings (and, with LookInChildren, their
        /// components) whose checked fields hold the text: a wrapper of each device, then its part
        /// number, name, category, description, vendor, project and drawing. "%" finds every device.
        /// </summary>
        public DataTable FindInProjects(FavoritesQueryObject query)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Wrapper", typeof(object));
            foreach (string column in new[] { "Part Number", "Name", "Category", "Description", "Vendor", "Project", "Drawing" })
            {
                dt.Columns.Add(column);
            }
            Project project = Application.ActiveApplication.ActiveProject;
            if (project == null)
            {
                return dt;
            }
            query.FixQuery();
            foreach (Drawing drawing in project.GetSubDrawings(true).Cast<Drawing>())
            {
                foreach (Device placed in drawing.GetShapeList(Layer.DXAPI_LAYER_FOREGROUND).OfType<DeviceShape>().Select(s => s.GetDevice()).Where(d => d != null))
                {
                    IEnumerable<Device> devices = new[] { placed };
                    if (query.LookInChildren)
                    {
                        devices = devices.Concat(placed.GetSons(true).Cast<Device>());
                    }
                    foreach (Device device in devices)
                    {
                        string partNumber = Convert.ToString(device.GetPropertyValue("CatalogNumber"));
                        string description = Convert.ToString(device.GetPropertyValue("Description"));
                        string vendor = Convert.ToString(device.GetPropertyValue("Vendor"));
                        if ((query.Name && Matches(device.DeviceName, query)) || (query.PartNumber && Matches(partNumber, query))
                            || (query.Vendor && Matches(vendor, query)) || (query.Description && Matches(description, query)))
                        {
                            dt.Rows.Add(new QueryResultsWrapper(device), partNumber, device.DeviceName, string.Empty, description, vendor, project.Name, drawing.GetName());
                        }
                    }
                }
            }
            return dt;
        }

        private static bool Matches(string value, FavoritesQueryObject query)
        {
            if (query.FindWhat == "%")
            {
                return true;
            }
            StringComparison comparison = query.MatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            return query.MatchWholeWord ? string.Equals(value, query.FindWhat, comparison) : (value ?? string.Empty).IndexOf(query.FindWhat, comparison) >= 0;
        }

        /// <summary>
        /// The price lists chosen for the vendors (the user's price-list settings, pl.xml), as the
        /// comma-separated list a library query prices from; Cisco's (vendor 88) also in ciscoPl. Before
        /// the user has chosen any, the host's own price list of each vendor.
        /// </summary>
        public string GetPricelists(Dictionary<int, string> vendors, ref string ciscoPl)
        {
            string file = Application.GetPricelistXmlFilePath();
            if (!File.Exists(file))
            {
                // No price-list settings of the user yet: the host's own price list of each vendor.
                List<string> hostPricelists = vendors.Keys.Select(id => NreAPI.Device.GetVendorPriceListID(id)).Where(id => id != 0).Select(id => id.ToString()).ToList();
                if (vendors.ContainsKey(88) && NreAPI.Device.GetVendorPriceListID(88) != 0)
                {
                    ciscoPl = NreAPI.Device.GetVendorPriceListID(88).ToString();
                }
                return string.Join(",", hostPricelists);
            }
            XNamespace ns = "Vendor-Pricelist";
            List<string> pricelists = new List<string>();
            foreach (XElement vendor in XDocument.Load(file).Root.Elements(ns + "VendorPricelist"))
            {
                int vendorId;
                int.TryParse((string)vendor.Attribute("VendorId"), out vendorId);
                string pricelist = (string)vendor.Element(ns + "PricelistId");
                if (!vendors.ContainsKey(vendorId) || string.IsNullOrEmpty(pricelist) || pricelist == "0")
                {
                    continue;
                }
                pricelists.Add(pricelist);
                if (vendorId == 88)
                {
                    ciscoPl = pricelist;
                }
            }
            return string.Join(",", pricelists);
        }
    }

    public partial class QueryResultsWrapper
    {
        private Device m_device;

        /// <summary>A device found in the project.</summary>
        public QueryResultsWrapper(Device device)
        {
            m_device = device;
            m_ProdID = Convert.ToInt32(device.GetPropertyValue("ProductID"), CultureInfo.InvariantCulture);
        }

        public Device GetDevice()
        {
            return m_device;
        }
    }
}

public partial class ValidateAllItem
{
    /// <summary>The device the item stands for (the index it was made with), or null when it is gone.</summary>
    public Device Device
    {
        get
        {
            int index;
            return int.TryParse(_SafePtrHash, out index) ? Device.GetDevice(index) : null;
        }
    }
}

public partial class ValidateAllHelper
{
    /// <summary>Marks the devices validated now, as a successful validation of each would.</summary>
    public void MarkAllDevicesAsValid(List<Device> devices)
    {
        foreach (Device device in devices.Where(d => d != null))
        {
            device.LastValidationTime = DateTime.Now.ToString("s", CultureInfo.InvariantCulture);
        }
    }
}
