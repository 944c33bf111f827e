/*
 * Holds one match: an id with its reason and confidence, as unchecked strings.
 */
namespace Solbetia.PartnerServices.CDS.AppInterface
{
    public class FNDevice : DTO.IFNDevice
    {
    public string              Id              { get; set; }
    public string              MatchReason     { get; set; }
    public string              MatchConfidence { get; set; }
    }
}
