/*
 * Read-only request description made of a name, a ServiceType choice and whether a Ktn report is
 * requested.
 */
using System;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface ITransactionRequest
    {
        string Name
        {
            get;
        }

        ServiceType Type
        {
            get;
        }

        bool RequestKtnReport
        {
            get;
        }
    }
}
