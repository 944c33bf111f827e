/*
 * Accepts every object, null included, and never consults the evaluator manager or the context.
 * Both isSatisfied overloads return true unconditionally, so this condition passes everything it
 * is given.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSTrueCondition : global::com.soldetro.util.condition.TSAbstractCondition {
        private const long serialVersionUID = -5824783523051185912L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSTrueCondition() {
        }

        public override bool isSatisfied(global::com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi, object obj, global::com.soldetro.util.TSContext tsc) {
            return true;
        }

        public override bool isSatisfied(object obj, global::com.soldetro.util.TSContext tsc) {
            return true;
        }
    }
}
