/*
 * Passes when the object is a TSAttributedObject whose hasAttribute accepts the attribute name
 * given at construction; any other object, including null, fails. The evaluator-manager overload
 * ignores the manager and delegates to the two-argument check, so both entry points give the same
 * answer.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSHasAttributeCondition : global::com.soldetro.util.condition.TSAbstractCondition {
        private const long serialVersionUID = 6205028686536115369L;

        /// <summary>
        /// Attribute name looked up on each check; it is set only by the constructor and has no
        /// setter.
        /// </summary>
        private string attributeName;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool isSatisfied(object obj, global::com.soldetro.util.TSContext tsc) {
            // The is test is false for null, so a null obj reaches the final return false without
            // a cast.
            if (obj is global::com.soldetro.util.TSAttributedObject) {
                var tSAttributedObject = (global::com.soldetro.util.TSAttributedObject) obj;
                return tSAttributedObject.hasAttribute(attributeName);
            }

            return false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSHasAttributeCondition(string str) {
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
