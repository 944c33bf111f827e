/*
 * Read-only device record that ties the other entity types together through its IContract,
 * IProductFamily and a sequence of top-level IModule items, each of which may nest further
 * modules. MemorySize is a long, so it can hold values beyond int range.
 */
using System.Collections.Generic;

using Solbetia.PartnerServices.CDS.DTO;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface ITransactionDeviceData
    {
        string Id { get; }
        string Url { get; }
        IContract Contract { get; }
        string SerialNumber { get; }
        string SerialNoConfidenceLevel { get; }
        long MemorySize { get; }
        string CatalogNumber { get; }
        IProductFamily ProductFamily { get; }
        IEnumerable<IModule> Modules { get; }
        string ProductTypeName { get; }
    }
}
