/*
 * Mutable pair of an int Level, set to 1 by the constructor, and a double Weight left at 0; both
 * fields are read and written directly.
 */
using System.Runtime.CompilerServices;
using IKVM.Attributes;
using Object=java.lang.Object;

namespace com.soldetro.common
{
    [SourceFile((string)null)]
    public class WeightedLevel : Object
    {
        internal int Level;
        internal double Weight;
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal WeightedLevel()
        {
            Level = 1;
        }
    }
}
