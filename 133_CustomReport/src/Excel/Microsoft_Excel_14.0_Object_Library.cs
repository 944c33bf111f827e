/*
 * Declares the COM dispatch interface for an Excel worksheet's page setup, which here exposes only
 * the print area as a string read and written through dispatch ID 1019.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Excel
{
	[Guid("000208B4-0000-0000-C000-000000000046")]
	[ComImport()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	[TypeIdentifier()]
	public interface PageSetup
	{
		[DispId(1019)]
		string PrintArea { [DispId(1019)] [return: MarshalAs(UnmanagedType.BStr)] [MethodImpl(MethodImplOptions.InternalCall,
                         MethodCodeType = MethodCodeType.Runtime)] get; [DispId(1019)] [MethodImpl(MethodImplOptions.InternalCall,
                         MethodCodeType = MethodCodeType.Runtime)] [param: In] [param: MarshalAs(UnmanagedType.BStr)] set; }
	}
}
