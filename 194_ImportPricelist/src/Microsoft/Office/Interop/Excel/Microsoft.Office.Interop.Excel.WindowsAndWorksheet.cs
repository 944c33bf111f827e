namespace Microsoft.Office.Interop.Excel
{
    // interface Window
    // guid: 00020893-0000-0000-C000-000000000046
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.Guid("00020893-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.TypeIdentifier()]
    public interface Window
    {
        // [0000022E] System.Boolean  Visible { get; set; }
        [global::System.Runtime.InteropServices.DispId(0x22e)]
        bool Visible { [global::System.Runtime.InteropServices.DispId(0x22e), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] get; [global::System.Runtime.InteropServices.DispId(0x22e), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] set; }
    }

    // interface Windows
    // guid: 00020892-0000-0000-C000-000000000046
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.Guid("00020892-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.TypeIdentifier()]
    public interface Windows : global::System.Collections.IEnumerable
    {
        // [00000000] Microsoft.Office.Interop.Excel.Window  _Default { get; }
        [global::System.Runtime.CompilerServices.IndexerName("_Default")]
        [global::System.Runtime.InteropServices.DispId(0x0)]
        Window this[[global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct), global::System.Runtime.InteropServices.In] object Index] { [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)] [global::System.Runtime.InteropServices.DispId(0x0)] [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] get; }
    }

    // interface _Worksheet
    // guid: 000208D8-0000-0000-C000-000000000046
    [global::System.Runtime.InteropServices.ComImport()]
    [global::System.Runtime.InteropServices.Guid("000208D8-0000-0000-C000-000000000046")]
    [global::System.Runtime.InteropServices.TypeIdentifier()]
    public interface _Worksheet
    {
        // [000000EB] System.Void Select(System.Object Replace)
        [global::System.Runtime.InteropServices.DispId(0xeb)]
        [global::System.Runtime.InteropServices.LCIDConversion(1)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        void Select([global::System.Runtime.InteropServices.Optional, global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct), global::System.Runtime.InteropServices.In] object Replace);

        // [0000022E] Microsoft.Office.Interop.Excel.XlSheetVisibility  Visible { get; set; }
        [global::System.Runtime.InteropServices.DispId(0x22e)]
        XlSheetVisibility Visible { [global::System.Runtime.InteropServices.DispId(0x22e), global::System.Runtime.InteropServices.LCIDConversion(0), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] get; [global::System.Runtime.InteropServices.DispId(0x22e), global::System.Runtime.InteropServices.LCIDConversion(0), global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=global::System.Runtime.CompilerServices.MethodCodeType.Runtime)] [param: global::System.Runtime.InteropServices.In] set; }
    }
}
