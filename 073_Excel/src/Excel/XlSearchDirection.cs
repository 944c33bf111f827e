/*
 * Search directions for Range.Find, whose SearchDirection defaults to xlNext.
 */
using System.Runtime.InteropServices;

namespace Excel
{
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Excel.XlSearchDirection")]
	public enum XlSearchDirection
	{
		xlNext = 1,
		xlPrevious = 2
	}
}
