/*
 * Mirrors FNDevice's shape, with an id, match reason and confidence, behind IPsirtDevice.
 */
namespace Solbetia.PartnerServices.CDS.AppInterface
{
    public class PsirtDevice : DTO.IPsirtDevice
    {
    public string   Id                { get; set; }
    public string   MatchReason        { get; set; }
    public string   MatchConfidence    { get; set; }
    }
}
