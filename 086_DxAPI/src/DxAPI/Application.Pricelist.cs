using global::System;
using global::System.Collections.Generic;
using global::System.IO;
using global::System.Xml;

namespace DxAPI;

/// <summary>
/// The host's price-list settings: its registry root, its infolog (the favorites' settings file, with the
/// rate sources and the online-priced vendors) and the user's price-list database and settings files.
/// </summary>
public partial class Application
{
	private static string UserFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Solbetia", "DesignXpert");

	/// <summary>The full HKCU path of a key under the suite's registry root.</summary>
	public string GetSolbetiaRegistryFullPath(string subKey)
	{
		return "Software\\SolbeTia\\Solbetia DesignXpert\\" + subKey;
	}

	/// <summary>The infolog of the favorites in use.</summary>
	public string InfologPath => Path.Combine(UserFolder, "Favorites", "Infolog.xml");

	/// <summary>The folder of the favorites in use, ending in a separator.</summary>
	public string FavoritesFolderPath => Path.Combine(UserFolder, "Favorites") + Path.DirectorySeparatorChar;

	/// <summary>The user's application-data folder, under which the suite keeps its files.</summary>
	public string UserAppDataPath => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

	/// <summary>Makes the host reload the price list after a vendor's prices changed.</summary>
	public static void ResetPricelist(int vendorId)
	{
		ResetPriceList();
	}

	/// <summary>The vendors priced online, named in the infolog: vendor id to its price file under the application data.</summary>
	public static void OnlinePricingVendorsList(ref Dictionary<string, string> vendors)
	{
		string infolog = ActiveApplication.InfologPath;
		if (!File.Exists(infolog))
		{
			return;
		}
		XmlDocument document = new XmlDocument();
		document.Load(infolog);
		foreach (XmlElement vendor in document.SelectNodes("//OnlinePricing/Vendor"))
		{
			vendors[vendor.GetAttribute("id")] = vendor.GetAttribute("path");
		}
	}

	public static string GetPricelistDbFilePath()
	{
		return Path.Combine(UserFolder, "ExternalDB", "report.mdb");
	}

	public static string GetPricelistXmlFilePath()
	{
		return Path.Combine(UserFolder, "PriceList", "pl.xml");
	}
}
