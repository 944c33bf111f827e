/*
 * Passes only when the object is a TSAttributedObject and getAttributeValue returns a non-null
 * value for the configured attribute name. Any null value fails, whatever the reason for it. The
 * evaluator-manager overload ignores the manager and delegates to the two-argument form, so both
 * entry points agree.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSHasNonNullAttributeCondition : global::com.soldetro.util.condition.TSAbstractCondition {
        private const long serialVersionUID = -1320817811128459905L;

        /// <summary>
        /// Name passed to getAttributeValue on each check; only the constructor sets it.
        /// </summary>
        private string attributeName;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool isSatisfied(object obj, global::com.soldetro.util.TSContext tsc) {
            if (obj is global::com.soldetro.util.TSAttributedObject) {
                var tSAttributedObject = (global::com.soldetro.util.TSAttributedObject) obj;
                var value = tSAttributedObject.getAttributeValue(attributeName);
                // Only the value's nullness matters; its type and content are not examined.
                if (value != null) {
                    return true;
                }
            }

            return false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSHasNonNullAttributeCondition(string str) {
            this.attributeName = str;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool isSatisfied(global::com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi, object obj, global::com.soldetro.util.TSContext tsc) {
            return isSatisfied(obj, tsc);
        }

        public virtual string getAttributeName() {
            return attributeName;
        }
    }
}
