/*
 * Passes when the object is an instance of the configured java.lang.Class, or is that Class object
 * itself. The evaluator-manager overload ignores the manager and delegates to the two-argument
 * form.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSMatchClassCondition : global::com.soldetro.util.condition.TSAbstractCondition {
        private const long serialVersionUID = -4961260143537004886L;

        private global::java.lang.Class matchClass;

        public virtual global::java.lang.Class getMatchClass() {
            return matchClass;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool isSatisfied(object obj, global::com.soldetro.util.TSContext tsc) {
            // A null obj or a null match class fails. Otherwise the object passes if it is the
            // held Class object, checked by reference, or if isInstance accepts it, so subclasses
            // and implementing classes match too.
            return (obj == null || getMatchClass() == null || obj != (object) getMatchClass() && !getMatchClass().isInstance(obj) ? 0 : 1) != 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSMatchClassCondition(global::java.lang.Class c) {
            this.matchClass = c;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool isSatisfied(global::com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi, object obj, global::com.soldetro.util.TSContext tsc) {
            return isSatisfied(obj, tsc);
        }
    }
}
