/*
 * Wraps a list of BOM total records, each carrying a vendor name.
 */
using System.Collections.Generic;

namespace DravoVex.Public.Tokens
{
    public class BOMTotalResponseToken
    {
        public List<BOMTotalRecord> BOMTotalRecordList { get; set; }
    }
}
