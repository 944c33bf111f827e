/*
 * Declares the MSXML node members this program reads and builds with: name, value, children,
 * attributes and appending a child. Each crosses COM by its dispatch id and the marshaling rule on
 * it.
 */
namespace MSXML2
{
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	
	[ComImport()]
	[Guid("2933BF80-7B36-11D2-B20E-00C04F983E60")]
	[TypeIdentifier()]
	public interface IXMLDOMNode
	{
		[DispId(2)]
		string nodeName
		{
			[DispId(2)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		/// <summary>
		/// Typed as object because the value crosses as a VARIANT, so the setter accepts any value
		/// the marshaler can convert.
		/// </summary>
		[DispId(3)]
		object nodeValue
		{
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[DispId(3)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In()]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
		
		[DispId(7)]
		IXMLDOMNodeList childNodes
		{
			[DispId(7)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		
		[DispId(12)]
		IXMLDOMNamedNodeMap attributes
		{
			[DispId(12)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		
		/// <summary>
		/// Returns the node that was appended.
		/// </summary>
		[DispId(16)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IXMLDOMNode appendChild([In()] [MarshalAs(UnmanagedType.Interface)] IXMLDOMNode newChild);
	}
}
