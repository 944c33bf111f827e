/*
 * Tests whether the first operand is strictly less than the second. It uses a supplied comparator
 * when present, and otherwise the natural ordering of the values getValue extracts. The
 * constructors forward their arguments to the base comparison condition.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSLessThanCondition : global::com.soldetro.util.condition.TSComparisonCondition {
        private const long serialVersionUID = 790238784933036523L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSLessThanCondition(string valueID1, string valueID2) : base(valueID1, valueID2, null) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSLessThanCondition(string valueID1, string valueID2, global::java.util.Comparator c) : base(valueID1, valueID2, c) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSLessThanCondition(string valueID1, string valueID2, int i) : base(valueID1, valueID2, i) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override bool isSatisfied(object obj1, object obj2, global::com.soldetro.util.TSContext tsc, global::java.util.Comparator c) {
            // Any null operand, including both, gives false.
            if (obj1 != null && obj2 != null) {
                if (c != null) {
                    // The test is strict, so equal operands (compare result 0) give false.
                    return c.compare(obj1, obj2) < 0;
                } else {
                    var comparable = getValue(obj1);
                    // getValue on the second operand is skipped when the first value is already
                    // null, since the result is false either way.
                    var comparable2 = comparable == null ? null : getValue(obj2);
                    // True only when both values exist and compareTo is negative. For example, 3
                    // against 5 compares negative and passes, while 5 against 5 gives 0 and fails.
                    return (comparable == null || comparable2 == null || global::java.lang.Comparable.__Helper.compareTo(comparable, comparable2) >= 0 ? 0 : 1) != 0;
                }
            } else {
                return false;
            }
        }
    }
}
