/*
 * Lets managed code destroy a native 4-byte handle object by passing its pointer to Destruct.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using static global::Module1;

namespace ATL;

[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
public struct NativeHandle
{
	[SpecialName]
	public unsafe static void Destroy(NativeHandle* handle)
	{
		Destruct(handle);
	}
}
