/*
 * Holds a start date, an end date and a flag telling whether the end date is supported. A DateTime
 * member left unset holds DateTime.MinValue.
 */
using System;
using System.Runtime.Serialization;

namespace Solbetia.CiscoCORE.Translator.Contracts
{
    [DataContract]
    public class DateRangeInfo
    {
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public bool EndDateSupported { get; set; }
    }
}
