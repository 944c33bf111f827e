/*
 * Wraps a list of detailed BOM total records for a response.
 */
using System.Collections.Generic;

namespace DravoVex.Public.Tokens
{
    public class DetailedBOMTotalResponseToken
    {
        public List<DetailedBOMTotalRecord> DetailedBOMTotalRecordList { get; set; }
    }
}
