/*
 * Read-only Id with match reason and confidence as strings, the same shape as IFNDeviceData.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IPsirtDeviceData
    {
        string Id
        {
            get;
        }
        string MatchReason
        {
            get;
        }
        string MatchConfidence
        {
            get;
        }
    }
}
