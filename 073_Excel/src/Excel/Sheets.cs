/*
 * Embedded dispatch view of a workbook's sheet collection, exposing only its default indexer.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Excel
{
	[ComImport]
	[Guid("000208D7-0000-0000-C000-000000000046")]
	[TypeIdentifier()]
	public interface Sheets : IEnumerable
	{
		/// <summary>
		/// Index is a 1-based position or a sheet name; the result is a plain IDispatch object, so
		/// callers cast it, as GetXlsData does to Excel.Worksheet.
		/// </summary>
		[IndexerName("_Default")]
		[DispId(0)]
		object this[[In][MarshalAs(UnmanagedType.Struct)] object Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
	}
}
