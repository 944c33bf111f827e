/*
 * Downloads a daily exchange-rate XML feed in a background task and stores it in a sorted table
 * that maps each currency code to a rate against a base code whose rate is 1. It then converts
 * between two currencies using that table. The first read of ExchangeRates starts the download and
 * blocks on a ManualResetEvent until the task's continuation sets it; _syncObj guards reads of the
 * table and the date. A failed download leaves only the base entry, clears ConnectToExchangeUrl
 * and sets the static RateConverterErr text, which RateManager clears, reads and shows. Caller
 * names are mapped to three-letter codes before conversion, and every result is rounded to four
 * decimals.
 */
using JalreTix;
using ProxySettingHelper;
using ProxySettingHelper.Utils;
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;

namespace ExchangeRates
{
    class RateConverter
    {
        /// <summary>
        /// Guards reads of _exchangeRates and _exchangeDate; InitExchangeRatesList holds it only
        /// while starting the task, not while the task runs.
        /// </summary>
        private object _syncObj = new object();
        /// <summary>
        /// Starts unsignalled and is set by the continuation when the load task ends, whether or
        /// not it failed; nothing in this class resets it, so once set, later waits return at once.
        /// </summary>
        private ManualResetEvent _evt = new ManualResetEvent(false);
        private const string _exchangeUrl = "http://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml";
        /// <summary>
        /// Fixed culture, so the feed's dates and decimal points parse the same whatever the
        /// machine's culture is.
        /// </summary>
        private CultureInfo rateCultureProvider = CultureInfo.GetCultureInfo("en-US");
        /// <summary>
        /// Keyed by currency code; values are boxed objects (int 1 for the base entry, decimal for
        /// parsed entries) and are read back through Convert.ToSingle.
        /// </summary>
        private SortedList _exchangeRates;
        private DateTime _exchangeDate;
        /// <summary>
        /// Cleared when the download or parse throws; RateManager reads it to decide whether to
        /// save the automatic rates or fall back to the saved file.
        /// </summary>
        private bool _connectToExchangeUrl = true;

        /// <summary>
        /// Static, so every instance shares it; set to a user-facing message when the download
        /// fails.
        /// </summary>
        public static string RateConverterErr { get; set; }

        public bool ConnectToExchangeUrl 
        { 
            get { return _connectToExchangeUrl; }
            set { _connectToExchangeUrl = value; }
        }

