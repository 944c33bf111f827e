/*
 * Satisfied when at least one child condition is satisfied. Children are checked in list order,
 * and checking stops at the first success. Children come either from a list added at construction
 * or from a pair of conditions; getConditions returns the inherited list as is.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSOrCondition : global::com.soldetro.util.condition.TSCompositeCondition {
        private const long serialVersionUID = -9105371787037258161L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSOrCondition(global::java.util.List l) {
            // A null list adds no children.
            if (l != null) {
                conditions.addAll(l);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSOrCondition(global::com.soldetro.util.condition.TSCondition tsc1, global::com.soldetro.util.condition.TSCondition tsc2) {
            if (conditions != null) {
                conditions.add(tsc1);
                conditions.add(tsc2);
            }
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override global::java.util.List getConditions() {
            return base.getConditions();
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool isSatisfied(global::com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi, object obj, global::com.soldetro.util.TSContext tsc) {
            var num = 0;
            var it = conditions.iterator();
            // Evaluation short-circuits: once a child passes, later children are not evaluated. An
            // empty list gives false.
            while (it.hasNext() && num == 0) {
                // Each entry is cast to TSCondition, so an element of another type throws here.
                var tSCondition = (global::com.soldetro.util.condition.TSCondition) it.next();
                num = tSCondition.isSatisfied(tsemi, obj, tsc) ? 1 : 0;
            }

            return num != 0;
        }
    }
}
