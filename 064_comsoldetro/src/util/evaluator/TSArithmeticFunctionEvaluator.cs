/*
 * Evaluates named arithmetic functions over the arguments carried by a TSEvaluatorData, choosing
 * the operation by both function name and argument count. Each argument is turned into a double
 * through TSEvaluatorManager.convertToDouble. Results are boxed as java.lang.Double, except round,
 * which yields a Long, and the two-argument functions other than divide, which are narrowed to
 * Long when both arguments look like whole numbers. The result is null for a null argument, a
 * missing attributed object or function name, an argument convertToDouble returns null for, or a
 * name that does not fit the argument count. evaluateArgument accepts every argument.
 */
using System;

namespace com.soldetro.util.evaluator {
    [Serializable]
    [global::IKVM.Attributes.Implements(new string[] {
    "com.soldetro.util.evaluator.TSEvaluator"})]
    [global::IKVM.Attributes.SourceFile(null)]
    public class TSArithmeticFunctionEvaluator : global::java.lang.Object, global::java.io.Serializable.__Interface, global::com.soldetro.util.evaluator.TSEvaluator {
        // Function names are matched against getFunctionName with exact, case-sensitive equality.
        // Each is recognised only for one argument count: random with none; floor, ceil, abs,
        // round, sqrt and square with one; add, subtract, multiply, divide, max and min with two.
        public const string ADD = "add";

        public const string SUBTRACT = "subtract";

        public const string MULTIPLY = "multiply";

        public const string DIVIDE = "divide";

        public const string SQRT = "sqrt";

        public const string SQUARE = "square";

        public const string CEIL = "ceil";

        public const string FLOOR = "floor";

        public const string ABS = "abs";

        public const string MAX = "max";

        public const string MIN = "min";

        public const string ROUND = "round";

        public const string RANDOM = "random";

        private const long serialVersionUID = 7443026393456548643L;

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool isLongString(object obj) {
            var parses = 0;
            if (obj is string) {
                try {
                    global::java.lang.Long.parseLong((string) obj);
                    parses = 1;
                } catch (global::java.lang.NumberFormatException) {
                    parses = 0;
                }
            }

            return parses != 0;
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public TSArithmeticFunctionEvaluator() {
        }

        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [global::IKVM.Attributes.Throws(new string[] {
    "com.soldetro.util.evaluator.TSEvaluationException"})]
        public virtual object evaluate(global::com.soldetro.util.evaluator.TSEvaluatorData tsed) {
            global::java.lang.Number number = null;
            var functionName = tsed.getFunctionName();
            var attributedObject = tsed.getAttributedObject();
            var arguments = tsed.getArguments();
            var num = 0;
            var num2 = 0;
            // Stops at the first null argument; a single null makes the whole evaluation return
            // null.
            while (num2 < arguments.Length && num == 0) {
                var obj = arguments[num2];
                if (obj == null) {
                    num = 1;
                }

                num2++;
            }

            // The attributed object takes no part in the arithmetic, but it must be present.
            if (num == 0 && attributedObject != null && functionName != null) {
                if (arguments.Length == 0) {
                    if (string.Equals(RANDOM, functionName)) {
                        // Math.random gives a double in the range [0.0, 1.0).
                        number = new global::java.lang.Double(global::java.lang.Math.random());
                    }
                }
                else if (arguments.Length == 1) {
                    var value = global::com.soldetro.util.evaluator.TSEvaluatorManager.convertToDouble(arguments[0]);
                    // An argument that convertToDouble cannot handle yields null rather than an
                    // exception.
                    if (value == null) {
                        number = null;
                    } else if (string.Equals(FLOOR, functionName)) {
                        number = new global::java.lang.Double(global::java.lang.Math.floor(value.doubleValue()));
                    } else if (string.Equals(CEIL, functionName)) {
                        number = new global::java.lang.Double(global::java.lang.Math.ceil(value.doubleValue()));
                    } else if (string.Equals(ABS, functionName)) {
                        number = new global::java.lang.Double(global::java.lang.Math.abs(value.doubleValue()));
                    } else if (string.Equals(ROUND, functionName)) {
                        // round returns a Long, rounding halves upward: 2.5 becomes 3 and -2.5
                        // becomes -2.
                        number = new global::java.lang.Long(global::java.lang.Math.round(value.doubleValue()));
                    } else if (string.Equals(SQRT, functionName)) {
                        // Math.sqrt of a negative number gives NaN rather than an exception.
                        number = new global::java.lang.Double(global::java.lang.Math.sqrt(value.doubleValue()));
                    } else if (string.Equals(SQUARE, functionName)) {
                        number = new global::java.lang.Double(value.doubleValue() * value.doubleValue());
                    }
                }
                else if (arguments.Length == 2) {
                    // num2 is reused as a flag that becomes 1 when both arguments are whole-number
                    // types or whole-number strings.
                    num2 = 0;
                    var first = global::com.soldetro.util.evaluator.TSEvaluatorManager.convertToDouble(arguments[0]);
                    var second = global::com.soldetro.util.evaluator.TSEvaluatorManager.convertToDouble(arguments[1]);
                    if (first == null || second == null) {
                        number = null;
                    } else if (string.Equals(DIVIDE, functionName)) {
                        // divide always stays Double, so 7 divided by 2 gives 3.5 even for Integer
                        // arguments. A zero divisor gives Infinity or NaN under double arithmetic
                        // instead of throwing.
                        number = new global::java.lang.Double(first.doubleValue() / second.doubleValue());
                    } else {
                        // Integer, Long or a string parseable as a long counts as whole. A Double
                        // such as 2.0 does not, so add(2.0, 3) stays 5.0.
                        if (arguments[0] is global::java.lang.Integer || arguments[0] is global::java.lang.Long || isLongString(arguments[0])) {
                            if (arguments[1] is global::java.lang.Integer || arguments[1] is global::java.lang.Long || isLongString(arguments[1])) {
                                num2 = 1;
                            }
                        }

                        if (string.Equals(ADD, functionName)) {
                            number = new global::java.lang.Double(first.doubleValue() + second.doubleValue());
                        } else if (string.Equals(SUBTRACT, functionName)) {
                            number = new global::java.lang.Double(first.doubleValue() - second.doubleValue());
                        } else if (string.Equals(MULTIPLY, functionName)) {
                            number = new global::java.lang.Double(first.doubleValue() * second.doubleValue());
                        } else if (string.Equals(MAX, functionName)) {
                            number = new global::java.lang.Double(global::java.lang.Math.max(first.doubleValue(), second.doubleValue()));
                        } else if (string.Equals(MIN, functionName)) {
                            number = new global::java.lang.Double(global::java.lang.Math.min(first.doubleValue(), second.doubleValue()));
                        }

                        // Narrowing happens only when a recognised function produced a Double. For
                        // example, add(2, 3) with Integer arguments first gives Double 5.0, which
                        // becomes Long 5.
                        if (number is global::java.lang.Double && num2 != 0) {
                            number = new global::java.lang.Long(((global::java.lang.Double) number).longValue());
                        }
                    }
                }
            }

            // Null whenever no branch matched, for example sqrt with two arguments, an unknown
            // name, or three or more arguments.
            return number;
        }

        // Ignores both parameters and accepts every argument.
        public virtual bool evaluateArgument(string str, int i) {
            return true;
        }
    }
}
