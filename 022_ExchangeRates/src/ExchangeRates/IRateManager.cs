/*
 * Declares the operations a currency rate manager offers: several rate sets held as
 * CurrencyRatesXml, per-source calculated rate arrays, lookups of a single exchange rate, and
 * refresh and update calls. Because it is an interface, the order of calls and any shared state
 * depend on the class that implements it.
 */
using System;
using System.Collections.Generic;

namespace ExchangeRates
{
	/// <summary>
	/// Defines the contract for managing the currency exchange rates
	/// </summary>
	public interface IRateManager
	{
		bool Activate(bool silentMode);

		string AutomaticCurrencyRate { get; }
		CurrencyRatesXml AutomaticRates { get; set; }
		Dictionary<string, CurrencyRate[]> CalculatedRates { get; set; }

		string ContentCurrencyRate { get; }
		CurrencyRatesXml ContentRates { get; set; }

		void ContentRatesUpdate(CurrencyRatesXml contentRates, bool applyChanges);

		void CustomRatesUpdate(CurrencyRatesXml customRates, bool applyChanges);

		float DeCalculateRate(float baseRate, float selectedRate);

		string DefaultRateSourceValue { get; }

		void DefaultRatesUpdate(CurrencyRatesXml defaultRates, bool applyChanges);

		float GetContentRate(CurrencyRate[] currencyRates, string currencyName);
		CurrencyRate GetCurrencyRate(CurrencyRate[] currencyRates, int currencyId);

		float GetCustomRate(CurrencyRate[] currencyRates, string currencyName);

		/// <summary>
		/// Both overloads return a float, so a caller can look up a rate by numeric id or by name.
		/// </summary>
		float GetExchnageRate(int currencyId);
		float GetExchnageRate(string currencyName);

		float GetRate(CurrencyRate[] currencyRates, string currencyName);

		/// <summary>
		/// When bCheckRateValid is omitted it defaults to false, in both vendor overloads.
		/// </summary>
		float GetVendorExchangeRate(int vendorId, bool bCheckRateValid = false);
		float GetVendorExchangeRate(string vendorName, bool bCheckRateValid = false);

		string LastUpdateContent { get; }
		string LastUpdateCustom { get; }
		string LastUpdateDefault { get; }
		string MainCurrency { get; }
		string ManualCurrencyRate { get; }
		CurrencyRatesXml ManualRates { get; set; }

		bool ConnectToExchangeUrl { get; }

		Dictionary<String, CurrencyRatesXml> Rates { get; }

		List<string> RateSourceList { get; set; }

		bool RefreshAutomaticExchangeRates(bool defaultOnly);

		/// <summary>
		/// The result has the same array type as the values of CalculatedRates.
		/// </summary>
		CurrencyRate[] RefreshCalculatedRates(string rateSource);

		float RoundRate(float rate);

		DateTime UpdateDefaultRates(CurrencyRate[] defaultExchangeRates, string mainCurrency);
	}
}
