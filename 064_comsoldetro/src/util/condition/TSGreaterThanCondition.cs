/*
 * Tests whether the first operand is strictly greater than the second. It uses a supplied
 * comparator when present, and otherwise the natural Comparable ordering of the values getValue
 * extracts. The constructors forward their arguments to the base comparison condition unchanged.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSGreaterThanCondition : global::com.soldetro.util.condition.TSComparisonCondition {
        private const long serialVersionUID = 8438978419942993273L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSGreaterThanCondition(string valueID1, string valueID2) : base(valueID1, valueID2, null) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSGreaterThanCondition(string valueID1, string valueID2, global::java.util.Comparator c) : base(valueID1, valueID2, c) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSGreaterThanCondition(string valueID1, string valueID2, int i) : base(valueID1, valueID2, i) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override bool isSatisfied(object obj1, object obj2, global::com.soldetro.util.TSContext tsc, global::java.util.Comparator c) {
            // Unlike equality, any null operand makes the result false, including when both are
            // null.
            if (obj1 != null && obj2 != null) {
                if (c != null) {
                    // The test is strict, so a compare result of 0 for equal operands gives false.
                    return c.compare(obj1, obj2) > 0;
                } else if (getValue(obj1) != null && getValue(obj2) != null) {
                    // getValue is called again for each side here. If either extracted value is
                    // null, the check falls through to false instead of calling compareTo.
                    return global::java.lang.Comparable.__Helper.compareTo(getValue(obj1), getValue(obj2)) > 0;
                }
            }

            return false;
        }
    }
}
