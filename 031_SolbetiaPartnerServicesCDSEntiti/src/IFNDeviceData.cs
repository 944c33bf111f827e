/*
 * Read-only record of an Id with its match reason and match confidence, both kept as strings.
 */
namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IFNDeviceData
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
