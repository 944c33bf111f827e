/*
 * String condition that holds when the first value's text ends with the second value's text, with
 * both values converted through the inherited getValue.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.runtime;
using java.io;
using java.util;
using com.soldetro.util.condition;
using com.soldetro.util.evaluator;

namespace com.soldetro.util.condition {
[System.Serializable]
[IKVM.Attributes.SourceFile(null)]
public class TSEndsWithCondition : TSStringComparisonCondition {
    private const long serialVersionUID = -3535397228540755600L;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSEndsWithCondition(string valueID1, string valueID2) : base(valueID1, valueID2) {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected internal override bool isSatisfied(TSEvaluatorManagerInterface tsemi, object obj1, object obj2, TSContext tsc) {
        // Null inputs or failed conversions make the result false rather than throwing.
        if (obj1 != null && obj2 != null) {
            string value1 = this.getValue(obj1);
            string value2 = this.getValue(obj2);
            // Both values are always converted here. For example, "data.csv" ends with ".csv" and
            // matches, while "csv.data" does not.
            return value1 != null && value2 != null && java.lang.String.instancehelper_endsWith(value1, value2);
        }
        return false;
    }

    [HideFromJava]
    protected TSEndsWithCondition(SerializationInfo info, StreamingContext context) : base(info, context) {
    }
}
}
