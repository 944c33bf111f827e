/*
 * Declares the Excel cell range members this program uses: copying, counting, reading or writing
 * cells, merging cells and getting the rows, tied to the interface by its GUID.
 */
namespace Microsoft.Office.Interop.Excel
{
	using System;
	using System.Runtime.InteropServices;
	using System.Collections;
	using System.Runtime.CompilerServices;
	using Microsoft.VisualBasic.CompilerServices;
	
	/// <summary>
	/// Being IDispatch-only, each call is dispatched by its DispId, so those ids must match Excel's
	/// while member order here does not matter.
	/// </summary>
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[Guid("00020846-0000-0000-C000-000000000046")]
	[TypeIdentifier()]
	public interface Range : IEnumerable
	{
		[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
		[DispId(551)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object Copy([Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object Destination);
		
		[DispId(118)]
		int Count
		{
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
			[DispId(118)]
			get;
		}
		
		/// <summary>
		/// Row and column are both optional and passed as VARIANTs, so a caller can give one index
		/// or two. Reads and writes go to the default member, DispId 0.
		/// </summary>
		[IndexerName("_Default")]
		[DispId(0)]
		object this[[Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object RowIndex, [Optional()] [In()] [MarshalAs(UnmanagedType.Struct)] object ColumnIndex]
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
			[param: Optional()]
			[param: In()]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		
		[DispId(208)]
		object MergeCells
		{
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
			[DispId(208)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(208)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
			[param: In()]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		
		[DispId(258)]
		Range Rows
		{
			[DispId(258)]
			[MethodImpl(MethodImplOptions.InternalCall | MethodImplOptions.PreserveSig)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
