namespace Solbetia.PartnerServices.CDS.DTO
{
    /// <summary>
    /// Hardware migration path.
    /// </summary>
    public interface IHardwareEoxMigrationInfo
    {
        /// <summary>
        /// Migration product architecture code.
        /// </summary>
        string PAICode { get; }
        /// <summary>
        /// Migration product architecture description.
        /// </summary>
        string PAIDesc { get; }
        /// <summary>
        /// Migration product architecture text.
        /// </summary>
        string PAIText { get; }
        /// <summary>
        /// Product ID of the hardware.
        /// </summary>
        string PID { get; }
        /// <summary>
        /// Hardware datasheet Url.
        /// </summary>
        string ProductDataUrl { get; }
        /// <summary>
        /// Hardware product model.
        /// </summary>
        string ProductModel { get; }
        /// <summary>
        /// Hardware product page Url.
        /// </summary>
        string ProductPageUrl { get; }
        /// <summary>
        /// Hardware Product paper Url.
        /// </summary>
        string ProductPaperUrl { get; }
        /// <summary>
        /// Hardware product series.
        /// </summary>
        string ProductSeries { get; }
        /// <summary>
        /// Hardware promotion text.
        /// </summary>
        string PromotionText { get; }
        /// <summary>
        /// Harware promotion Url.
        /// </summary>
        string PromotionUrl { get; }
    }
}
