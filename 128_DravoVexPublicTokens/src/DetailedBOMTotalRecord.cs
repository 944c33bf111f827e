/*
 * Extends a BOM total record with user names, a timestamp with offset, and a project name and
 * version, so each row carries its own context.
 */
using System;

namespace DravoVex.Public.Tokens
{
    public class DetailedBOMTotalRecord : BOMTotalRecord
    {
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public DateTimeOffset Date { get; set; }
        public string ProjectName { get; set; }
        public int ProjectVersion { get; set; }
    }
}
