/*
 * Embedded view of Excel's collection of open workbooks, exposing Add and the default indexer,
 * both of which return Workbook.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Excel
{
	[ComImport]
	[TypeIdentifier()]
	[Guid("000208DB-0000-0000-C000-000000000046")]
	public interface Workbooks : IEnumerable
	{
		/// <summary>
		/// LCIDConversion(1) makes the marshaller pass a locale ID after Template; given a file
		/// path, Excel creates a new workbook based on that file, which is how GetXlsData opens the
		/// spreadsheet.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[LCIDConversion(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		[DispId(181)]
		Workbook Add([In][Optional][MarshalAs(UnmanagedType.Struct)] object Template);

		[IndexerName("_Default")]
		[DispId(0)]
		Workbook this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
