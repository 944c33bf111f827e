/*
 * Abstract comparison between two values read from a TSAttributedObject by evaluating two value
 * IDs. isSatisfied evaluates both IDs with the evaluator manager and passes the results, with the
 * optional Comparator, to the abstract four-argument isSatisfied that subclasses implement.
 * getValue turns a raw value into something comparable according to comparisonType: the number
 * from convertToDouble, a Date, or otherwise a String, with null whenever conversion fails.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.lang;
using ikvm.runtime;
using java.io;
using java.text;
using java.util;
using com.soldetro.util.condition;
using com.soldetro.util.evaluator;

namespace com.soldetro.util.condition {
[System.Serializable]
[IKVM.Attributes.SourceFile(null)]
[IKVM.Attributes.Implements(new string[] {
    "com.soldetro.util.condition.TSComparatorCondition"})]
public abstract class TSComparisonCondition : TSAbstractComparisonCondition, java.io.Serializable.__Interface, TSCondition, TSComparatorCondition {
    private const long serialVersionUID = 1L;

    private string valueID1;
    private string valueID2;
    private Comparator comparator;
    // Holds one of the *_COMPARISON constants below. Any other value is handled as string
    // comparison in getValue.
    private int comparisonType;
    public const int STRING_COMPARISON = 0;
    public const int NUMBER_COMPARISON = 1;
    public const int DATE_COMPARISON = 2;

    protected internal abstract bool isSatisfied(object obj1, object obj2, TSContext tsc, Comparator c);

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSComparisonCondition(string valueID1, string valueID2, int i) {
        this.comparisonType = 0;
        this.valueID1 = valueID1;
        this.valueID2 = valueID2;
        this.comparisonType = i;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSComparisonCondition(string valueID1, string valueID2, Comparator c) {
        // With a comparator, comparisonType stays STRING_COMPARISON, so getValue still produces
        // strings unless setComparisonType is called.
        this.comparisonType = 0;
        this.valueID1 = valueID1;
        this.valueID2 = valueID2;
        this.comparator = c;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool isSatisfied(TSEvaluatorManagerInterface tsemi, object obj, TSContext tsc) {
        if (obj is TSAttributedObject) {
            TSAttributedObject attributedObject = (TSAttributedObject) obj;
            object value1;
            object value2;
            // If either ID is null, no evaluation happens and the subclass receives two nulls.
            if (this.valueID1 != null && this.valueID2 != null) {
                try {
                    value1 = tsemi.evaluate(this.valueID1, attributedObject, tsc);
                    value2 = tsemi.evaluate(this.valueID2, attributedObject, tsc);
                } catch (TSEvaluationException) {
                    // If either evaluation fails, both values fall back to the raw ID strings,
                    // even when the first one evaluated. An ID that cannot be evaluated therefore
                    // acts as a literal; for example, IDs "a" and "b" reach the subclass as "a"
                    // and "b".
                    value1 = this.valueID1;
                    value2 = this.valueID2;
                }
            } else {
                value1 = null;
                value2 = null;
            }
            return this.isSatisfied(value1, value2, tsc, this.comparator);
        }
        // Objects that are not TSAttributedObject never satisfy the condition.
        return false;
    }

    public virtual Comparator getComparator() {
        return this.comparator;
    }

    public virtual void setComparator(Comparator c) {
        this.comparator = c;
    }

    public virtual string getValueID1() {
        return this.valueID1;
    }

    public virtual string getValueID2() {
        return this.valueID2;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal virtual IComparable getValue(object obj) {
        try {
            // Number mode: input that cannot be parsed gives null instead of throwing.
            if (this.comparisonType == NUMBER_COMPARISON) {
                try {
                    return TSEvaluatorManager.convertToDouble(obj);
                } catch (java.lang.NumberFormatException) {
                    return null;
                }
            }
            if (this.comparisonType == DATE_COMPARISON) {
                // Date mode: a Date passes through unchanged. Any other value is converted to text
                // and parsed with the default-locale medium date and time format, giving null if
                // parsing fails.
                if (obj is Date) {
                    return (Date) obj;
                }
                try {
                    return DateFormat.getDateTimeInstance(DateFormat.MEDIUM, DateFormat.MEDIUM).parse(TSEvaluatorManager.convertToString(obj));
                } catch (ParseException) {
                    return null;
                }
            }
            return TSEvaluatorManager.convertToString(obj);
        } catch (TSEvaluationException) {
            return null;
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string getAttributeName() {
        return TSEvaluatorManager.getAttributeName(this.valueID1);
    }

    public virtual int getComparisonType() {
        return this.comparisonType;
    }

    public virtual void setComparisonType(int i) {
        this.comparisonType = i;
    }

    [HideFromJava]
    protected TSComparisonCondition(SerializationInfo info, StreamingContext context) : base(info, context) {
    }
}
}
