// Stands in for the native engine's Cisco functions behind NreAPI's Device (vendor check, system
// selection, session attributes, and the configuration request for Cisco's validation web service:
// one ProductLineItem per device of the configuration, with its Cisco product path).
using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Host;
using NreAPI;

internal static unsafe partial class NativeDevices
{
    private static readonly XNamespace CiscoNs = "http://www.cisco.com/gct/sparx/configurator";

    internal static bool IsCiscoDevice(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d != null && d.Entry != null && d.Entry.Vendor == "Cisco";
    }

    internal static bool IsSystemSelected(NreDevice* device)
    {
        HostDevice d = Dev(device);
        return d != null && d.SystemSelected;
    }

    internal static bool SetTransientAttrValue(NreDevice* device, string name, string value)
    {
        HostDevice d = Dev(device);
        if (d == null || string.IsNullOrEmpty(name)) return false;
        d.AddAttribute(name, value).Transient = true;
        return true;
    }

    internal static string GetValidationCheckRequest(NreDevice* device)
    {
        HostDevice d = Dev(device);
        if (d == null) return null;
        var payload = new XElement(CiscoNs + "PayLoad");
        AddLines(d, d.Entry == null ? "" : d.Entry.CatalogNumber, payload);
        return new XElement(CiscoNs + "CiscoConfigRequest",
            new XElement(CiscoNs + "Header", new XElement(CiscoNs + "DeviceName", d.Name)),
            payload).ToString(SaveOptions.DisableFormatting);
    }

    /// <summary>A line per device: its own path attribute, else its parent's path and its part number.</summary>
    private static void AddLines(HostDevice d, string path, XElement payload)
    {
        HostAttribute own = d.FindAttribute(".CiscoProductPathForValidation");
        if (own != null && !string.IsNullOrEmpty(own.Value)) path = own.Value;
        payload.Add(new XElement(CiscoNs + "ProductLineItem",
            new XElement(CiscoNs + "LineNumber", payload.Elements().Count() + 1),
            new XElement(CiscoNs + "ProductName", d.Entry == null ? "" : d.Entry.CatalogNumber),
            new XElement(CiscoNs + "Quantity", Convert.ToString(d.GetProperty(HostProperty.QuantityId), CultureInfo.InvariantCulture)),
            new XElement(CiscoNs + "CiscoProductPath", path),
            new XElement(CiscoNs + "ProductType", d.SystemSelected ? "SYSTEM" : "USER")));
        foreach (HostDevice son in d.Sons.Where(s => s.Entry != null))
            AddLines(son, path + "/" + son.Entry.CatalogNumber, payload);
    }
}
