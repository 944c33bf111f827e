/*
 * Carries one device's data as plain settable properties behind ITransactionDeviceData, with no
 * logic of its own; contract, product family and modules are held only through their interfaces.
 */
using System.Collections.Generic;
using Solbetia.PartnerServices.CDS.Entities;
using Solbetia.PartnerServices.CDS.DTO;

namespace Solbetia.PartnerServices.CDS.ServiceAgent
{
    public class TransactionDeviceData : ITransactionDeviceData
    {
         public string Id { get; set; }

         public string Url { get; set; }

         public string SerialNumber { get; set; }

         public string SerialNoConfidenceLevel { get; set; }

         public string ProductTypeName { get; set; }

         public IContract Contract { get; set; }

         public long MemorySize { get; set; }

         public string CatalogNumber { get; set; }

         public IProductFamily ProductFamily { get; set; }

         /// <summary>
         /// Stays null until a caller assigns it, since the class creates no empty collection, so
         /// code that enumerates it needs a null check.
         /// </summary>
         public IEnumerable<IModule> Modules { get; set; }

    }
}
