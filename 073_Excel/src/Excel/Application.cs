/*
 * Declares a dispatch-only view of the spreadsheet application's automation object, carrying only
 * the members this code calls. Calls go through IDispatch by number, so each DispId must match the
 * server's own dispatch id for that member.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Excel
{
	/// <summary>
	/// Excel's Application, with only the members this import uses; DispIds are Excel's.
	/// </summary>
	[ComImport]
	[Guid("000208D5-0000-0000-C000-000000000046")]
	[TypeIdentifier()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Application
	{
		[DispId(343)]
		bool DisplayAlerts { [DispId(343)] get; [DispId(343)] set; }

		[DispId(382)]
		bool ScreenUpdating { [DispId(382)] get; [DispId(382)] set; }

		/// <summary>
		/// MarshalAs Interface returns the dispatch pointer typed as Sheets rather than as a plain
		/// object.
		/// </summary>
		[DispId(485)]
		Sheets Sheets { [DispId(485)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(558)]
		bool Visible { [DispId(558)] get; [DispId(558)] set; }

		[DispId(396)]
		XlWindowState WindowState { [DispId(396)] get; [DispId(396)] set; }

		[DispId(572)]
		Workbooks Workbooks { [DispId(572)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(302)]
		void Quit();
	}
}
