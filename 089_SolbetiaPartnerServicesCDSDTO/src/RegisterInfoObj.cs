/*
 * Mutable IRegisterInfoObj with auto-properties that callers fill in.
 */
using System.Collections.Generic;

namespace Solbetia.PartnerServices.CDS.DTO
{
    public class RegisterInfoObj : IRegisterInfoObj
    {
        public string CountryName { get; set; }

        public string StateName { get; set; }

        public string UserClassificationCode { get; set; }

        public string UserClassificationName { get; set; }

        /// <summary>
        /// Null until assigned; nothing here puts an empty sequence in its place.
        /// </summary>
        public IEnumerable<UserContact> Contacts { get; set; }

        /// <summary>
        /// Defaults to false, so email notification is off unless set.
        /// </summary>
        public bool EnableEmailNotification { get; set; }

        public string Name { get; set; }
    }
}
