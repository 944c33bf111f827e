/*
 * A plain data holder that implements IHardwareEoxMigrationInfo with auto-properties only. It does
 * no validation or conversion, so each value, the URL strings included, is kept exactly as
 * assigned and stays null until set.
 */
namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    using Entities;
    using DTO;

    public class HardwareEoxMigrationInfo : IHardwareEoxMigrationInfo
    {
        #region IHardwareEoxMigrationInfo Members

        public string PAICode
        {
            get;
            set;
        }

        public string PAIDesc
        {
            get;
            set;
        }

        public string PAIText
        {
            get;
            set;
        }

        public string PID
        {
            get;
            set;
        }

        public string ProductDataUrl
        {
            get;
            set;
        }

        public string ProductModel
        {
            get;
            set;
        }

        public string ProductPageUrl
        {
            get;
            set;
        }

        public string ProductPaperUrl
        {
            get;
            set;
        }

        public string ProductSeries
        {
            get;
            set;
        }

        /// <summary>
        /// PromotionText and PromotionUrl are independent, so either can be set without the other.
        /// </summary>
        public string PromotionText
        {
            get;
            set;
        }

        public string PromotionUrl
        {
            get;
            set;
        }

        #endregion
    }
}
