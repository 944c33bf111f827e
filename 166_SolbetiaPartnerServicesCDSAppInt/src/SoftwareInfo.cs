/*
 * Holds a software item's id, number and URL, plus three nullable end dates that stay null when
 * unset.
 */
using System;

namespace Solbetia.PartnerServices.CDS.AppInterface
{
    public class SoftwareInfo : DTO.ISoftwareInfo
    {
    public string    Id                { get; set; }
    public string    Number            { get; set; }
    public string    Url               { get; set; }
    public DateTime? EndofLife         { get; set; }
    public DateTime? EndofSale         { get; set; }
    public DateTime? EndofEngineering  { get; set; }
    }
}
