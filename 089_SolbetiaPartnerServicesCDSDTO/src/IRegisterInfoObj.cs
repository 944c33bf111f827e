/*
 * Read-only registration details: location, user classification, contacts, notification flag and
 * name; RegisterInfoObj implements it.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.DTO
{
    public interface IRegisterInfoObj
    {
        string CountryName { get; }

        string StateName { get; }

        string UserClassificationCode { get; }

        string UserClassificationName { get; }

        IEnumerable<UserContact> Contacts { get; }

        bool EnableEmailNotification { get; }

        string Name { get; }       
    }
}
