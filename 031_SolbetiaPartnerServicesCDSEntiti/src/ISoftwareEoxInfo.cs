/*
 * Read-only software lifecycle record with Id, Number and Url strings. Its end-of-life,
 * end-of-sale and end-of-engineering dates are each nullable and independent of one another.
 */
using System;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface ISoftwareEoxInfo
    {
        string Id
        {
            get;
        }

        string Number
        {
            get;
        }

        string Url
        {
            get;
        }

        DateTime? EndofLife
        {
            get;
        }

        DateTime? EndofSale
        {
            get;
        }

        DateTime? EndofEngineering
        {
            get;
        }
    }
}
