/*
 * Read-only published document record with Id, Headline, DocNumber, Revision and Url as strings.
 * Its Published and LastUpdated dates may be null.
 */
using System;

namespace Solbetia.PartnerServices.CDS.Entities
{
    public interface IPsirtInfo
    {
        string Id
        {
            get;
        }

        string Headline
        {
            get;
        }

        string DocNumber
        {
            get;
        }

        DateTime? Published
        {
            get;
        }

        DateTime? LastUpdated
        {
            get;
        }

        string Revision
        {
            get;
        }

        string Url
        {
            get;
        }
    }
}
