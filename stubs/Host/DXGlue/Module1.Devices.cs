// Stands in for the native members of the DesignXpert glue (065) that work on the host's devices:
// filling a WPF device record from a project device, attaching MAC addresses to one, and the
// destructors of the glue's smart pointers to managed devices (each frees its GCHandle).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Host;
using Solbetia.WpfControls.Model;

internal unsafe partial class Module1
{
    /// <summary>
    /// Fills a bill-of-materials record from the project device the pointer names: its instance,
    /// product, name, catalog number, vendor, description, price, quantity and the drawing it sits
    /// on; with withComponents its attached devices become its components.
    /// </summary>
    internal static void FillDeviceData(DeviceData data, NreDevice* device, string connectionString, bool withComponents)
    {
        HostDevice d = NativeHeap.Get<HostDevice>(device);
        if (d != null) FillDeviceData(data, d, connectionString, withComponents);
    }

    private static void FillDeviceData(DeviceData data, HostDevice d, string connectionString, bool withComponents)
    {
        HostDevice top = d;
        while (top.Parent != null && top.Parent.Entry != null) top = top.Parent;
        HostDrawing drawing = d.Project == null ? null : d.Project.Drawings.FirstOrDefault(g => g.Root == top.Parent);
        data.ProductInstanceID = d.Index;
        data.ProductID = d.ProductId;
        data.Name = d.Name;
        data.CatalogNum = data.PartNumber = Convert.ToString(d.GetProperty(HostProperty.CatalogNumberId), CultureInfo.InvariantCulture);
        data.Vendor = Convert.ToString(d.GetProperty(HostProperty.VendorId), CultureInfo.InvariantCulture);
        data.Description = Convert.ToString(d.GetProperty(HostProperty.DescriptionId), CultureInfo.InvariantCulture);
        object price = d.GetProperty(HostProperty.PriceId);
        if (price != null) data.Price = Convert.ToDouble(price, CultureInfo.InvariantCulture);
        data.Quantity = Convert.ToInt32(d.GetProperty(HostProperty.QuantityId) ?? 1, CultureInfo.InvariantCulture);
        data.SystemSelected = d.SystemSelected;
        data.Location = drawing == null ? string.Empty : drawing.Name;
        // A device placed on a drawing has a graphics object; one attached inside another is a component.
        data.GraphicsID = d.Parent != null && d.Parent.Entry == null ? d.Index : 0;
        if (withComponents && d.Sons.Count != 0)
        {
            data.Components = new ObservableCollection<DeviceData>(d.Sons.Select(s =>
            {
                DeviceData c = new DeviceData(connectionString);
                FillDeviceData(c, s, connectionString, false);
                return c;
            }));
        }
    }

    /// <summary>Attaches the MAC addresses found for a device to it (one attribute, comma-separated).</summary>
    internal static void SetMACAddresses(NreDevice* device, IEnumerable<string> macAddresses)
    {
        HostDevice d = NativeHeap.Get<HostDevice>(device);
        if (d == null || macAddresses == null) return;
        string[] all = macAddresses.Where(m => !string.IsNullOrEmpty(m)).ToArray();
        if (all.Length != 0) d.AddAttribute(NDEngine.General.Consts.DEVICE_ATTRIBUTE_MAC_ADDRESS, string.Join(",", all));
    }

    /// <summary>~OutputDevicePtr.</summary>
    internal static void Destruct(OutputDeviceRoot* e) { if (*(int*)e != 0) FreeDeviceHandle(e); }

    /// <summary>~DevicePtr.</summary>
    internal static void Destruct(DeviceRoot* e) { if (*(int*)e != 0) FreeDeviceHandle(e); }

    /// <summary>~CloudManagedDevicePtr.</summary>
    internal static void Destruct(CloudManagedDeviceRoot* e) { if (*(int*)e != 0) FreeCloudManagedDeviceHandle(e); }
}
