/*
 * Read-only pair of string sequences, HWEoXId and ProductId, so one entry can carry several of
 * each.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IHardwareDeviceData
    {
        IEnumerable<string> HWEoXId
        {
            get;
        }
        IEnumerable<string> ProductId
        {
            get;
        }
    }
}
