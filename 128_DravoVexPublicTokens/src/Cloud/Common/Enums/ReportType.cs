/*
 * Report scope values; numbering starts at 1, so a default zero matches neither member.
 */
namespace Cloud.Common.Enums {
    public enum ReportType {
        Company = 1,
        Personal = 2
    }
}
