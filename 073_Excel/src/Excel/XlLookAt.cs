/*
 * Match modes for Range.Find: xlWhole needs the whole cell to equal the search text, and xlPart
 * accepts a substring.
 */
using System.Runtime.InteropServices;

namespace Excel
{
	[TypeIdentifier("00020813-0000-0000-c000-000000000046", "Excel.XlLookAt")]
	public enum XlLookAt
	{
		xlPart = 2,
		xlWhole = 1
	}
}
