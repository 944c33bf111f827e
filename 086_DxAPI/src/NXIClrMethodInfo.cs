/*
 * Lets managed code destroy a native 16-byte method-info object by passing its pointer to
 * Destruct.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using static global::Module1;

[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct NXIClrMethodInfo
{
	[SpecialName]
	public unsafe static void Destroy(NXIClrMethodInfo* info)
	{
		Destruct(info);
	}
}
