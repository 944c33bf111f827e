/*
 * Declares Excel's sheet collection as returned by a workbook, with a count, enumeration through
 * IEnumerable, and lookup through a default indexer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    [ComImport, TypeIdentifier, Guid("000208D7-0000-0000-C000-000000000046")]
    public interface Sheets : IEnumerable
    {
        [DispId(118)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(118)] get; }

        /// <summary>
        /// DispId 0 makes this the default member. Index travels as a VARIANT, so a position or a
        /// sheet name can be passed, and the result comes back untyped for the caller to cast.
        /// </summary>
        [DispId(0), IndexerName("_Default")]
        object this[[In, MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime), DispId(0)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
    }
}
