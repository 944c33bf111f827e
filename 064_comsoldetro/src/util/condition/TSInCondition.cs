/*
 * Tests whether a value, evaluated from an attributed object by the evaluator manager, equals any
 * member of a fixed list. The constructor copies the entries into its own TSVector, so entries
 * added to or removed from the caller's list afterwards do not affect it. isSatisfied resolves the
 * value ID once, then scans that copy and stops at the first match.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSInCondition : global::com.soldetro.util.condition.TSAbstractComparisonCondition {
        private string valueId;

        private global::java.util.List values;

        private const long serialVersionUID = -6958739825057532140L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSInCondition(string str, global::java.util.List l) {
            // values is always a fresh TSVector and never null, so isSatisfied can iterate it even
            // when l was null or empty. An empty list means nothing can match.
            this.values = new global::com.soldetro.util.TSVector();
            this.valueId = str;
            if (l != null && !l.isEmpty()) {
                this.values.addAll(l);
            }
        }

        public virtual string getValueID() {
            return valueId;
        }

        public virtual global::java.util.List getValues() {
            return values;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool isSatisfied(global::com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi, object obj, global::com.soldetro.util.TSContext tsc) {
            var num = 0;
            // Objects that are not TSAttributedObject, including null, never count as in the list.
            if (obj is global::com.soldetro.util.TSAttributedObject) {
                var tSAttributedObject = (global::com.soldetro.util.TSAttributedObject) obj;
                object value;
                if (valueId != null) {
                    try {
                        value = tsemi.evaluate(valueId, tSAttributedObject, tsc);
                    } catch (global::com.soldetro.util.evaluator.TSEvaluationException) {
                        // If evaluation fails, the value ID string itself is compared against the
                        // list entries.
                        value = valueId;
                    }
                } else {
                    // A null value ID gives a null value, which is still compared against each
                    // entry.
                    value = null;
                }

                var it = this.values.iterator();
                // The loop ends at the first entry equal to the value; for example, value b
                // against [a, b, c] stops after the second entry.
                while (it.hasNext() && num == 0) {
                    num = global::com.soldetro.util.TSSystem.equals(value, it.next()) ? 1 : 0;
                }
            }

            return num != 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override string getAttributeName() {
            // The attribute name is derived from the value ID by the evaluator manager rather than
            // stored.
            return global::com.soldetro.util.evaluator.TSEvaluatorManager.getAttributeName(valueId);
        }
    }
}
