using System.Runtime.InteropServices;

namespace Excel
{
	/// <summary>
	/// Excel's Global object; none of its members is used.
	/// </summary>
	[ComImport]
	[Guid("000208D9-0000-0000-C000-000000000046")]
	[TypeIdentifier()]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface Global
	{
	}
}
