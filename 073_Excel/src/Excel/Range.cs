/*
 * Declares, as an embedded IDispatch interop interface, the few members of an Excel cell range
 * that the importer calls: the row and column of its first cell, a default indexer, and Find.
 * Calls go by the DispId on each member, and only the members listed here can be reached through
 * this type.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Excel
{
	[ComImport]
	[Guid("00020846-0000-0000-C000-000000000046")]
	[TypeIdentifier()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Range : IEnumerable
	{
		[DispId(240)]
		int Column
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(240)]
			get;
		}

		/// <summary>
		/// Default member (DispId 0); both indexes are optional, so a row alone, a row and a
		/// column, or neither may be passed.
		/// </summary>
		[IndexerName("_Default")]
		[DispId(0)]
		object this[[In][Optional][MarshalAs(UnmanagedType.Struct)] object RowIndex, [In][Optional][MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(0)]
			[param: In]
			[param: Optional]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}

		/// <summary>
		/// Returns the first matching cell, or null when nothing matches, which is why callers test
		/// the result for null; omitted arguments take Excel's defaults, and SearchDirection
		/// defaults to xlNext.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		[DispId(398)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Range Find([In][MarshalAs(UnmanagedType.Struct)] object What, [In][Optional][MarshalAs(UnmanagedType.Struct)] object After, [In][Optional][MarshalAs(UnmanagedType.Struct)] object LookIn, [In][Optional][MarshalAs(UnmanagedType.Struct)] object LookAt, [In][Optional][MarshalAs(UnmanagedType.Struct)] object SearchOrder, [In][Optional][DefaultParameterValue(XlSearchDirection.xlNext)] XlSearchDirection SearchDirection, [In][Optional][MarshalAs(UnmanagedType.Struct)] object MatchCase, [In][Optional][MarshalAs(UnmanagedType.Struct)] object MatchByte, [In][Optional][MarshalAs(UnmanagedType.Struct)] object SearchFormat);

		[DispId(257)]
		int Row
		{
			[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
			[DispId(257)]
			get;
		}
	}
}
