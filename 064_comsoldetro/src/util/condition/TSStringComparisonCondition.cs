/*
 * Abstract base for conditions that compare two values as text. isSatisfied resolves both value
 * IDs against a TSAttributedObject through the evaluator manager and hands the results to the
 * abstract four-argument isSatisfied, which subclasses implement. The subclasses here call
 * getValue to turn each value into a string. getAttributeName reports the attribute behind the
 * first ID.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.lang;
using ikvm.runtime;
using java.io;
using java.util;
using com.soldetro.util.condition;
using com.soldetro.util.evaluator;

namespace com.soldetro.util.condition {
[System.Serializable]
[IKVM.Attributes.SourceFile(null)]
public abstract class TSStringComparisonCondition : TSAbstractComparisonCondition {
    private const long serialVersionUID = 1L;

    private string valueID1;
    private string valueID2;

    /// <summary>
    /// Receives the evaluated values, which may be null or the raw ID strings, together with the
    /// evaluator manager and context.
    /// </summary>
    protected internal abstract bool isSatisfied(TSEvaluatorManagerInterface tsemi, object obj1, object obj2, TSContext tsc);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSStringComparisonCondition(string valueID1, string valueID2) {
        this.valueID1 = valueID1;
        this.valueID2 = valueID2;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool isSatisfied(TSEvaluatorManagerInterface tsemi, object obj, TSContext tsc) {
        if (obj is TSAttributedObject) {
            TSAttributedObject attributedObject = (TSAttributedObject) obj;
            object value1;
            object value2;
            // Both IDs must be set. Otherwise both values are null, which the subclasses here
            // treat as unsatisfied.
            if (this.valueID1 != null && this.valueID2 != null) {
                try {
                    value1 = tsemi.evaluate(this.valueID1, attributedObject, tsc);
                    value2 = tsemi.evaluate(this.valueID2, attributedObject, tsc);
                } catch (TSEvaluationException) {
                    // After an evaluation failure, both values fall back to the ID strings
                    // themselves, even when the first one evaluated. For example, IDs "abc" and
                    // "b" that cannot be evaluated give a contains test of "abc" against "b",
                    // which is true.
                    value1 = this.valueID1;
                    value2 = this.valueID2;
                }
            } else {
                value1 = null;
                value2 = null;
            }
            return this.isSatisfied(tsemi, value1, value2, tsc);
        }
        return false;
    }

    public virtual string getValueID1() {
        return this.valueID1;
    }

    public virtual string getValueID2() {
        return this.valueID2;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual string getValue(object obj) {
        string value = null;
        try {
            // A conversion failure maps to null instead of propagating TSEvaluationException, so
            // subclasses test for null.
            value = TSEvaluatorManager.convertToString(obj);
        } catch (TSEvaluationException) {
            value = null;
        }
        return value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string getAttributeName() {
        // Derived from the first value ID only; the second ID plays no part in the name.
        return TSEvaluatorManager.getAttributeName(this.valueID1);
    }

    [HideFromJava]
    protected TSStringComparisonCondition(SerializationInfo info, StreamingContext context) : base(info, context) {
    }
}
}
