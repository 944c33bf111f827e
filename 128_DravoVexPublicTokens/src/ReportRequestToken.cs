/*
 * Requests a report over the From to To date range, scoped as company or personal.
 */
using System;
using Cloud.Common.Enums;

namespace DravoVex.Public.Tokens {
    public class ReportRequestToken {
        public DateTime From { get; set; }
        public DateTime To { get; set; }
        public ReportType ReportType { get; set; }
    }
}
