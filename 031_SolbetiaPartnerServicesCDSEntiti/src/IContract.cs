/*
 * Read-only contract record with number, status and service level as strings. Its start, end and
 * ship dates are nullable, so any of them may be absent.
 */
using System;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IContract
    {
        string Number
        {
            get;
        }

        string Status
        {
            get;
        }

        string ServiceLevel
        {
            get;
        }

        DateTime? StartDate
        {
            get;
        }

        DateTime? EndDate
        {
            get;
        }

        DateTime? ShipDate
        {
            get;
        }
    }
}
