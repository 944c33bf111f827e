/*
 * COM interop view of one Windows Update history record, exposing its operation, result code,
 * date, title and description, all read-only.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WUApiLib
{
	/// <summary>
	/// TypeIdentifier with ComImport makes the runtime treat this interface as equivalent to any
	/// interface with the same GUID, so no separate interop assembly is needed.
	/// </summary>
	[ComImport]
	[TypeIdentifier]
	[Guid("BE56A644-AF0E-4E0E-A311-C1D8E695CBFF")]
	public interface IUpdateHistoryEntry
	{
		[DispId(1610743809)]
		UpdateOperation Operation
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743809)]
			get;
		}

		[DispId(1610743810)]
		OperationResultCode ResultCode
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743810)]
			get;
		}

		[DispId(1610743812)]
		DateTime Date
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(1610743812)]
			get;
		}

		[DispId(1610743814)]
		string Title
		{
			// Title and Description arrive as COM BSTRs and are marshaled to .NET strings.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1610743814)]
			get;
		}

		[DispId(1610743815)]
		string Description
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(1610743815)]
			get;
		}
	}
}
