using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Solbetia.Foundation.Configurator;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Extensions;
using NreInternalConfigurationService;

/// <summary>
/// The module's conversions between the host's devices and the contract's trees: a device and what
/// is configured in it to a ConsolidatedTreeItem or a ProductTreeItem, and back.
/// </summary>
internal partial class Module1
{
    private const string ClientIDVariable = ".ClientID";

    internal static unsafe NreAPI.Device Wrap(NreDevice* pDevice)
    {
        return pDevice == null ? null : new NreAPI.Device((void*)pDevice);
    }

    internal static unsafe NreDevice* Ptr(NreAPI.Device device)
    {
        return device == null ? null : (NreDevice*)device.GetActualObject();
    }

    internal static unsafe NreAPI.Device CreateConfiguration(object productIDOrName)
    {
        return productIDOrName == null ? null : Wrap(Configuration_Create(productIDOrName));
    }

    internal static unsafe NreAPI.Device GetConfigurationParent(NreAPI.Device device)
    {
        return Wrap(Configuration_GetParent(Ptr(device)));
    }

    internal static unsafe List<OptionClassInfo> GetOptionClasses(NreAPI.Device device)
    {
        return Configuration_GetOptionClasses(Ptr(device));
    }

    internal static unsafe LayoutResponse ProcessLayoutRequest(DeviceViewID view, LayoutRequest request, NreAPI.Device device)
    {
        return ProcessLayoutRequest(view, request, Ptr(device), 1);
    }

    internal static unsafe ConsolidatedTreeItem ToTree(NreAPI.Device device)
    {
        return _ConvertDeviceToConsolidatedTreeItem(Ptr(device), 0, 0, OptionsRetrievalMode.Hierarchical, 0, 0, 0, TreeDisplayMode.PhysicalTree, null);
    }

    internal static unsafe ProductTreeItem ToProductTree(IDHandlerInfo handlerInfo, NreAPI.Device device)
    {
        return _BuildTreeUncoditional(handlerInfo, Ptr(device), null, null);
    }

    private const string ItemSerialVariable = ".ItemSerial";

    /// <summary>
    /// An item's identity in its configuration: "0" for the configuration's device, then, level by
    /// level, the number the item has among its parent's sons ("0.2.1"). The numbers stay with the
    /// devices (a tree's items keep theirs when it is loaded again); a new son takes the next free one.
    /// </summary>
    internal static ItemIdentifier ItemIdentifierOf(NreAPI.Device device)
    {
        List<string> steps = new List<string>();
        for (NreAPI.Device parent = GetConfigurationParent(device); parent != null; device = parent, parent = GetConfigurationParent(parent))
        {
            steps.Insert(0, ItemSerial(parent, device).ToString(CultureInfo.InvariantCulture));
        }
        steps.Insert(0, "0");
        ItemIdentifier id = new ItemIdentifier();
        id.SetValue(NreBasicConfigurationServiceImpl.ItemIDKey, string.Join(".", steps), true);
        return id;
    }

    /// <summary>The son of a parent that has the number given; null when none has.</summary>
    internal static NreAPI.Device FindSon(NreAPI.Device parent, int serial)
    {
        return parent.GetSons(false).Cast<NreAPI.Device>().FirstOrDefault(son => ItemSerial(parent, son) == serial);
    }

    private static int ItemSerial(NreAPI.Device parent, NreAPI.Device son)
    {
        List<NreAPI.Device> sons = parent.GetSons(false).Cast<NreAPI.Device>().ToList();
        int next = sons.Select(s => s.Variable[ItemSerialVariable] as int? ?? 0).DefaultIfEmpty(0).Max();
        foreach (NreAPI.Device s in sons.Where(s => !(s.Variable[ItemSerialVariable] is int)))
        {
            s.Variable[ItemSerialVariable] = ++next;
        }
        return son.Variable[ItemSerialVariable] as int? ?? 0;
    }

