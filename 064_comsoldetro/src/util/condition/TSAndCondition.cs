/*
 * Logical AND over an ordered list of child conditions, evaluated in list order, that stops at the
 * first child that fails.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using IKVM.Attributes;
using ikvm.lang;
using ikvm.runtime;
using java.io;
using java.util;
using com.soldetro.util;
using com.soldetro.util.condition;
using com.soldetro.util.evaluator;

namespace com.soldetro.util.condition {
[System.Serializable]
[IKVM.Attributes.SourceFile(null)]
public class TSAndCondition : TSCompositeCondition {
    private const long serialVersionUID = -8814417216226904965L;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSAndCondition(List l) {
        // A null list leaves the condition with no children. Otherwise the list's items are added
        // to the inherited list, so later changes to l itself are not seen.
        if (l != null) {
            this.conditions.addAll((Collection) l);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public TSAndCondition(TSCondition tsc1, TSCondition tsc2) {
        if (this.conditions != null) {
            // tsc1 is added before tsc2, so it is evaluated first.
            this.conditions.add(tsc1);
            this.conditions.add(tsc2);
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override List getConditions() {
        return base.getConditions();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public override bool isSatisfied(TSEvaluatorManagerInterface tsemi, object obj, TSContext tsc) {
        // Starts true, so an empty list is satisfied. The loop exits once a child returns false.
        // For example, with children returning true, false, true, the third child is never called
        // and the result is false.
        int satisfied = 1;
        Iterator iterator = this.conditions.iterator();
        while (true) {
            if (!iterator.hasNext() || satisfied == 0) {
                break;
            }
            TSCondition condition = (TSCondition) iterator.next();
            satisfied = condition.isSatisfied(tsemi, obj, tsc) ? 1 : 0;
        }
        return satisfied != 0;
    }

    [HideFromJava]
    protected TSAndCondition(SerializationInfo info, StreamingContext context) : base(info, context) {
    }
}
}
