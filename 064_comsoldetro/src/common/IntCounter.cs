/*
 * Mutable int holder whose Value is set to 1 by the constructor through Initialize; Value is
 * internal, so same-assembly code changes it directly.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using Object=java.lang.Object;

namespace com.soldetro.common
{
    [SourceFile((string)null)]
    public class IntCounter : Object
    {
        internal int Value;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal IntCounter()
        {
            Initialize();
        }

        private void Initialize()
        {
            Value = 1;
        }
    }
}
