/*
 * Declares the part of the MSXML attribute map used here as a COM interface matched by its GUID.
 * Items can be looked up by name, added or replaced by node, read by position, or walked with
 * foreach.
 */
namespace MSXML2
{
	using Microsoft.VisualBasic.CompilerServices;
	using System;
	using System.Runtime.InteropServices;
	using System.Collections;
	using System.Runtime.CompilerServices;
	
	[ComImport()]
	[Guid("2933BF83-7B36-11D2-B20E-00C04F983E60")]
	[TypeIdentifier()]
	public interface IXMLDOMNamedNodeMap : IEnumerable
	{
		/// <summary>
		/// Dispatch id -4 is the COM standard enumerator id. The custom marshaler turns the
		/// returned enumerator into a .NET IEnumerator so foreach works.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(-4)]
		[return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
		new IEnumerator GetEnumerator();
		
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(83)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IXMLDOMNode getNamedItem([In()] [MarshalAs(UnmanagedType.BStr)] string name);
		
		[DispId(84)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IXMLDOMNode setNamedItem([In()] [MarshalAs(UnmanagedType.Interface)] IXMLDOMNode newItem);
		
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
