/*
 * Lookup table named by RefID and keyed by the raw SNMP value.
 */
using System.Collections.Generic;

namespace NDEngine.General.PrivateMIBMapping
{    
    public class ResultMapping<T>
    {
        public string RefID { get; set; }
        public Dictionary<string, T> ValuesMapping { get; set; }
    }
}
