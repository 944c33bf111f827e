/*
 * Each Generate method builds a device tree from a product tree, a consolidated tree or XML
 * through one of three recursive Create overloads, or reads a device through the shared Reader. In
 * the Create overloads, the root becomes a new configuration, and every child is attached to the
 * device made for its parent through Make. A failed device ends its branch: its children are not
 * made and null is passed up, so a failed root gives -1. The reading methods look the device up by
 * index, or create it from a product name, and return null when there is none.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using NreInternalConfigurationService;
using Device = NreAPI.Device;

namespace Solbetia.Foundation.Configurator
{
    /// <summary>
    /// Makes the engine's devices for the configuration service: a configuration device of the open
    /// project (in none of its drawings) from a product tree, a consolidated tree, a product name or
    /// the engine's XML, and reads a device back as those trees and XML. A device is named by its
    /// index; -1 stands for none.
    /// </summary>
    public static class DeviceGenerator
    {
        /// <summary>The engine's configuration service: how it reads a device as a tree and as XML.</summary>
        private class Reader : NreBasicConfigurationServiceImpl
        {
            public ProductTreeItem ProductTree(IDHandlerInfo idHandlerInfo, Device device)
            {
                return CreateConsolidatedTreeItem(idHandlerInfo, device, 0, 0);
            }

            public ConsolidatedTreeItem ConsolidatedTree(Device device)
            {
                // A fresh response is filled for the device, and only the consolidated tree of its
                // state is kept.
                return SetConfigurationResponseData(new ConfigurationResponse(), device, 0).State.ConsolidatedTree;
            }

            public string Xml(Device device)
            {
                return GetAsDataString(device);
            }
        }

        private const string ClientIDVariable = ".ClientID";
        private const string ProductIDKey = "productID";
        private const string ItemIDKey = "itemID";
        private const string ItemSerialVariable = ".ItemSerial";
        /// <summary>
        /// A single Reader serves every call.
        /// </summary>
        private static readonly Reader reader = new Reader();

        public static int GenerateFromProductTreeItem(IDHandlerInfo idHandlerInfo, ProductTreeItem tree)
        {
            // A null idHandlerInfo becomes a default one, so Create reads its flags and maps
            // without null checks.
            return IndexOf(Create(idHandlerInfo ?? new IDHandlerInfo(), tree, null));
        }

        /// <summary>A consolidated tree's physical items as devices: by their product id, else by their name.</summary>
        public static int GenerateDevice(ConsolidatedTreeItem tree, bool useLightDevice, BasicRequest request)
        {
            return IndexOf(Create(tree, null));
        }

        /// <summary>The engine's XML of a configuration (Device elements: ProductID, Name, Quantity).</summary>
        public static int GenerateFromXML(string xml)
        {
            try
            {
                // Null becomes an empty string, which Parse rejects with an XmlException, so the
                // result is -1; other exceptions are not caught.
                return IndexOf(Create(XElement.Parse(xml ?? string.Empty), null));
            }
            catch (XmlException)
            {
                return -1;
            }
        }

        public static ProductTreeItem GenerateProductTreeItem(IDHandlerInfo idHandlerInfo, int index)
        {
            Device device = Device.GetDevice(index);
            // When GetDevice returns null, the result is null rather than a tree.
            return device == null ? null : reader.ProductTree(idHandlerInfo ?? new IDHandlerInfo(), device);
        }

        public static ConsolidatedTreeItem GenerateConsolidateTree(int index)
        {
            Device device = Device.GetDevice(index);
            return device == null ? null : reader.ConsolidatedTree(device);
        }

        public static string TranslateToXML(int index)
        {
            Device device = Device.GetDevice(index);
            return device == null ? null : reader.Xml(device);
        }

        public static ProductTreeItem GenerateProductTreeItemFromProductName(string productName)
        {
            Device device = Device.CreateConfiguration(productName);
            // The device made from the name is read with a default IDHandlerInfo.
            return device == null ? null : reader.ProductTree(new IDHandlerInfo(), device);
        }

        public static ConsolidatedTreeItem GenerateConsolidateTreeFromProductName(string productName)
        {
            Device device = Device.CreateConfiguration(productName);
            return device == null ? null : reader.ConsolidatedTree(device);
        }

        private static int IndexOf(Device device)
        {
            return device == null ? -1 : device.Index;
        }

        private static Device Make(object product, Device parent)
        {
            // With no parent, the product starts a new configuration; with one, it is attached
            // under that parent.
            return parent == null ? Device.CreateConfiguration(product) : parent.AttachEx(product, null, false);
        }

        private static Device Create(IDHandlerInfo idHandlerInfo, ProductTreeItem item, Device parent)
        {
            // A null item, or a product the engine cannot make, stops this branch.
            Device device = item == null ? null : Make(item.ProductID, parent);
            if (device == null)
                return null;
            // The name is set only when the item has one; otherwise, the name the engine gave is
            // kept.
            if (!string.IsNullOrEmpty(item.InstanceName))
                device.GetProperty("Name").Value = item.InstanceName;
            // A quantity of 0 or less leaves the engine's quantity unchanged.
            if (item.Quantity > 0)
                device.ForceSetQuantity(item.Quantity);
            // The client id is stored on the device and, when a map is given, mapped to the
            // device's index, so callers can find devices by their own ids.
            if (idHandlerInfo.TakeClientID && !string.IsNullOrEmpty(item.ClientID))
            {
                device.Variable[ClientIDVariable] = item.ClientID;
                if (idHandlerInfo.UIDToNobjIDMap != null)
                    idHandlerInfo.UIDToNobjIDMap[item.ClientID] = device.GetDeviceIndex();
            }
            // The server id is taken only when asked for, an attribute name is set and the item
            // has attributes. The first attribute with that key wins, and its value is written to
            // the device and mapped to its index.
            NAttribute serverID = !idHandlerInfo.TakeServerID || string.IsNullOrEmpty(idHandlerInfo.attributeNameForServerID) || item.Attributes == null ? null
                : item.Attributes.FirstOrDefault(a => a.Key == idHandlerInfo.attributeNameForServerID);
            if (serverID != null)
            {
                device.SetAttributeValue(null, idHandlerInfo.attributeNameForServerID, serverID.Value);
                if (idHandlerInfo.ServerIDToNobjIDMap != null)
                    idHandlerInfo.ServerIDToNobjIDMap[serverID.Value] = device.GetDeviceIndex();
            }
            // Null Children counts as none; children are made depth-first in list order.
            foreach (ProductTreeItem child in item.Children ?? new List<ProductTreeItem>())
                Create(idHandlerInfo, child, device);
            return device;
        }

        private static Device Create(ConsolidatedTreeItem item, Device parent)
        {
            int productID;
            string id = item == null || item.Metadata == null ? null : item.Metadata.GetValue(ProductIDKey);
            // Metadata "productID" is parsed as an invariant integer, so "1234" gives the product
            // id 1234. A missing or non-numeric value falls back to the item's Name, and with
            // neither, nothing is made.
            object product = int.TryParse(id, NumberStyles.Integer, CultureInfo.InvariantCulture, out productID) ? (object)productID : item?.Name;
            Device device = product == null ? null : Make(product, parent);
            if (device == null)
                return null;
            // A child uses its non-consolidated quantity when it has one; the root always uses
            // UserQty. For example, a child with 3 and UserQty 6 gets 3.
            int quantity = item.NonConsolidatedQty != null && parent != null ? item.NonConsolidatedQty.Value : item.UserQty;
            if (quantity > 0)
                device.ForceSetQuantity(quantity);
            // The item keeps its number among its parent's items, so the ids of the tree it came
            // from still name it (as the engine keeps them when it loads a tree).
            string itemID = item.OriginalItem == null ? null : item.OriginalItem.GetValue(ItemIDKey);
            int serial;
            // The serial is the part after the last dot, so "1.2.5" stores 5. An id without a dot
            // is parsed whole, and 0, non-numbers and the root store nothing.
            if (parent != null && itemID != null && int.TryParse(itemID.Substring(itemID.LastIndexOf('.') + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out serial) && serial > 0)
                device.Variable[ItemSerialVariable] = serial;
            List<ConsolidatedTreeItem> physical = new List<ConsolidatedTreeItem>();
            // Only physical children are walked; the others get no devices.
            item.CollectPhysicalChildren(physical);
            foreach (ConsolidatedTreeItem child in physical)
                Create(child, device);
            return device;
        }

        private static Device Create(XElement element, Device parent)
        {
            // Only an element named Device makes a device; a missing ProductID is passed as 0.
            Device device = element.Name == "Device" ? Make((int?)element.Attribute("ProductID") ?? 0, parent) : null;
            if (device == null)
                return null;
            if (element.Attribute("Name") != null)
                device.GetProperty("Name").Value = (string)element.Attribute("Name");
            // Unlike the tree paths, quantity is always set, and it defaults to 1 when the
            // attribute is absent.
            device.ForceSetQuantity((int?)element.Attribute("Quantity") ?? 1);
            // Only direct Device children are followed; any other element is ignored.
            foreach (XElement son in element.Elements("Device"))
                Create(son, device);
            return device;
        }
    }
}
