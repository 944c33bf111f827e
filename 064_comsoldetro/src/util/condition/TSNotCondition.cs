/*
 * Negates a single inner condition kept in slot 0 of the inherited conditions list. The
 * constructor appends that condition, and both addCondition overloads and removeCondition
 * overwrite slot 0 instead of changing the list's length. After removal the slot holds null:
 * isSatisfied then returns false, and getConditions reports an empty list.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSNotCondition : global::com.soldetro.util.condition.TSCompositeCondition {
        private const long serialVersionUID = -151965070610371788L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual global::com.soldetro.util.condition.TSCondition getCondition() {
            // Reads slot 0 without a size check and relies on the constructor having added an
            // entry.
            return (global::com.soldetro.util.condition.TSCondition) conditions.get(0);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSNotCondition(global::com.soldetro.util.condition.TSCondition tsc) {
            conditions.add(tsc);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void addCondition(int i, global::com.soldetro.util.condition.TSCondition tsc) {
            // The index argument is ignored, and any add replaces the current inner condition.
            conditions.set(0, tsc);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void addCondition(global::com.soldetro.util.condition.TSCondition tsc) {
            conditions.set(0, tsc);
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool isSatisfied(global::com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi, object obj, global::com.soldetro.util.TSContext tsc) {
            var num = 0;
            if (getCondition() != null) {
                // True only when an inner condition exists and is not satisfied.
                num = getCondition().isSatisfied(tsemi, obj, tsc) ? 0 : 1;
            }

            return num != 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override int removeCondition(global::com.soldetro.util.condition.TSCondition tsc) {
            // Clears slot 0 whatever condition is passed, and always returns 0.
            conditions.set(0, null);
            return 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override global::java.util.List getConditions() {
            // With no inner condition, an empty list is returned instead of a list holding a null
            // entry.
            if (getCondition() != null) {
                return base.getConditions();
            } else {
                return global::java.util.Collections.emptyList();
            }
        }
    }
}
