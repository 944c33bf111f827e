using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Excel
{
	/// <summary>
	/// Excel's Worksheet, with only its Cells; the cells are read through Range's default member.
	/// </summary>
	[ComImport]
	[Guid("000208D8-0000-0000-C000-000000000046")]
	[TypeIdentifier()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Worksheet
	{
		[DispId(238)]
		Range Cells { [DispId(238)] [return: MarshalAs(UnmanagedType.Interface)] get; }
	}
}
