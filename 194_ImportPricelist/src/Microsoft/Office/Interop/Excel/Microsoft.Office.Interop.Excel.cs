/*
 * Declares the sheet visibility enumeration as an embedded COM type and turns off the warning for
 * missing XML doc comments.
 */
#pragma warning disable 1591

namespace Microsoft.Office.Interop.Excel
{

	/// <summary>
	/// The XlSheetVisibility enumeration.
	/// </summary>
	[global::System.Runtime.InteropServices.TypeIdentifier("00020813-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Excel.XlSheetVisibility")]
	public enum XlSheetVisibility
	{
		xlSheetVisible = -1,
		xlSheetHidden = 0,
		xlSheetVeryHidden = 2,
	}

}
