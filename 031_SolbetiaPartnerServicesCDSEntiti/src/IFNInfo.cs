/*
 * Read-only published item with Id, DistributionCode, Name, Url, PublishUser and Status as
 * strings. FirstPublishDate and LastRevision are nullable, so either may be null when no date is
 * present.
 */
using System;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IFNInfo
    {
        string Id
        {
            get;
        }

        string DistributionCode
        {
            get;
        }

        string Name
        {
            get;
        }

        string Url
        {
            get;
        }

        DateTime? FirstPublishDate
        {
            get;
        }

        DateTime? LastRevision
        {
            get;
        }

        string PublishUser
        {
            get;
        }

        string Status
        {
            get;
        }
    }
}
