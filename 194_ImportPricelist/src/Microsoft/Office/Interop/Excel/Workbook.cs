using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Embedded COM interop type (as the compiler embeds it from the Excel type library): the workbook
    /// that binding to a file's moniker returns; called through IDispatch by DispId.
    /// </summary>
    [ComImport, Guid("000208DA-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier]
    public interface Workbook
    {
        [DispId(0x94)]
        Application Application { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x94)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(0x1ee)]
        Sheets Worksheets { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0x1ee)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
