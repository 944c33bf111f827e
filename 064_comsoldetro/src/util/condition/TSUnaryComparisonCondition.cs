/*
 * Tests whether a value evaluated from an attributed object equals a fixed Boolean target once
 * converted to Boolean. isSatisfied resolves the value ID through the evaluator manager and passes
 * the result to matchesTarget. matchesTarget converts the value with ConverterRegistry, then
 * compares it with the target. A null target is matched only by a null value.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSUnaryComparisonCondition : global::com.soldetro.util.condition.TSAbstractComparisonCondition {
        private const long serialVersionUID = -6409559429733831767L;

        internal string valueId;

        /// <summary>
        /// Boxed Boolean that may be null; a null target passes only when the evaluated value is
        /// also null.
        /// </summary>
        internal global::java.lang.Boolean target;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool matchesTarget(object obj, global::java.lang.Boolean boolean) {
            // Null against null passes, while a null on only one side fails.
            if (boolean == null && obj == null) {
                return true;
            } else if (obj != null && boolean != null) {
                try {
                    // The converted Boolean is compared, not the raw value, so any value the
                    // registry can turn into a Boolean can match.
                    return global::com.soldetro.util.TSSystem.equals(global::com.soldetro.common.ConverterRegistry.Convert(obj, global::ikvm.@internal.ClassLiteral<global::java.lang.Boolean>.Value), boolean);
                } catch (global::com.soldetro.common.ConversionException e) {
                    // A value that cannot be converted is reported through printException and
                    // counts as a mismatch.
                    global::com.soldetro.util.TSSystem.printException(e);
                }
            }

            return false;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSUnaryComparisonCondition(string str, global::java.lang.Boolean boolean) {
            valueId = str;
            target = boolean;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool isSatisfied(global::com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi, object obj, global::com.soldetro.util.TSContext tsc) {
            if (obj is global::com.soldetro.util.TSAttributedObject) {
                var tSAttributedObject = (global::com.soldetro.util.TSAttributedObject) obj;
                // A null value ID leaves the value null, which matches only a null target.
                object value = null;
                if (valueId != null) {
                    try {
                        value = tsemi.evaluate(valueId, tSAttributedObject, tsc);
                    } catch (global::com.soldetro.util.evaluator.TSEvaluationException) {
                        // If evaluation fails, the value ID string itself is converted and
                        // compared.
                        value = valueId;
                    }
                }

                return matchesTarget(value, target);
            }

            // Objects that are not TSAttributedObject fail whatever the target, even a null one.
            return false;
        }

        /// <summary>
        /// Returns the value ID, not an evaluated value.
        /// </summary>
        public virtual string getValue() {
            return valueId;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string getAttributeName() {
            return global::com.soldetro.util.evaluator.TSEvaluatorManager.getAttributeName(valueId);
        }

        public virtual global::java.lang.Boolean getTarget() {
            return target;
        }
    }
}
