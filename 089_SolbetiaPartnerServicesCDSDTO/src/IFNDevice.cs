namespace Solbetia.PartnerServices.CDS.DTO
{
    /// <summary>
    /// Field notice details.
    /// </summary>
    public interface IFNDevice
    {
        /// <summary>
        /// Field notice number.
        /// </summary>
        string Id { get; }
        /// <summary>
        /// Match reason.
        /// </summary>
        string MatchReason { get; }
        /// <summary>
        /// Confidence match.
        /// </summary>
        string MatchConfidence { get; }
    }

    /// <summary>
    /// PSIRT vulnerability details.
    /// </summary>
    public interface IPsirtDevice
    {
        /// <summary>
        /// PSIRT advisory ID.
        /// </summary>
        string Id { get; }
        /// <summary>
        /// Match reason.
        /// </summary>
        string MatchReason { get; }
        /// <summary>
        /// Confidence match.
        /// </summary>
        string MatchConfidence { get; }
    }
}
