/*
 * Declares the MSXML node list. length gives the count and the item indexer reads one node, so
 * callers can loop by index or with foreach.
 */
namespace MSXML2
{
	using Microsoft.VisualBasic.CompilerServices;
	using System;
	using System.Runtime.InteropServices;
	using System.Collections;
	using System.Runtime.CompilerServices;
	
	[ComImport()]
	[Guid("2933BF82-7B36-11D2-B20E-00C04F983E60")]
	[TypeIdentifier()]
	public interface IXMLDOMNodeList : IEnumerable
	{
		[DispId(74)]
		int length
		{
			[DispId(74)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			get;
		}
		
		[IndexerName("item")]
		[DispId(0)]
		IXMLDOMNode this[[In()] int index]
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
