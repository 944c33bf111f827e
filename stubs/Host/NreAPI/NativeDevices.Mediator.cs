// Stands in for the native engine's functions behind the NreAPI members the CCW mediator (020) and
// BribeTia (061) call: switching a device to another library product, whether the library holds the
// custom device a CCW sync places for an unknown part, and the price list the host prices a vendor's
// devices with (kept in the project file as <PriceList Vendor="88" ID="1109"/>).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Host;

internal static unsafe partial class NativeDevices
{
    internal static bool UpdateLibraryDevice(NreDevice* device, string partNumber)
    {
        HostDevice d = Dev(device);
        DeviceLibrary library = d == null || d.Project == null ? null : d.Project.Library;
        LibraryEntry entry = library == null || string.IsNullOrEmpty(partNumber) ? null : library.Find(partNumber);
        if (entry == null) return false;
        if (entry == d.Entry) return true;
        // A device still named after its product takes the new product's name.
        if (d.Entry == null || d.Name == d.Entry.Name) d.SetProperty(HostProperty.NameId, entry.Name);
        d.Entry = entry;
        d.SetProperty(HostProperty.ProductId, entry.ProductId);
        d.SetProperty(HostProperty.CatalogNumberId, entry.CatalogNumber);
        d.SetProperty(HostProperty.VendorId, entry.Vendor);
        d.SetProperty(HostProperty.PriceId, entry.Price);
        d.Properties.RemoveAll(p => p.Id >= DeviceCatalog.FirstPropertyId);
        DeviceCatalog.AddProperties(d);
        return true;
    }

    internal static bool SupportCustomDeviceAttachForCCW()
    {
        DeviceLibrary library = NativeHost.Project == null ? null : NativeHost.Project.Library;
        return library != null && (library.Find("Cisco Custom Device1") != null || library.Find("Cisco Custom Device") != null);
    }

    internal static int GetVendorPriceListID(int vendorID)
    {
        HostProject project = NativeHost.Project;
        if (project == null || string.IsNullOrEmpty(project.FilePath) || !File.Exists(project.FilePath)) return 0;
        XElement pl = XDocument.Load(project.FilePath).Root.Elements("PriceList")
            .FirstOrDefault(e => (int?)e.Attribute("Vendor") == vendorID);
        return pl == null ? 0 : Convert.ToInt32((string)pl.Attribute("ID"), CultureInfo.InvariantCulture);
    }
}
