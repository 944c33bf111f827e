/*
 * Tests whether the first operand's string value begins with the second operand's, using ordinal
 * character comparison. The constructor forwards both value IDs to the base string comparison
 * condition.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSStartsWithCondition : global::com.soldetro.util.condition.TSStringComparisonCondition {
        private const long serialVersionUID = 3681569726086166154L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSStartsWithCondition(string valueID1, string valueID2) : base(valueID1, valueID2) {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected internal override bool isSatisfied(global::com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi, object obj1, object obj2, global::com.soldetro.util.TSContext tsc) {
            // Any null operand or null extracted value gives false; the second value is not
            // fetched when the first is null.
            if (obj1 != null && obj2 != null) {
                var value = getValue(obj1);
                var value2 = value == null ? null : getValue(obj2);
                // Ordinal comparison is case-sensitive and ignores culture, so Abc starts with Ab
                // but not with ab.
                return (value == null || value2 == null || !value.StartsWith(value2, global::System.StringComparison.Ordinal) ? 0 : 1) != 0;
            }

            return false;
        }
    }
}
