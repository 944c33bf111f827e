/*
 * Carries exchange-rate data for a report. The report currency is named by an integer id, and the
 * record holds the rate list plus the NCurrency records those ids can be looked up in.
 */
namespace Solbetia.Foundation.Configurator.ConfigurationServiceContract.BCX
{
    using Solbetia.Foundation.Configurator.ConfigurationServiceContract.Hub_Model;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using System.ServiceModel;

    [DataContract]
    public class ReportExchangeRateData
    {

        [DataMember]
        public int ReportCurrencyId { get; set; }


        /// <summary>
        /// Each entry gives a rate from one currency id to another.
        /// </summary>
        [DataMember]
        public IEnumerable<CurrenciesExchangeRates> ExchangeRates { get; set; }

        [DataMember]
        public IEnumerable<NCurrency> Currencies { get; set; }

    }    

    [DataContract]
    public class CurrenciesExchangeRates
    {
        [DataMember]
        public int FromCurrencyId { get; set; }

        [DataMember]
        public int ToCurrencyId { get; set; }

        [DataMember]
        public double ExchangeRate { get; set; }

        [DataMember]
        public int Mode { get; set; }

        /// <summary>
        /// Nullable, so a missing forward type is distinct from 0; the two dictionaries list the
        /// choices offered for ForwardType and Mode.
        /// </summary>
        [DataMember]
        public int? ForwardType { get; set; }

        [DataMember]
        public Dictionary<int, string> SupportedForwardTypes { get; set; }

        [DataMember]
        public Dictionary<int, string> AvailableModes { get; set; }
    }


}
