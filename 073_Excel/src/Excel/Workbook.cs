using System.Runtime.InteropServices;

namespace Excel
{
	/// <summary>
	/// Excel's Workbook: its members are those of _Workbook.
	/// </summary>
	[ComImport]
	[Guid("000208DA-0000-0000-C000-000000000046")]
	[TypeIdentifier()]
	public interface Workbook : _Workbook
	{
	}
}
