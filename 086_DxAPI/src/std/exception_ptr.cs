/*
 * Exposes copy and destroy for an 8-byte native exception_ptr through the runtime's
 * exception-pointer helpers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using static global::Module1;

namespace std;

[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct exception_ptr
{
	[SpecialName]
	public unsafe static void CopyFrom(exception_ptr* destination, exception_ptr* source)
	{
		// A null destination makes the copy a no-op.
		if (destination != null)
		{
			__ExceptionPtrCopy(destination, source);
		}
	}

	[SpecialName]
	public unsafe static void Release(exception_ptr* pointer)
	{
		__ExceptionPtrDestroy(pointer);
	}
}
