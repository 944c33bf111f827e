/*
 * Holds the OID list for an SNMP value request, storing the given list reference.
 */
using System.Collections.Generic;

namespace NDEngine
{
    public class SnmpValCommParams
    {
        private List<string> _oids;
        public List<string> Oids {
            get
            {
                return _oids;
            }
            set
            {
                _oids = value;
            }
        }
    }
}
