/*
 * Embedded dispatch view of a workbook with only Close and Sheets; GetXlsData casts its Workbook
 * to this interface to call Close.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Excel
{
	[ComImport]
	[Guid("000208DA-0000-0000-C000-000000000046")]
	[TypeIdentifier()]
	public interface _Workbook
	{
		/// <summary>
		/// The marshaller passes a locale ID as the fourth unmanaged argument; SaveChanges false,
		/// as GetXlsData passes it, closes the workbook without saving.
		/// </summary>
		[LCIDConversion(3)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(277)]
		void Close([In][Optional][MarshalAs(UnmanagedType.Struct)] object SaveChanges, [In][Optional][MarshalAs(UnmanagedType.Struct)] object Filename, [In][Optional][MarshalAs(UnmanagedType.Struct)] object RouteWorkbook);

		/// <summary>
		/// Sheets of this workbook, indexed from 1.
		/// </summary>
		[DispId(485)]
		Sheets Sheets
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(485)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
