using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Embedded COM interop type (as the compiler embeds it from the Excel type library): the Workbook
    /// interface that Workbooks.Open returns; it shares _Workbook's GUID.
    /// </summary>
    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Workbook : _Workbook
    {
    }
}
