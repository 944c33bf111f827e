/*
 * Declares the contract for an object that exposes pricelist settings, vendor and currency tables
 * and a default currency name. It maps vendor, currency and pricelist names to ids, lists
 * pricelist descriptions, updates settings and assignments, saves, and shows help for a form.
 */
namespace PriceListSelectionLogic
{
	using System.Data;
	using System.Windows.Forms;
	using System.Collections.Generic;

	public interface ILogicManager
	{
		PLSettings PricelistSettings
		{ get; }

		DataTable VendorsDataTable
		{ get; }

		DataTable CurrenciesDataTable
		{ get; }

		int NameColumnIndex
		{ get; }
		
		int IdColumnIndex
		{ get; }

		VendorPricelist GetVendorPricelist(int vendorId);

		/// <summary>
		/// Overload that resolves a currency name together with a vendor name.
		/// </summary>
		int GetCurrencyId(string vendorName, string currencyName);

		int GetCurrencyId(string currencyName);

		int GetPricelistId(string vendorName, string currencyName, string pricelistDescription);

		List<string> GetPricelistList(string vendorName, string currencyName);

		void PricelistSettingsUpdate(PLSettings plSetteings, bool applyChanges);

		void AddNewVendorToPricelist(int vendorId, string vendorName);

		/// <summary>
		/// The bool result reports the outcome of the update.
		/// </summary>
		bool UpdateMainCurrency(string currencyName);

		bool UpdateVendorPricelist(int vendorId, int pricelistId);

		string DefaultCurrencyName
		{ get; }

		bool SaveSettings();

		void RunHelp(Form f);
	}
}
