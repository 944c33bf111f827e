/*
 * Declares two members of the Excel application interface: its default text property and the
 * switch that turns Excel's alert prompts on or off.
 */
namespace Microsoft.Office.Interop.Excel
{
	using System;
	using System.Runtime.InteropServices;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using Microsoft.VisualBasic.CompilerServices;
	
	[ComImport()]
	[Guid("000208D5-0000-0000-C000-000000000046")]
	[TypeIdentifier()]
	[DefaultMember("_Default")]
	public interface _Application
	{
		[DispId(0)]
		string _Default
		{
			[MethodImpl(MethodImplOptions.InternalCall)]
			[DispId(0)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(343)]
		bool DisplayAlerts
		{
			// LCIDConversion(0) makes the marshaler supply the current locale id as the first
			// unmanaged argument.
			[MethodImpl(MethodImplOptions.InternalCall)]
			[LCIDConversion(0)]
			[DispId(343)]
			get;
			[LCIDConversion(0)]
			[DispId(343)]
			[MethodImpl(MethodImplOptions.InternalCall)]
			[param: In()]
			set;
		}
	}
}