    /// <summary>A device made from a tree item keeps the item's number.</summary>
    private static void KeepItemSerial(NreAPI.Device device, ConfigurationItem item)
    {
        string id = item.OriginalItem == null ? null : item.OriginalItem.GetValue(NreBasicConfigurationServiceImpl.ItemIDKey);
        int serial;
        if (id != null && int.TryParse(id.Substring(id.LastIndexOf('.') + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out serial) && serial > 0)
        {
            device.Variable[ItemSerialVariable] = serial;
        }
    }

    private static unsafe bool SameDevice(NreAPI.Device a, NreAPI.Device b)
    {
        return a.GetActualObject() == b.GetActualObject();
    }

    /// <summary>
    /// A device and its sons as a tree item: its name, product, quantity, price, validity and
    /// whether it can be removed; a unified item when asked; flat: every descendant directly under
    /// it. The attributes listed are carried in the metadata.
    /// </summary>
    internal static unsafe ConsolidatedTreeItem ConvertDeviceToConsolidatedTreeItem(NreDevice* pDevice, int showOptionClasses, int bIsUnifiedTreeItem, OptionsRetrievalMode retrievalMode, int bRetrieveOptionalGroupsOnly, int bRetrieveSlotOptions, int bFlatDisplay, int bForEnvelope, CStringList* pAttributeList)
    {
        NreAPI.Device device = Wrap(pDevice);
        int quantity = NreBasicConfigurationServiceImpl.Quantity(device);
        decimal price = ToDecimal(Convert.ToDouble(device.GetPropertyValue("Price") ?? 0.0, CultureInfo.InvariantCulture));
        ConsolidatedTreeItem item = bIsUnifiedTreeItem != 0 ? new UnifiedTreeItem() : new ConsolidatedTreeItem();
        item.OriginalItem = ItemIdentifierOf(device);
        item.Metadata = new MetaInfo();
        item.Metadata.SetValue(NreBasicConfigurationServiceImpl.ProductIDKey, NreBasicConfigurationServiceImpl.ProductID(device).ToString(CultureInfo.InvariantCulture), true);
        foreach (string name in Configuration_GetStrings(pAttributeList))
        {
            NreAPI.Attribute attribute = device.GetAttribute(name);
            if (attribute != null)
            {
                if (item.Metadata.Attributes == null)
                {
                    item.Metadata.Attributes = new Solbetia.Foundation.Configurator.ConfigurationServiceContract.Attribute();
                }
                item.Metadata.Attributes.SetValue(name, Convert.ToString(attribute.SafeValue, CultureInfo.InvariantCulture), true);
            }
        }
        item.Name = device.Name;
        item.Description = Convert.ToString(device.GetPropertyValue("Description") ?? device.GetPropertyValue("CatalogNumber"), CultureInfo.InvariantCulture);
        item.UserQty = quantity;
        item.IsPhysical = !device.IsOptionClass();
        item.IsUserQuantityEditable = true;
        item.TreeItemType = ConsolidatedTreeItemType.RegularItem;
        item.IsRemoveEnabled = device.IsRemovable();
        item.IsCloneEnabled = GetConfigurationParent(device) != null;
        item.IsValid = device.IsDeviceValid();
        item.VendorID = device.VendorID;
        item.PricingInfo = new PricingInfoType { Quantity = quantity, UnitPrice = price };
        item.ExtendedPrice = price * quantity;
        item.Children = new ConsolidatedTreeItemList();
        foreach (NreAPI.Device son in device.GetSons(bFlatDisplay != 0))
        {
            ConsolidatedTreeItem child = ConvertDeviceToConsolidatedTreeItem(Ptr(son), showOptionClasses, bIsUnifiedTreeItem, retrievalMode, bRetrieveOptionalGroupsOnly, bRetrieveSlotOptions, 0, bForEnvelope, pAttributeList);
            if (bFlatDisplay != 0)
            {
                child.Children.Clear();
            }
            item.Children.Add(child);
        }
        return item;
    }

    /// <summary>
    /// A device and its sons as a product tree: product, instance name, quantity, place in its
    /// parent; as the handler asks, the host object id as ClientID (else the ClientID it was made
    /// with), its server id attribute and its unit price. Recorded in the map by device when given.
    /// </summary>
    internal static unsafe ProductTreeItem ConvertDevice(IDHandlerInfo handlerInfo, NreDevice* pDevice, ProductTreeItem parent, int slotIndex, ProductTreeMap* pPtrToProductTreeMap, NreLinkInfoMap* pLinkInfoMap)
    {
        NreAPI.Device device = Wrap(pDevice);
        handlerInfo = handlerInfo ?? new IDHandlerInfo();
        ProductTreeItem item = new ProductTreeItem
        {
            Id = Guid.NewGuid(),
            ProductID = NreBasicConfigurationServiceImpl.ProductID(device),
            InstanceName = device.Name,
            Quantity = NreBasicConfigurationServiceImpl.Quantity(device),
            ParentID = parent == null ? 0 : parent.ProductID,
            SlotIndex = slotIndex,
            IsFixed = device.IsFixed(),
            Children = new List<ProductTreeItem>()
        };
        item.RootItemId = parent == null ? item.Id : parent.RootItemId;
        if (handlerInfo.TakeNbjUIDAsClientID)
        {
            item.ClientID = device.GetDeviceIndex().ToString(CultureInfo.InvariantCulture);
        }
        else if (handlerInfo.TakeClientID)
        {
            item.ClientID = device.Variable[ClientIDVariable] as string;
        }
        if (handlerInfo.TakeServerID && !string.IsNullOrEmpty(handlerInfo.attributeNameForServerID))
        {
            NreAPI.Attribute serverID = device.GetAttribute(handlerInfo.attributeNameForServerID);
            if (serverID != null)
            {
                item.Attributes = new List<NAttribute> { new NAttribute { Id = Guid.NewGuid(), Key = handlerInfo.attributeNameForServerID, Value = Convert.ToString(serverID.SafeValue, CultureInfo.InvariantCulture) } };
            }
        }
        if (handlerInfo.TakePriceInfo)
        {
            item.PricingInfo = new PricingInfoType { Quantity = item.Quantity, UnitPrice = ToDecimal(Convert.ToDouble(device.GetPropertyValue("Price") ?? 0.0, CultureInfo.InvariantCulture)) };
        }
        if (pPtrToProductTreeMap != null)
        {
            ProductTreeMap_Set(pPtrToProductTreeMap, pDevice, item);
        }
        int index = 0;
        foreach (NreAPI.Device son in device.GetSons(false))
        {
            item.Children.Add(ConvertDevice(handlerInfo, Ptr(son), item, index++, pPtrToProductTreeMap, pLinkInfoMap));
        }
        return item;
    }

    /// <summary>The device of a tree item: the configuration's own device when there is no parent, else attached in it.</summary>
    internal static unsafe NreDevice* ConvertConsolidatedToDeviceItem(ConsolidatedTreeItem treeItem, NreDevice* pParent, bool bUseLightDevice)
    {
        int productID;
        if (!int.TryParse(treeItem.Metadata.GetValue(NreBasicConfigurationServiceImpl.ProductIDKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out productID))
        {
            return null;
        }
        NreAPI.Device device = pParent == null ? CreateConfiguration(productID) : Wrap(pParent).AttachEx(productID, null, false);
        if (device == null)
        {
            return null;
        }
        if (!string.IsNullOrEmpty(treeItem.Name))
        {
            device.GetProperty("Name").Value = treeItem.Name;
        }
        if (treeItem.UserQty > 0)
        {
            device.ForceSetQuantity(treeItem.UserQty);
        }
        KeepItemSerial(device, treeItem);
        return Ptr(device);
    }

    /// <summary>
    /// The device of a product tree item, keeping its ids as the handler asks: its ClientID on the
    /// device and its server id in the device's attribute, both recorded with the new device's id.
    /// </summary>
    internal static unsafe NreDevice* CreateDeviceNode(IDHandlerInfo handlerInfo, ProductTreeItem treeItem, NreDevice* pParent)
    {
        NreAPI.Device device = pParent == null ? CreateConfiguration(treeItem.ProductID) : Wrap(pParent).AttachEx(treeItem.ProductID, null, false);
        if (device == null)
        {
            return null;
        }
        handlerInfo = handlerInfo ?? new IDHandlerInfo();
        if (!string.IsNullOrEmpty(treeItem.InstanceName))
        {
            device.GetProperty("Name").Value = treeItem.InstanceName;
        }
        if (treeItem.Quantity > 0)
        {
            device.ForceSetQuantity(treeItem.Quantity);
        }
        if (handlerInfo.TakeClientID && !string.IsNullOrEmpty(treeItem.ClientID))
        {
            device.Variable[ClientIDVariable] = treeItem.ClientID;
            if (handlerInfo.UIDToNobjIDMap != null)
            {
                handlerInfo.UIDToNobjIDMap[treeItem.ClientID] = device.GetDeviceIndex();
            }
        }
        NAttribute serverID = !handlerInfo.TakeServerID || string.IsNullOrEmpty(handlerInfo.attributeNameForServerID) || treeItem.Attributes == null ? null
            : treeItem.Attributes.FirstOrDefault(a => a.Key == handlerInfo.attributeNameForServerID);
        if (serverID != null)
        {
            device.SetAttributeValue(null, handlerInfo.attributeNameForServerID, serverID.Value);
            if (handlerInfo.ServerIDToNobjIDMap != null)
            {
                handlerInfo.ServerIDToNobjIDMap[serverID.Value] = device.GetDeviceIndex();
            }
        }
        return Ptr(device);
    }

    /// <summary>Links ports of the configuration: each link whose two ends name devices of it (by ClientID) and their ports.</summary>
    internal static unsafe void SetLinks(NreDevice* pDevice, IEnumerable<NLink> links)
    {
        if (pDevice == null)
        {
            return;
        }
        NreAPI.Device configuration = Wrap(pDevice);
        List<NreAPI.Device> devices = new[] { configuration }.Concat(configuration.GetSons(true).Cast<NreAPI.Device>()).ToList();
        Func<NLinkEndpoint, NreAPI.Device> owner = end => end == null ? null
            : devices.FirstOrDefault(d => end.OwnerClientID != null && end.OwnerClientID == d.Variable[ClientIDVariable] as string);
        foreach (NLink link in links)
        {
            NreAPI.Device from = owner(link.EndPoint1), to = owner(link.EndPoint2);
            if (from != null && to != null)
            {
                Configuration_Link(Ptr(from), PortName(link.EndPoint1.LocatorKey), Ptr(to), PortName(link.EndPoint2.LocatorKey));
            }
        }
    }

    /// <summary>The port a link end's locator names (an NPortKey as JSON).</summary>
    internal static string PortName(string locatorKey)
    {
        if (string.IsNullOrEmpty(locatorKey))
        {
            return null;
        }
        NPortKey key = locatorKey.Deserialise<NPortKey>();
        return key == null ? null : key.InstName;
    }

    /// <summary>Whether the behavior covers the device; no behavior covers none.</summary>
    internal static unsafe int CheckElterixDeviceWithBehavior(ServiceBehavior behavior, ElterixDevice* pDevice)
    {
        return behavior != null && pDevice != null && behavior.CheckDevice(new NreAPI.Device((void*)pDevice)) ? 1 : 0;
    }

    internal static ConfigurationMessage beo(ConfigurationResponse response, string errorMsg, MessageType msgType)
    {
        return AddMessage(response, errorMsg, msgType);
    }
}

namespace NreInternalConfigurationService
{
    /// <summary>Module1.AddMessage as the service calls it, on the response.</summary>
    internal static class ConfigurationResponseExtensions
    {
        internal static ConfigurationMessage AddMessage(this ConfigurationResponse response, string message, MessageType type)
        {
            return Module1.AddMessage(response, message, type);
        }
    }
}
