using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Embedded COM interop type (as the compiler embeds it from the Excel type library): the Worksheet
    /// interface a sheet is cast to; it shares _Worksheet's GUID.
    /// </summary>
    [ComImport, Guid("000208D8-0000-0000-C000-000000000046"), TypeIdentifier]
    public interface Worksheet : _Worksheet
    {
    }
}
