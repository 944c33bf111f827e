using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Embedded COM interop type (as the compiler embeds it from the Excel type library): a workbook's
    /// sheets by 1-based position or name; called through IDispatch by DispId.
    /// </summary>
    [ComImport, Guid("000208D7-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier]
    public interface Sheets : IEnumerable
    {
        [DispId(0), IndexerName("_Default")]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
