/*
 * Declares a late-bound COM view of an Excel picture shape that exposes only its name and its
 * click macro, both passed as BSTR strings and reached through dispatch IDs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Because the interface is dispatch-only, each call is routed by the DispId numbers below
    /// rather than by member order, so those numbers must match Excel's.
    /// </summary>
    [ComImport, Guid("000208A6-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch), TypeIdentifier]
    public interface Picture
    {
        [DispId(110)]
        string Name { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(110)] [return: MarshalAs(UnmanagedType.BStr)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(110)] [param: In, MarshalAs(UnmanagedType.BStr)] set; }
        /// <summary>
        /// Setting this assigns the macro Excel runs when the picture is clicked.
        /// </summary>
        [DispId(596)]
        string OnAction
        {
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(596)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(596)]
            [param: In, MarshalAs(UnmanagedType.BStr)] set;
        }
    }
}
