/*
 * Checks whether two operands are equal. A supplied comparator decides equality when there is one;
 * otherwise the values that getValue extracts from each operand are compared. The three
 * constructors forward the two value IDs to the base comparison condition, along with no
 * comparator, a comparator or an int.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSEqualsCondition : global::com.soldetro.util.condition.TSComparisonCondition {
        private const long serialVersionUID = 4066430122970843603L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSEqualsCondition(string valueID1, string valueID2) : base(valueID1, valueID2, null) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSEqualsCondition(string valueID1, string valueID2, global::java.util.Comparator c) : base(valueID1, valueID2, c) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSEqualsCondition(string valueID1, string valueID2, int i) : base(valueID1, valueID2, i) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override bool isSatisfied(object obj1, object obj2, global::com.soldetro.util.TSContext tsc, global::java.util.Comparator c) {
            // Two null operands count as equal, but a single null never matches: isSatisfied(null,
            // null, ...) is true while isSatisfied(x, null, ...) is false.
            if (obj1 != null && obj2 != null) {
                if (c != null) {
                    // A comparator result of 0 means equal; any other result, positive or
                    // negative, gives false.
                    return (c.compare(obj1, obj2) != 0 ? 0 : 1) != 0;
                } else {
                    // Without a comparator, TSSystem.equals compares the getValue results rather
                    // than the operands themselves.
                    return global::com.soldetro.util.TSSystem.equals(getValue(obj1), getValue(obj2));
                }
            } else {
                if (obj1 == null && obj2 == null) {
                    return true;
                } else {
                    return false;
                }
            }
        }
    }
}
