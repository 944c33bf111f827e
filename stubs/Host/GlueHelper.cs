// Stands in for the native host's hold of the DesignXpert glue's own native helper object
// (NreDXClrHelperImplEx, 065): the one the glue builds once per process (its EnsureClrHelper), which the
// host hands to the glue's entries that take it (`call`, and the host's Configure command).
using System;
using System.Reflection;

namespace Host
{
    public static unsafe class GlueHelper
    {
        /// <summary>The helper a glue type builds (065's Module1); for another glue, a zeroed block of host memory.</summary>
        public static IntPtr Of(Type glue)
        {
            MethodInfo ensure = glue.GetMethod("EnsureClrHelper", BindingFlags.NonPublic | BindingFlags.Static);
            if (ensure == null) return new IntPtr(NativeHeap.Alloc(64));
            ensure.Invoke(null, null);
            return new IntPtr(*(void**)Pointer.Unbox(glue.GetProperty("clrHelperInstance", BindingFlags.NonPublic | BindingFlags.Static).GetGetMethod(true).Invoke(null, null)));
        }
    }
}
