/*
 * COM collection of update history entries, readable by index or with foreach through IEnumerable.
 */
using System;
using System.Collections;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace WUApiLib
{
	[ComImport]
	[Guid("A7F04F3C-A290-435B-AADF-A116C3357A5C")]
	[TypeIdentifier]
	public interface IUpdateHistoryEntryCollection : IEnumerable
	{
		/// <summary>
		/// DispId 0 makes the indexer the collection's default member.
		/// </summary>
		[DispId(0)]
		IUpdateHistoryEntry this[[In] int index]
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			[DispId(0)]
			get;
		}
	}
}
