using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Solbetia.DXHubDAL;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.BCX;
using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Hub_Model;

namespace ReportExchangeRate
{
    /// <summary>
    /// The report currency of a BCX quote and the exchange rates its report converts prices with, as
    /// the Hub keeps them: read when the window opens and again for another report currency, saved
    /// back when the user accepts them.
    /// </summary>
    public class ReportExchangeRateViewModel : INotifyPropertyChanged
    {
        private readonly string quoteId;
        private NCurrency reportCurrency;

        public ReportExchangeRateViewModel(string quoteId)
        {
            this.quoteId = quoteId;
            Load(HubDAL.GetInstance().GetReportCurrencyId(quoteId), null);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public List<NCurrency> Currencies { get; private set; } = new List<NCurrency>();

        public List<CurrenciesExchangeRates> ExchangeRates { get; private set; } = new List<CurrenciesExchangeRates>();

        /// <summary>The currency the report is in; choosing another reads its rates from the Hub.</summary>
        public NCurrency ReportCurrency
        {
            get { return reportCurrency; }
            set
            {
                if (value == null || value == reportCurrency)
                    return;
                Load(value.ID, ExchangeRates);
            }
        }

        private void Load(int reportCurrencyId, IEnumerable<CurrenciesExchangeRates> current)
        {
            string json = HubDAL.GetInstance().GetReportExchangeRatesData(JsonConvert.SerializeObject(new
            {
                projectId = quoteId,
                reportCurrencyId,
                currentExchangeRates = current
            }));
            ReportExchangeRateData data = json == null ? null : JsonConvert.DeserializeObject<ReportExchangeRateData>(json);
            if (data == null)
                return;
            Currencies = (data.Currencies ?? Enumerable.Empty<NCurrency>()).ToList();
            ExchangeRates = (data.ExchangeRates ?? Enumerable.Empty<CurrenciesExchangeRates>()).ToList();
            reportCurrency = Currencies.FirstOrDefault(c => c.ID == data.ReportCurrencyId);
            foreach (string name in new[] { nameof(Currencies), nameof(ExchangeRates), nameof(ReportCurrency) })
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>Keeps the report currency and the rates, as shown, with the quote on the Hub.</summary>
        public void Save()
        {
            HubDAL.GetInstance().SaveReportCurrencyAndExchangeRates(JsonConvert.SerializeObject(new
            {
                projectId = quoteId,
                reportCurrencyId = reportCurrency == null ? 0 : reportCurrency.ID,
                exchangeRates = ExchangeRates
            }));
        }
    }
}
