/*
 * Tests whether a value evaluated from an attributed object matches a regular expression as a
 * whole. Both the value ID and the expression text go through the evaluator manager, so the
 * pattern can itself come from the object. The pattern is compiled with the stored flags on every
 * call. The expression and flags have setters, so changing them on a shared instance alters all
 * later checks.
 */
using System;

namespace com.soldetro.util.condition {
    [Serializable]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSMatchStringCondition : global::com.soldetro.util.condition.TSAbstractCondition {
        private const long serialVersionUID = -2417128093445265909L;

        private string valueId;

        private string regularExpression;

        /// <summary>
        /// Bit flags passed straight to Pattern.compile, such as Pattern.CASE_INSENSITIVE.
        /// </summary>
        private int flags;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSMatchStringCondition(string valueId, string regularExpression, int i) {
            this.valueId = valueId;
            this.regularExpression = regularExpression;
            this.flags = i;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool isSatisfied(global::com.soldetro.util.evaluator.TSEvaluatorManagerInterface tsemi, object obj, global::com.soldetro.util.TSContext tsc) {
            var num = 0;
            if (obj is global::com.soldetro.util.TSAttributedObject) {
                var tSAttributedObject = (global::com.soldetro.util.TSAttributedObject) obj;
                // A missing value ID or a missing expression means no match.
                if (valueId != null && regularExpression != null) {
                    // An evaluation failure for either the value or the pattern leaves the result
                    // false.
                    try {
                        var str = tsemi.evaluateAsString(valueId, tSAttributedObject, tsc);
                        // A null evaluated value fails without compiling the pattern.
                        if (str != null) {
                            var patternText = tsemi.evaluateAsString(regularExpression, tSAttributedObject, tsc);
                            // The pattern is recompiled on each evaluation because its text may
                            // depend on the object.
                            var pattern = global::java.util.regex.Pattern.compile(patternText, flags);
                            var matcher = pattern.matcher(global::java.lang.CharSequence.Cast(str));
                            // Only the first match is checked, and it must equal the entire
                            // string. Pattern ab passes on ab but fails on xab; pattern a|ab fails
                            // on ab because the first match found is a.
                            if (matcher.find()) {
                                var matched = matcher.group();
                                if (string.Equals(matched, str)) {
                                    num = 1;
                                }
                            }
                        }
                    } catch (global::com.soldetro.util.evaluator.TSEvaluationException) {
                    }
                }
            }

            return num != 0;
        }

        public virtual string getValueID() {
            return valueId;
        }

        public virtual string getRegularExpression() {
            return regularExpression;
        }

        public virtual void setRegularExpression(string str) {
            regularExpression = str;
        }

        public virtual int getFlags() {
            return flags;
        }

        public virtual void setFlags(int i) {
            flags = i;
        }
    }
}
