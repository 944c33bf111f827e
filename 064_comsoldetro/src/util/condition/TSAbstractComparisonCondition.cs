/*
 * Abstract base for conditions that compare values and can name the attribute they test through
 * getAttributeName. It adds that requirement to TSAbstractCondition and passes serialization
 * straight to the base constructor.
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

namespace com.soldetro.util.condition {
[System.Serializable]
[IKVM.Attributes.SourceFile(null)]
[IKVM.Attributes.Implements(new string[] {
    "com.soldetro.util.condition.TSAttributedCondition"})]
public abstract class TSAbstractComparisonCondition : TSAbstractCondition, java.io.Serializable.__Interface, TSCondition, TSAttributedCondition {
    private const long serialVersionUID = 3609068658675098174L;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSAbstractComparisonCondition() {
    }

    // TSComparisonCondition and TSStringComparisonCondition implement this by passing their first
    // value ID to TSEvaluatorManager.getAttributeName.
    [HideFromReflection]
    public abstract string getAttributeName();

    [HideFromJava]
    protected TSAbstractComparisonCondition(SerializationInfo info, StreamingContext context) : base(info, context) {
    }
}
}
