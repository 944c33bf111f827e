using global::System.Globalization;
using global::System.IO;
using global::System.Linq;
using global::System.Xml.Linq;

namespace DxAPI;

/// <summary>
/// A vendor's price list as the host's price-list settings (pl.xml, namespace "Vendor-Pricelist",
/// one VendorPricelist element per vendor) name it, and the CCW name of a country.
/// </summary>
public partial class Application
{
	private static readonly XNamespace PricelistNs = "Vendor-Pricelist";

	/// <summary>The settings of the vendor's price list, or null when none are saved.</summary>
	private static XElement VendorPricelist(int vendorId)
	{
		string file = GetPricelistXmlFilePath();
		if (!File.Exists(file))
		{
			return null;
		}
		return XDocument.Load(file).Root?.Elements(PricelistNs + "VendorPricelist")
			.FirstOrDefault(e => (int?)e.Attribute("VendorId") == vendorId);
	}

	/// <summary>The id of the price list the vendor is priced with; 0 when none is selected.</summary>
	public static int GetPricelistId(int vendorId)
	{
		return (int?)VendorPricelist(vendorId)?.Element(PricelistNs + "PricelistId") ?? 0;
	}

	/// <summary>The currency of the vendor's price list; empty when none is selected.</summary>
	public static string GetCurrency(int vendorId)
	{
		return (string)VendorPricelist(vendorId)?.Element(PricelistNs + "CurrencyName") ?? string.Empty;
	}

	/// <summary>The English name CCW gives the country of an ISO code; false for an unknown code.</summary>
	public static bool GetCCWCountryName(string countryCode, ref string countryName)
	{
		try
		{
			countryName = new RegionInfo(countryCode).EnglishName;
			return true;
		}
		catch (global::System.ArgumentException)
		{
			return false;
		}
	}
}