        private void InitExchangeRatesList()
        {
            lock (_syncObj)
            {
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    // The null check runs inside the task, so a table that is already loaded is
                    // kept and the task only leads to the event being set.
                    if (_exchangeRates == null)
                    {
                        _exchangeRates = new SortedList();
                        _exchangeDate = DateTime.Today;
                        // The base code goes in first with rate 1, so converting to or from it
                        // multiplies or divides by one.
                        _exchangeRates.Add(RateResource.CONVERTER_BASE_RATE, 1);

                        using (WebClient client = new WebClient())
                        {
                            try
                            {
                                client.Proxy = ProxySetting.Instance.GetProxy(ProxySettingHelper.Utils.ProxyType.Http);

                                string response = client.DownloadString(_exchangeUrl);
                                // Parse errors, including a currency code that appears twice, land
                                // in the catch below and leave whatever entries were already
                                // added.
                                ParseXmlRateResponse(response);
                            }
                            catch (Exception ex)
                            {
                                _connectToExchangeUrl = false;
                                ElterixLogger.Instance.DefaultLogger.WriteError("WebClient.DownloadString exception", ex);

                                RateConverterErr = "Update Price List Error: Failed to retrieve exchange rates. Please try again or contact your system administrator.";
                            }
                        }
                    }
                }).ContinueWith(task =>
                {
                    // Runs after the task in any state; errors not caught inside it are logged,
                    // and the event is set regardless, so waiting callers are always released.
                    if (task.Exception != null)
                    {
                        ElterixLogger.Instance.DefaultLogger.WriteError(task.Exception);
                    }

                    _evt.Set();
                });
            }
        }

        /// <summary>
        /// This method gets the XML response and parse it to a xmlTextReader
        /// </summary>
        /// <param name="responseXML">XML response</param>
        private void ParseXmlRateResponse(String responseXML)
        {
            if (string.IsNullOrEmpty(responseXML)) { return; }

            // Bytes are produced with the system default encoding and read back by the
            // XmlTextReader.
            Stream p_stream = new MemoryStream(Encoding.Default.GetBytes(responseXML));
            if (p_stream == null) { return; }
            XmlTextReader p_XmlRader = new XmlTextReader(p_stream);
            // With no resolver, external DTDs and entities named in the feed are not fetched.
            p_XmlRader.XmlResolver = null;

            try
            {
                String p_currency;
                Decimal p_rate;
                while (p_XmlRader.Read())
                {
                    if (p_XmlRader.NodeType == XmlNodeType.Element) //The node is an element.
                    {
                        if (p_XmlRader.HasAttributes)
                        {
                            // Any element that carries the time attribute resets the exchange
                            // date; with several such elements, the last one wins.
                            if (p_XmlRader.MoveToAttribute(RateResource.CONVERTER_XML_ATTRIBUTE_TIME))
                            {
                                _exchangeDate = Convert.ToDateTime(p_XmlRader.Value, rateCultureProvider);
                            }

                            // Each element with a currency attribute adds one entry, and the rate
                            // stays 0 if there is no rate attribute. SortedList.Add throws on a
                            // code that is already present.
                            if (p_XmlRader.MoveToAttribute(RateResource.CONVERTER_XML_ATTRIBUTE_CURRENCY))
                            {
                                p_currency = p_XmlRader.Value.ToString();
                                p_rate = 0;
                                if (p_XmlRader.MoveToAttribute(RateResource.CONVERTER_XML_ATTRIBUTE_RATE))
                                {
                                    p_rate = Convert.ToDecimal(p_XmlRader.Value, rateCultureProvider);
                                }
                                _exchangeRates.Add(p_currency, p_rate);
                            }
                        }
                    }
                }
                p_XmlRader.Close();
            }
            finally
            {
                p_XmlRader?.Dispose();
            }
        }

        private SortedList ExchangeRates
        {
            get
            {
                SortedList exchangeRates = null;
                lock (_syncObj)
                {
                    exchangeRates = _exchangeRates;
                }

                // On the first read this blocks the calling thread, under a wait cursor, until the
                // background load signals; the second read under the lock then sees the table the
                // task created.
                if (exchangeRates == null)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    InitExchangeRatesList();
                    _evt.WaitOne();
                    Cursor.Current = Cursors.Default;

                    lock (_syncObj)
                    {
                        exchangeRates = _exchangeRates;
                    }

                }


                return exchangeRates;
            }
        }

        internal DateTime ExchangeDate
        {
            get
            {
                lock (_syncObj)
                {
                    return _exchangeDate;
                }
            }
        }


        /// <summary>
        /// Compares without the lock against the date from the last parse, or against
        /// DateTime.Today if the feed had no time attribute.
        /// </summary>
        internal bool UpdatesAvailable(DateTime lastUpdate)
        {
            if (lastUpdate < _exchangeDate)
            {
                return true;
            }

            return false;
        }

        internal bool RefreshExchangeRates(DateTime lastUpdate)
        {
            if (UpdatesAvailable(lastUpdate))
            {
                // Waits on the same event as the first load, so it returns as soon as that event
                // is set.
                InitExchangeRatesList();
                _evt.WaitOne();
                return true;
            }

            return false;
        }

        internal float GetExchangeRate(string fromElterixCurrency, string toElterixCurrency, string mainCurrency)
        {
            // A null or empty name on either side yields 0 instead of a rate.
            if (String.IsNullOrEmpty(fromElterixCurrency) || String.IsNullOrEmpty(toElterixCurrency))
            {
                return 0.0f;
            }

            String fromCurrency = ConvertElterixCurrencyToSourceCurrency(fromElterixCurrency);
            String toCurrency = ConvertElterixCurrencyToSourceCurrency(toElterixCurrency);
            return CalculateExchangeRate(fromCurrency, toCurrency, mainCurrency);
        }

        /// <summary>
        /// A code that is not three characters long or not in the table is replaced by
        /// mainCurrency. Reading ExchangeRates here can start the load, and currency must not be
        /// null.
        /// </summary>
        private void validateCurrency(ref string currency, string mainCurrency)
        {
            //bad currency ?
            if (!(currency.Length == 3 && ExchangeRates.ContainsKey(currency)))
            {
                //log warning
                ElterixLogger.Instance.DefaultLogger.WriteWarning("Invalid currency code: "+currency);

                //use main currency code
                currency = mainCurrency;
            }
        }


        private float CalculateExchangeRate(string fromCurrency, string toCurrency, string mainCurrency)
        {
            float exchangeRate = 1.0f;
            if (ExchangeRates != null)
            {
                validateCurrency(ref fromCurrency, mainCurrency);
                validateCurrency(ref toCurrency, mainCurrency);

                // The result is rate(to) / rate(from) against the base: from 2.0 and to 3.0 gives
                // 1 / 2.0 * 3.0 = 1.5. A code still missing after validation, such as a
                // mainCurrency absent from the table, counts as 1.0.
                exchangeRate /= this.ExchangeRates.ContainsKey(fromCurrency) ? Convert.ToSingle(ExchangeRates[fromCurrency]) : 1.0f;
                exchangeRate *= this.ExchangeRates.ContainsKey(toCurrency) ? Convert.ToSingle(this.ExchangeRates[toCurrency]) : 1.0f;
            }
            return RoundRate(exchangeRate);
        }

        private ICollection CurrencyCodes
        {
            get
            {
                return this.ExchangeRates.Keys;
            }
        }

        private string ConvertElterixCurrencyToSourceCurrency(string ElterixCurrencyName)
        {
            // Known display names map to three-letter codes; any other value, including one that
            // is already a code, passes through unchanged.
            switch (ElterixCurrencyName)
            {
                case "US Dollar":
                    return "USD";
                case "AUDS":
                    return "AUD";
                case "Canadian Dollar":
                    return "CAD";
                case "Euro":
                    return "EUR";
                case "Pounds Sterling":
                    return "GBP";
                case "Yen":
                    return "JPY";
            }


            return ElterixCurrencyName;
        }

        internal float RoundRate(float rate)
        {
            // Math.Round works on the value widened to double and rounds midpoints to even;
            // 1.23456 becomes 1.2346.
            return (Convert.ToSingle(Math.Round(rate, 4)));
        }

    }
}
